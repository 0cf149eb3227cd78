/*
 * Shows a floating name tag for a portal and moves the local player through it. The tag is built
 * once the player comes within 10 units, tracked on screen each frame and destroyed when the
 * player walks away. Walking into the trigger checks the player's state, navigation target, battle
 * state and dungeon access, then warps with or without the packet manager. TriggerStart is the
 * other entry point: it caches the local controller in _fieldCon_Exception or _lobbyCon_Exception,
 * and EventPartyMove and the Send*_Exception callbacks later read that cache and clear it once a
 * warp request is sent. OnTriggerStay and OnTriggerExit keep triggerStay in step with whether the
 * local player is inside the collider.
 */
using System;
using UnityEngine;
using MMO;

// PC와 Trigger사이의 충돌 처리.
public class PortalTrigger : MonoBehaviour
{
    /// <summary>
    /// Row key into the portal table; 0 marks an unused portal, which Awake disables and Update and
    /// TriggerStart ignore.
    /// </summary>
    public int portalIndex;
    /// <summary>
    /// Filled from the portal table row in Awake, together with warpTargetPos below; both keep
    /// their defaults when the row is missing.
    /// </summary>
    protected int warpAreaIndex = 0;
    protected Vector3 warpTargetPos = default(Vector3);
    /// <summary>
    /// Offset from the portal's position to where the tag is drawn, read from the table's offset
    /// column by PivotSetting.
    /// </summary>
    protected Vector3 pivot = default(Vector3);

    /// <summary>
    /// World anchor the tag follows; Awake sets it to this object's transform.
    /// </summary>
    protected Transform uiNameTransform = null;

    /// <summary>
    /// Parent the tag is reparented under, found under the world map UI at the path "UI/Camera".
    /// </summary>
    protected Transform uiParent = null;
    /// <summary>
    /// Transform of the instantiated tag; Update treats a non-null value as "tag already built" and
    /// a null value as "try to build one".
    /// </summary>
    protected Transform uiTransform = null;

    protected UILabel potalLable = null;

    // 호출되는 Return 값.
    protected EventManager.Event _tooltipevent = null;

    // 이동 후 게임씬 상태 코드.
    protected int nextRegionCode = 0;

    // Error.
    WorldMap_PC_Controller _fieldCon_Exception = null;
    /// <summary>
    /// Controllers cached by TriggerStart for EventPartyMove and the Send*_Exception callbacks,
    /// which set them back to null after sending a request.
    /// </summary>
    WorldMap_PC_LobbyController _lobbyCon_Exception = null;

    protected virtual void Awake()
    {
        // Index 0 turns the whole object off, so no trigger or Update work runs for it.
        if (portalIndex == 0)
        {
            gameObject.SetActive(false);
            return;
        }

        TableDataPortal tableData = TableManager.instance.tableDataPortal.GetData(portalIndex);
        // Without a row, uiParent and pivot stay unset; PotalLabelSetting repeats this lookup
        // later and gives up, so no tag is built.
        if (tableData == null)
        {
            return;
        }

        warpTargetPos = tableData.endPos;
        warpAreaIndex = tableData.portalArea;

        // Potal 표시 object.
        uiNameTransform = transform;
        uiParent = UI_WorldMap.instance.gameObject.transform.Find("UI/Camera");

        // Run after the table check, so pivot holds the row's offset before Update first positions
        // the tag.
        PivotSetting();

        // Base 씬에서 Reset.
        _fieldCon_Exception = null;
        _lobbyCon_Exception = null;
    }

    // Trigger 활성화 == Active true.
    void OnStart()
    {
        // Clears the cached field controller and the stay flag, leaving a fresh state for the next
        // TriggerStart.
        _fieldCon_Exception = null;

        // Set by OnTriggerStay and cleared by OnTriggerExit, only for the local player's collider.
        triggerStay = false;
    }
    protected bool triggerStay = false;
    public bool IsTriggerStay()
    {
        return triggerStay;
    }


    protected virtual void OnDestroy()
    {
        // The tag lives under uiParent rather than under this object, so it has to be destroyed by
        // hand when the portal goes away.
        if (potalLable != null)
            Destroy(potalLable.gameObject);
    }

