/*
 * Reinforce confirmation for a tower. It previews the next level's life, attack and defence
 * alongside the current level, name, icon and gold cost. Visibility follows the
 * TowerReinforcePanel mode. The fill arrives on the tower reinforce channel with the tower itself
 * as its parameter, not a manager. The OK and Cancel buttons build their events by hand with a
 * fresh empty parameter and register them.
 */
using UnityEngine;

public class UI_GuildStrengthPanelTowerReinforce : MonoBehaviour
{
    private NGUIContainer ui_container;

    private const string TS_FRAME = "SpriteFrame";

    private const string SPT_ICON = "GuildStrengthIcon";
    private const string LB_LEVEL_NAME = "LabelLevelName";
    private const string LB_LIFE = "LabelNextLife";
    private const string LB_ATTACK = "LabelNextAttack";
    private const string LB_DEFFENCE = "LabelNextDeffence";
    private const string LB_COIN = "LabelCoin";

    void Awake()
    {
        ui_container = new NGUIContainer(transform);

        // Results are discarded; EventSetPanel looks up the same names through ui_container.
        ui_container.GetNGUI<UISprite>(SPT_ICON);
        ui_container.GetNGUI<UILabel>(LB_LEVEL_NAME);
        ui_container.GetNGUI<UILabel>(LB_LIFE);
        ui_container.GetNGUI<UILabel>(LB_ATTACK);
        ui_container.GetNGUI<UILabel>(LB_DEFFENCE);
        ui_container.GetNGUI<UILabel>(LB_COIN);

        RegisterEvent();
    }

    void RegisterEvent()
    {
        EventManager.EventObject event_object = EventManager.instance.CreateEventObject((int)eEventType.GuildStrengthManagement, (int)eEventGSM.Panel_Container, gameObject);
        event_object.SetEventFunc(typeof(UI_GuildStrengthManagementManager).GetHashCode(), ((int)UI_GuildStrengthManagementManager.ePanelMode_GuildStrengthManagement.TowerReinforcePanel).ToString(), EventOnPanel);
        event_object.SetEventFunc(typeof(UI_GuildStrengthManagementManager).GetHashCode(), ("!" + (int)UI_GuildStrengthManagementManager.ePanelMode_GuildStrengthManagement.TowerReinforcePanel).ToString(), EventOffPanel);

        event_object = EventManager.instance.CreateEventObject((int)eEventType.GuildStrengthManagement, (int)eEventGSM.Panel_TowerReinforce, gameObject);
        event_object.SetEventFunc(typeof(UI_GuildStrengthManagementManager).GetHashCode(), ((int)UI_GuildStrengthManagementManager.ePanelMode_GuildStrengthManagement.OnPanel).ToString(), EventSetPanel);
    }

    //! CreateEvent
    public void CreateEventClickedTowerReinforceOKButton()
    {
        // Built with eEventDisseminate.None and an empty EventParam, then passed to RegisterEvent;
        // no data about the tower travels with the click.
        EventManager.Event evnet_ = EventManager.instance.CreateEvent((int)eEventType.GuildStrengthManagement, (int)eEventGSM.Clicked_TowerReinforceOKButton, EventManager.eEventDisseminate.None);
        evnet_.event_param = EventManager.instance.CreateEventParam<EventManager.EventParam>();
        EventManager.instance.RegisterEvent(evnet_);
    }
    //! CreateEvent
    public void CreateEventClickedTowerReinforceCancelButton()
    {
        // Same as the OK button but with the cancel event ID.
        EventManager.Event evnet_ = EventManager.instance.CreateEvent((int)eEventType.GuildStrengthManagement, (int)eEventGSM.Clicked_TowerReinforceCancelButton, EventManager.eEventDisseminate.None);
        evnet_.event_param = EventManager.instance.CreateEventParam<EventManager.EventParam>();
        EventManager.instance.RegisterEvent(evnet_);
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
        UI_GuildStrengthManagementManager.GuildStrengthMercenary info = event_param_.param as UI_GuildStrengthManagementManager.GuildStrengthMercenary;
        if (info == null)
            return;

        // At max level nothing is written, so the panel keeps its previous content.
        if (info.IsMaxLevel())
            return;
        
        // The next-level row is base status ID plus level plus one, e.g. base 3000 at level 2
        // reads row 3003, one past the row the management panel shows.
        TableDataMonsterInfo next_level_info = TableManager.instance.tableMonsterInfo.GetData(info.GetBaseStatusID() + info.GetLevel() + 1);

        // A missing next row also returns before any widget is touched.
        if (next_level_info == null)
            return;

        //! SetValue
        CommonMethod.SetSprite(ui_container.GetNGUI<UISprite>(SPT_ICON), info.GetSmallSpritePath());
        // The level text is the current level, while the stat labels below show the next level's
        // values.
        ui_container.GetNGUI<UILabel>(LB_LEVEL_NAME).text = "LV." + info.GetLevel() + " " + info.GetMonsterName();
        ui_container.GetNGUI<UILabel>(LB_LIFE).text = next_level_info.healthPoint.ToString();
        ui_container.GetNGUI<UILabel>(LB_ATTACK).text = next_level_info.maxAttackDamage.ToString();
        ui_container.GetNGUI<UILabel>(LB_DEFFENCE).text = next_level_info.defencePoint.ToString();
        // The coin label shows the gold for this reinforcement as the tower reports it.
        ui_container.GetNGUI<UILabel>(LB_COIN).text = info.GetNecessaryGold().ToString();
    }
}
