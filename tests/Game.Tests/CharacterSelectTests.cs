using System;
using System.Collections.Generic;
using System.Text;
using MMO;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// Character select's rules on a played server side: the list's levels (from exp), job steps and battle
    /// power on the slots, and create's request (a one-letter name refused). The jobs' runs are CharacterTests.
    /// </summary>
    public class CharacterSelectTests : IDisposable
    {
        public void Dispose()
        {
            WorldTestSession.End();
        }

        // One list record (17 bytes): class id, total exp, job step, battle power.
        static byte[] Record(uint character, ulong exp, byte jobStep, uint power)
        {
            var record = new List<byte>();
            record.AddRange(BitConverter.GetBytes(character));
            record.AddRange(BitConverter.GetBytes(exp));
            record.Add(jobStep);
            record.AddRange(BitConverter.GetBytes(power));
            return record.ToArray();
        }

        static byte[] AccountList(uint lastCharacter, params byte[][] records)
        {
            var body = new List<byte> { (byte)records.Length };
            foreach (byte[] record in records)
                body.AddRange(record);
            body.AddRange(BitConverter.GetBytes(lastCharacter));
            return MmoPacketTests.Frame(WorldMap_SM_Protocol.SM_ACCOUNT_CHARACTER_LIST, body.ToArray());
        }

        // The scene as the world connect info loads it (host/scenes/CharacterSelect_Renewal.scene).
        static UI_CharacterSelect_Renewal OpenScene()
        {
            SceneManager.LoadScene("CharacterSelect_Renewal");
            FakeGameServer.RunUntil(() => GameObject.Find("UI_CharacterSelect_Renewal") != null, 3000);
            return GameObject.Find("UI_CharacterSelect_Renewal").GetComponent<UI_CharacterSelect_Renewal>();
        }

        [Fact]
        public void CharacterListFillsTheSlotsAndSelectEntersWithTheLeader()
        {
            var stream = WorldTestSession.JoinWebLobby(out SingleDungeonData dungeon);
            Assert.NotNull(stream);
            NetworkData.UserInfo.instance.data = new RES_INIT();
            NetworkData.UserInfo.instance.data.LeaderCharater = 10103001;
            UI_CharacterSelect_Renewal screen = OpenScene();

            byte[] listRequest = FakeGameServer.ReadFrameWhileRunning(stream);
            Assert.NotNull(listRequest);
            Assert.Equal((uint)WorldMap_CM_Protocol.CM_HERO_CHARACTER_LIST, WorldTestSession.MessageId(listRequest));

            FakeGameServer.Send(stream, AccountList(10103001,
                Record(10101001, 650, 1, 12345), Record(10102001, 0, 1, 900),
                Record(10103001, 2500, 2, 150000), Record(10104001, 0, 1, 0)));
            FakeGameServer.RunUntil(() => screen.BattlePowerLabel[2].text == "150,000", 3000);

            Assert.Equal(new[] { "Lv 04", "Lv 01", "Lv 07", "Lv 01" }, Array.ConvertAll(screen.LvLabel, l => l.text));
            Assert.Equal("12,345", screen.BattlePowerLabel[0].text);
            Assert.Equal("icon_job_10103001_2", screen.JobIcon[2].spriteName);
            Assert.Equal("icon_job_10101001_1", screen.JobIcon[0].spriteName);
            Assert.False(WorldMap_PacketManager.instance.isCharacterChangeSelect);

            screen.OnClickSelect();
            byte[] select = FakeGameServer.ReadFrameWhileRunning(stream);
            Assert.NotNull(select);
            Assert.Equal((uint)WorldMap_CM_Protocol.CM_ACCOUNT_CHARACTER_SELECT, WorldTestSession.MessageId(select));
            Assert.Equal(10103001u, BitConverter.ToUInt32(select, 8));
        }

        [Fact]
        public void CreateSendsTheChosenClassAndNicknameAndRefusesAOneLetterName()
        {
            var stream = WorldTestSession.JoinWebLobby(out SingleDungeonData dungeon);
            Assert.NotNull(stream);
            NetworkData.UserInfo.instance.data = null;
            UI_CharacterSelect_Renewal screen = OpenScene();

            screen.OnClickArchor();
            screen.OnClickSelect();   // create mode: the nickname popup
            Assert.True(screen.InputName.gameObject.activeInHierarchy);
            screen.InputName.value = "H";
            screen.OnClickNickNameOk();
            Assert.Null(NetworkData.UserInfo.instance.data);

            screen.InputName.value = "Haea01";
            screen.OnClickNickNameOk();
            byte[] create = FakeGameServer.ReadFrameWhileRunning(stream);

            Assert.NotNull(create);
            Assert.Equal((uint)WorldMap_CM_Protocol.CM_CHARACTER_CREATE, WorldTestSession.MessageId(create));
            Assert.Equal(46, create.Length);
            Assert.Equal(10103001u, BitConverter.ToUInt32(create, 8));
            Assert.Equal("Haea01", Encoding.Unicode.GetString(create, 12, 34).TrimEnd('\0'));
            Assert.Equal("Haea01", NetworkData.UserInfo.instance.data.NickName);
            Assert.Equal(10103001, NetworkData.UserInfo.instance.data.LeaderCharater);
            Assert.True(WorldMap_PacketManager.instance.isCharacterChangeSelect);
            Assert.False(screen.InputName.gameObject.activeInHierarchy);   // the popup closed
        }
    }
}
