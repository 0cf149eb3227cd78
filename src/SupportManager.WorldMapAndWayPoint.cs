/*
 * Builds and drives SupportManager's world-map and waypoint popups from game tables. The current
 * location is resolved upward through a chain of tables: a saved field-area index leads to a base
 * map, then its region map, then its world, then the world list. Those records fill
 * worldmapTableInfo and currWorldMapData. List builders copy table rows into mainWorldmapInfo,
 * worldmapInfo, regionmapInfo and basemapNpcInfo, and click handlers use 1-based UI positions in
 * these lists to swap the records in worldmapTableInfo before each UI rebuild. Move handlers store
 * MoveId and SelectId, which DirectWarp, WarpMove, SendPacket_GoCastle and FailCastleMove read
 * later, and requests go through WorldMap_PacketManager. The waypoint part either asks the server
 * to register an arrival or opens a popup that is built once and reused; its opening and closing
 * run on a TweenPosition, guarded by IsWayPopupOpen and WayAniState.
 */
using System.Collections.Generic;
using UnityEngine;
using RENNOTIA;
using MMO;
using System;
using UnityEngine.SceneManagement;

public partial class SupportManager : MonoBehaviour
{   
    #region WorldMap
    #region DataSetting
    /// <summary>
    /// Walks the table chain upward and returns false at the first missing record. Records found
    /// before the failure stay written, so a false result can leave worldmapTableInfo partly
    /// updated, for example with a new baseMap beside the previous regionMap.
    /// </summary>
    bool WorldMapPopupDataSetting()
    {   
        // The stored index is used directly as the key into the field area table.
        int dungeonTableId = WorldMap_Area.LoadWorldMapAreaIndex();


        TableDataFieldArea fielddata = TableManager.instance.tableDataFieldArea.GetData(dungeonTableId);
        if (fielddata == null)
        {
            LogMgr.LogError(LogEnum.Default,"SupportManager - WorldMapPopupDataSetting - TableDataFieldArea load Error");
            return false;
        }

        TableDataBaseMap basedata = TableManager.instance.tableDataBaseMap.GetData(fielddata.basemap_id);
        if (basedata == null)
        {
            LogMgr.LogError(LogEnum.Default,"SupportManager - WorldMapPopupDataSetting - TableDataBaseMap load Error");
            return false;
        }

        worldmapTableInfo.baseMap = basedata;
        // currWorldMapData keeps only the reference ids of the resolved location, while
        // worldmapTableInfo keeps the full records; the reset methods below replace records in
        // worldmapTableInfo only.
        currWorldMapData.baseMapId = basedata.reference_id;

        // baseMapIdx keeps the key used for the base map lookup, taken from the field area row.
        baseMapIdx = fielddata.basemap_id;

        TableDataRegionMap regiondata = TableManager.instance.tableDataRegionMap.GetData(basedata.region_group_id);
        if (regiondata == null)
        {
            LogMgr.LogError(LogEnum.Default,"SupportManager - WorldMapPopupDataSetting - TableDataRegionMap load Error");
            return false;
        }

        worldmapTableInfo.regionMap = regiondata;
        currWorldMapData.regionMapId = regiondata.reference_id;

        TableDataWorld worlddata = TableManager.instance.tableDataWorld.GetData(regiondata.world_group_id);
        if (worlddata == null)
        {
            LogMgr.LogError(LogEnum.Default,"SupportManager - WorldMapPopupDataSetting - TableDataWorld load Error");
            return false;
        }

        worldmapTableInfo.worldMap = worlddata;
        currWorldMapData.worldMapId = worlddata.reference_id;

        // The world list is keyed by the world record's worldList_Group_ID;
        // MainWorldMapDataSetting later reads its world_id slots.
        TableDataWorldList worldlistdata = TableManager.instance.tableDataWorldList.GetData(worldmapTableInfo.worldMap.worldList_Group_ID);
        if (worldlistdata == null)
        {
            LogMgr.LogError(LogEnum.Default,"SupportManager - WorldMapPopupDataSetting - TableDataWorldList load Error");
            return false;
        }

        worldmapTableInfo.worldMapList = worldlistdata;

        return true;
    }

    /// <summary>
    /// idx is the 1-based position from the UI, so idx 1 reads mainWorldmapInfo[0]. An idx outside
    /// 1..Count makes the list indexer throw. When the row is missing, only the error is logged and
    /// worldMap keeps its previous record.
    /// </summary>
    void WorldMapDataReset(int idx)
    {
        TableDataWorld worlddata = TableManager.instance.tableDataWorld.GetData(mainWorldmapInfo[idx-1].id);
        if (worlddata == null)
        {
            LogMgr.LogError(LogEnum.Default,"SupportManager - WorldMapDataReset - TableDataWorld load Error");
            return;
        }

        worldmapTableInfo.worldMap = worlddata;
    }