    protected Vector3 labelPosion = default(Vector3);
    private string playerTag = "Player";
    protected virtual void Update()
    {
        if (portalIndex == 0)
            return;

        // No tag yet: build one only when the player is within range and no shop is open; with a
        // tag, drop it as soon as the player leaves range.
        if (uiTransform == null)
        {
            if ((UI_StoreManager.instance != null) && UI_StoreManager.instance.IsShop == true)
                return;

            // Check PC & Point.
            if (CheckDistance() == true)
                PotalLabelSetting();
        }
        else if (CheckDistance() == false)
        {
            // Return right away so the positioning code below doesn't touch the tag that was just
            // destroyed.
            DestroyUILabel();
            return;
        }

        // Covers both "not in range yet" and a tag whose setup failed before the UILabel was
        // found.
        if (potalLable == null)
            return;


        if (GlobalUtil.GetUseFreeCamera() == true)
        {
            // Tag point is the anchor position plus the table offset, for example anchor (10, 0,
            // 5) with pivot (0, 2.5, 0) gives (10, 2.5, 5).
            labelPosion = new Vector3(uiNameTransform.position.x + pivot.x, uiNameTransform.position.y + pivot.y, uiNameTransform.position.z + pivot.z);

            //  변경된 카메라로 대치.  conversation_Camera / Camera_Full
            var curCamera = UI_Camera.GetCurrentCamera();
            if (curCamera == null)
                return;

            if (Camera.main == null)
                return;

            // Projects the world point to the main camera's screen, then back into the UI camera's
            // space so the tag sits over the portal in the UI layer.
            labelPosion = curCamera.ScreenToWorldPoint(Camera.main.WorldToScreenPoint(labelPosion));

            // Only a positive z after the conversion shows the tag; WorldToScreenPoint gives a
            // negative depth for points behind the main camera, and that depth is carried into the
            // UI camera's conversion.
            if (labelPosion.z > 0.0f)
            {
                if (potalLable.gameObject.activeSelf == false)
                {
                    potalLable.gameObject.SetActive(true);
                }
                 
                potalLable.transform.position = labelPosion;
            }
            else
                potalLable.gameObject.SetActive(false);
        }
        else
        {
            // Outside free-camera mode the tag is always switched on here, since PotalLabelSetting
            // leaves it inactive after building it.
            if (potalLable.gameObject.activeSelf == false)
            {
                potalLable.gameObject.SetActive(true);
            }

            labelPosion = new Vector3(uiNameTransform.position.x + pivot.x, uiNameTransform.position.y + pivot.y, uiNameTransform.position.z + pivot.z);

            //  변경된 카메라로 대치.  conversation_Camera / Camera_Full
            var curCamera = UI_Camera.GetCurrentCamera();
            // not null 체크.
            if (curCamera != null)
                potalLable.transform.position = curCamera.ScreenToWorldPoint(Camera.main.WorldToScreenPoint(labelPosion));
        }
    }

