/*
 * Drives the death window: Activate shows it in one of three states, and the button handlers move
 * between those states or send a resurrection request to the server. DEFAULT shows the choice
 * panel and EXIT shows the exit panel. REVIVAL hides every panel and opens a cost popup whose
 * confirm and cancel callbacks are OnClickResurrectionOK and OnClickResurrectionCancel. The window
 * is hidden in Awake and first appears through Activate. Cost lookups and paid revival need the
 * field manager's local player.
 */
using UnityEngine;

public class UI_WorldDie : MonoBehaviour
{
    #region Variables
    public static UI_WorldDie instance;

    public GameObject obj_selection;
    public GameObject obj_revival;
    public GameObject obj_exit;
    public UILabel lbl_money;
    #endregion

    #region Methods
    void Awake()
    {
        instance = this;
        // Hidden at load so it first appears through Activate; the button labels are still
        // localized in this same Awake call.
        this.gameObject.SetActive(false);
        LocalTextSettting();
    }

    /// <summary>
    /// _localPlayerObjectID is not read here. The main menu and the supporter UI are closed first
    /// so they do not sit over the window.
    /// </summary>
    public void Activate(uint _localPlayerObjectID, WorldMap_UI_DIE_STATE _state)
    {
        // 메인 UI가 열려 있으면 닫아준다.
        if (UI_MainCategory.instance.IsUIMainCategory)
        {
            UI_MainCategory.instance.CloseEvent();
        }

        // 서폿터 순간이동기능 사용중일때 UI가 열려 화면값이 잘못되는 문제 방지
        if (SupportManager.instance.IsSupport() && !SupportManager.instance.IsAnimation)
        {
            SupportManager.instance.CloseUI(0);
        }

        this.gameObject.SetActive(true);
        SetDieWindowState(_state);
        UpdateUIInfo();
        

		// The user info revival flag is raised only outside PVP subscenes and dungeon scenes.
		if(GlobalUtil.GetApplicationLoaded_SubSceneType() != E_FIELDSCENE_SUBTYPE.PVP && GlobalUtil.GetApplicationLoaded_SceneType() != E_SceneType.DUNGEON )
		{
			NetworkData.UserInfo.instance.revival = true;
		}
    }

    public void Deactivate()
    {
        Debug.LogWarning("Close Die Window");
        this.gameObject.SetActive(false);
    }

    //------------------------------------------------------------------------------------------
    //  <summary>
    //  버튼 텍스트 로컬라이즈 설정
    //  </summary>
    //------------------------------------------------------------------------------------------
    void LocalTextSettting()
    {
        // Each label is set only if its path exists, so a prefab without one of these buttons
        // simply skips it.
        if (null != this.transform.Find("spt_Background/btn_Revival/spt_ButtonBackground/Text"))
        {
            this.transform.Find("spt_Background/btn_Revival/spt_ButtonBackground/Text").GetComponent<UILabel>().text = CommonMethod.GetLocalText("IDS_System_Title_ImmediatelyRevival");
        }

        if (null != this.transform.Find("spt_Background/btn_Exit/spt_ButtonBackground/Text"))
        {
            this.transform.Find("spt_Background/btn_Exit/spt_ButtonBackground/Text").GetComponent<UILabel>().text = CommonMethod.GetLocalText("IDS_System_Title_Revival");
        }
    }

    void SetDieWindowState(WorldMap_UI_DIE_STATE _state)
    {
        switch (_state)
        {
            case WorldMap_UI_DIE_STATE.DEFAULT:
                obj_selection.SetActive(true);
                obj_revival.SetActive(false);
                obj_exit.SetActive(false);
                break;
            // REVIVAL hides every panel, leaving the cost popup opened by Revival as the only
            // visible choice.
            case WorldMap_UI_DIE_STATE.REVIVAL:
                obj_selection.SetActive(false);
                obj_revival.SetActive(false);
                obj_exit.SetActive(false);
                Revival();
                break;
            case WorldMap_UI_DIE_STATE.EXIT:
                obj_selection.SetActive(false);
                obj_revival.SetActive(false);
                obj_exit.SetActive(true);
                break;
        }
    }