    /// <summary>
    /// Same 1-based scheme as WorldMapDataReset, but indexes worldmapInfo, the list of all region
    /// map rows.
    /// </summary>
    void RegionMapDataReset(int idx)
    {
        TableDataRegionMap regiondata = TableManager.instance.tableDataRegionMap.GetData(worldmapInfo[idx-1].id);
        if (regiondata == null)
        {
            LogMgr.LogError(LogEnum.Default,"SupportManager - RegionMapDataReset - TableDataRegionMap load Error");
            return;
        }

        worldmapTableInfo.regionMap = regiondata;
    }

    /// <summary>
    /// Same 1-based scheme, indexing regionmapInfo, which holds the base maps of the current
    /// region.
    /// </summary>
    void BaseMapDataReset(int idx)
    {
        TableDataBaseMap basedata = TableManager.instance.tableDataBaseMap.GetData(regionmapInfo[idx-1].id);
        if (basedata == null)
        {
            LogMgr.LogError(LogEnum.Default,"SupportManager - BaseMapDataReset - TableDataBaseMap load Error");
            return;
        }

        worldmapTableInfo.baseMap = basedata;
    }

    /// <summary>
    /// Rebuilds basemapNpcInfo from every object row stored under the current base map's reference
    /// id. obj.id is a running 1-based counter in dictionary enumeration order, not a table value.
    /// </summary>
    void baseMapDataSetting()
    {
        basemapNpcInfo.Clear();

        int baseMapId = worldmapTableInfo.baseMap.reference_id;

        int idx = 1;
        // Only the values are read; the inner dictionary keys are ignored.
        Dictionary<int, TableDataBaseMapObject<int>> basedictionary = TableManager.instance.tableDataBaseMapObject.GetDictionary(baseMapId);
        foreach(var item in basedictionary)
        {
            TableDataBaseMapObject<int> data = item.Value;

            baseMapNpcData obj = new baseMapNpcData();
            obj.id = idx;
            // two_key is the table key that WorldMapItemMoveButtonClick later copies into MoveId.
            obj.tbIdx = data.two_key;
            obj.name = data.name;
            obj.obj_type = data.object_type;
            obj.potal_id = data.world_potal_id;
            obj.wealth_type = data.material_type;
            obj.wealty_count = data.material_type_count;
            obj.icon = data.icon;
            obj.icon_scale_x = data.icon_scale_x;
            obj.icon_scale_y = data.icon_scale_y;
            obj.area_imgae = data.area_imgae;
            obj.area_image_offset_x = data.area_image_offset_x;
            obj.area_image_offset_y = data.area_image_offset_y;
            obj.area_image_rotation_z = data.area_image_rotation_z;
            obj.area_image_scale_x = data.area_image_scale_x;
            obj.area_image_scale_y = data.area_image_scale_y;
            obj.name_tag_id = data.name_tag_id;
            obj.name_tag_offset_x = data.name_tag_offset_x;
            obj.name_tag_offset_y = data.name_tag_offset_y;
            // node_idx, not obj.id, is what ListItemClick and WorldMapItemMoveButtonClick match
            // the UI id against.
            obj.node_idx = data.node_index;
            basemapNpcInfo.Add(obj);

            idx++;
        }
    }

    /// <summary>
    /// Scans the whole base map table and keeps rows whose region_group_id equals the current
    /// region's reference id, so this list holds the base maps of one region. Its order follows
    /// table enumeration, and BaseMapDataReset indexes it by that order.
    /// </summary>
    void RegionMapDataSetting()
    {
        regionmapInfo.Clear();

        Dictionary<int, TableDataBaseMap>.Enumerator iter = TableManager.instance.tableDataBaseMap.GetEnumerator();
        while (iter.MoveNext())
        {
            if(iter.Current.Value.region_group_id.Equals(worldmapTableInfo.regionMap.reference_id))
            {
                regionMapData obj = new regionMapData();
                obj.id = iter.Current.Value.reference_id;
                obj.name = iter.Current.Value.name;
                obj.node_no = iter.Current.Value.node_no;
                obj.limit_level = iter.Current.Value.limit_level;
                obj.scene_name = iter.Current.Value.scene_name;
                obj.bg = iter.Current.Value.bg_image;
                obj.icon = iter.Current.Value.icon;
                obj.min_lv = iter.Current.Value.min_lv;
                obj.max_lv = iter.Current.Value.max_lv;
                obj.type = iter.Current.Value.map_type;

                regionmapInfo.Add(obj);
            }
        }
    }