    public virtual void OnTriggerEnter(Collider col)
    {
        // Any collider without the player tag, such as monsters or other objects, is ignored.
        if (!col.gameObject.CompareTag(playerTag))
            return;

        WorldMap_PC_Controller field_pc_contorller = col.gameObject.GetComponent<WorldMap_PC_Controller>();
        if (field_pc_contorller == null)
            return;

        // Read once here and reused by the destination check and by the navigation stop before the
        // warp packet.
        bool isLocalPlayer_Nav = field_pc_contorller.IsNavigation();

        // 방향 터치 인가?
        if (SupportManager.instance.IsAnimation == true && isLocalPlayer_Nav == true)
        {
            // Position adjust reset.
            field_pc_contorller.Navigation_Stop(eSTATUSPLAYER_AUTOPILOT.EVENT_CLICK);          // Factor Reset.

            // While an animation is playing, navigating into the portal only stops the auto-pilot
            // and no warp happens.
            return;
        }

        // Exceprion.
        if (field_pc_contorller.GetIsWarp() == true)
            return;
        // Exceprion.
        if (field_pc_contorller.IsIdleOrMoveState() == false)
            return;
        // 루팅 체크.
        if (WorldMap_FieldManager.instance.CheckLocalPlayer(field_pc_contorller.objectID) == false)
            return;

        // A player in battle gets a message and the auto-pilot is stopped, so it doesn't keep
        // walking into the portal.
        if (field_pc_contorller.IsBattleState == true)
        {
            field_pc_contorller.BattleStateMessage(1);

            field_pc_contorller.Navigation_Stop(eSTATUSPLAYER_AUTOPILOT.DEST_STOP_EXCEPTIN);

            return;
        }

        // 입장 조건 체크. 
        if (isLocalPlayer_Nav == true)
        {
            // Under navigation, the warp only fires when the destination lies in a 2 by 2 box
            // around the portal center, so a path that merely brushes past doesn't trigger it.
            Vector3 navPos = field_pc_contorller.GetCurrentNavMeshDestination();

            //지형에 비켜서 갈려는 경향을 타파하기 위해 추가(현재는 1f씩 더 체크 나중에 포탈크기에 따라 수치 조절가능)
            if (((gameObject.transform.position.x - 1f) > navPos.x) || ((gameObject.transform.position.x + 1f) < navPos.x))
            {
                return;
            }

            if (((gameObject.transform.position.z - 1f) > navPos.z) || ((gameObject.transform.position.z + 1f) < navPos.z))
            {
                return;
            }
        }

        // Dungeon Check.
        if (WorldMap_PortalManager.instance.GetIsDungeon(portalIndex) == true)
        {
            // A negative dungeon ID means no dungeon is mapped to this portal, and the entry stops
            // here.
            int dungeonID = WorldMap_PortalManager.instance.GetDungeonID_PortalIndex(portalIndex, true);
            if (dungeonID < 0)
                return;

            WorldMap_PC_Controller localPlayer = WorldMap_FieldManager.instance.GetLocalPlayerController();
            if (localPlayer != null)
            {
                // Without dungeon info for this ID the player is kept out.
                WorldMap_DungeonInfo dungeonInfo = localPlayer.Get_DungeonInfo(dungeonID);
                if (dungeonInfo == null)
                    return;

                // Open 체크.
                if (dungeonInfo.isOpen == false)
                {
                    // For a closed dungeon, the localized "closed" message from the raid table is
                    // shown when a row exists; the warp is refused either way.
                    TableDataWorld_BossRaidLocalize tableData = TableManager.instance.tableDataWorldRaidLocal.GetData(dungeonID);
                    if (tableData != null)
                    {
                        CommonMethod.CreateEventOpenTooltip(CommonMethod.GetLocalText(tableData.msg_close));
                    }

                    return;
                }
            }
        }

        ///////////////////////  포탈에 의한 이동 체크  ///////////////////////
        // state change
        field_pc_contorller.pcState.ChangeState(E_PC_State.IDLE);

        // 패킷 매니저 체크.
        if (WorldMap_PacketManager.instance == null)
        {
            // 서버 통신 없는 이동.
            field_pc_contorller.InPortal(portalIndex);
        }
        else
        {
            // Navigation is stopped before the packet goes out so the auto-pilot doesn't keep
            // moving the player while the warp is pending.
            if (isLocalPlayer_Nav == true)
            {
                field_pc_contorller.Navigation_Stop(eSTATUSPLAYER_AUTOPILOT.FIELD_WARP);
            }

            //  Need New Portal Protocol. / 포탈 인덱스 필요.
            WorldMap_PacketManager.instance.SendPacket(new MMO.Request_PortalWarp(WorldMap_CM_Protocol.FIELD_CM_POTAL_WARP));
            // Set after sending; while it is true, the GetIsWarp check near the top of this method
            // rejects further entries.
            field_pc_contorller.SetIsWarp(true);
        }

        // 마을로 전환.
        if (WorldMap_PortalManager.instance.ChangeScene(portalIndex) == false)
        {
            // When ChangeScene returns false, the warp stays inside the current scene and the
            // target area for this portal's exit is turned on instead.
            WorldMap_FieldManager.instance.ActivateWarpTargetArea(WorldMap_PortalManager.GetOutPortalArea(portalIndex));
        }
    }

    public void OnTriggerStay(Collider col)
    {
        if (!col.gameObject.CompareTag(playerTag))
            return;

        // Field scenes and base or lobby scenes use different controller types and managers, so
        // the local-player check is chosen by the loaded scene.
        E_SceneType loadSceneType = GlobalUtil.GetApplicationLoaded_SceneType();
        switch (loadSceneType)
        {
            // Trigger & 캐릭 이동체크.
            case E_SceneType.FIELD:
                {
                    WorldMap_PC_Controller field_pc_contorller = col.gameObject.GetComponent<WorldMap_PC_Controller>();
                    if (field_pc_contorller == null)
                        return;

                    if (WorldMap_FieldManager.instance.CheckLocalPlayer(field_pc_contorller.objectID) == true)
                    {
                        triggerStay = true;
                    }
                }
                // Other scene types leave triggerStay unchanged.
                break;
            case E_SceneType.BASE:
            case E_SceneType.LOBBY:
                {
                    WorldMap_PC_LobbyController pcCon = col.gameObject.GetComponent<WorldMap_PC_LobbyController>();
                    if (pcCon == null)
                        return;

                    if (WorldMapLobby.instance.CheckLocalPlayer(pcCon.objectID) == true)
                    {
                        triggerStay = true;
                    }
                }
                break;
        }
    }

