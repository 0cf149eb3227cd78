/*
 * Base for the stages of the entry flow. EntryManager calls Activate to hand itself over, then
 * Update and the UI and network callbacks; each of these does nothing unless a stage overrides it.
 * It also builds the server-selection buttons shared by the stages. OnServerList reads the world
 * and account lists from NetworkManager, picks a world to promote with GetNewWorldServer, and
 * wires buttons that send a world-select packet.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using MMO;
public class EntryComponentBase
{
	/// <summary>
	/// Set only by Activate, so subclasses must call base.Activate before using it.
	/// </summary>
	protected EntryManager entry_manager;

	public EntryComponentBase()
	{
	}

	public virtual void Activate(EntryManager entryManager)
	{
		entry_manager = entryManager;
	}

	public virtual void DeActivate()
	{
	}

	public virtual void Update()
	{
	}

	public virtual void onRequestPermissionsResult(string result_)
	{

	}

	public virtual void onChangeDeviceID()
	{
	}

	public virtual void onConfirmDownloading()
	{
	}

	public virtual void onConfirmReDownloading()
	{
	}

	public virtual void DownloadAssetBundleCancel()
	{
	}

	public virtual void OnAuth(RES_NTAuthResultEntity result)
	{
	}

	/// <summary>
	/// Prefers worlds whose eventTab is 1 and picks one of them at random. For example, eventTab
	/// values 0,1,0,1 give candidates 1 and 3, each equally likely, since Random.Range excludes its
	/// upper bound. With no such world it takes the last entry, and for an empty list it returns
	/// null.
	/// </summary>
	private RES_WorldEntity GetNewWorldServer()
	{
		List<RES_WorldEntity> lst_world = NetworkManager.instance.lst_world;
		List<int> eventWorldIndices = new List<int>();
		for (int i = 0; i < lst_world.Count; i++)
		{
			if (lst_world[i].eventTab == 1)
			{
				eventWorldIndices.Add(i);
			}
		}

		RES_WorldEntity result = null;
		if (eventWorldIndices.Count > 0)
		{
			int eventIndex = eventWorldIndices[UnityEngine.Random.Range(0, eventWorldIndices.Count)];
			result = lst_world[eventIndex];
		}
		else if (lst_world.Count > 0)
		{
			int lastIndex = lst_world.Count - 1;
			result = lst_world[lastIndex];
		}

		return result;
	}

	public virtual void OnServerList()
	{
        

        List<RES_AccountWorldListEntity> lst_account_world = NetworkManager.instance.lst_account_world;
		NGUIContainer ui_container = entry_manager.ui_container;
		bool no_login_list = lst_account_world==null || lst_account_world.Count == 0;
		if (lst_account_world != null)
		{
			// Accounts with empty nicknames are removed from NetworkManager's own list, so the
			// filter lasts beyond this call. The list counts as empty when it is null or when
			// nothing remains after filtering.
			lst_account_world.RemoveAll((RES_AccountWorldListEntity x) => string.IsNullOrEmpty(x.nickname));
			no_login_list = lst_account_world.Count == 0;
		}
        
        

        ui_container.GetNGUI<UILabel>("ButtonServerList/Label").text = CommonMethod.GetLocalText("IDS_Maintitle_Btn");
		ui_container.GetNGUI<UIButton>("ButtonServerList").gameObject.SetActive(value: true);
        // Clearing before adding keeps repeated calls from stacking handlers on the same button.
        ui_container.GetNGUI<UIButton>("ButtonServerList").onClick.Clear();
        ui_container.GetNGUI<UIButton>("ButtonServerList").onClick.Add(new EventDelegate(delegate
        {
            entry_manager.server_scroll_view.SetScrollView();
            ui_container.GetNGUI<UISprite>("ServerList").gameObject.SetActive(value: true);
            ui_container.GetNGUI<UILabel>("ServerList/SpriteHeadLine/Label").text = CommonMethod.GetLocalText("IDS_SERVER_Select");
        }));
        
        RES_WorldEntity newWorldServer = GetNewWorldServer();
		if (newWorldServer != null)
		{
			ui_container.GetNGUI<UILabel>("ButtonRecentLogin/Label").text = CommonMethod.GetLocalText("IDS_Server_Lastest_Open") + newWorldServer.worldname;
			ui_container.GetNGUI<UIButton>("ButtonRecentLogin").gameObject.SetActive(value: true);
            ui_container.GetNGUI<UIButton>("ButtonRecentLogin").onClick.Clear();
            ui_container.GetNGUI<UIButton>("ButtonRecentLogin").onClick.Add(new EventDelegate(delegate
			{
				// Disabling the button first keeps a second click from sending another
				// world-select packet while loading.
				ui_container.GetNGUI<UIButton>("ButtonRecentLogin").enabled = false;
				CommonMethod.CreateEventOpenLoading();
				WorldMap_PacketManager.instance.SendPacket(new Request_World_select(WorldMap_CM_Protocol.CM_WORLD_SELECT, newWorldServer.worldIdx));
				QuickSDKEventHandler.instance.SetGameRoleInfo(newWorldServer.realWorldID.ToString(), newWorldServer.worldname);
			}));
		}


		if (no_login_list)
		{
			ui_container.GetNGUI<UIButton>("ButtonTouch").gameObject.SetActive(value: false);
			ui_container.GetNGUI<UIButton>("ButtonLogin").gameObject.SetActive(value: false);
		}
		else
		{
			// The last server info stored on EntryManager, when present, wins over the first
			// account in the list.
			RES_AccountWorldListEntity accountWorld = lst_account_world[0];
			if (EntryManager.instance.lastServerinfo != null)
			{
				accountWorld = EntryManager.instance.lastServerinfo;
			}
         
			RES_WorldEntity recentWorldServer = NetworkManager.instance.lst_world.Find((RES_WorldEntity x) => x.worldIdx == accountWorld.worldIdx);
			// If that world is not in the world list, the login button is hidden and the method
			// returns early.
			if (recentWorldServer == null)
			{
				ui_container.GetNGUI<UIButton>("ButtonLogin").gameObject.SetActive(value: false);
				return;
			}
			ui_container.GetNGUI<UILabel>("ButtonLogin/Label").text = CommonMethod.GetLocalText("IDS_Server_Lastest_Connect") + recentWorldServer.worldname;
			ui_container.GetNGUI<UIButton>("ButtonLogin").gameObject.SetActive(value: true);
            ui_container.GetNGUI<UIButton>("ButtonLogin").onClick.Clear();
            ui_container.GetNGUI<UIButton>("ButtonLogin").onClick.Add(new EventDelegate(delegate
            {
                ui_container.GetNGUI<UIButton>("ButtonLogin").enabled = false;
                CommonMethod.CreateEventOpenLoading();
                WorldMap_PacketManager.instance.SendPacket(new Request_World_select(WorldMap_CM_Protocol.CM_WORLD_SELECT, recentWorldServer.worldIdx));
                QuickSDKEventHandler.instance.SetGameRoleInfo(recentWorldServer.realWorldID.ToString(), recentWorldServer.worldname);
            }));
		}
    }
}