    /// <summary>
    /// No filter is applied here: every region map row is added, whatever the current world.
    /// RegionMapDataReset, CastleMoveButtonClick, SendPacket_GoCastle and FailCastleMove index this
    /// list, and GetWorldmapData searches it by regionCode.
    /// </summary>
    void WorldMapDataSetting()
    {
        worldmapInfo.Clear();

        Dictionary<int, TableDataRegionMap>.Enumerator iter = TableManager.instance.tableDataRegionMap.GetEnumerator();
        while (iter.MoveNext())
        {
            worldMapData obj = new worldMapData();
            obj.id = iter.Current.Value.reference_id;
            obj.name = iter.Current.Value.name;
            obj.node_no = iter.Current.Value.node_no;
            obj.limit_level = iter.Current.Value.limit_level;
            obj.bg = iter.Current.Value.bg_image;
            obj.icon = iter.Current.Value.icon;
            obj.min_lv = iter.Current.Value.min_lv;
            obj.max_lv = iter.Current.Value.max_lv;
            obj.regionType = iter.Current.Value.regionType;
            obj.regionCode = iter.Current.Value.regionCode;

            worldmapInfo.Add(obj);
        }
    }

    /// <summary>
    /// Reads exactly ten world_id slots, so the array must hold at least ten. A zero slot or an id
    /// with no world row is skipped, and later entries shift forward. For example, world_id {3, 0,
    /// 7, 0, ...} gives worlds 3 and 7 at UI positions 1 and 2.
    /// </summary>
    void MainWorldMapDataSetting()
    {
        mainWorldmapInfo.Clear();

        for(int i = 0; i < 10; i++)
        {
            int idx = worldmapTableInfo.worldMapList.world_id[i];

            if(!idx.Equals(0))
            {
                TableDataWorld worlddata = TableManager.instance.tableDataWorld.GetData(idx);
                if(worlddata != null)
                {
                    worldMapData obj = new worldMapData();
                    obj.id = worlddata.reference_id;
                    obj.name = worlddata.name;
                    obj.bg = worlddata.bgImage;

                    mainWorldmapInfo.Add(obj);
                }
            }
        }
    }

    /// <summary>
    /// Each click handler keeps the same order: it replaces one level's record, then rebuilds that
    /// level's UI, then refreshes the top button names. id is the 1-based position the reset
    /// methods expect.
    /// </summary>
    public void MainWorldMapItemClick(int id)
    {
        WorldMapDataReset(id);
        WorldMapUISetting();
        TopButtonNameSetting();
    }

    public void  WorldMapItemClick(int id)
    {
        RegionMapDataReset(id);
        SubWorldUISetting();
        TopButtonNameSetting();
    }

    public void  RegionMapItemClick(int id)
    {
        BaseMapDataReset(id);
        BaseMapUISetting();
        TopButtonNameSetting();
    }

    /// <summary>
    /// An id with no node_idx match, or a row with obj_type 0, changes nothing. List items are
    /// matched by GameObject name against id's text, so an item is selected only if it is named
    /// after its node index. Items whose obj is null are skipped.
    /// </summary>
    public void  ListItemClick(int id)
    {
        int idx = basemapNpcInfo.FindIndex(item => item.node_idx.Equals(id));
        if(idx.Equals(-1)) return;
        if(basemapNpcInfo[idx].obj_type.Equals(0)) return;

        for(int i = 0; i < ListItems.Count; i++)
        {
            if(ListItems[i].obj != null)
            {
                if(ListItems[i].obj.transform.name.Equals(id.ToString()))
                {
                    ListItems[i].Button.SetActive(true);
                    ListItems[i].Eff.SetActive(true);
                    if(worldMapPopupObject.npcNode != null)
                    {
                        // The tween scale is reset to its from value before the tween is enabled,
                        // so the selected marker animates from its start size. The tween is
                        // touched only while npcNode exists.
                        ListItems[i].NodeTw.transform.localScale = new Vector3(ListItems[i].NodeTw.from.x, ListItems[i].NodeTw.from.y, ListItems[i].NodeTw.from.z);
                        ListItems[i].NodeTw.enabled = true;
                    }
                }
                else
                {
                    ListItems[i].Button.SetActive(false);
                    ListItems[i].Eff.SetActive(false);
                    if(worldMapPopupObject.npcNode != null)
                    {
                        // Unselected items get the same scale reset, but their tween stays
                        // disabled, so they sit still at the from scale.
                        ListItems[i].NodeTw.transform.localScale = new Vector3(ListItems[i].NodeTw.from.x, ListItems[i].NodeTw.from.y, ListItems[i].NodeTw.from.z);
                        ListItems[i].NodeTw.enabled = false;
                    }
                }

            }
        }
    }

    /// <summary>
    /// Uses the same node_idx lookup and obj_type 0 exclusion as ListItemClick. MoveId becomes the
    /// row's two_key and SelectId its position in basemapNpcInfo; DirectWarp and WarpMove read the
    /// cost from that position.
    /// </summary>
    public void WorldMapItemMoveButtonClick(int id)
    {
        int idx = basemapNpcInfo.FindIndex(item => item.node_idx.Equals(id));
        if(idx.Equals(-1)) return;
        if(basemapNpcInfo[idx].obj_type.Equals(0)) return;

        int tbIdx = basemapNpcInfo[idx].tbIdx;

        MoveId = tbIdx;
        SelectId = idx;

        worldMapPopupObject.WarpCost.text = basemapNpcInfo[idx].wealty_count.ToString();

        worldMapPopupObject.Popup.SetActive(true);
        // SubPopupCloseEvent is registered as the close callback, so closing this state hides
        // Popup again.
        OpenUIPopup(UI_POPUP_STATE.WORLDMAP_MOVE, new EventDelegate(SubPopupCloseEvent));
    }