    // Trigger 이탈 상태.
    public virtual void OnTriggerExit(Collider col)
    {
        if (!col.gameObject.CompareTag(playerTag))
            return;

        // Mirrors OnTriggerStay: only the local player's exit clears the flag.
        E_SceneType loadSceneType = GlobalUtil.GetApplicationLoaded_SceneType();
        switch (loadSceneType)
        {
            // Trigger & 캐릭 이동체크.
            case E_SceneType.FIELD:
                {
                    WorldMap_PC_Controller field_pc_contorller = col.gameObject.GetComponent<WorldMap_PC_Controller>();
                    if (field_pc_contorller == null)
                        return;

                    if (WorldMap_FieldManager.instance.CheckLocalPlayer(field_pc_contorller.objectID) == true)
                    {
                        triggerStay = false;
                    }
                }
                break;
            case E_SceneType.BASE:
            case E_SceneType.LOBBY:
                {
                    WorldMap_PC_LobbyController pcCon = col.gameObject.GetComponent<WorldMap_PC_LobbyController>();
                    if (pcCon == null)
                        return;

                    if (WorldMapLobby.instance.CheckLocalPlayer(pcCon.objectID) == true)
                    {
                        triggerStay = false;
                    }
                }
                break;
        }
    }

    protected void UpdateReturn()
    {
        // Hides the tag without destroying it; Update turns it back on in non-free-camera mode, or
        // when z is positive in free-camera mode.
        if ((potalLable != null) && potalLable.gameObject.activeSelf == true)
            potalLable.gameObject.SetActive(false);
    }

    protected virtual void PivotSetting()
    {
        TableDataPortal posTableData = null;

        posTableData = TableManager.instance.tableDataPortal.GetData(portalIndex);
        if (posTableData == null)
        {
            // On a missing row, pivot keeps its previous value, which is zero unless it was set
            // earlier.
            LogMgr.Log(LogEnum.Default, "WarpTrigger - PivotSetting - TableDataWP data is null({0})", portalIndex);
            return;
        }

        // Copies the components into a new vector rather than keeping a reference to the row's
        // field.
        pivot = new Vector3(posTableData.offset.x, posTableData.offset.y, posTableData.offset.z);
    }

    public bool CheckDistance()
    {
        // The test uses full 3D distance, height included.
        Vector3 playerPos = CommonMethod.GetLocalPlayerPosition();
        Vector3 portalPos = gameObject.transform.position;

        // Range is inclusive: a player exactly 10 units away still counts as near, and at 10.01
        // the tag is removed.
        if (Vector3.Distance(playerPos, portalPos) > 10.0f)
            return false;

        return true;
    }

