/*
 * Shows the tower management tab: a scrolling list of the guild's towers plus a detail area for
 * the clicked tower with its current stats, description, material gauge and reinforce button.
 * Awake pre-creates ten list items from a loaded prefab and caches the detail widgets. Visibility
 * and the fill both key on the Tower tab type. The fill takes a MercenaryManager, shows the
 * clicked tower or an empty placeholder when none is clicked, then refills the list. The reinforce
 * and change buttons only raise click events.
 */
using UnityEngine;
using System.Collections.Generic;

public class UI_GuildStrengthPanelTowerManagement : MonoBehaviour
{
    GameObject prefab_scroll_item;
    /// <summary>
    /// Pooled list items in table order; after SetScroll, item i shows tower i of the last list.
    /// </summary>
    List<GameObject> lst_srcoll_item;

    UIScrollView scroll_view;
    UITable table;

    NGUIContainer ui_container;

    const string LB_LEVEL_NAME = "LabelLvName";
    const string LB_LIFE = "LabelLife";
    const string LB_ATTACK = "LabelAttack";
    const string LB_DEFFENCE = "LabelDeffence";
    const string LB_CRITICAL = "LabelCritical";
    const string LB_CRITICAL_CHANCE = "LabelCriticalChance";
    const string LB_ATTACK_SPEED = "LabelAttackSpeed";
    const string LB_DESC = "LabelDesc";

    const string PB_MATERIAL = "GuildStrengthGauge";
    const string SPT_ICON = "GuildStrengthIcon";
    const string BT_REINFORCE = "ButtonTowerReinforce";
    const string LB_REINFORCE = "ButtonTowerReinforce/Label";

    void Awake()
    {
        transform.Find("SpriteFrameBG/SpriteFrame/SpriteBG/Label_Title").GetComponent<UILabel>().text = CommonMethod.GetLocalText("IDS_System_Menu_ManageTroops");

        //! ResourceLoad
        prefab_scroll_item = RENNOTIA.AssetBundleManager.instance.Load("Prefabs/OutGame/GuildStrength/GuildStrengthItemTower", false) as GameObject;

        scroll_view = transform.Find("SpriteScrollViewFrame/Scroll View").GetComponent<UIScrollView>();
        table = transform.Find("SpriteScrollViewFrame/Scroll View/Table").GetComponent<UITable>();

        lst_srcoll_item = new List<GameObject>();

        // Ten items are made up front; SetScroll indexes this pool directly and shows only as many
        // as there are towers.
        for (int i = 0; i < 10; i++)
        {
            GameObject scroll_item = NGUITools.AddChild(table.gameObject, prefab_scroll_item);
            lst_srcoll_item.Add(scroll_item);
        }


        ui_container = new NGUIContainer(transform);

        // Results are discarded here; the update methods look these names up again through
        // ui_container.
        ui_container.GetNGUI<UILabel>(LB_LEVEL_NAME);
        ui_container.GetNGUI<UILabel>(LB_LIFE);
        ui_container.GetNGUI<UILabel>(LB_ATTACK);
        ui_container.GetNGUI<UILabel>(LB_DEFFENCE);
        ui_container.GetNGUI<UILabel>(LB_CRITICAL);
        ui_container.GetNGUI<UILabel>(LB_CRITICAL_CHANCE);
        ui_container.GetNGUI<UILabel>(LB_ATTACK_SPEED);
        ui_container.GetNGUI<UILabel>(LB_DESC);

        ui_container.GetNGUI<UI_ProgressBar>(PB_MATERIAL);
        ui_container.GetNGUI<UISprite>(SPT_ICON);
        ui_container.GetNGUI<UIButton>(BT_REINFORCE);
        ui_container.GetNGUI<UILabel>(LB_REINFORCE);


        RegisterEvent();
    }

