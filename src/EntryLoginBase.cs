/*
 * Runs the base login step of the entry flow. Activating it first clears account-scoped data, so
 * each new account starts empty, and then runs the shared activation. After the client version
 * check passes, EntryManager calls TCP_SERVER_READY, which makes a fresh random session token and
 * sends one of two account login packets. The world list reply becomes NetworkManager's full world
 * list plus an entry for the last world played. Then the shared server-list handling runs and the
 * loading overlay closes.
 */
using UnityEngine;
using MMO;
using Network;
using System.Collections.Generic;
using Newtonsoft.Json;
using RENNOTIA;
using System;

public class EntryLoginBase : EntryComponentBase
{
	public override void Activate(EntryManager entry_manager_)
	{
		// Account data is reset before base.Activate runs, so the shared activation starts from
		// cleared state.
		InitAccount();
		base.Activate(entry_manager_);
	}
	public virtual void InitAccount()
	{
		LogMgr.Log(LogEnum.Default, "Called InitAccount");

		StoreData.Init();
		GuildData.Reset();
		SealedMemoryData.Init();
		WayOfAsceticismData.Reset();

		// 계정이 바뀔때마다 초기화
		if (NetworkData.UserInfo.instance != null)
		{
			NetworkData.UserInfo.instance.data = null;
		}
		if (SupportManager.instance != null)
		{
			// 튜토리얼 시작 체크도 초기화
			SupportManager.instance.LoginTutorialStartCheck = false;
		}
	}
	public virtual void TCP_SERVER_READY()
	{
		LogMgr.Log(LogEnum.Default, "TCP_SERVER_READY");
		// Eight random bytes become one ulong. Its decimal string is stored as TokenID and the
		// same number goes into the login packet, so the stored token and the sent token match.
		byte[] sck = new byte[8];
		using (System.Security.Cryptography.RandomNumberGenerator cryptRandom = System.Security.Cryptography.RandomNumberGenerator.Create())
		{
			cryptRandom.GetBytes(sck);
		}
		ulong ISCK = System.BitConverter.ToUInt64(sck, 0);
		ClientNetwork.Instance.TokenID = ISCK.ToString();

		if (GameSetting.GetInstance().useServerUserID)
		{
			long user_id;
			// With server user IDs, userId must parse as a long. If it doesn't, no login packet is
			// sent at all.
			if (long.TryParse(NetworkManager.instance.userId, out user_id))
			{
				WorldMap_PacketManager.instance.SendPacket(new Request_Account_login_UserID(WorldMap_CM_Protocol.CM_ACCOUNT_LOGIN_USERID, (ulong)user_id, ISCK));
			}
			
		}
		else
		{
			WorldMap_PacketManager.instance.SendPacket(new Request_Account_login_unity(WorldMap_CM_Protocol.CM_ACCOUNT_LOGIN_UNITY, NetworkManager.instance.userId, ISCK));
		}
	}

	// 서버 리스트 받음 - [TCP]
	public void SERVER_LIST_RECEIVE_SUCCESS(Receive_World_infos data)
	{
		LogMgr.Log(LogEnum.Default, "SERVER_LIST_RECEIVE_SUCCESS");
		int world_id = data.nLastWorldId;
		NetworkManager.instance.serverID = world_id.ToString();

		List<RES_AccountWorldListEntity> all_server_list = new List<RES_AccountWorldListEntity>();
		List<RES_WorldEntity> worldList = new List<RES_WorldEntity>();

		// Every world goes into worldList. Only a world whose ID equals nLastWorldId also becomes
		// lastServerinfo and an account-world entry. If none matches, that list stays empty and
		// lastServerinfo keeps its earlier value.
		for (int i = 0; i < data.nCount; i++)
		{

			RES_WorldEntity newWorldData = new RES_WorldEntity();
			newWorldData.worldIdx = data.listWorlds[i].nWorldID;
			newWorldData.realWorldID = data.listWorlds[i].nRealWorldID;
			newWorldData.worldname = data.listWorlds[i].wstrWorldName;
			newWorldData.eventTab = data.listWorlds[i].nEventTab;
			newWorldData.worldStatus = data.listWorlds[i].nWorldStatus;

			if (world_id.Equals(data.listWorlds[i].nWorldID))
			{
				RES_AccountWorldListEntity server_data = new RES_AccountWorldListEntity();
				server_data.worldIdx = data.listWorlds[i].nWorldID;
				// The account-world entry's nickname holds the world's name.
				server_data.nickname = data.listWorlds[i].wstrWorldName;
				EntryManager.instance.lastServerinfo = server_data;

				all_server_list.Add(server_data);
			}

			worldList.Add(newWorldData);
		}

		NetworkManager.instance.lst_world = worldList;
		NetworkManager.instance.lst_account_world = all_server_list;

		base.OnServerList();
		CommonMethod.CreateEventCloseLoading();
	}
}
