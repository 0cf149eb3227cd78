using System;
using System.Collections.Generic;
using MMO;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

namespace Game.Tests
{
    /// <summary>The single-content hub (SDD process): contents info, free-entry counts.</summary>
    public class DungeonHubTests : IDisposable
    {
        public void Dispose()
        {
            WorldTestSession.End();
        }

        [Fact]
        public void EnteringTheDungeonMapAsksForTheChosenContentsInfoAndItsAnswerOpensItsScene()
        {
            var stream = WorldTestSession.JoinWebLobby(out SingleDungeonData dungeon);
            Assert.NotNull(stream);
            NetworkData.UserInfo.instance.data = new RES_INIT();
            new GameObject("GameItem").AddComponent<GameItem>();
            dungeon.SetDungeonContentsType(SingleDungeonType.HEROCOMBAT);

            FakeGameServer.Send(stream, MmoPacketTests.Frame(WorldMap_SM_Protocol.SM_MAP_DUNGEON_ENTER, new byte[0]));
            byte[] request = FakeGameServer.ReadFrameWhileRunning(stream);
            Assert.NotNull(request);
            Assert.Equal((uint)WorldMap_CM_Protocol.CM_BASIC_INFO_COMBAT, WorldTestSession.MessageId(request));

            var info = new byte[CSPACKET_SINGLE_DUNGEON_COMBAT_INFO.Size + 2];
            info[0] = 4;                                 // free plays left
            BitConverter.GetBytes(3u).CopyTo(info, 8);   // tier
            FakeGameServer.Send(stream, MmoPacketTests.Frame(WorldMap_SM_Protocol.SM_BASIC_INFO_COMBAT, info));
            FakeGameServer.RunUntil(() => SceneManager.GetActiveScene().name == "Level_Pve_01", 3000);

            Assert.Equal("Level_Pve_01", SceneManager.GetActiveScene().name);
            Assert.Equal(4, NetworkData.UserInfo.instance.GetDungeonPlayCount(SingleDungeonType.HEROCOMBAT));
            Assert.Equal(3, PVE_Data.curTierId);
        }

        [Fact]
        public void StoryStartKeepsTheRunTokenAndCountAndLoadsTheStageSceneOfTheTable()
        {
            var stream = WorldTestSession.JoinWebLobby(out SingleDungeonData dungeon);
            Assert.NotNull(stream);
            NetworkData.UserInfo.instance.data = new RES_INIT();
            NetworkData.UserInfo.instance.data.NickName = "Haea01";
            new GameObject("GameItem").AddComponent<GameItem>();
            TcpManager.guildChatLock = false;

            var body = new byte[20 + 71 + 4 + 71 + 4];       // start result, then main and sub characters with empty lists
            BitConverter.GetBytes(0x1122334455667788UL).CopyTo(body, 0);
            BitConverter.GetBytes(1101u).CopyTo(body, 8);      // stage (table StageEvent)
            body[12] = 2;                                      // free plays left
            BitConverter.GetBytes(10103001u).CopyTo(body, 20);  // main character, level 3
            BitConverter.GetBytes((ushort)3).CopyTo(body, 32);
            BitConverter.GetBytes(10101001u).CopyTo(body, 95);  // sub character, level 1
            BitConverter.GetBytes((ushort)1).CopyTo(body, 107);
            FakeGameServer.Send(stream, MmoPacketTests.Frame(WorldMap_SM_Protocol.SM_GAME_START_GROW, body));
            FakeGameServer.RunUntil(() => SceneManager.GetActiveScene().name == "Loading", 3000);

            Assert.Equal("Loading", SceneManager.GetActiveScene().name);
            Assert.Equal("Stage_1_1", UI_Loading.nextSceneName);
            Assert.Equal(0x1122334455667788UL, dungeon.dungeonStartTocken);
            Assert.Equal(2, NetworkData.UserInfo.instance.GetDungeonPlayCount(SingleDungeonType.STORY));
            Assert.Equal(1101, Main.stageId);
            Assert.Equal(E_StageEventType.STORY, Main.stageType);
            Assert.True(TcpManager.guildChatLock);
        }

        [Fact]
        public void FreeEntryResetSetsTheCountOfTheContentsBeingEnteredAndTheCrystals()
        {
            var stream = WorldTestSession.JoinWebLobby(out SingleDungeonData dungeon);
            Assert.NotNull(stream);
            NetworkData.UserInfo.instance.SetDungeonPlayCount(SingleDungeonType.STORY, 1, 0);
            dungeon.SetDungeonContentsType(SingleDungeonType.TRIALTOWER);

            var body = new List<byte> { 5, 1 };
            body.AddRange(BitConverter.GetBytes(1200UL));
            body.AddRange(BitConverter.GetBytes(35UL));
            FakeGameServer.Send(stream, MmoPacketTests.Frame(WorldMap_SM_Protocol.SM_GAME_FREEUSE_INIT, body.ToArray()));
            FakeGameServer.RunUntil(() => NetworkData.UserInfo.instance.GetDungeonPlayCount(SingleDungeonType.TRIALTOWER) == 5, 3000);

            Assert.Equal(5, NetworkData.UserInfo.instance.GetDungeonPlayCount(SingleDungeonType.TRIALTOWER));
            Assert.Equal(1, NetworkData.UserInfo.instance.GetDungeonResetCount(SingleDungeonType.TRIALTOWER));
            Assert.Equal(1, NetworkData.UserInfo.instance.GetDungeonPlayCount(SingleDungeonType.STORY));
            Assert.Equal(1200, NetworkData.UserInfo.instance.GetGoods(WealthType.Crystal));
            Assert.Equal(35, NetworkData.UserInfo.instance.GetGoods(WealthType.Cash));
        }
    }
}