    void RegisterEvent()
    {
        EventManager.EventObject event_object = EventManager.instance.CreateEventObject((int)eEventType.GuildStrengthManagement, (int)eEventGSM.Panel_Container, gameObject);
        event_object.SetEventFunc(typeof(UI_GuildStrengthManagementManager).GetHashCode(), ((int)UI_GuildStrengthManagementManager.GuildStrenghTabType.Tower).ToString(), EventOnPanel);
        event_object.SetEventFunc(typeof(UI_GuildStrengthManagementManager).GetHashCode(), ("!" + (int)UI_GuildStrengthManagementManager.GuildStrenghTabType.Tower).ToString(), EventOffPanel);

        event_object = EventManager.instance.CreateEventObject((int)eEventType.GuildStrengthManagement, (int)eEventGSM.Scroll_TowerManagement, gameObject);
        // Unlike the other panels, both visibility and the fill here key on the tab type rather
        // than a panel mode.
        event_object.SetEventFunc(typeof(UI_GuildStrengthManagementManager).GetHashCode(), ((int)UI_GuildStrengthManagementManager.GuildStrenghTabType.Tower).ToString(), EventSetPanel);
    }

    void SetInfo(UI_GuildStrengthManagementManager.GuildStrengthMercenary tower_)
    {
        // A null tower means nothing is selected, which switches the detail area to its
        // placeholder state.
        if (tower_ != null)
        {
            UpdateInfo(tower_);
            return;
        }

        SetInfoUnClicked();
        return;
    }

    void UpdateInfo(UI_GuildStrengthManagementManager.GuildStrengthMercenary info_)
    {
        // Current stats come from the row at base status ID plus level, e.g. base 3000 at level 2
        // reads row 3002; the reinforce panel reads the next row.
        TableDataMonsterInfo info = TableManager.instance.tableMonsterInfo.GetData(info_.GetBaseStatusID() + info_.GetLevel());

        // The name is written before the row check, so it is updated even when the stats row is
        // missing.
        ui_container.GetNGUI<UILabel>(LB_LEVEL_NAME).text = "LV." + info_.GetLevelToString() + " " + info_.GetMonsterName();

        // On a missing row a warning is logged and the remaining widgets keep their previous
        // values.
        if (info == null)
        {
            LogMgr.LogWarning(LogEnum.Default, "BaseStatusID : {0}, Level : {1}, TableDataMonsterInfo ReferenceID {2}{3} is NULL",
                info_.GetBaseStatusID(), info_.GetLevel(),
                info_.GetBaseStatusID(), info_.GetLevel());
            return;
        }

        ui_container.GetNGUI<UILabel>(LB_LIFE).text = info.healthPoint.ToString();
        ui_container.GetNGUI<UILabel>(LB_ATTACK).text = info.maxAttackDamage.ToString();
        ui_container.GetNGUI<UILabel>(LB_DEFFENCE).text = info.defencePoint.ToString();
        ui_container.GetNGUI<UILabel>(LB_CRITICAL).text = info.maxCriticalDamage.ToString();
        // The stored chance is scaled by 0.01, so 1500 displays as 15.
        ui_container.GetNGUI<UILabel>(LB_CRITICAL_CHANCE).text = (info.criticalChance * 0.01f).ToString();
        ui_container.GetNGUI<UILabel>(LB_ATTACK_SPEED).text = info.attackSpeed.ToString();

        //! Spacing, Desc
        ui_container.GetNGUI<UILabel>(LB_DESC).spacingY = 9;
        // The description is top-anchored, left-aligned and line-spaced; SetInfoUnClicked switches
        // it to centered with no spacing for the placeholder message, so both methods must set all
        // three properties.
        ui_container.GetNGUI<UILabel>(LB_DESC).pivot = UIWidget.Pivot.Top;
        ui_container.GetNGUI<UILabel>(LB_DESC).alignment = NGUIText.Alignment.Left;
        ui_container.GetNGUI<UILabel>(LB_DESC).text = CommonMethod.GetLocalText(info_.GetMonsterDesc());

        // The gauge fills with the tower's experience measured against its necessary material.
        ui_container.GetNGUI<UI_ProgressBar>(PB_MATERIAL).SetValue(info_.GetExp(), info_.GetNecessaryMaterial());
        CommonMethod.SetSprite(ui_container.GetNGUI<UISprite>(SPT_ICON), info_.GetSmallSpritePath());
        ui_container.GetNGUI<UIButton>(BT_REINFORCE).isEnabled = true;

        // Only a tower below max level with full material gets the enhance caption; a max-level
        // tower and a tower still short of material both show the put-material caption.
        if (info_.IsMaxLevel())
            ui_container.GetNGUI<UILabel>(LB_REINFORCE).text = CommonMethod.GetLocalText("IDS_GuildWar_Btn_PutMat");
        else if (info_.IsMaterialFull())
            ui_container.GetNGUI<UILabel>(LB_REINFORCE).text = CommonMethod.GetLocalText("IDS_GuildWar_Tower_Enhance");
        else
            ui_container.GetNGUI<UILabel>(LB_REINFORCE).text = CommonMethod.GetLocalText("IDS_GuildWar_Btn_PutMat");
    }