    protected virtual void PotalLabelSetting()
    {
        if (portalIndex.Equals(0))
            return;

        // The same prefab path is loaded for every portal; the colors and sprites below make each
        // tag look different.
        UnityEngine.Object wmf = RENNOTIA.AssetBundleManager.instance.Load("Prefabs/OutGame/CommonLobby/WorldMap_ObjectTag");
        GameObject pobj = wmf as GameObject;
        if (pobj == null)
            return;

        GameObject p = GameObject.Instantiate(pobj);
        if (p == null)
            return;
        // Kept inactive until Update has placed it, so it never shows at the origin for a frame.
        p.gameObject.SetActive(false);

        TableDataPortal tDatePortalObj = TableManager.instance.tableDataPortal.GetData(portalIndex);
        if (tDatePortalObj == null)
        {
            Debug.LogWarning(string.Format("WarpTrigger - PotalLabelSetting - TableDataWP data is null({0})", portalIndex));
            Destroy(p);
            return;
        }
        // Loads the row of the portal this one leads to, so the tag shows the destination's name
        // and type, not the departure's.
        tDatePortalObj = TableManager.instance.tableDataPortal.GetData(tDatePortalObj.targetPortalIndex);
        if (tDatePortalObj == null)
        {
            Debug.LogWarning(string.Format("WarpTrigger - PotalLabelSetting - TableDataWP data is null({0})", portalIndex));
            Destroy(p);
            return;
        }

        // Set before the component checks, so if any check below fails, Update still sees a built
        // tag and doesn't load the prefab again each frame.
        uiTransform = p.transform;

        
        // From here on a failure returns without destroying the instance.
        potalLable = p.transform.GetComponent<UILabel>();
        if (potalLable == null)
        {
            Debug.LogWarning(string.Format("WarpTrigger - PotalLabelSetting - potalLable - UILabel Component is null"));
            return;
        }

        // Both the background and the icon child must exist with UISprite components before the
        // tag is filled in.
        Transform potalBG = potalLable.transform.Find("WorldMap_ObjectTagBG");
        if (potalBG == null)
        {
            Debug.LogWarning(string.Format("WarpTrigger - PotalLabelSetting - potalLable - PotalLabelSpriteObj BG is null"));
            return;
        }

        UISprite potalBGSprite = potalBG.GetComponent<UISprite>();
        if (potalBGSprite == null)
        {
            Debug.LogWarning(string.Format("WorldMap_Field_PotalTrigger - PotalLabelSetting - WorldMap_ObjectTagBG - UISprite Component is null"));
            return;
        }
        potalBG = null;

        potalBG = potalLable.transform.Find("WorldMap_ObjectTagIcon");
        if (potalBG == null)
        {
            Debug.LogWarning(string.Format("WorldMap_Field_PotalTrigger - PotalLabelSetting - potalLable - PotalLabelSpriteObj Icon is null"));
            return;
        }

        UISprite potalIconSprite = potalBG.GetComponent<UISprite>();
        if (potalIconSprite == null)
        {
            Debug.LogWarning(string.Format("WorldMap_Field_PotalTrigger - PotalLabelSetting - WorldMap_ObjectTagIcon - UISprite Component is null"));
            return;
        }

        // The tag moves under the UI camera hierarchy and its transform is reset; Update sets its
        // real position on the next frame.
        potalLable.transform.parent = uiParent;
        potalLable.transform.position = Vector3.zero;
        potalLable.transform.rotation = Quaternion.identity;
        potalLable.transform.localScale = Vector3.one;

        // The name comes from the destination row's nameTag, localized.
        potalLable.text = CommonMethod.GetLocalText(tDatePortalObj.nameTag);
        potalLable.applyGradient = true;

        // fieldType 0 and 1 get their own sprites and gradient; any other value keeps the prefab's
        // defaults with a gradient turned on.
        if (tDatePortalObj.fieldType.Equals(0))
        {
            potalBGSprite.spriteName = "episode_complete_bg";               // orange
            potalIconSprite.spriteName = "icon_lobby_name_02";
            potalLable.gradientTop = new Color(1f, 0.937254901f, 0.635294117f);
            potalLable.gradientBottom = new Color(0.901960784f, 0.686274509f, 0.329411764f);
        }
        else if (tDatePortalObj.fieldType.Equals(1))
        {
            potalBGSprite.spriteName = "episode_complete_bg_2";             // blue 
            potalIconSprite.spriteName = "icon_lobby_name_01";
            potalLable.gradientTop = new Color(0.890196078f, 0.984313725f, 1f);
            potalLable.gradientBottom = new Color(0.701960784f, 0.862745098f, 1f);

        }
    }

    public void DestroyUILabel()
    {
        // Destroys the tag and clears both references, so Update's next in-range check builds a
        // new one.
        Destroy(potalLable.gameObject);
        potalLable = null;

        uiTransform = null;
    }

