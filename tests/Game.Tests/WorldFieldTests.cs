using System;
using System.Net.Sockets;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// The world and its field, played from the start against the stand-in server: walking in town,
    /// the channels and a change, the way into the field (Level_Field_A: its zone, its sector's monsters, placed), walking
    /// there until the sector gains a monster, the way back to town, and a fight: blows, a grab and a skill lower a
    /// monster's HP until it dies and drops its reward; a dodge and a guard.
    /// </summary>
    public class WorldFieldTests
    {
        const string ToField = "click LobbyUI/Btn_GoToField";
        const string Attack = "click UI_WorldMap/UI/Common/Bottom_Right/UI_Buttons/Btn_ATTACK";

        static GameServer.Hero ServerHero(string name)
        {
            lock (GameServer.Server.Gate)
                return GameServer.State.HeroByName(name);
        }

        /// <summary>Another player's world connection (its game is not running here), checked in for its hero.</summary>
        static TcpClient Connect(Player p, GameServer.Hero hero)
        {
            TcpClient tcp = new TcpClient("127.0.0.1", GameServer.Server.WorldPort);
            byte[] checkIn = new byte[GameServer.Server.SealedSize];
            BitConverter.GetBytes(checkIn.Length).CopyTo(checkIn, 0);
            tcp.GetStream().Write(checkIn);
            Assert.True(p.Until(() => { lock (GameServer.Server.Gate) return GameServer.State.SessionOf(hero) != null; }));
            return tcp;
        }

        static void Send(TcpClient tcp, MMO.WorldMap_CM_Protocol id, params float[] body)
        {
            byte[] bytes = new byte[body.Length * 4];
            for (int i = 0; i < body.Length; i++)
                BitConverter.GetBytes(body[i]).CopyTo(bytes, i * 4);
            tcp.GetStream().Write(MmoPacketTests.Frame((MMO.WorldMap_SM_Protocol)id, bytes));
        }

        static Player ToField_(string uid, string name)
        {
            Player p = Player.ToLobby(uid, name);
            p.Do("wait 10", ToField);
            Assert.True(p.Until(() => p.Scene == "Level_Field_A" && WorldMap_FieldManager.instance.GetLocalPlayerController() != null, 20000));
            return p;
        }

        /// <summary>A new hero of the class of the character page's button, played from the start into the field.</summary>
        static Player ToFieldAs(string uid, string name, string classButton)
        {
            Player p = Player.Launch(uid);
            string pick = "click UI_CharacterSelect_Renewal/Page_SelectInfo/" + classButton;
            Assert.True(p.Until(() => p.Active(Player.RecentServer)));
            p.Do("click " + Player.RecentServer);
            Assert.True(p.Until(() => p.AtCharacterSelect));
            p.Do(pick, "click " + Player.SelectButton, "type " + Player.NicknameInput + " " + name, "click " + Player.NicknameOk);
            Assert.True(p.Until(() => !WorldMap_PacketManager.instance.isCharacterChangeSelect));
            p.Do(pick, "click " + Player.SelectButton);
            Assert.True(p.Until(() => p.Scene == Player.Lobby && WorldMapLobby.instance != null && !WorldMap_PacketManager.instance.packetProcessLock, 20000));
            p.Do("wait 10", ToField);
            Assert.True(p.Until(() => p.Scene == "Level_Field_A" && WorldMap_FieldManager.instance.GetLocalPlayerController() != null, 20000));
            return p;
        }

        // The stick walks the hero; its moves reach the server, which keeps where it stands.
        [Fact]
        public void TheStickWalksTheHeroInTownAndTheServerKeepsItsPlace()
        {
            using (Player p = Player.ToLobby("7171", "Walker"))
            {
                p.Do("wait 10", "stick 1 0 40", "wait 40");

                Vector3 at = WorldMapLobby.instance.GetLocalPlayerController().transform.position;
                Assert.True(at.x > 12f);
                Assert.True(p.Until(() => ServerHero("Walker").X > 11f));
                Assert.Equal("Level_ComLobby_A", p.Scene);
            }
        }

        // The lobby shows its channel; the channel button lists the other channels; a change to one of them and back.
        [Fact]
        public void TheChannelPanelListsTheChannelsAndChangesToAnother()
        {
            using (Player p = Player.ToLobby("7174", "Hopper"))
            {
                const string Panel = "UI_WorldMap/UI/Common/Top_Right/UI_Channel";
                Assert.True(p.Until(() => p.Do("show " + Panel).Contains("lbl_ChanelID \"CH.1\"")));

                p.Do("click " + Panel + "/CurrentChannel/Btn_ChannelList");
                Assert.True(p.Until(() => p.Active(Panel + "/ChannelList/Frame/ScrollView/Grid/CH.3")));
                Assert.Contains("lbl_Channel \"CH.2\"", p.Do("show " + Panel + "/ChannelList"));
                Assert.False(p.Active(Panel + "/ChannelList/Frame/ScrollView/Grid/CH.1"));

                // The change to channel 2, confirmed: the town again, on channel 2, its hero back (the client keeps its
                // connection, which the server ends at the check-out: the town joins again); then back to channel 1.
                foreach (int channel in new[] { 2, 1 })
                {
                    if (channel == 1)
                        p.Do("click " + Panel + "/CurrentChannel/Btn_ChannelList");
                    Assert.True(p.Until(() => p.Active(Panel + "/ChannelList/Frame/ScrollView/Grid/CH." + channel)));
                    p.Do("press " + Panel + "/ChannelList/Frame/ScrollView/Grid/CH." + channel + "/btn_ChannelMove", "wait 5",
                        "click UI_Common/Popup_TitleTwoButton/Frame/SpriteFrame/ButtonOne");
                    Assert.True(p.Until(() => p.Do("show " + Panel).Contains("lbl_ChanelID \"CH." + channel + "\""), 20000));
                    Assert.True(p.Until(() => p.Do("show UI_WorldMap/UI/NickNames").Contains("LabelNickName \"Hopper\""), 20000));
                    Assert.Equal(channel, ServerHero("Hopper").Part<GameServer.Place>().Channel);
                }
            }
        }

        // Another player's hero in the town (a world connection of its own) changes to channel 2 and checks
        // out: the hero who stays loses its name tag and its model.
        [Fact]
        public void AnotherPlayersHeroLeavesTheTownWhenItChangesChannel()
        {
            using (Player p = Player.ToLobby("7178", "Stayer"))
            {
                GameServer.Hero gone = SocialTests.OtherHero("Gone");
                lock (GameServer.Server.Gate)
                    GameServer.Login.ExpectCheckIn(GameServer.Channel.World, gone.Account, s => s.Hero = gone);
                using TcpClient tcp = Connect(p, gone);
                Send(tcp, MMO.WorldMap_CM_Protocol.LOBBY_CM_LOBBYINFO);
                Assert.True(p.Until(() => p.Do("show UI_WorldMap/UI/NickNames").Contains("LabelNickName \"Gone\"")));

                tcp.GetStream().Write(MmoPacketTests.Frame((MMO.WorldMap_SM_Protocol)MMO.WorldMap_CM_Protocol.LOBBY_CM_CHANNEL_CHANGE, BitConverter.GetBytes(2)));
                Send(tcp, MMO.WorldMap_CM_Protocol.LOBBY_CM_ACCOUNT_CHECKOUT);
                Assert.True(p.Until(() => !p.Do("show UI_WorldMap/UI/NickNames").Contains("LabelNickName \"Gone\"")));
                Assert.DoesNotContain("_Gone", p.Do("show Player_Pool"));
            }
        }

        // The field's random boss (Random_Boss_Region: the orc) is told at its entry, as a chat line; touched, the line
        // opens the boss's panel, whose warp (one move ticket, the cost popup's confirm) takes the hero to the orc. The hero
        // walks north into the field's waypoint (its trigger in Level_Field_A); the
        // server keeps it, and its panel lists the town's waypoint, whose move warps the hero to the town. There the minimap
        // opens the world map: its zone's list holds the field's gate (BaseMapObject 101), whose move button opens the move
        // popup; the warp there is the server's direct move, into the field at the gate's end.
        [Fact]
        public void TheRandomBossTheWaypointAndTheWorldMapsDirectMoveWarpTheHero()
        {
            using (Player p = ToField_("7180", "Voyager"))
            {
                const string Boss = "UI_WorldMap/UI/Common/Bottom_Left/UI_Panel_RandomBossShow", Lines = "UI_Chatting/Panel_Detail/Scroll View/Table";
                p.Do("wait 10", "click UI_Chatting/Panel_Simple/Btn_Open", "wait 5");
                int last = p.Do("show " + Lines).Split("Slot_Chatting(Clone)(Clone)").Length - 1;
                p.Do("click " + Lines + "/Slot_Chatting(Clone)(Clone)#" + last);
                Assert.True(p.Until(() => p.Active(Boss + "/Info/btn_Warp")));
                p.Do("click " + Boss + "/Info/btn_Warp", "wait 2", "click UI_Common/Popup_TwoButton_Cost/Frame/ConfirmButton");
                Assert.True(p.Until(() => WorldMap_FieldManager.instance?.GetLocalPlayerController() != null
                    && WorldMap_FieldManager.instance.GetLocalPlayerPosition().x == 165f, 20000));
                Assert.Equal(4, GameItem.instance.GetItemCount(ProductType.MaterialItem, (int)GameServer.World.MoveTicket));

                const string Ways = "SupportManager/UI_WayPoint(Clone)/Camera/Anchor/Frame/ScrollViewPoint/Grid";
                p.Do("wait 20", "stick 0 1 70");
                Assert.True(p.Until(() => p.Active(Ways + "/2")));
                lock (GameServer.Server.Gate)
                    Assert.Contains(1, GameServer.World.WayPoints(ServerHero("Voyager")));
                p.Do("click " + Ways + "/2", "click " + Ways + "/2/btn_Move");
                Vector3 at = default;
                Assert.True(p.Until(() => p.Scene == "Level_ComLobby_A" && WorldMapLobby.instance.GetLocalPlayerController() != null
                    && (at = WorldMapLobby.instance.GetLocalPlayerController().transform.position).x == 80f, 20000));
                Assert.Equal(new Vector2(80f, 50f), new Vector2(at.x, at.z));

                const string Map = "SupportManager/UI_WorldMap(Clone)/Camera", Row = Map + "/Main/ZoneInfo/Frame/ScrollViewPoint/Grid/1";
                p.Do("wait 10", "click UI_WorldMap/UI/Common/Top_Right/UI_MiniMap/Map");
                Assert.True(p.Until(() => p.Active(Row)));
                Assert.Contains("img_Icon sprite=icon_map_portal", p.Do("show " + Map + "/Main/ZoneMap"));
                p.Do("click " + Row, "click " + Row + "/btn_Move");
                Assert.True(p.Until(() => p.Active(Map + "/Popup/Body/btn_Warp")));
                Assert.Contains("txt_WarpCost \"0\"", p.Do("show " + Map + "/Popup"));
                p.Do("click " + Map + "/Popup/Body/btn_Warp");
                Assert.True(p.Until(() => p.Scene == "Level_Field_A" && WorldMap_FieldManager.instance.GetLocalPlayerController() != null
                    && (at = WorldMap_FieldManager.instance.GetLocalPlayerPosition()).x == 120f, 20000));
                Assert.Equal(new Vector2(120f, 50f), new Vector2(at.x, at.z));
            }
        }

        // Another player's hero in the town (its game is not running here: a world connection of its own that asks
        // for the lobby's info); its name touched opens its simple info, whose info button opens its detailed info (his guild, his
        // worn sword's slot opening the piece).
        [Fact]
        public void AnotherPlayersNameShowsItsSimpleThenItsDetailedInfo()
        {
            using (Player p = Player.ToLobby("7179", "Looker"))
            {
                GameServer.Hero seen = SocialTests.OtherHero("Seen");
                lock (GameServer.Server.Gate)
                {
                    GameServer.Login.ExpectCheckIn(GameServer.Channel.World, seen.Account, s => s.Hero = seen);
                    // He is in a guild and wears his bag's sword (set 1, his current set).
                    seen.Part<GameServer.GuildMember>().Guild = new GameServer.GuildRecord { Id = GameServer.State.NextId(), Name = "Hawks", Master = seen };
                    GameServer.Items.BagOf(seen).Equips[0].Set = 1;
                }
                using TcpClient tcp = Connect(p, seen);
                Send(tcp, MMO.WorldMap_CM_Protocol.LOBBY_CM_LOBBYINFO);
                Assert.True(p.Until(() => p.Do("show UI_WorldMap/UI/NickNames").Contains("LabelNickName \"Seen\"")));

                const string Simple = "UI_WorldMap/UI/Common/Panel_PlayerInfo_Simple", Detail = "UI_Common/Popup_UserInfo_Detail";
                // The hero's own name opens nothing (CheckLocalPlayer), the other's its info.
                p.Do("click UI_WorldMap/UI/NickNames/NickName(Clone)#1/Base/LabelNickName", "wait 30");
                Assert.False(p.Active(Simple));
                p.Do("click UI_WorldMap/UI/NickNames/NickName(Clone)#2/Base/LabelNickName");
                Assert.True(p.Until(() => p.Active(Simple)));
                Assert.Contains("lbl_Name \"Seen\"", p.Do("show " + Simple));
                Assert.Contains("lbl_Power \"Power : 300\"", p.Do("show " + Simple));

                p.Do("click " + Simple + "/btn_UserInfo");
                Assert.True(p.Until(() => p.Do("show " + Detail).Contains("lb_char_name \"Seen\"")));
                Assert.Contains("lb_lv_value \"3.\"", p.Do("show " + Detail));
                Assert.Contains("lb_guild_name \"Hawks\"", p.Do("show " + Detail));
                p.Do("click " + Detail + "/Frame/Group_CharInfo/Group_Equip/Slot_Weapon/ItemSlot", "wait 5");
                Assert.Contains("LB_ItemName \"Sword1\"", p.Do("show UI_Common/Popup_DetailItem"));
                p.Do("click UI_Common/Popup_DetailItem/Frame/Btn_Close", "wait 2");
                p.Do("click " + Detail + "/Frame/Btn_Close", "wait 2");
                Assert.False(p.Active(Detail));
            }
        }

        // Another player's hero enters the field beside the hero, in the murderer mode, and its four blows kill it;
        // revived, the hero's PK panel shows the death in its record; its revenge move (a move ticket, the popup's accept)
        // warps the hero to where the killer went.
        [Fact]
        public void AKilledHerosPkRecordLeadsItsRevengeMoveToTheKiller()
        {
            using (Player p = ToField_("7181", "Avenger"))
            {
                GameServer.Hero killer = SocialTests.OtherHero("Killer");
                lock (GameServer.Server.Gate)
                {
                    GameServer.Place place = killer.Part<GameServer.Place>();
                    (place.Scene, place.Region, killer.X, killer.Z) = (2002, 502, 120f, 50f);
                    GameServer.World.ExpectArrival(killer);
                }
                using TcpClient tcp = Connect(p, killer);
                tcp.GetStream().Write(MmoPacketTests.Frame((MMO.WorldMap_SM_Protocol)MMO.WorldMap_CM_Protocol.FIELD_CM_HERO_PKMODE, new byte[] { 3 }));
                const string Die = "UI_WorldMap/UI/Common/Center/UI_WorldDie";
                for (int i = 0; i < 4; i++)
                    Send(tcp, MMO.WorldMap_CM_Protocol.FIELD_CM_NORMALATTACK, 120f, 50f, 120f, 50f, 1f, 0f, 0f);
                Assert.True(p.Until(() => p.Active(Die), 10000));
                p.Do("click " + Die + "/spt_Background/btn_Exit");
                Assert.True(p.Until(() => !p.Active(Die)));
                Send(tcp, MMO.WorldMap_CM_Protocol.FIELD_CM_UPDATE_POSITION, 140f, 60f, 1f, 0f);

                const string Record = "UI_WorldMap/UI/PkMode(Clone)/MyPkRecord/Pk_Record/spt_Kill_Record_00";
                p.Do("wait 10", "click UI_WorldMap/UI/Common/Top_Left/UI_UserInfo/Character/spt_PKModeIcon");
                Assert.True(p.Until(() => p.Active(Record + "/btn_Teleport")));
                p.Do("click " + Record + "/btn_Teleport", "wait 2", "click UI_Common/Popup_TitleTwoButton/Frame/SpriteFrame/ButtonTwo");
                Assert.True(p.Until(() => WorldMap_FieldManager.instance?.GetLocalPlayerController() != null
                    && WorldMap_FieldManager.instance.GetLocalPlayerPosition().x == 140f, 20000));
            }
        }

        // The portal warp (from the portal's request: the portal itself is a trigger of the engine's physics) and walking in
        // the field: the portal warp's scene with the hero at the portal's end and its sector's monsters; walking
        // east brings the orc into the sector; then the exit's return to town.
        [Fact]
        public void ThePortalLeadsIntoTheFieldWhereWalkingFindsMoreMonstersAndTheExitLeadsBack()
        {
            using (Player p = ToField_("7172", "Ranger"))
            {
                Vector3 at = WorldMap_FieldManager.instance.GetLocalPlayerPosition();
                Assert.Equal(new Vector2(120f, 50f), new Vector2(at.x, at.z));
                Assert.True(p.Until(() => p.Active("Unit_Pool/Monster_Pool/Pool_IDS_Mon_Wolf/907002_30001")));
                Assert.False(p.Active("Unit_Pool/Monster_Pool/Pool_IDS_Mon_Orc/907003_30002"));

                p.Do("stick 1 0 150", "wait 150");
                Assert.True(p.Until(() => p.Active("Unit_Pool/Monster_Pool/Pool_IDS_Mon_Orc/907003_30002")));
                Assert.True(ServerHero("Ranger").X > 140f);

                p.Do("click UI_WorldMap/UI/Common/Top_Right/Btn_Exit", "click UI_WorldMap/UI/Common/Top_Right/UI_SceneExit/Btn_Top");
                Assert.True(p.Until(() => p.Scene == "Level_ComLobby_A" && WorldMapLobby.instance.GetLocalPlayerController() != null, 20000));
                Assert.Equal(2001, ServerHero("Ranger").Part<GameServer.Place>().Scene);
                Assert.False(p.Active("UI_WorldMap/UI/Common/Top_Right/UI_SceneExit"));
            }
        }

        // Two blows kill the wolf beside the entry (its name shown at the entry); its panel shows its HP fall to 0,
        // the drop panel its EXP and item, a system notice its gold, and the hero's EXP grows by the wolf's; then a dodge.
        [Fact]
        public void BlowsLowerTheWolfsHpUntilItDiesAndDropsItsReward()
        {
            using (Player p = ToField_("7173", "Slayer"))
            {
                // The entry shows the field's name (UI_Common/Panel_AreaName: its World_FieldArea row's BaseMap name).
                Assert.True(p.Until(() => p.Do("show UI_Common/Panel_AreaName").Contains("txt_AreaName \"Wolf field\"")));
                p.Do("wait 30", Attack, "wait 40");
                Assert.Contains("LabelHP \"10/20\"", p.Do("show UI_WorldMap/UI/Field/UI_MonsterInfo"));

                p.Do(Attack);
                Assert.True(p.Until(() => p.Active("UI_WorldMap/UI/Field/UI_FieldDrop/Drop_Item/Item0")));
                string screen = p.Do("show UI_WorldMap/UI/Field");
                Assert.Contains("LabelHP \"0/20\"", screen);
                Assert.Contains("EXP +40", screen);
                Assert.Contains("spt_ItemIcon sprite=icon_page", screen);
                Assert.Equal(40, ServerHero("Slayer").Exp);
                // Its gold comes with a system notice.
                Assert.True(p.Until(() => p.Do("show UI_Common/Panel_SystemNotice").Contains("LabelNotice1 \"You got 15 gold.\"")));

                // The dodge: the hero rolls when the server shows its roll (the roll's move is its clip's, the engine's
                // animation); the button cools down (skill 110's 2 s).
                const string Dodge = "UI_WorldMap/UI/Common/Bottom_Right/UI_Buttons/Btn_DODGE";
                p.Do("click " + Dodge);
                Assert.True(p.Until(() => WorldMap_FieldManager.instance.GetLocalPlayerController().pcState.curState == E_PC_State.ROLL));
                Assert.Contains("lbl_Time \"2\"", p.Do("show " + Dodge));
            }
        }

        // The charge: after a blow, the charge button's strike (the class's charge attack, BaseInfo_Character's
        // ATTACK_ID) kills the wolf; the button cools down and refuses a touch; the next blow strikes the second wolf.
        [Fact]
        public void TheChargeKillsTheWolfCoolsDownAndTheBlowsGoOn()
        {
            using (Player p = ToField_("7197", "Charger"))
            {
                const string Charge = "click UI_WorldMap/UI/Common/Bottom_Right/UI_Buttons/Btn_CHARGE";
                p.Do("wait 30", Attack, "wait 60", Charge);
                Assert.True(p.Until(() => p.Active("UI_WorldMap/UI/Field/UI_FieldDrop/Drop_Exp/Exp0")));
                Assert.Contains("is disabled", p.Do("wait 30", Charge));
                p.Do("stick 0.97 0.24 40", "wait 45", Attack);
                Assert.True(p.Until(() => p.Do("show UI_WorldMap/UI/Field/UI_MonsterInfo").Contains("LabelHP \"10/20\"")));
            }
        }

        // Eleven buffs come and ten go: the one left takes a free slot of the HUD's buff row, whose count shows it.
        [Fact]
        public void ABuffRegisteredAfterTenOthersTakesAFreeSlot()
        {
            using (Player p = ToField_("7198", "Buffed"))
            {
                for (int id = 1; id <= 11; id++)
                    UI_UserInfo_mmo.instance.RegisterBuffIcon(id, 60f, 0f);
                for (int id = 1; id <= 10; id++)
                    UI_UserInfo_mmo.instance.UnRegisterBuffIcon(id);
                Assert.Contains("txt_BuffCount \"1\"", p.Do("show UI_WorldMap/UI/Common/Top_Left/UI_UserInfo/Top_Left/Buff/spt_Buff"));
            }
        }

        // A world buff renewed while a hidden entry sits before its icon keeps its one icon, which its end hides.
        [Fact]
        public void ARenewedWorldBuffKeepsOneIconWhichItsEndHides()
        {
            using (Player p = ToField_("7186", "Renewer"))
            {
                TableDataWorldBuff blessing = TableManager.instance.tableDataWorldBuff.GetData(2007);
                UI_UserInfo_mmo.instance.RegisterBuffIcon(1, 60f, 0f);
                UI_UserInfo_mmo.instance.RegisterBuff(blessing, 60f, new float[10]);
                UI_UserInfo_mmo.instance.UnRegisterBuffIcon(1);
                UI_UserInfo_mmo.instance.RegisterBuff(blessing, 60f, new float[10]);
                UI_UserInfo_mmo.instance.UnRegisterBuff(2007);
                Assert.DoesNotContain("img_buffOn", p.Do("show UI_WorldMap/UI/Common/Top_Left/UI_UserInfo/Top_Left/Buff/spt_Buff"));
            }
        }

        // The tanker's guard and a grab: its dodge button held is its guard, whose buff the server shows (its
        // icon on the HUD) and ends; its blow stuns the wolf, and the attack button's grab (the battle catch: a stunned
        // monster near the hero, on the field's ground) holds it; its two hits (events of the grab's clip: the test fires
        // them) kill it.
        [Fact]
        public void TheTankersGuardShowsItsBuffAndItsGrabKillsTheWolf()
        {
            using (Player p = ToFieldAs("7178", "Warden", "Btn_Tanker"))
            {
                const string Guard = "UI_WorldMap/UI/Common/Bottom_Right/UI_Buttons/Btn_DODGE", Buffs = "UI_WorldMap/UI/Common/Top_Left/UI_UserInfo/Buff/Frame";
                WorldMap_PC_Controller pc = WorldMap_FieldManager.instance.GetLocalPlayerController();
                p.Do("wait 30", "press " + Guard, "wait 10", "release " + Guard);
                Assert.True(p.Until(() => p.Do("show " + Buffs).Contains("sprite=icon_buff_guard")));
                Assert.True(pc.isGuard);
                Assert.True(p.Until(() => !pc.isGuard, 10000));
                Assert.DoesNotContain("icon_buff_guard", p.Do("wait 2", "show " + Buffs));

                // The tanker's first blow (skill 201, whose row's status is MMO_Buff's stun) stuns the wolf; the attack
                // button, with a stunned wolf within its grab distance, grabs it.
                p.Do(Attack, "wait 40");
                WorldMap_Monster_Controller wolf = WorldMap_FieldManager.instance.GetMonster(907001).GetComponent<WorldMap_Monster_Controller>();
                Assert.True(p.Until(() => wolf.buffState.CheckBuff(StateAttribute.STUN)));
                p.Do(Attack);
                Assert.True(p.Until(() => pc.pcState.curState == E_PC_State.BACKHOLD));
                pc.pcState.BackHoldHit();
                pc.pcState.BackHoldHit();
                Assert.True(p.Until(() => p.Do("show UI_WorldMap/UI/Field").Contains("EXP +40")));
                Assert.Contains("LabelHP \"0/20\"", p.Do("show UI_WorldMap/UI/Field/UI_MonsterInfo"));
            }
        }

        // The grab of a stunned monster whose hit type lets blows pass (it cannot be held) falls back to a blow: the
        // hero is not left in the grab.
        [Fact]
        public void TheGrabOfAMonsterThatCannotBeHeldFallsBackToABlow()
        {
            using (Player p = ToFieldAs("7186", "Holder", "Btn_Tanker"))
            {
                WorldMap_PC_Controller pc = WorldMap_FieldManager.instance.GetLocalPlayerController();
                p.Do("wait 30", Attack, "wait 40");
                WorldMap_Monster_Controller wolf = WorldMap_FieldManager.instance.GetMonster(907001).GetComponent<WorldMap_Monster_Controller>();
                Assert.True(p.Until(() => wolf.buffState.CheckBuff(StateAttribute.STUN)));
                wolf.battleAttribute.hitType = E_Monster_Hit_Type.HIT_PASS;
                p.Do(Attack);
                Assert.True(p.Until(() => pc.grabInfo != null));
                Assert.NotEqual(E_PC_State.BACKHOLD, pc.pcState.curState);
            }
        }

        // The victory pose (a dungeon's clear), which has no state update of its own, takes an update of its state.
        [Fact]
        public void AStateUpdateInTheVictoryPoseIsSkipped()
        {
            using (Player p = ToField_("7187", "Victor"))
            {
                WorldMap_PC_Controller pc = WorldMap_FieldManager.instance.GetLocalPlayerController();
                pc.ShowVictoryAction();
                Assert.Equal(E_PC_State.VICTORY, pc.pcState.curState);
                pc.pcState.UpdatePlayerState(new WorldMap_PlayerState { nextState = E_PC_State.VICTORY });
                Assert.Equal(E_PC_State.VICTORY, pc.pcState.curState);
            }
        }


        // The archer: its arrow strikes the wolf it aims at (the hit shown when the arrow flies, an event
        // of the attack's clip: the test fires it); its first skill (3401, the arrow rain, aimed at the wolf) cools down
        // and its reply strikes the wolf down.
        [Fact]
        public void TheArchersArrowAndSkillStrikeTheWolfDown()
        {
            using (Player p = ToFieldAs("7196", "Fletcher", "Btn_Archer"))
            {
                WorldMap_PC_Controller pc = WorldMap_FieldManager.instance.GetLocalPlayerController();
                p.Do("wait 30", Attack);
                Assert.True(p.Until(() => pc.que_longAttackNormal.Count > 0));
                pc.AniEvent_NormalAttack_World();
                Assert.True(p.Until(() => p.Do("show UI_WorldMap/UI/Field/UI_MonsterInfo").Contains("LabelHP \"10/20\"")));

                const string Skill = "UI_WorldMap/UI/Common/Bottom_Right/UI_Buttons/Btn_SKILL1";
                p.Do("wait 40", "click " + Skill);
                Assert.True(p.Until(() => p.Do("show " + Skill).Contains("lbl_Time \"4\"")));
                Assert.True(p.Until(() => p.Active("UI_WorldMap/UI/Field/UI_FieldDrop/Drop_Exp/Exp0")));
                Assert.Equal(40, ServerHero("Fletcher").Exp);
            }
        }

        // Another player's archer beside the hero shoots its explosion arrow at the hero (the reply: the hero left at 60 HP); its
        // strike's list leaves the hero out, so the hero takes the arrow's reply: 60 HP.
        [Fact]
        public void AnExplosionStrikeWithoutItsTargetGivesTheTargetTheArrowsHp()
        {
            using (Player p = ToField_("7198", "Marked"))
            {
                GameServer.Hero archer = SocialTests.OtherHero("Bomber");
                uint me = WorldMap_FieldManager.instance.GetLocalPlayerController().objectID, it;
                lock (GameServer.Server.Gate)
                {
                    archer.Class = 10103001;
                    GameServer.Place place = archer.Part<GameServer.Place>();
                    (place.Scene, place.Region, archer.X, archer.Z) = (2002, 502, 120f, 50f);
                    GameServer.World.ExpectArrival(archer);
                    it = GameServer.World.ObjectId(archer);
                }
                using TcpClient tcp = Connect(p, archer);
                Assert.True(p.Until(() => WorldMap_FieldManager.instance.GetPlayer(it) != null));
                lock (GameServer.Server.Gate)
                {
                    GameServer.Session s = GameServer.State.SessionOf(ServerHero("Marked"));
                    s.Send(MMO.WorldMap_SM_Protocol.FIELD_SM_SKILL_ARCHER_TARGET, w => w.U32(it).F32(120f).F32(50f).F32(1f).F32(0f).U16(3404).U32(0)
                        .U32(me).U8(0).I32(40).U32(60).Zeros(16).U16(0));
                    s.Send(MMO.WorldMap_SM_Protocol.FIELD_SM_SKILLSTRUCK, w => w.U32(it).U16(3404).U16(0));
                }
                Assert.True(p.Until(() => p.Do("show UI_WorldMap/UI/Common/Top_Left/UI_UserInfo/GaugeBar").Contains("lbl_Hp \"60\"")));
            }
        }

        // The first skill's button sends it; the reply starts its cool-down on the button, which refuses a touch; its hit (an event of
        // the skill's animation clip, which only the engine's animation fires: the test fires it, as the clip would)
        // strikes the wolf beside the entry.
        [Fact]
        public void TheSkillStartsItsCoolDownAndItsHitStrikesTheWolf()
        {
            using (Player p = ToField_("7175", "Caster"))
            {
                const string Skill = "UI_WorldMap/UI/Common/Bottom_Right/UI_Buttons/Btn_SKILL1";
                p.Do("wait 30", "click " + Skill, "wait 10");
                Assert.DoesNotContain("lbl_Time \"\"", p.Do("show " + Skill));
                Assert.Contains("is disabled", p.Do("click " + Skill));

                p.Do("wait 20");
                WorldMap_FieldManager.instance.GetLocalPlayerController().AniEventSkillStrike_World();
                Assert.True(p.Until(() => p.Active("UI_WorldMap/UI/Field/UI_FieldDrop/Drop_Exp/Exp0")));
                lock (GameServer.Server.Gate)
                    Assert.True(GameServer.World.Monsters[907001].Dead);
            }
        }
        // The orc struck twice strikes back twice (its ATTACK 80 of the hero's 100 HP): the hero dies, its
        // death panel shows when the die clip ends; the paid revival, then the free one bring it back where it fell, the panel closed;
        // in town the guide after a death.
        [Fact]
        public void TheOrcKillsTheHeroWhoRevivesWhereItFell()
        {
            using (Player p = ToField_("7176", "Fallen"))
            {
                const string Die = "UI_WorldMap/UI/Common/Center/UI_WorldDie";
                p.Do("wait 30", "stick 0.97 0.22 200", "wait 200", "stick 0.9 0.44 80", "wait 80"); // to the orc (165, 60)
                Assert.True(p.Until(() => p.Active("Unit_Pool/Monster_Pool/Pool_IDS_Mon_Orc/907003_30002")));
                p.Do("wait 60", Attack, "wait 80", Attack);
                Assert.True(p.Until(() => p.Active(Die), 20000));
                Assert.Contains("Text \"Revive\"", p.Do("show " + Die));

                // The paid revival costs Revival_Table's first row (10 crystals), confirmed in the cost popup; struck twice
                // more, the hero falls again.
                long crystals = ServerHero("Fallen").Goods[50000002];
                p.Do("click " + Die + "/spt_Background/btn_Revival", "wait 5");
                Assert.Contains("LabelCost \"10\"", p.Do("show UI_Common/Popup_TwoButton_Cost"));
                p.Do("click UI_Common/Popup_TwoButton_Cost/Frame/ConfirmButton");
                Assert.True(p.Until(() => !p.Active(Die) && !ServerHero("Fallen").Part<GameServer.Place>().Dead));
                Assert.Equal(crystals - 10, ServerHero("Fallen").Goods[50000002]);
                p.Do("wait 60", Attack, "wait 80", Attack);
                Assert.True(p.Until(() => p.Active(Die), 20000));

                p.Do("click " + Die + "/spt_Background/btn_Exit");
                Assert.True(p.Until(() => !p.Active(Die)));
                Assert.False(ServerHero("Fallen").Part<GameServer.Place>().Dead);

                // Back in town, the revived hero is shown the guide to grow stronger; its close button closes it.
                const string Guide = "UI_WorldMap/UI/DeadGuide(Clone)";
                p.Do("click UI_WorldMap/UI/Common/Top_Right/Btn_Exit", "click UI_WorldMap/UI/Common/Top_Right/UI_SceneExit/Btn_Top");
                Assert.True(p.Until(() => p.Active(Guide), 20000));
                Assert.Contains("lbl_HeadText \"Grow stronger\"", p.Do("show " + Guide));
                p.Do("click " + Guide + "/ButtonSet/btn_Exit", "wait 5");
                Assert.False(p.Active(Guide));
            }
        }
        // The HUD's PK icon opens the PK panel (it asks the history); the murderer mode goes to the server, which
        // shows it to the field: the hero's icon changes; the panel closes.
        [Fact]
        public void ThePkPanelSetsTheMurdererMode()
        {
            using (Player p = ToField_("7177", "Outlaw"))
            {
                const string Icon = "UI_WorldMap/UI/Common/Top_Left/UI_UserInfo/Character/spt_PKModeIcon", Pk = "UI_WorldMap/UI/PkMode(Clone)";
                p.Do("wait 10", "click " + Icon);
                Assert.True(p.Until(() => p.Active(Pk)));
                Assert.True(p.Until(() => !p.Active(Pk + "/MyPkRecord/Pk_Record/spt_Kill_Record_00")));

                p.Do("click " + Pk + "/PKSelectWindow/PKModeButton/btn_PKMode_Murderer");
                Assert.True(p.Until(() => p.Do("show " + Icon).Contains("sprite=icon_status_04")));
                Assert.Equal(3, ServerHero("Outlaw").Part<GameServer.Place>().PkMode);
                p.Do("click " + Pk + "/btn_Close", "wait 5");
                Assert.False(p.Active(Pk));
            }
        }

        // The hero's blow leaves it in battle (no portal, no dungeon) once the attack ends; the next blow kills the wolf.
        [Fact]
        public void TheHeroIsInBattleWhenItsBlowEnds()
        {
            using (Player p = ToField_("7198", "Striker"))
            {
                WorldMap_PC_Controller pc = WorldMap_FieldManager.instance.GetLocalPlayerController();
                p.Do("wait 30", Attack);
                Assert.True(p.Until(() => pc.pcState.curState == E_PC_State.ATTACK));
                pc.SetBattleState(false);
                Assert.True(p.Until(() => pc.pcState.curState != E_PC_State.ATTACK));
                Assert.True(pc.IsBattleState);
                p.Do("wait 40", Attack);
                Assert.True(p.Until(() => p.Active("UI_WorldMap/UI/Field/UI_FieldDrop/Drop_Exp/Exp0")));
            }
        }

        // The wolf that the hero walks away from leaves its detect area's targets, and stays out after a target update.
        [Fact]
        public void AWolfLeftBehindStaysOutOfTheDetectAreasTargets()
        {
            using (Player p = ToField_("7199", "Strider"))
            {
                WorldMap_PC_Controller pc = WorldMap_FieldManager.instance.GetLocalPlayerController();
                Transform wolf = WorldMap_FieldManager.instance.GetMonster(907001).transform;
                Assert.True(p.Until(() => pc.targetDetectArea.FindTarget(wolf)));
                p.Do("stick -1 0 60", "wait 70");
                Assert.False(pc.targetDetectArea.FindTarget(wolf));
                pc.targetDetectArea.UpdateTargetList();
                Assert.False(pc.targetDetectArea.FindTarget(wolf));
            }
        }

        // The quick slot and the auto-hunt: the wolf's strike back leaves the hero 70 of its 100 HP; the empty quick
        // slot's button opens the bag's consumables, where the potion is set in the slot, whose button then heals the hero.
        // The auto button starts the hunt: the hero's AI finds the wolf in its detect area and attacks it by itself until
        // it dies.
        [Fact]
        public void ThePotionOfTheQuickSlotHealsTheHeroAndTheAutoHuntKillsTheWolf()
        {
            using (Player p = ToField_("7183", "Medic"))
            {
                const string Buttons = "UI_WorldMap/UI/Common/Bottom_Right/UI_Buttons/", Bag = "InventoryManager(Clone)/Body";
                WorldMap_PC_Controller pc = WorldMap_FieldManager.instance.GetLocalPlayerController();
                p.Do("wait 30", Attack);
                Assert.True(p.Until(() => pc.unitData.hp == 70));
                p.Do("click " + Buttons + "Btn_ITEM_QUICK_SLOT1", "wait 20", "click " + Bag + "/Panel_Inven/Scroll View/ItemSlot(Clone)#2", "wait 2",
                    "click " + Bag + "/Popup_Etc/Group_EtcItemInfo/Frame/BottomGroup_Btn/Btn_Equip");
                Assert.True(p.Until(() => p.Do("show " + Buttons + "Btn_ITEM_QUICK_SLOT1").Contains("Icon sprite=icon_potion")));
                p.Do("wait 60", "click " + Buttons + "Btn_ITEM_QUICK_SLOT1");
                Assert.True(p.Until(() => pc.unitData.hp == 100));
                lock (GameServer.Server.Gate)
                    Assert.Equal(4, GameServer.Items.BagOf(ServerHero("Medic")).Count(51000001));

                p.Do("click " + Buttons + "Btn_AUTO");
                Assert.True(p.Until(() => pc.IsAuto()));
                Assert.True(p.Until(() => { lock (GameServer.Server.Gate) return GameServer.World.Monsters[907001].Dead; }, 20000));
            }
        }

        // The wolf's kill fills the transformation gauge (its EXP, the warrior's gauge of 40): the gauge button
        // lights up and transforms the hero for the demon form's time. The empty second quick slot's button opens the
        // bag's consumables, where the talisman (third, after the blessing and the potion) is set in the slot, whose
        // button then holds the hero in the talisman's buff, one talisman fewer.
        [Fact]
        public void TheWolfsKillLetsTheHeroTransformAndTheTalismanOfTheQuickSlotHoldsItsBuff()
        {
            using (Player p = ToField_("7917", "Shaman17"))
            {
                const string Shinmu = "UI_WorldMap/UI/Common/Bottom_Right/UI_InGameShinmu/btn_Shinmu", Slot = "UI_WorldMap/UI/Common/Bottom_Right/UI_Buttons/Btn_ITEM_QUICK_SLOT2";
                WorldMap_PC_Controller pc = WorldMap_FieldManager.instance.GetLocalPlayerController();
                p.Do("wait 30", Attack, "wait 40", Attack);
                Assert.True(p.Until(() => p.Active(Shinmu + "/effect_Ready")));
                p.Do("click " + Shinmu);
                Assert.True(p.Until(() => pc.buffState.CheckBuff(StateAttribute.DEMONFORM) && p.Active(Shinmu + "/effect_Active")));
                lock (GameServer.Server.Gate)
                    Assert.Equal(0, ServerHero("Shaman17").Part<GameServer.Demonform.Gauge>().Value);

                p.Do("click " + Slot, "wait 20", "click InventoryManager(Clone)/Body/Panel_Inven/Scroll View/ItemSlot(Clone)#3", "wait 2",
                    "click InventoryManager(Clone)/Body/Popup_Etc/Group_EtcItemInfo/Frame/BottomGroup_Btn/Btn_Equip");
                Assert.True(p.Until(() => p.Do("show " + Slot).Contains("Icon sprite=icon_talisman")));
                p.Do("wait 10", "click " + Slot);
                Assert.True(p.Until(() => p.Do("show UI_WorldMap/UI/Common/Top_Left/UI_UserInfo/Buff/Frame").Contains("sprite=icon_talisman")));
                Assert.True(pc.buffState.CheckTarlismanBuff());
                lock (GameServer.Server.Gate)
                    Assert.Equal(4, GameServer.Items.BagOf(ServerHero("Shaman17")).Count(51000000));
            }
        }

        // The ore vein beside the entry (World_GimmickRP, World_Gimmick: a held gathering) offers its action button to the
        // hero in its trigger; a touch starts the hold, a move cancels it; touched again and held to its end, the vein is
        // gathered: its ore reaches the drop panel and the bag.
        [Fact]
        public void TheOreVeinIsGatheredFromItsActionButtonAfterACancel()
        {
            using (Player p = ToField_("7184", "Gatherer"))
            {
                const string Button = "UI_WorldMap/UI/Common/Bottom_Right/UI_Gadget_ActionButton/btn_Gadget";
                WorldMap_PC_Controller pc = WorldMap_FieldManager.instance.GetLocalPlayerController();
                Assert.True(p.Until(() => p.Active(Button)));
                p.Do("click " + Button);
                Assert.True(p.Until(() => pc.pcState.curState == E_PC_State.ACTIVATE_GADGET));
                p.Do("stick 0 1 3");
                Assert.True(p.Until(() => { lock (GameServer.Server.Gate) return GameServer.World.Gadgets[808001].User == null; }));

                Assert.True(p.Until(() => p.Active(Button)));
                p.Do("click " + Button);
                Assert.True(p.Until(() => p.Do("show UI_WorldMap/UI/Field/UI_FieldDrop").Contains("icon_ore"), 10000));
                lock (GameServer.Server.Gate)
                    Assert.Equal(7, GameServer.Items.BagOf(ServerHero("Gatherer")).Count(51000002));
            }
        }

        // The loot of a kill: a kill adds a bead to the hero's bead row (four kills before, here); the fifth fills the
        // row into a box (FIELD_SM_ITEM_GET), which the box inventory holds, shown in town.
        [Fact]
        public void TheFifthBeadOfAKillBecomesABoxOfTheBoxInventory()
        {
            using (Player p = Player.ToLobby("7185", "Beads20"))
            {
                GameServer.GachaBoxes boxes = GameServer.Gacha.Of(ServerHero("Beads20"));
                lock (GameServer.Server.Gate)
                    new byte[] { 1, 1, 1, 1, 0 }.CopyTo(boxes.Beads, 0);
                p.Do("wait 10", ToField);
                Assert.True(p.Until(() => p.Scene == "Level_Field_A" && WorldMap_FieldManager.instance.GetLocalPlayerController() != null, 20000));

                p.Do("wait 30", Attack, "wait 40", Attack);
                Assert.True(p.Until(() => GameItem.instance.userGachaInventoryInfo.lstItem.Count == 2));
                lock (GameServer.Server.Gate)
                    Assert.Equal(new byte[5], boxes.Beads);

                p.Do("click UI_WorldMap/UI/Common/Top_Right/Btn_Exit", "click UI_WorldMap/UI/Common/Top_Right/UI_SceneExit/Btn_Top");
                Assert.True(p.Until(() => p.Scene == "Level_ComLobby_A" && WorldMapLobby.instance.GetLocalPlayerController() != null, 20000));
                Assert.Contains("spt_Item_Icon sprite=icon_box_01", p.Do("wait 10", "click UI_WorldMap/UI/Lobby/UI_Shortcut_MMO/Frame/btn_Gacha", "wait 10",
                    "show UI_WorldMap/UI/Common/Top_Right/GachaInventory/Frame/ItemList/Item_02"));
            }
        }

        // A portal in reach (10 m) and in the camera's view shows the name of where it leads under the world
        // map UI's camera (World_Portal's target row's NAME_TAG); walking away takes the tag off. The town's dungeon portal,
        // then the guild lobby's way back to town.
        [Fact]
        public void APortalInReachShowsWhereItLeadsUntilTheHeroWalksAway()
        {
            using Player p = Player.ToLobby("7190", "Seer");
            const string Tag = "UI_WorldMap/UI/Camera/WorldMap_ObjectTag(Clone)";
            p.Do("wait 10", "stick 0 -1 20", "wait 25");
            Assert.True(p.Until(() => p.Active(Tag)));
            Assert.Contains("WorldMap_ObjectTag(Clone) \"Orc Den\"", p.Do("show UI_WorldMap/UI/Camera"));
            p.Do("stick 1 0 60", "wait 70");
            Assert.Null(GameObject.Find(Tag));

            p.Do("click LobbyUI/Btn_GoToGuildLobby");
            Assert.True(p.Until(() => p.Scene == "Level_GuildLobby_A" && WorldMapLobby.instance?.GetLocalPlayerController() != null, 20000));
            p.Do("wait 30", "stick 0 -1 20", "wait 25");
            Assert.True(p.Until(() => p.Active(Tag)));
            Assert.Single(GameObject.Find("UI_WorldMap/UI/Camera").GetComponentsInChildren<UILabel>());
            Assert.Contains("WorldMap_ObjectTag(Clone) \"Town\"", p.Do("show UI_WorldMap/UI/Camera"));
        }
    }
}