    /// <summary>
    /// Here MoveId holds the 0-based worldmapInfo position (id minus 1) and SelectId holds the
    /// 1-based id. For example, id 3 gives MoveId 2 and SelectId 3. SendPacket_GoCastle and
    /// FailCastleMove read worldmapInfo[MoveId] with this meaning.
    /// </summary>
    public void CastleMoveButtonClick(int id)
    {
        int idx = id-1;

        MoveId = idx;
        SelectId = id;

       int regionCode = worldmapInfo[idx].regionCode;
       
        WorldMap_PacketManager.instance.SendPacket(new Request_CastleInfo(regionCode));
    }
    
    /// <summary>
    /// Stores the same id in both fields, with no lookup or range check.
    /// </summary>
    public void MoveButtonClick(int id)
    {
        MoveId = id;
        SelectId = id;
    }

    /// <summary>
    /// Linear search that returns the first entry whose regionCode matches, or null if none does.
    /// When codes repeat, later entries are never returned.
    /// </summary>
    public worldMapData GetWorldmapData(int _regionCode)
    {
        worldMapData retData = null;

        for (int i = 0; i < worldmapInfo.Count; i++)
        {
            if(worldmapInfo[i].regionCode == _regionCode)
            {
                retData = worldmapInfo[i];

                break;
            }
        }

        return retData;
    }

    /// <summary>
    /// Picks the cost source by SelectId. While SelectId is below basemapNpcInfo.Count, the cost
    /// and item come from that entry; otherwise MoveId is looked up by two key in the base map
    /// object table. With five entries, SelectId 2 reads entry 2 and SelectId 5 falls through to
    /// the table. Both branches open the same cost popup: confirm runs WarpMove and there is no
    /// cancel action.
    /// </summary>
    public void DirectWarp()
    {
        if(SelectId < basemapNpcInfo.Count)
        {
            string title = CommonMethod.GetLocalText("IDS_System_Chat_Notice_001");
            string desc = CommonMethod.GetLocalText("IDS_Quest_DirectMove");
            int count = basemapNpcInfo[SelectId].wealty_count;
            int itemId = basemapNpcInfo[SelectId].wealth_type;
            string btnText = CommonMethod.GetLocalText("IDS_QuestInfo_Title_DirectMove");
            
            CommonMethod.CreateEventOpenPopupTwoButtonCost(title,desc,count,itemId,btnText,WarpMove,null,UI_Common.CostType.MATERIALITEM,false);

            return;
        }

        TableDataBaseMapObject<int> data = TableManager.instance.tableDataBaseMapObject.GetDataTwoKey(MoveId);

        string title1 = CommonMethod.GetLocalText("IDS_System_Chat_Notice_001");
        string desc1 = CommonMethod.GetLocalText("IDS_Quest_DirectMove");
        int count1 = data.material_type_count;
        int itemId1 = data.material_type;
        string btnText1 = CommonMethod.GetLocalText("IDS_QuestInfo_Title_DirectMove");
        
        CommonMethod.CreateEventOpenPopupTwoButtonCost(title1,desc1,count1,itemId1,btnText1,WarpMove,null,UI_Common.CostType.MATERIALITEM,false);
    }

    /// <summary>
    /// Relies on MoveId being the 0-based worldmapInfo position set by CastleMoveButtonClick. The
    /// region code is sent as uint, and the UI closes right after sending, without waiting for a
    /// reply.
    /// </summary>
    public void SendPacket_GoCastle()
    {
        int regionCode = worldmapInfo[MoveId].regionCode;

        WorldMap_PacketManager.instance.SendPacket( new Request_DungeonPortalWarp(WorldMap_CM_Protocol.CM_MAP_DUNGEON_PORTALWARP, (uint)regionCode) );
        CloseUI();
    }

    /// <summary>
    /// The localized region name from worldmapInfo[MoveId] is inserted into the description.
    /// Confirm and cancel both close the UI, and the popup state is registered without a close
    /// callback.
    /// </summary>
    public void FailCastleMove()
    {
        string desc = CommonMethod.GetLocalText("IDS_Map_CastleDesc", CommonMethod.GetLocalText(worldmapInfo[MoveId].name));
        string title = CommonMethod.GetLocalText("IDS_Map_CastleTitle");

        CommonMethod.CreateEventOpenTitlePopup_OneBtn(desc, title, true, new UICommonEvent.OnClickConfirm((SubPopupClose)), new UICommonEvent.OnClickCancel((SubPopupClose)));
        
        OpenUIPopup(UI_POPUP_STATE.WORLDMAP_MOVE, null);
    }