    public E_SceneType TriggerStart(bool bForceGoTo = false)
    {
        // NONE is returned when the portal is unused or any controller check fails; otherwise the
        // portal's destination scene type is returned, even if no move was started.
        E_SceneType returnVal = E_SceneType.NONE;

        if (portalIndex == 0)
            return returnVal;

        // Read up front; in battle the destination is still resolved and returned, but
        // EventPartyMove is not called.
        bool isBattle = CommonMethod.GetLocalPlayerBattleState();

        E_SceneType loadSceneType = GlobalUtil.GetApplicationLoaded_SceneType();
        switch (loadSceneType)
        {
            case E_SceneType.FIELD:
                // 필드에 있는 자신의 컨트롤러를 반환. 

                WorldMap_PC_Controller fieldController = WorldMap_FieldManager.instance.GetLocalPlayerController();
                if (fieldController == null)
                    return returnVal;

                // Cached before the state checks, so EventPartyMove and the send callbacks can
                // reach the controller later, for example from a popup button.
                _fieldCon_Exception = fieldController;

                // Exceprion.
                if (fieldController.IsIdleOrMoveState() == false)
                    return returnVal;

                // 루팅 체크.
                if (WorldMap_FieldManager.instance.CheckLocalPlayer(fieldController.objectID) == false)
                    return returnVal;

                break;
            case E_SceneType.BASE:
            case E_SceneType.LOBBY:
                WorldMap_PC_LobbyController lobbyController = WorldMapLobby.instance.GetLocalPlayerController();
                if (lobbyController == null)
                    return returnVal;

                // Cached before the local-player check, so it stays set even when that check
                // fails.
                _lobbyCon_Exception = lobbyController;

                // 루팅 체크.
                if (WorldMapLobby.instance.CheckLocalPlayer(lobbyController.objectID) == false)
                    return returnVal;
                break;
        }

        // The destination's scene type chooses how much table data is needed for the confirmation
        // message.
        E_SceneType potalScene = WorldMap_PortalManager.instance.GetPortalSceneType(portalIndex);
        if (E_SceneType.FIELD == potalScene)
        {
            // A field destination needs only the arrival row to name the target scene.
            TableDataPortal arrPotalTableData = WorldMap_PortalManager.GetArrivalPortalData(portalIndex);
            if (arrPotalTableData == null)
                return returnVal;

            TableDataSceneInfo tableInfo = TableManager.instance.tableDataSceneInfo.GetData(arrPotalTableData.sceneNum);
            if (tableInfo == null)
                return returnVal;

            if (isBattle == false)
            {
                // The message takes the localized arrival scene name as its argument.
                string message = CommonMethod.GetLocalText("SysMsg_Another_In", CommonMethod.GetLocalText(tableInfo.localizeName));

                EventPartyMove(potalScene, message, portalIndex, bForceGoTo);
            }
        }
        else if ((E_SceneType.BASE == potalScene) || (E_SceneType.LOBBY == potalScene))
        {
            // Base and lobby destinations need both departure and arrival rows and their scene
            // info, though only the arrival name goes into the message.
            TableDataPortal depPotalTableData = WorldMap_PortalManager.GetDeparturePortalData(portalIndex);
            if (depPotalTableData == null)
                return returnVal;

            TableDataPortal arrPotalTableData = WorldMap_PortalManager.GetArrivalPortalData(portalIndex);
            if (arrPotalTableData == null)
                return returnVal;

            TableDataSceneInfo tableInfo_dep = TableManager.instance.tableDataSceneInfo.GetData(depPotalTableData.sceneNum);
            if (tableInfo_dep == null)
                return returnVal;

            TableDataSceneInfo tableInfo_arr = TableManager.instance.tableDataSceneInfo.GetData(arrPotalTableData.sceneNum);
            if (tableInfo_arr == null)
                return returnVal;

            if (isBattle == false)
            {
                string message = CommonMethod.GetLocalText("SysMsg_Another_In", CommonMethod.GetLocalText(tableInfo_arr.localizeName));

                EventPartyMove(potalScene, message, portalIndex, bForceGoTo);
            }
        }
        else if (E_SceneType.DUNGEON == potalScene)
        {
            // A dungeon destination goes through with no message text.
            if (isBattle == false)
                EventPartyMove(potalScene, string.Empty, portalIndex, bForceGoTo);
        }


        return potalScene;
    }