    void SetInfoUnClicked()
    {
        ui_container.GetNGUI<UILabel>(LB_LEVEL_NAME).text = CommonMethod.GetLocalText("IDS_GuildWar_Term_Tower");
        ui_container.GetNGUI<UILabel>(LB_LIFE).text = "0";
        ui_container.GetNGUI<UILabel>(LB_ATTACK).text = "0";
        ui_container.GetNGUI<UILabel>(LB_DEFFENCE).text = "0";
        ui_container.GetNGUI<UILabel>(LB_CRITICAL).text = "0";
        ui_container.GetNGUI<UILabel>(LB_CRITICAL_CHANCE).text = "0";
        ui_container.GetNGUI<UILabel>(LB_ATTACK_SPEED).text = "0";

        // Every widget is reset so no values from a previously clicked tower remain.
        ui_container.GetNGUI<UILabel>(LB_DESC).spacingY = 0;
        ui_container.GetNGUI<UILabel>(LB_DESC).alignment = NGUIText.Alignment.Center;
        ui_container.GetNGUI<UILabel>(LB_DESC).pivot = UIWidget.Pivot.Center;
        ui_container.GetNGUI<UILabel>(LB_DESC).text = CommonMethod.GetLocalText("IDS_GuildWar_Msg_SelectEmpty");

        ui_container.GetNGUI<UI_ProgressBar>(PB_MATERIAL).SetValue(0, 0);
        // Clearing the sprite name leaves the icon blank.
        ui_container.GetNGUI<UISprite>(SPT_ICON).spriteName = string.Empty;
        // The reinforce button is disabled because there is no tower to act on.
        ui_container.GetNGUI<UIButton>(BT_REINFORCE).isEnabled = false;
        ui_container.GetNGUI<UILabel>(LB_REINFORCE).text = CommonMethod.GetLocalText("IDS_GuildWar_Btn_PutMat");
    }

    void SetScroll(List<UI_GuildStrengthManagementManager.GuildStrengthMercenary> lst_tower_)
    {
        // Slots past the tower count are hidden first; e.g. three towers leave slots 3 to 9 hidden
        // and fill slots 0 to 2.
        for (int i = lst_tower_.Count; i < lst_srcoll_item.Count; i++)
            lst_srcoll_item[i].gameObject.SetActive(false);

        for (int i = 0; i < lst_tower_.Count; i++)
        {
            lst_srcoll_item[i].gameObject.SetActive(true);
            lst_srcoll_item[i].GetComponent<UI_GuildStrengthScrollItemTower>().SetInfo(lst_tower_[i]);
        }

        // Layout runs after activation so the table positions only the visible items and the
        // scroll view snaps back to its start.
        if (table)
            table.Reposition();

        if (scroll_view)
            scroll_view.ResetPosition();
    }


    //! CreateEvent
    public void CreateEventClickedOpenReinforceTowerConfirmPanelButton()
    {
        EventManager.instance.CreateEventRegister((int)eEventType.GuildStrengthManagement, (int)eEventGSM.Clicked_OpenReinforceTowerConfirmPanelButton);
    }
    //! CreateEvent
    public void CreateEventClickedOpenChangeTowerPanelButton()
    {
        EventManager.instance.CreateEventRegister((int)eEventType.GuildStrengthManagement, (int)eEventGSM.Clicked_OpenChangeTowerPanelButton);
    }

    //! Event
    void EventOnPanel(EventManager.EventParam event_param_)
    {
        gameObject.SetActive(true);
    }
    //! Event
    void EventOffPanel(EventManager.EventParam event_param_)
    {
        gameObject.SetActive(false);
    }
    //! Event
    void EventSetPanel(EventManager.EventParam event_param_)
    {
        //! GetParam
        UI_GuildStrengthManagementManager.MercenaryManager manager = event_param_.param as UI_GuildStrengthManagementManager.MercenaryManager;
        if (manager == null)
            return;

        // The detail area is filled first, then the list, both from the same manager.
        SetInfo(manager.GetClickedMercenary());
        SetScroll(manager.GetMercenaryList(GuildStrengthType.Tower));
    }
}