    void SubPopupClose()
    {
        CloseUI();
    }

    void SubPopupCloseEvent()
    {
        worldMapPopupObject.Popup.SetActive(false);
    }

    /// <summary>
    /// Pathfinds instead of warping. The destination scene is the current base map's scene, and the
    /// position is the end point of the portal linked to basemapNpcInfo[SelectId], so SelectId must
    /// be a valid position in that list. AutoMoveCh is set and all UI is closed only when
    /// Call_PathFind accepts the request.
    /// </summary>
    void BaseMove()
    {
        PathGoTo param = new PathGoTo();
        param.destSceneName = worldmapTableInfo.baseMap.scene_name.ToString();

        int pothalid = basemapNpcInfo[SelectId].potal_id;
        TableDataPortal data = TableManager.instance.tableDataPortal.GetData(pothalid);
        param.position = data.endPos;

        if(!QuestGuideManager.instance.Call_PathFind(param))
        {
            return;
        }

        AutoMoveCh = true;
        CloseUIAll();
    }

    /// <summary>
    /// The warp is refused with a tooltip when GetTicketCount is below the cost. The table
    /// comparison is evaluated whenever the first part is false, including when the list entry is
    /// affordable, so MoveId must also resolve to a row by two key. For example, list cost 3 with 5
    /// tickets still checks the table row's cost.
    /// </summary>
    void WarpMove()
    {      
        if((SelectId < basemapNpcInfo.Count && basemapNpcInfo[SelectId].wealty_count > GetTicketCount())
            || TableManager.instance.tableDataBaseMapObject.GetDataTwoKey(MoveId).material_type_count > GetTicketCount())
        {
            CommonMethod.CreateEventOpenTooltip(CommonMethod.GetLocalText("IDS_System_TeleportFail"));

            return;
        }
        

        // The scene type picks the protocol: field scenes use the field action and the four
        // lobby-type scenes use the lobby one. Any other scene sends nothing, yet the quest step
        // and the UI close below still run.
        E_SceneType sceneType = GlobalUtil.GetApplicationLoaded_SceneType();
        if (sceneType == E_SceneType.FIELD )
        {
            WorldMap_PacketManager.instance.SendPacket(new Request_DirectMove(WorldMap_CM_Protocol.FIELD_CM_ACTION_DIRECTMOVE, MoveId));
        }
        else if (sceneType == E_SceneType.PRIVATELOBBY || sceneType == E_SceneType.LOBBY || sceneType == E_SceneType.GUILDLOBBY || sceneType == E_SceneType.BASE)
        {
            WorldMap_PacketManager.instance.SendPacket(new Request_DirectMove(WorldMap_CM_Protocol.LOBBY_CM_MAP_DIRECTMOVE, MoveId));
        }

        // An active quest (id other than -1) is flagged to resume auto start after the warp;
        // otherwise navigation is stopped.
        if (NetworkData.UserInfo.instance.GetCurrentQuestID() != -1)
            QuestGuideManager.instance.SetQuestWarpAfter_AutoStart(true, NetworkData.UserInfo.instance.GetCurrentQuestID());
        else QuestGuideManager.instance.Naigation_Stop(eSTATUSPLAYER_AUTOPILOT.EVENT_CLICK, -1, false, true);

        CloseUIAll();
    }

    /// <summary>
    /// The three filter buttons differ only in the NPC_Info_Type they pass.
    /// </summary>
    void NpcButtonClick()
    {
        BaseMapNpcListSetting(NPC_Info_Type.NPC);
    }

    void MonsterButtonClick()
    {
        BaseMapNpcListSetting(NPC_Info_Type.MONSTER);
    }

    void OtherButtonClick()
    {
        BaseMapNpcListSetting(NPC_Info_Type.OTHER);
    }

    /// <summary>
    /// Replaces worldmapQuestLst with a new list of quest markers built from the active quest list.
    /// Quests in the REGISTER scroll slot and quests with no table row are skipped.
    /// </summary>
    void QuestDataSetting()
    {
        worldmapQuestLst = new List<WorldmapQuestData>();
        List<QuestInfo> activeQuestInfo = UI_WorldQuest_Manager.instance.listQuestInfo;

        for (int i = 0; i < activeQuestInfo.Count; i++)
        {
            if (activeQuestInfo[i].eSlotScroll.Equals(eQuestSlot_Scroll.REGISTER))  continue;

            int qid = activeQuestInfo[i].QuestID;

                TableDataQuestMMO quest = TableManager.instance.tableDataQuestMMO.GetData(qid);
                if (quest != null)
                {
                    WorldmapQuestData data = new WorldmapQuestData();

                    // A completed quest marks WorldMapCompleteID and an open one marks
                    // WorldMapTargetID; an id of 0 means no marker, and the quest is skipped.
                    if (activeQuestInfo[i].Complete)
                    {
                        if(quest.WorldMapCompleteID.Equals(0))
                        {
                            continue;
                        }
                        
                        data.Npc_Id = quest.WorldMapCompleteID;
                        // The marker id is a base map object two key, resolved upward from base
                        // map to region map to world.
                        data.BaseMap_Id = getBaseMapId(data.Npc_Id);
                        data.RegionMap_Id = getRegionMapId(data.BaseMap_Id);
                        data.WorldMap_Id = GetWorldMaId(data.RegionMap_Id);

                        worldmapQuestLst.Add(data);
                    }
                    else
                    {
                        if(quest.WorldMapTargetID.Equals(0))
                        {
                            continue;
                        }

                        data.Npc_Id = quest.WorldMapTargetID;
                        data.BaseMap_Id = getBaseMapId(data.Npc_Id);
                        data.RegionMap_Id = getRegionMapId(data.BaseMap_Id);
                        data.WorldMap_Id = GetWorldMaId(data.RegionMap_Id);

                        worldmapQuestLst.Add(data);
                    }
                }            
        }
    }