    /// <summary>
    /// Returns true when the party path handles the move (including the deny tooltip), and false
    /// for failed checks and for every solo move, even one that was sent.
    /// </summary>
    public bool EventPartyMove(E_SceneType eDest, string _message, int _portal_index, bool bForceGoTo)
    {
        if (UI_Party_mmo.instance == null)
            return false;

        // 이동 시 NAV 체크.
        bool isPlayerNav = false;
        // The navigation state is read before stopping, so isPlayerNav still tells whether the
        // player was auto-piloting into the portal.
        E_SceneType loadSceneType = GlobalUtil.GetApplicationLoaded_SceneType();
        switch (loadSceneType)
        {
            case E_SceneType.FIELD:
                // Needs the controller cached by TriggerStart; without it the move is dropped.
                if (_fieldCon_Exception == null)
                    return false;

                isPlayerNav = _fieldCon_Exception.IsNavigation();
                if(isPlayerNav == true)    
                    _fieldCon_Exception.Navigation_Stop(eSTATUSPLAYER_AUTOPILOT.ENTER_PORTAL);
                break;
            case E_SceneType.BASE:
            case E_SceneType.LOBBY:
                if (_lobbyCon_Exception == null)
                    return false;

                isPlayerNav = _lobbyCon_Exception.IsNavigation();
                if (isPlayerNav == true)
                    _lobbyCon_Exception.Navigation_Stop(eSTATUSPLAYER_AUTOPILOT.ENTER_PORTAL);
                break;
            default:
                break;
        }

        // 멤버가 있으면.
        if (UI_Party_mmo.instance.IsParty_LocalPlayer() == true)
        {
            // Portal에서 .
            CommonMethod.CreateEventControllInputLimitation(false, 0.1f);           // UI 잠금.

            // 리더에게 확인 메시지.
            System.Text.StringBuilder sb = new System.Text.StringBuilder();

            if (UI_PartyMove_Alarm.instance == null)
                return false;

            // While the party move alarm is open, another party move is refused with a tooltip.
            if (UI_PartyMove_Alarm.instance.gameObject.activeSelf == true)
            {
                sb.Append(CommonMethod.GetLocalText("IDS_Party_Msg_Deny")); //파티원들이 이동할 수 없는 상태입니다.
                CommonMethod.CreateEventOpenTooltip(sb.ToString());

                return true;
            }

            // A dungeon destination in a party does nothing more here, and the method still
            // returns true.
            if (eDest != E_SceneType.DUNGEON)
            {
                if (bForceGoTo == true)
                {
                    // A forced move skips the confirmation popup and sends the party warp at once.
                    Send_PartyMove_Exception();
                }
                else
                {
                    // 멤버에게 확인 메시지.

                    CommonMethod.CreateEventOpenTitlePopup_OneBtn(_message
                                                          , CommonMethod.GetLocalText("IDS_System_Chat_Notice_001")
                                                          , true
                                                          , new UICommonEvent.OnClickConfirm(Send_PartyMove_Exception)
                                                          , new UICommonEvent.OnClickCancel(OnClickCancel_Exception)
                                                          , CommonMethod.GetLocalText("IDS_System_Button_Accept"));
                }
            }
            return true;
        }

        // A solo player who was auto-piloting to the portal is sent right away without a popup.
        if (isPlayerNav == true)
        {
            switch (eDest)
            {
                // Connect 타입 구별.
                case E_SceneType.FIELD:
                    SendGoToField_Exception();
                    break;
                case E_SceneType.LOBBY:
                case E_SceneType.BASE:
                    SendGoToLobby_Exception();
                    break;
                default:
                    break;
            }
        }
        else
        {
            switch (eDest)
            {
                // Connect 타입 구별.
                case E_SceneType.FIELD:
                    // Otherwise a forced move sends at once, and a normal move asks for
                    // confirmation first; cancelling resets navigation.
                    if (bForceGoTo == true)
                    {
                        SendGoToField_Exception();
                    }
                    else
                    {
                        CommonMethod.CreateEventOpenTitlePopup_OneBtn(_message
                                                                , CommonMethod.GetLocalText("IDS_System_Chat_Notice_001")
                                                                , true
                                                                , new UICommonEvent.OnClickConfirm(SendGoToField_Exception)
                                                                , new UICommonEvent.OnClickCancel(OnClickCancel_Exception)
                                                                , CommonMethod.GetLocalText("IDS_System_Button_Accept"));
                    }
                    break;
                case E_SceneType.LOBBY:
                case E_SceneType.BASE:
                    if (bForceGoTo == true)
                    {
                        SendGoToLobby_Exception();
                    }
                    else
                    {
                        CommonMethod.CreateEventOpenTitlePopup_OneBtn(_message
                                                                , CommonMethod.GetLocalText("IDS_System_Chat_Notice_001")
                                                                , true
                                                                , new UICommonEvent.OnClickConfirm(SendGoToLobby_Exception)
                                                                , new UICommonEvent.OnClickCancel(OnClickCancel_Exception)
                                                                , CommonMethod.GetLocalText("IDS_System_Button_Accept"));
                    }

                    break;
                default:
                    break;
            }
        }

        return false;
    }
    // 마을 -> 필드
    public void SendGoToField_Exception()
    {
        E_SceneType loadSceneType = GlobalUtil.GetApplicationLoaded_SceneType();
        switch (loadSceneType)
        {
            // Connect 타입 구별.
            case E_SceneType.FIELD:
                // Stores the arrival map ID on the packet manager before the warp packet is sent.
                TableDataPortal arrPotalTableData = WorldMap_PortalManager.GetArrivalPortalData(portalIndex);
                WorldMap_PacketManager.instance.fieldMapID = arrPotalTableData.mapID;

                //  Need New Portal Protocol. / 포탈 인덱스 필요.
                Request_PortalWarp moveFieldPacket = new MMO.Request_PortalWarp(WorldMap_CM_Protocol.FIELD_CM_POTAL_WARP);
                WorldMap_PacketManager.instance.SendPacket(moveFieldPacket);
                LogMgr.LogWarning(LogEnum.Default, "[Send Packet] FIELD_CM_POTAL_WARP~~~");

                WorldMap_PC_Controller field_pc_contorller = WorldMap_FieldManager.instance.GetLocalPlayerController();
                // 패킷 오류시 문제가 될 수도 있지만 혹시 모르니 먼저 변경.
                field_pc_contorller.SetIsWarp(true);

                // Base 씬에서 Reset.
                _fieldCon_Exception = null;
                break;
            case E_SceneType.BASE:
            case E_SceneType.LOBBY:
                // In base or lobby, the player position is reported as the portal's x and z before
                // the map warp packet, so the server receives the position first.
                Request_Move setSend = new MMO.Request_Move(WorldMap_CM_Protocol.LOBBY_CM_HERO_MAPMOVE
                , gameObject.transform.position.x, gameObject.transform.position.z
                , transform.forward.x, transform.forward.y);
                WorldMap_PacketManager.instance.SendPacket(setSend);

                //  Need New Portal Protocol. / 포탈 인덱스 필요.
                Request_MapPortalWarp goFieldPacket = new MMO.Request_MapPortalWarp(WorldMap_CM_Protocol.LOBBY_CM_MAP_PORTALWARP);
                WorldMap_PacketManager.instance.SendPacket(goFieldPacket);
                LogMgr.LogWarning(LogEnum.Default, "[Send Packet] LOBBY_CM_MAP_PORTALWARP~~~{0}", System.DateTime.Now);

                // // Base 씬에서 Reset.
                _lobbyCon_Exception = null;
                break;
        }
    }