    void Revival()
    {
        string message = string.Empty;
        switch (GlobalUtil.GetApplicationLoaded_SceneType())
        {
            case E_SceneType.DUNGEON:
                message = CommonMethod.GetLocalText("IDS_System_Msg_ChaDeathNoticeIndun");
                break;
            default:
                message = CommonMethod.GetLocalText("IDS_System_Msg_ChaDeathNotice");
                break;
        }

        // Without a local player the method returns before opening the popup, and all panels stay
        // hidden.
        WorldMap_PC_Controller local_player = WorldMap_FieldManager.instance.GetLocalPlayerController();

        if (null == local_player)
            return;

        // 다음 부활 횟수 기준으로 비용을 조회한다 (최대 10).
        int cost_count = local_player.cashRevivalCount + 1;                

        // The table key is the next revival number, capped at 10. A cashRevivalCount of 0 looks up
        // row 1, 4 looks up row 5, and 12 gives 13, which is clamped to 10.
        if (10 <= cost_count)
            cost_count = 10;

        TableDataRevival uidata_instance = TableManager.instance.tableDataRevival.GetData(cost_count);

        
        // If the table has no row for the key, no popup opens.
        if (null != uidata_instance)
        {
            CommonMethod.CreateEventOpenPopupTwoButtonCost(
                CommonMethod.GetLocalText("IDS_System_Msg_ChaDeath"),
                message,
                uidata_instance.value,
                uidata_instance.wealthID,
                CommonMethod.GetLocalText("IDS_System_Msg_Revival"),
                new UICommonEvent.OnClickConfirm(OnClickResurrectionOK),
                new UICommonEvent.OnClickCancel(OnClickResurrectionCancel),
                UI_Common.CostType.WEALTH,
                false);                       
            return;
        }
      
    }

    void UpdateUIInfo()
    {        
        LabelSetting("spt_Background/Head/lbl_HeadText", "IDS_System_Title_Revival");
    }

    void LabelSetting(string _path, string _localize)
    {
        Transform obj = this.transform.Find(_path);
		// The path is not checked here, so the transform must contain it.
		UILabel label = obj.GetComponent<UILabel>();
		label.text = CommonMethod.GetLocalText(_localize);
    }

    public void OnClickButtonRevival()
    {
        SetDieWindowState(WorldMap_UI_DIE_STATE.REVIVAL);

        WorldMap_PC_Controller local_player = WorldMap_FieldManager.instance.GetLocalPlayerController();

        if (null == local_player)
            return;

        // Keyed by the current cashRevivalCount as it stands, not by the capped next-revival key
        // that Revival uses.
        TableDataRevival uidata_instance = TableManager.instance.tableDataRevival.GetData(local_player.cashRevivalCount);

        // 데이터가 없으면 선택 화면으로 되돌린다.
        if(null == uidata_instance)
        {
            SetDieWindowState(WorldMap_UI_DIE_STATE.DEFAULT);
            return;
        }
            
        lbl_money.text = uidata_instance.value.ToString();
    }

    public void OnClickButtonExit()
    {
        // Exit sends the resurrection request with 0, while the paid path in OnClickResurrectionOK
        // sends 1.
        WorldMap_PacketManager.instance.SendPacket(new MMO.Request_HeroResurrection(
             MMO.WorldMap_CM_Protocol.FIELD_CM_HERO_RESURRECTION, 0));
    }

    public void OnClickResurrectionOK()
    {
        WorldMap_PC_Controller local_player = WorldMap_FieldManager.instance.GetLocalPlayerController();

        if (null == local_player)
            return;
        
        // 부활 횟수 추가.
        local_player.AddCashRevivalCount(1);

        // The count is raised before the request, so the cost lookup on the next death in Revival
        // reads the following row.
        WorldMap_PacketManager.instance.SendPacket(new MMO.Request_HeroResurrection(
            MMO.WorldMap_CM_Protocol.FIELD_CM_HERO_RESURRECTION, 1));

        CommonMethod.CreateEventClosePopupTwoButtonCost();
    }

    public void OnClickResurrectionCancel()
    {
        CommonMethod.CreateEventClosePopupTwoButtonCost();

        switch (GlobalUtil.GetApplicationLoaded_SceneType())
        {
            // Declining revival in a dungeon switches to watch mode and hides the window.
            // Elsewhere the player goes back to the choice panel.
            case E_SceneType.DUNGEON:
                // 던전에서 죽으면 보기모드로 전환.
                if (null != UI_DungeonManager.instance)
                    UI_DungeonManager.instance.ActiveWatchMode(true);
                Deactivate();
                break;
            default:

                SetDieWindowState(WorldMap_UI_DIE_STATE.DEFAULT);
                break;
        }
    }
#endregion
}