    /// <summary>
    /// Each of the three upward lookups returns 0 for a missing row, and that 0 is then used as the
    /// key at the next level.
    /// </summary>
    int getBaseMapId(int baseMapObjId)
    {
        int baseMapId = 0;
        TableDataBaseMapObject<int> data = TableManager.instance.tableDataBaseMapObject.GetDataTwoKey(baseMapObjId);
        if(data != null)
        {
            baseMapId = data.reference_id;
        }

        return baseMapId;
    }

    int getRegionMapId(int baseMapid)
    {
        int regionMapId = 0;
        TableDataBaseMap data = TableManager.instance.tableDataBaseMap.GetData(baseMapid);
        if(data != null)
        {
            regionMapId = data.region_group_id;
        }

        return regionMapId;
    }

    int GetWorldMaId(int regionMapId)
    {
        int worldMapId = 0;
        TableDataRegionMap data = TableManager.instance.tableDataRegionMap.GetData(regionMapId);
        if(data != null)
        {
            worldMapId = data.world_group_id;
        }

        return worldMapId;
    }
    #endregion
    #region WayPoint
    void WayPointInit()
    {
        WayPointDataSetting();
    }

    /// <summary>
    /// Entry point for a waypoint interaction. An open quest info popup is closed first, and
    /// nothing further happens while IsSupport() is true. Only a waypoint already in lstMyWayPoint
    /// opens the UI directly. An unknown waypoint, or any waypoint when the list is empty, sends an
    /// arrive request whose protocol depends on the scene type; any other scene type sends nothing.
    /// </summary>
    public void OpenWayPoint(int id)
    {
        if(UI_WorldQuest_Info.instance != null && UI_WorldQuest_Info.instance.IsQuestInfo)
        {
            instance.CloseUI((int)UI_POPUP_STATE.QUEST_INFO);
        }

        if(IsSupport())
        {
            return;
        }

        CurrentWayId = id;

        if(lstMyWayPoint.Count > 0)
        {
            if(!lstMyWayPoint.Contains(id))
            {
                E_SceneType sceneType = GlobalUtil.GetApplicationLoaded_SceneType();
                if (sceneType == E_SceneType.FIELD)
                {
                    WorldMap_PacketManager.instance.SendPacket(new Request_WayPointArrive(WorldMap_CM_Protocol.FIELD_CM_WAYPOINT_ARRIVE, id));
                }
                else if (sceneType == E_SceneType.PRIVATELOBBY || sceneType == E_SceneType.LOBBY || sceneType == E_SceneType.GUILDLOBBY || sceneType == E_SceneType.BASE)
                {
                    WorldMap_PacketManager.instance.SendPacket(new Request_WayPointArrive(WorldMap_CM_Protocol.LOBBY_CM_WAYPOINT_ARRIVE, id));
                }
            }
            else 
            {
                OpenWayPointUI();
            }
        }
        else
        {
            E_SceneType sceneType = GlobalUtil.GetApplicationLoaded_SceneType();
            if (sceneType == E_SceneType.FIELD)
            {
                WorldMap_PacketManager.instance.SendPacket(new Request_WayPointArrive(WorldMap_CM_Protocol.FIELD_CM_WAYPOINT_ARRIVE, id));
            }
            else if (sceneType == E_SceneType.PRIVATELOBBY || sceneType == E_SceneType.LOBBY || sceneType == E_SceneType.GUILDLOBBY || sceneType == E_SceneType.BASE)
            {
                WorldMap_PacketManager.instance.SendPacket(new Request_WayPointArrive(WorldMap_CM_Protocol.LOBBY_CM_WAYPOINT_ARRIVE, id));
            }
        }        
    }

