using System;
using MMO;
using UnityEngine;

namespace Game.Tests
{
    /// <summary>
    /// The lobby scene as the item jobs meet it: the tables, the item store (GameItem), the
    /// inventory manager (prefab Inventory/InventoryManager, initialized as SupportManager does), the
    /// packet manager on the NetworkManager object and the lobby, which sets its packet process.
    /// The manager arrives locked, as after character select, so the lobby makes no new connection.
    /// </summary>
    internal static class ItemTestWorld
    {
        public static WorldMapLobby StartLobby()
        {
            TableTestData.StartWorld();
            AddPacketManager().PacketProcessLock(true);
            return MakeLobbyScene();
        }

        /// <summary>
        /// The lobby on a live connection: the packet manager joins the test server on this
        /// machine first (as at login), then the lobby scene is made on that connection.
        /// </summary>
        public static System.Net.Sockets.NetworkStream StartConnectedLobby()
        {
            TableTestData.StartWorld();
            WorldMap_PacketManager manager = AddPacketManager();
            System.Net.Sockets.NetworkStream stream = FakeGameServer.Shared.AcceptWhileRunning();
            manager.PacketProcessLock(true);
            MakeLobbyScene();
            return stream;
        }

        static WorldMap_PacketManager AddPacketManager()
        {
            NetworkManager network = NetworkManager.instance;
            network.mobileWorldMapIP = "127.0.0.1";
            network.editorWorldMapIP = "127.0.0.1";
            network.worldMap_Lobby_Port = FakeGameServer.Shared.Port;
            return network.gameObject.AddComponent<WorldMap_PacketManager>();
        }

        static WorldMapLobby MakeLobbyScene()
        {

            MakeWorldMapUI();
            new GameObject("TutorialManager").AddComponent<TutorialManager>().Initialize();
            MakeSoundManager();
            new GameObject("MainCameraManager");
            new GameObject("GameItem").AddComponent<GameItem>();
            new GameObject("InventoryManager").AddComponent<UI_CharManagement>().Initialize();
            return new GameObject("WorldMapLobby").AddComponent<WorldMapLobby>();
        }

        /// <summary>
        /// The world map UI root (kept across the world map scenes) with the children its Awake
        /// finds; the lobby's nickname manager hangs the nicknames under UI/NickNames.
        /// </summary>
        static UI_WorldMap MakeWorldMapUI()
        {
            var root = new GameObject("UI_WorldMap");
            foreach (string path in new[] { "UI/Lobby", "UI/Field/DamageUI", "UI/UI_MainCategory", "UI/Panel_Dungeon", "UI/Panel_BG",
                "UI/NickNames", "UI/QuestMarkes", "UI/Common/Bottom_Right/UI_InGameAction", "UI/Common/Bottom_Right/UI_InGameShinmu",
                "UI/Common/Top_Right/PvPModeRight", "UI/Common/Center/PvPModeCenter", "UI/Common/Top_Left/PvPModeLeft/Frame/RankInfo" })
                Child(root.transform, path);
            Transform pvp = root.transform.Find("UI/Common/Top_Left/PvPModeLeft");
            pvp.gameObject.AddComponent<UI_PvpArena>();
            pvp.Find("Frame").gameObject.AddComponent<TweenPosition>();
            return root.AddComponent<UI_WorldMap>();
        }

        /// <summary>The sound prefab: its serialized music source, effect pool size and effect parent.</summary>
        static void MakeSoundManager()
        {
            var go = new GameObject("SoundManager");
            go.SetActive(false);
            SoundManager sound = go.AddComponent<SoundManager>();
            sound.fxSounds = new AudioSource[2];
            sound.musicSound = go.AddComponent<AudioSource>();
            sound.effectSoundParent = Child(go.transform, "FX").gameObject;
            go.SetActive(true);
        }

        static Transform Child(Transform parent, string path)
        {
            foreach (string name in path.Split('/'))
            {
                Transform child = parent.Find(name);
                if (child == null)
                {
                    child = new GameObject(name).transform;
                    child.parent = parent;
                }
                parent = child;
            }
            return parent;
        }

        /// <summary>A server frame decoded and handed on as ClientNetwork hands it.</summary>
        public static void Receive(WorldMap_SM_Protocol id, byte[] body)
        {
            WorldMap_PacketManager.instance.SetPacket(MMO.Packet_Encoder.GetPackets(MmoPacketTests.Frame(id, body)));
        }

        /// <summary>One 79-byte equipment record of the inventory packets.</summary>
        public static byte[] EquipRecord(ulong uniqueId, uint itemId, byte level, byte enchant, byte itemLock)
        {
            var record = new byte[CSPACKET_EQUIPITEMINFO._SIZE];
            BitConverter.GetBytes(uniqueId).CopyTo(record, 0);
            BitConverter.GetBytes(itemId).CopyTo(record, 8);
            record[12] = 1;
            record[13] = level;
            record[18] = enchant;
            record[78] = itemLock;
            return record;
        }

        /// <summary>The equipment list of the login (SM_INVEN_EQUIP_INFO): a 2-byte count, then the records.</summary>
        public static void ReceiveEquipList(params byte[][] records)
        {
            var body = new System.Collections.Generic.List<byte>();
            body.AddRange(BitConverter.GetBytes((ushort)records.Length));
            foreach (byte[] record in records)
                body.AddRange(record);
            Receive(WorldMap_SM_Protocol.SM_INVEN_EQUIP_INFO, body.ToArray());
        }
    }
}
