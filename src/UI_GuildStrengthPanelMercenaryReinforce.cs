/*
 * Shows the reinforce confirmation for the clicked soldier or general mercenary, previewing the
 * stats it would have one level up and the gold cost. Awake caches the widgets and subscribes to
 * two channels of the guild strength management event type. The panel container channel toggles
 * visibility by panel mode. The confirm container channel fills the labels from a MercenaryManager
 * passed as the event parameter. The OK and Cancel handlers only raise click events and change no
 * panel state.
 */
using UnityEngine;

public class UI_GuildStrengthPanelMercenaryReinforce : MonoBehaviour
{
    private NGUIContainer ui_container;

    private const string TS_FRAME = "FrameScale";

    private const string SPT_ICON = "GuildStrengthIcon";
    private const string LB_LEVEL_NAME = "LabelLevelName";
    private const string LB_LIFE = "LabelNextLife";
    private const string LB_ATTACK = "LabelNextAttack";
    private const string LB_CRITICAL = "LabelNextCritical";
    private const string LB_CRITICAL_CHANCE = "LabelNextCriticalChance";
    private const string LB_DEFFENCE = "LabelNextDeffence";
    private const string LB_ATTACK_SPEED = "LabelNextAttackSpeed";
    private const string LB_COIN = "LabelCoin";

    void Awake()
    {
        ui_container = new NGUIContainer(transform);

        // The frame tween scales up to the current UI resolution factors; EventOnPanel rewinds and
        // replays this tween each time the panel is shown.
        ui_container.GetNGUI<TweenScale>(TS_FRAME).to = new Vector3(UI_Resolution.x, UI_Resolution.y, 1f);

        // Results are discarded here; every handler below looks the same names up again through
        // ui_container.
        ui_container.GetNGUI<UISprite>(SPT_ICON);
        ui_container.GetNGUI<UILabel>(LB_LEVEL_NAME);
        ui_container.GetNGUI<UILabel>(LB_LIFE);
        ui_container.GetNGUI<UILabel>(LB_ATTACK);
        ui_container.GetNGUI<UILabel>(LB_CRITICAL);
        ui_container.GetNGUI<UILabel>(LB_CRITICAL_CHANCE);
        ui_container.GetNGUI<UILabel>(LB_DEFFENCE);
        ui_container.GetNGUI<UILabel>(LB_ATTACK_SPEED);
        ui_container.GetNGUI<UILabel>(LB_COIN);

        RegisterEvent();
    }

    private void RegisterEvent()
    {
        EventManager.EventObject event_object = EventManager.instance.CreateEventObject((int)eEventType.GuildStrengthManagement, (int)eEventGSM.Panel_Container, gameObject);
        // The key is the panel mode's integer value as a string, so the panel shows when that
        // mode's key is dispatched; the same number prefixed with "!" is bound to the hide
        // handler.
        event_object.SetEventFunc(typeof(UI_GuildStrengthManagementManager).GetHashCode(), ((int)UI_GuildStrengthManagementManager.ePanelMode_GuildStrengthManagement.MercenaryReinforcePanel).ToString(), EventOnPanel);
        event_object.SetEventFunc(typeof(UI_GuildStrengthManagementManager).GetHashCode(), ("!" + (int)UI_GuildStrengthManagementManager.ePanelMode_GuildStrengthManagement.MercenaryReinforcePanel).ToString(), EventOffPanel);

        event_object = EventManager.instance.CreateEventObject((int)eEventType.GuildStrengthManagement, (int)eEventGSM.Panel_MercenaryReinforceConfimContainer, gameObject);
        // The Soldier and General states both route to the same fill handler, so one panel serves
        // both mercenary kinds.
        event_object.SetEventFunc(typeof(UI_GuildStrengthManagementManager).GetHashCode(), ((int)UI_GuildStrengthManagementManager.GuildStrengthState.Soldier).ToString(), EventSetPanel);
        event_object.SetEventFunc(typeof(UI_GuildStrengthManagementManager).GetHashCode(), ((int)UI_GuildStrengthManagementManager.GuildStrengthState.General).ToString(), EventSetPanel);
    }

    private void SetPanel(UI_GuildStrengthManagementManager.MercenaryManager manager_)
    {
        UI_GuildStrengthManagementManager.GuildStrengthMercenary mercenary = manager_.GetClickedMercenary();
        // With no clicked mercenary the labels keep whatever they showed before.
        if (mercenary == null)
            return;

        CommonMethod.SetSprite(ui_container.GetNGUI<UISprite>(SPT_ICON), manager_.GetClickedMercenary().GetSmallSpritePath());

        ui_container.GetNGUI<UILabel>(LB_LEVEL_NAME).text = "LV." + mercenary.GetLevel() + " " + mercenary.GetMonsterName();

        // Stats come from the table row for the next level: the row ID is the base status ID plus
        // level plus one, e.g. base 2000 at level 4 reads row 2005, while the name label above
        // still shows the current level.
        TableDataMonsterInfo next_monster = TableManager.instance.tableMonsterInfo.GetData(mercenary.GetBaseStatusID() + mercenary.GetLevel() + 1);

        ui_container.GetNGUI<UILabel>(LB_LIFE).text = next_monster.healthPoint.ToString();
        ui_container.GetNGUI<UILabel>(LB_ATTACK).text = next_monster.maxAttackDamage.ToString();
        ui_container.GetNGUI<UILabel>(LB_CRITICAL).text = next_monster.maxCriticalDamage.ToString();
        // The stored chance is scaled by 0.01 for display, so a stored 2500 shows as 25.
        ui_container.GetNGUI<UILabel>(LB_CRITICAL_CHANCE).text = (next_monster.criticalChance * 0.01f).ToString();
        ui_container.GetNGUI<UILabel>(LB_DEFFENCE).text = next_monster.defencePoint.ToString();

        ui_container.GetNGUI<UILabel>(LB_ATTACK_SPEED).text = next_monster.attackSpeed.ToString();
        ui_container.GetNGUI<UILabel>(LB_COIN).text = mercenary.GetNecessaryGold().ToString();
    }

    //! CreateEvent
    public void CreateEventClickedMercenaryReinforceOKButton()
    {
        EventManager.instance.CreateEventRegister((int)eEventType.GuildStrengthManagement, (int)eEventGSM.Clicked_MercenaryReinforceOKButton);
    }
    //! CreateEvent
    public void CreateEventClickedMercenaryReinforceCancelButton()
    {
        EventManager.instance.CreateEventRegister((int)eEventType.GuildStrengthManagement, (int)eEventGSM.Clicked_MercenaryReinforceCancelButton);
    }

    //! Event
    private void EventOnPanel(EventManager.EventParam event_param_)
    {
        gameObject.SetActive(true);
        ui_container.GetNGUI<TweenScale>(TS_FRAME).ResetToBeginning();
        ui_container.GetNGUI<TweenScale>(TS_FRAME).PlayForward();
    }
    //! Event
    private void EventOffPanel(EventManager.EventParam event_param_)
    {
        gameObject.SetActive(false);
    }
    //! Event
    private void EventSetPanel(EventManager.EventParam event_param_)
    {
        UI_GuildStrengthManagementManager.MercenaryManager manager = event_param_.param as UI_GuildStrengthManagementManager.MercenaryManager;
        if (manager == null)
            return;

        SetPanel(manager);
    }
}