    /// <summary>
    /// Starts the closing animation: the camera moves back, chat restarts for the active scene, and
    /// the frame tween plays in reverse. IsWayPopupOpen stays true until CloseAniEnd runs. Unlike
    /// CloseWayPointSub, this path skips the WayAniState check and sets WayAniState itself.
    /// </summary>
    public void CloseWayPoint()
    {
        if(IsWayPopupOpen)
        {
            CameraMove(false);
            UI_Chatting.instance.StartChat_UI(SceneManager.GetActiveScene().name);

            EventDelegate evtDel = new EventDelegate(CloseAniEnd);

            // SetOnFinished replaces whatever callback was attached before, so CloseAniEnd runs
            // when the reverse play finishes.
            wayPointPopupObject.twCom.SetOnFinished(evtDel);
            
            WayAniState = true;
            wayPointPopupObject.twCom.PlayReverse();

            instance.CloseUI((int)UI_POPUP_STATE.WAY_POINT);
        }
    }

    /// <summary>
    /// Clears both flags and hides the body rather than destroying it, so CreateWayPoinUI later
    /// only reactivates it.
    /// </summary>
    void CloseAniEnd()
    {
        EventDelegate evtDel = new EventDelegate(CloseAniEnd);

        wayPointPopupObject.twCom.RemoveOnFinished(evtDel);

        IsWayPopupOpen = false;
        WayAniState = false;

        wayPointPopupObject.PopupBody.SetActive(false);
    }

    /// <summary>
    /// Flags are set first so CloseWayPointSub ignores taps while the tween runs. The body is
    /// created or reactivated before the list items, and onFinished is cleared so no close callback
    /// from an earlier cycle fires when the forward play ends. WayCloseEvent becomes the close
    /// callback for this popup state.
    /// </summary>
    void OpenWayPointUI()
    {
        IsWayPopupOpen = true;
        WayAniState = true;
        UI_Chatting.instance.StopChat_UI();
        CreateWayPoinUI();
        CreateListItem();

        wayPointPopupObject.twCom.onFinished.Clear();

        EventDelegate evtDel = new EventDelegate(WayPointUIOpenEnd);

        wayPointPopupObject.twCom.SetOnFinished(evtDel);
        
        wayPointPopupObject.twCom.PlayForward();
        CameraMove(true);
        instance.OpenUIPopup(UI_POPUP_STATE.WAY_POINT,new EventDelegate(WayCloseEvent));
    }

    /// <summary>
    /// Runs the same reverse animation as the other close paths, but does not call CloseUI and
    /// leaves WayAniState unchanged.
    /// </summary>
    void WayCloseEvent()
    {
        if(IsWayPopupOpen)
        {
            CameraMove(false);
            UI_Chatting.instance.StartChat_UI(SceneManager.GetActiveScene().name);

            EventDelegate evtDel = new EventDelegate(CloseAniEnd);

            wayPointPopupObject.twCom.SetOnFinished(evtDel);
            
            wayPointPopupObject.twCom.PlayReverse();
        }
    }

    /// <summary>
    /// Marks the opening animation as finished; clearing WayAniState is what lets CloseWayPointSub
    /// respond.
    /// </summary>
    void WayPointUIOpenEnd()
    {
        EventDelegate evtDel = new EventDelegate(WayPointUIOpenEnd);

        wayPointPopupObject.twCom.RemoveOnFinished(evtDel);

        WayAniState = false;
    }