    // 필드 -> 마을  ::    [필드에 포탈이 텔레포트 있음.]
    public void SendGoToLobby_Exception()
    {
        E_SceneType loadSceneType = GlobalUtil.GetApplicationLoaded_SceneType();
        switch (loadSceneType)
        {
            // Connect 타입 구별.
            case E_SceneType.FIELD:
                // 멈춤 체크
                if (_fieldCon_Exception != null)
                {
                    // Clears the navigation state tied to entering the portal before the warp
                    // packet is sent.
                    _fieldCon_Exception.NavReset_EnterPortal();
                }
                //  Need New Portal Protocol. / 포탈 인덱스 필요.
                Request_PortalWarp moveBasePacket = new MMO.Request_PortalWarp(WorldMap_CM_Protocol.FIELD_CM_POTAL_WARP);
                WorldMap_PacketManager.instance.SendPacket(moveBasePacket);

                WorldMap_PC_Controller field_pc_contorller = WorldMap_FieldManager.instance.GetLocalPlayerController();
                // 패킷 오류시 문제가 될 수도 있지만 혹시 모르니 먼저 변경.
                field_pc_contorller.SetIsWarp(true);

                // Base 씬에서 Reset.
                _fieldCon_Exception = null;
                break;
            case E_SceneType.BASE:
            // In base or lobby only navigation is reset and the cache cleared; no packet is sent
            // from here.
            case E_SceneType.LOBBY:
                // // 멈춤 체크.
                if (_lobbyCon_Exception != null)
                {
                    _lobbyCon_Exception.NavReset_EnterPortal();
                }
                // Base 씬에서 Reset.
                _lobbyCon_Exception = null;
                break;
        }
    }

    public void Send_PartyMove_Exception()
    {
        // Stops when the party move alarm is open, matching the deny check in EventPartyMove.
        if (UI_PartyMove_Alarm.instance != null && UI_PartyMove_Alarm.instance.gameObject.activeSelf == true)
            return;

        // Party search is stopped before the warp request is sent.
        if (UI_Party_mmo.instance != null)
            UI_Party_mmo.instance.SearchStop();


        E_SceneType loadSceneType = GlobalUtil.GetApplicationLoaded_SceneType();
        switch (loadSceneType)
        {
            // Connect 타입 구별.
            case E_SceneType.FIELD:

                Request_PortalWarp moveBasePacket = new MMO.Request_PortalWarp(WorldMap_CM_Protocol.FIELD_CM_POTAL_WARP);
                WorldMap_PacketManager.instance.SendPacket(moveBasePacket);

                WorldMap_PC_Controller field_pc_contorller = WorldMap_FieldManager.instance.GetLocalPlayerController();
                // 패킷 오류시 문제가 될 수도 있지만 혹시 모르니 먼저 변경.
                field_pc_contorller.SetIsWarp(true);

                // Base 씬에서 Reset.
                _fieldCon_Exception = null;
                break;
            case E_SceneType.BASE:
            // Base and lobby send the map portal warp packet, with no position packet ahead of it.
            case E_SceneType.LOBBY:
                // #DUN_Portal 요청.
                Request_MapPortalWarp GoBasePacket = new MMO.Request_MapPortalWarp(WorldMap_CM_Protocol.LOBBY_CM_MAP_PORTALWARP);
                WorldMap_PacketManager.instance.SendPacket(GoBasePacket);

                // Base 씬에서 Reset.
                _lobbyCon_Exception = null;
                break;
        }
    }

    public void OnClickCancel_Exception()
    {
        // Cancel on the confirmation popup only resets navigation; the cached controllers stay
        // set.
        CommonMethod.ResetNavController();
    }
}
