/*
 * Popup for travelling to a map object chosen by baseMapObjID. BaseMove either leaves a special
 * map or walks there by path-finding. WarpMove spends tickets on an instant move sent to the
 * server. Init must run first: it loads currMovePoint, which both moves read, and opens the popup
 * with CloseEvent as its close callback.
 */
using UnityEngine;

public class UI_CommonMovePopup : MonoBehaviour
{
	public UILabel TitleLabel;
	public UILabel InfoLabel;
	public UILabel BaseMoveLabel;
	public UILabel WarpMoveLabel;
	public UILabel TicketCountLabel;

	/// <summary>
	/// Loaded by Init. BaseMove and WarpMove both dereference it.
	/// </summary>
	private TableDataBaseMapObject<int> currMovePoint = null;
	public void Init(string value , int baseMapObjID)
	{
		currMovePoint = TableManager.instance.tableDataBaseMapObject.GetDataTwoKey(baseMapObjID);
		
		// On a failed lookup the object destroys itself before it is registered as a popup.
		if(currMovePoint == null)
		{
			// 현재 클릭 탄 이동 포인트가 없다
			Debug.LogWarning("baseMapObjectTable Id error = " + baseMapObjID);
            GameObject.Destroy(this.gameObject);
            return;
		}

		TitleLabel.text = CommonMethod.GetLocalText("IDS_System_Chat_Notice_001");
		InfoLabel.text = value;

		BaseMoveLabel.text = CommonMethod.GetLocalText("IDS_MAP_Select_teleport");
		WarpMoveLabel.text = CommonMethod.GetLocalText("IDS_MAP_Select_instantteleport");
		// The same count is compared against the player's tickets in WarpMove.
		TicketCountLabel.text = currMovePoint.material_type_count.ToString();

        SupportManager.instance.OpenUIPopup(UI_POPUP_STATE.WARP_MOVE_POPUP, new EventDelegate(CloseEvent), null);
	}

	public void BaseMove()
	{
		#region 현재 맵이 공성 , 채굴 , 성내 (채굴 장소) 일때는 마을로 바로 이동
		// 공성 성남 채굴 장소 및 마을로 바로 이동
		bool isField = false;
		bool isBase = false;

		// MINE, PVP and CASTLE sub-scenes count as field maps, and GUILD_RAID and GUILDLOBBY
		// scenes count as base. Either case skips path-finding and leaves the special map instead.
		switch(GlobalUtil.GetApplicationLoaded_SubSceneType())
		{
			case E_FIELDSCENE_SUBTYPE.MINE:
			case E_FIELDSCENE_SUBTYPE.PVP:
			case E_FIELDSCENE_SUBTYPE.CASTLE:
				isField = true;
				break;
		}

		if(GlobalUtil.GetApplicationLoaded_SceneType() == E_SceneType.GUILD_RAID ||
           GlobalUtil.GetApplicationLoaded_SceneType() == E_SceneType.GUILDLOBBY)
			isBase = true;

		// 바로 엔피씨 마을로 이동
		if(isField || isBase)	
		{
			SupportManager.instance.CloseUI(0);

            // Only the base case switches the lobby type back to MMO before leaving.
            if(isBase)
				UI_Common.instance.curLobbyType = UI_LOBBY_TYPE.MMO;
			
			if(UI_Shortcut_MMO.instance != null)
            	UI_Shortcut_MMO.instance.OnClickSpecialMapLeave();
			
			return;
		}
		#endregion
		#region 일반 필드 맵 or 타운
		TableDataBaseMap base_map_table = null;

		// reference_id picks the destination map, and world_potal_id picks the portal whose endPos
		// becomes the path target.
		base_map_table = TableManager.instance.tableDataBaseMap.GetData(currMovePoint.reference_id);
		if (base_map_table != null)
		{
			PathGoTo pathGoTo = new PathGoTo();

			pathGoTo.destSceneName = base_map_table.scene_name.ToString();
			int portalTableID = currMovePoint.world_potal_id;
			TableDataPortal tdp = TableManager.instance.tableDataPortal.GetData(portalTableID);

			pathGoTo.position = tdp.endPos;

			// If path-finding refuses, the popup stays open and no move is recorded.
			if (!QuestGuideManager.instance.Call_PathFind(pathGoTo))
				return;
			
			SupportManager.instance.MoveButtonClick(currMovePoint.two_key);
			SupportManager.instance.CloseUIAll();
		}
		#endregion

	}

	public void WarpMove()
	{
		// For example, a cost of 3 with 2 tickets shows the failure tooltip and sends nothing.
		if(currMovePoint.material_type_count > SupportManager.instance.GetTicketCount())
		{
			string msg = CommonMethod.GetLocalText("IDS_System_TeleportFail");
			CommonMethod.CreateEventOpenTooltip(msg);
			return;
		}

		// FIELD scenes use the field protocol, and the lobby-type scenes and BASE use the lobby
		// protocol. Other scene types send no packet, but navigation still stops and the UI still
		// closes.
		switch(GlobalUtil.GetApplicationLoaded_SceneType())
		{
			case E_SceneType.FIELD:
				WorldMap_PacketManager.instance.SendPacket(new MMO.Request_DirectMove(MMO.WorldMap_CM_Protocol.FIELD_CM_ACTION_DIRECTMOVE ,currMovePoint.two_key));
				break;
			case E_SceneType.PRIVATELOBBY:
			case E_SceneType.LOBBY:
			case E_SceneType.GUILDLOBBY:
			case E_SceneType.BASE:
				WorldMap_PacketManager.instance.SendPacket(new MMO.Request_DirectMove(MMO.WorldMap_CM_Protocol.LOBBY_CM_MAP_DIRECTMOVE, currMovePoint.two_key));
				break;
		}

        // Auto-pilot is stopped so that navigation does not continue after the warp request.
        QuestGuideManager.instance.Naigation_Stop(eSTATUSPLAYER_AUTOPILOT.EVENT_CLICK);
		SupportManager.instance.CloseUIAll();
	}

    void CloseEvent()
    {
        GameObject.Destroy(this.gameObject);
    }
    
    public void CloseButtonClick()
    {
        SupportManager.instance.CloseUI(0);
    }
}