    /// <summary>
    /// Builds the popup only when wayPointPopupObject is null, caching its parts; later calls only
    /// reactivate PopupBody. Each missing child or component logs and returns, leaving
    /// wayPointPopupObject set but partly filled, so later calls take the reactivate branch.
    /// </summary>
    void CreateWayPoinUI()
    {
        if(wayPointPopupObject == null)
        {
            Transform tf = null;

            wayPointPopupObject = new WayPointPopupObj();
            wayPointPopupObject.PopupBody = Instantiate(RENNOTIA.AssetBundleManager.instance.Load("Prefabs/OutGame/OutGameEtc/UI_WayPoint", true)) as GameObject;

            if(wayPointPopupObject.PopupBody == null)
            {
                LogMgr.LogError(LogEnum.Default,"SupportManager - OpenWayPointUI- CreateWayPoinUI Object Load Error");
                return;
            }

            // The local position is saved before reparenting and reapplied after, so the prefab's
            // own offset holds under this object.
            Vector3 worldmapPopupBodyPos = new Vector3(wayPointPopupObject.PopupBody.transform.localPosition.x, wayPointPopupObject.PopupBody.transform.localPosition.y, wayPointPopupObject.PopupBody.transform.localPosition.z);
            wayPointPopupObject.PopupBody.transform.parent = this.transform;
            wayPointPopupObject.PopupBody.transform.localPosition = worldmapPopupBodyPos;

            tf = null;
            tf = wayPointPopupObject.PopupBody.transform.Find("Camera/Anchor/Frame/WayBack");
            if(tf == null)
            {
                LogMgr.LogError(LogEnum.Default,"SupportManager - OpenWayPointUI- CreateWayPoinUI - Camera/Frame/WayBack is null");
                return;
            }

            UIButton topButton = tf.GetComponent<UIButton>();
            if(topButton == null)
            {
                LogMgr.LogError(LogEnum.Default,"SupportManager - OpenWayPointUI- CreateWayPoinUI - Camera/Frame/WayBack - UIButton Component is null");
                return;
            }

            // The back button and the close button share one delegate, both routed to
            // CloseWayPointSub.
            EventDelegate evtCloseDel = new EventDelegate(CloseWayPointSub);
            topButton.onClick.Add(evtCloseDel);

            tf = null;
            tf = wayPointPopupObject.PopupBody.transform.Find("Camera/Anchor/Frame/CloseButton");
            if(tf == null)
            {
                LogMgr.LogError(LogEnum.Default,"SupportManager - OpenWayPointUI- CreateWayPoinUI - Camera/Frame/CloseButton is null");
                return;
            }

            topButton = null;
            topButton = tf.GetComponent<UIButton>();
            if(topButton == null)
            {
                LogMgr.LogError(LogEnum.Default,"SupportManager - OpenWayPointUI- CreateWayPoinUI - Camera/Frame/CloseButton - UIButton Component is null");
                return;
            }

            topButton.onClick.Add(evtCloseDel);

            tf = null;
            tf = wayPointPopupObject.PopupBody.transform.Find("Camera/Anchor/Frame/ScrollViewPoint");
            if(tf == null)
            {
                LogMgr.LogError(LogEnum.Default,"SupportManager - OpenWayPointUI- CreateWayPoinUI - Camera/Frame/ScrollViewPoint is null");
                return;
            }

            wayPointPopupObject.ScrollObj = tf.GetComponent<UIScrollView>();
            if (wayPointPopupObject.ScrollObj == null)
            {
                LogMgr.LogError(LogEnum.Default,"SupportManager - OpenWayPointUI- CreateWayPoinUI - Camera/Frame/ScrollViewPoint - UIScrollView Component is null");
                return;
            }

            tf = null;
            tf = wayPointPopupObject.ScrollObj.transform.Find("Grid");
            if (tf == null)
            {
                LogMgr.LogError(LogEnum.Default,"SupportManager - OpenWayPointUI- CreateWayPoinUI - Camera/Frame/ScrollViewPoint/Grid is null");
                return;
            }

            wayPointPopupObject.scrollGrid = tf.GetComponent<UIGrid>();
            if (wayPointPopupObject.scrollGrid == null)
            {
                LogMgr.LogError(LogEnum.Default,"SupportManager - OpenWayPointUI- CreateWayPoinUI - Camera/Frame/ScrollViewPoint/Grid - UIGrid Component is null");
                return;
            }

            // The open/close tween sits on the Frame object itself.
            wayPointPopupObject.twCom = wayPointPopupObject.PopupBody.transform.Find("Camera/Anchor/Frame").GetComponent<TweenPosition>();
            if (wayPointPopupObject.twCom == null)
            {
                LogMgr.LogError(LogEnum.Default,"SupportManager - OpenWayPointUI- CreateWayPoinUI - Camera/Frame - TweenPosition Component is null");
                return;
            }
        }
        else
        {
            wayPointPopupObject.PopupBody.SetActive(true);
        }
    }

    /// <summary>
    /// Button handler. It does nothing while the popup is closed or while WayAniState is set. It
    /// does not set WayAniState itself, and it also calls CloseUI for the waypoint state.
    /// </summary>
    void CloseWayPointSub()
    {
        if(!IsWayPopupOpen)
            return;

        if(WayAniState)
            return;

        CameraMove(false);
        UI_Chatting.instance.StartChat_UI(SceneManager.GetActiveScene().name);

        EventDelegate evtDel = new EventDelegate(CloseAniEnd);

        wayPointPopupObject.twCom.SetOnFinished(evtDel);
        
        wayPointPopupObject.twCom.PlayReverse();

        instance.CloseUI((int)UI_POPUP_STATE.WAY_POINT);
    }

    /// <summary>
    /// Destroys the instantiated body and drops every cached reference, so the next CreateWayPoinUI
    /// builds again from the prefab.
    /// </summary>
    void DestroyWayObj()
    {
        if (wayPointPopupObject != null)
        {
            Destroy(wayPointPopupObject.PopupBody);
            wayPointPopupObject.PopupBody = null;

            wayPointPopupObject.ScrollObj = null;
            wayPointPopupObject.scrollGrid = null;
            wayPointPopupObject.twCom = null;

            wayPointPopupObject = null;
        }   
    }

    /// <summary>
    /// Destroys each list item's GameObject, then empties wayListItems so stale entries are not
    /// reused.
    /// </summary>
    void ClearWayItem()
    {
        for(int i = 0; i < wayListItems.Count; i++)
        {
            Destroy(wayListItems[i].MainObj.gameObject);
        }

        wayListItems.Clear();
    }
    #endregion
    #endregion
}
