/*
 * Fills the guild strength mercenary info frame from whichever mercenary a MercenaryManager
 * reports as clicked. Awake builds an NGUIContainer over this transform, looks up each widget by
 * child path and then subscribes two handlers through EventManager. The soldier and general
 * handlers differ only in the mercany_type they pass on. With a clicked mercenary, SetPanel reads
 * stats from the monster table and labels the reinforce button by level, material and lock state.
 * With none, SetPanelUnClicked shows a prompt, zeroed stats and a disabled button.
 */
using System;
using UnityEngine;

public class UI_GuildStrengthMernenaryInfoFrame : MonoBehaviour
{
    /// <summary>
    /// Each constant is a child path relative to this transform that ui_container resolves; a path
    /// with a slash reaches a nested child.
    /// </summary>
    private const string SPT_HEADLINE_BG = "SpriteHeadlineBG";
    private const string LB_LEVEL_NAME = "LabelLvName";

    private const string SPT_ICON_FRAME = "SpriteMonster/SpriteBG";
    private const string SPT_ICON = "SpriteMonster/SpriteIcon";

    private const string LB_DESC = "LabelDesc";

    private const string LB_LIFE = "LabelLife";
    private const string LB_ATTACK = "LabelAttack";
    private const string LB_CRITICAL = "LabelCritical";
    private const string LB_CRITICAL_CHANCE = "LabelCriticalChance";
    private const string LB_DEFFENCE = "LabelDeffence";
    private const string LB_ATTACK_SPEED = "LabelAttackSpeed";

    private const string BT_REINFORCE = "ButtonSoldierReinforce";
    private const string LB_REINFORCE = "ButtonSoldierReinforce/Label";

    private const string PB_MATERIAL = "GuildStrengthGauge";

    /// <summary>
    /// Tells the two handlers apart. SetPanel and SetPanelUnClicked compare it as an int to pick
    /// soldier or general text, while the headline colours in SetPanel go by the mercenary's own
    /// GuildStrengthType instead.
    /// </summary>
    private enum mercany_type
    {
        soldier = 0,
        general = 1
    }

    /// <summary>
    /// Created in Awake, so every handler below relies on Awake having run before any event
    /// arrives.
    /// </summary>
    private NGUIContainer ui_container;

    private void Awake()
    {
        ui_container = new NGUIContainer(this.transform);

        // The results are discarded; these calls only make each path's first lookup happen here
        // rather than inside an event handler.
        ui_container.GetNGUI<UISprite>(SPT_HEADLINE_BG);
        ui_container.GetNGUI<UILabel>(LB_LEVEL_NAME);

        ui_container.GetNGUI<UISprite>(SPT_ICON_FRAME);
        ui_container.GetNGUI<UISprite>(SPT_ICON);

        ui_container.GetNGUI<UILabel>(LB_DESC);

        ui_container.GetNGUI<UILabel>(LB_LIFE);
        ui_container.GetNGUI<UILabel>(LB_ATTACK);
        ui_container.GetNGUI<UILabel>(LB_CRITICAL);
        ui_container.GetNGUI<UILabel>(LB_CRITICAL_CHANCE);
        ui_container.GetNGUI<UILabel>(LB_DEFFENCE);
        ui_container.GetNGUI<UILabel>(LB_ATTACK_SPEED);

        ui_container.GetNGUI<UILabel>(LB_REINFORCE);
        ui_container.GetNGUI<UI_ProgressBar>(PB_MATERIAL);
        ui_container.GetNGUI<UIButton>(BT_REINFORCE);

        // Subscribing comes last, after the container exists, because both handlers read their
        // widgets through it.
        RegisterEvent();
    }

    private void RegisterEvent()
    {
        // One event object carries two functions, keyed by the manager type's hash and the
        // stringified click-soldier or click-general index; that key decides which handler runs.
        EventManager.EventObject SetPanelSoldier_EventObject = EventManager.instance.CreateEventObject(eEventType.GuildStrengthManagement, (int)Event_UI.GUILD_STRENGTH__ENFORCE_MERCENARY_PANEL, this.gameObject);
        SetPanelSoldier_EventObject.SetEventFunc(typeof(UI_GuildStrengthManagementManager).GetHashCode(), ((int)UI_GuildStrengthManagementManager.eIndex_MercenaryManagerParamType.GUILDSTRENGTH_MANAGEMENT__CLICK_SOLDIER_PANEL).ToString(), EventSetPanelSoldier);
        SetPanelSoldier_EventObject.SetEventFunc(typeof(UI_GuildStrengthManagementManager).GetHashCode(), ((int)UI_GuildStrengthManagementManager.eIndex_MercenaryManagerParamType.GUILDSTRENGTH_MANAGEMENT__CLICK_GENERAL_PANEL).ToString(), EventSetPanelGeneral);
    }

    /// <summary>
    /// Shows one mercenary. Stats come from the monster table row GetBaseStatusID() + level, where
    /// level is the real level raised to at least 1. For example, a base of 1000 reads row 1001 at
    /// level 0 or 1 and row 1003 at level 3. The headline still shows the real level text from
    /// GetLevelToString.
    /// </summary>
    private void SetPanel(mercany_type type_, UI_GuildStrengthManagementManager.GuildStrengthMercenary mercenary_)
    {
        int origin_level = 0;
        int level = 0;

        origin_level = mercenary_.GetLevel();

        // A mercenary of any other type leaves the headline sprite and label colour as the
        // previous call set them.
        if (mercenary_.GetMercenaryType() == GuildStrengthType.Soldier)
        {
            ui_container.GetNGUI<UISprite>(SPT_HEADLINE_BG).spriteName = "headline_bg_01";
            ui_container.GetNGUI<UILabel>(LB_LEVEL_NAME).color = new Color(197f / 255f, 222f / 255f, 233f / 255f);
        }
        else if (mercenary_.GetMercenaryType() == GuildStrengthType.General)
        {
            ui_container.GetNGUI<UISprite>(SPT_HEADLINE_BG).spriteName = "headline_bg_04";
            ui_container.GetNGUI<UILabel>(LB_LEVEL_NAME).color = new Color(245f / 255f, 189f / 255f, 248f / 255f);
        }

        level = origin_level;
        if (level <= 0)
            level = 1;

        TableDataMonsterInfo data = TableManager.instance.tableMonsterInfo.GetData(mercenary_.GetBaseStatusID() + level);

        ui_container.GetNGUI<UILabel>(LB_LEVEL_NAME).text = "LV." + mercenary_.GetLevelToString() + " " + mercenary_.GetMonsterName();

        CommonMethod.SetSprite(ui_container.GetNGUI<UISprite>(SPT_ICON), mercenary_.GetSmallSpritePath());

        // The layout is set on every call because SetPanelUnClicked switches the description to
        // centred; this restores left alignment with a top pivot.
        ui_container.GetNGUI<UILabel>(LB_DESC).spacingY = 0;
        ui_container.GetNGUI<UILabel>(LB_DESC).alignment = NGUIText.Alignment.Left;
        ui_container.GetNGUI<UILabel>(LB_DESC).pivot = UIWidget.Pivot.Top;
        ui_container.GetNGUI<UILabel>(LB_DESC).text = CommonMethod.GetLocalText(mercenary_.GetMonsterDesc());

        ui_container.GetNGUI<UILabel>(LB_LIFE).text = data.healthPoint.ToString();
        ui_container.GetNGUI<UILabel>(LB_ATTACK).text = data.maxAttackDamage.ToString();
        ui_container.GetNGUI<UILabel>(LB_CRITICAL).text = data.maxCriticalDamage.ToString();
        // The table value is multiplied by 0.01 for display, so 1500 shows as 15.
        ui_container.GetNGUI<UILabel>(LB_CRITICAL_CHANCE).text = (data.criticalChance * 0.01f).ToString();
        ui_container.GetNGUI<UILabel>(LB_DEFFENCE).text = data.defencePoint.ToString();
        ui_container.GetNGUI<UILabel>(LB_ATTACK_SPEED).text = data.attackSpeed.ToString();

        // At max level the button shows the put-material text. Below max with full material, it
        // shows a fixed text per type when locked and the localized enhance text otherwise. Below
        // max without full material, it shows the put-material text again.
        if (mercenary_.IsMaxLevel())
        {
            ui_container.GetNGUI<UILabel>(LB_REINFORCE).text = CommonMethod.GetLocalText("IDS_GuildWar_Btn_PutMat");
        }
        else
        {
            if (mercenary_.IsMaterialFull())
            {
                if (mercenary_.IsLock())
                    ui_container.GetNGUI<UILabel>(LB_REINFORCE).text = ((int)type_ == (int)mercany_type.soldier ? "병사획득" : "대장획득");
                else
                    ui_container.GetNGUI<UILabel>(LB_REINFORCE).text = ((int)type_ == (int)mercany_type.soldier ? CommonMethod.GetLocalText("IDS_GuildWar_Merc_Enhance") : CommonMethod.GetLocalText("IDS_GuildWar_Guardian_Enhance"));
            }
            else
            {
                ui_container.GetNGUI<UILabel>(LB_REINFORCE).text = CommonMethod.GetLocalText("IDS_GuildWar_Btn_PutMat");
            }
        }

        // The gauge shows the current exp against the material needed.
        ui_container.GetNGUI<UI_ProgressBar>(PB_MATERIAL).SetValue(mercenary_.GetExp(), mercenary_.GetNecessaryMaterial());

        // Turns the button back on after SetPanelUnClicked has disabled it.
        ui_container.GetNGUI<UIButton>(BT_REINFORCE).isEnabled = true;
    }

    /// <summary>
    /// Resets the frame to its no-selection state for the given list: a prompt title and message,
    /// every stat at 0, an empty gauge and a disabled reinforce button. The headline sprite and
    /// label colour keep whatever SetPanel last set.
    /// </summary>
    private void SetPanelUnClicked(mercany_type type_)
    {
        ui_container.GetNGUI<UILabel>(LB_LEVEL_NAME).text = ((int)type_ == (int)mercany_type.soldier ? CommonMethod.GetLocalText("IDS_GuildWar_Main_ManageMerc") : CommonMethod.GetLocalText("IDS_GuildWar_Main_ManageBoss"));

        // Setting an empty sprite name clears the icon.
        ui_container.GetNGUI<UISprite>(SPT_ICON).spriteName = String.Empty;
        
        ui_container.GetNGUI<UILabel>(LB_DESC).spacingY = 0;
        ui_container.GetNGUI<UILabel>(LB_DESC).alignment = NGUIText.Alignment.Center;
        ui_container.GetNGUI<UILabel>(LB_DESC).pivot = UIWidget.Pivot.Center;
        ui_container.GetNGUI<UILabel>(LB_DESC).text = ((int)type_ == (int)mercany_type.soldier ? CommonMethod.GetLocalText("IDS_GuildWar_Msg_SelectMerc") : CommonMethod.GetLocalText("IDS_GuildWar_Msg_SelectBoss"));

        ui_container.GetNGUI<UILabel>(LB_LIFE).text = "0";
        ui_container.GetNGUI<UILabel>(LB_ATTACK).text = "0";
        ui_container.GetNGUI<UILabel>(LB_CRITICAL).text = "0";
        ui_container.GetNGUI<UILabel>(LB_CRITICAL_CHANCE).text = "0";
        ui_container.GetNGUI<UILabel>(LB_DEFFENCE).text = "0";
        ui_container.GetNGUI<UILabel>(LB_ATTACK_SPEED).text = "0";

        ui_container.GetNGUI<UILabel>(LB_REINFORCE).text = CommonMethod.GetLocalText("IDS_GuildWar_Btn_PutMat");
        ui_container.GetNGUI<UI_ProgressBar>(PB_MATERIAL).SetValue(0, 0);

        ui_container.GetNGUI<UIButton>(BT_REINFORCE).isEnabled = false;
    }

    /// <summary>
    /// Handles the click-soldier key. If the param is not a MercenaryManager, the event is ignored
    /// and the frame stays as it was. A null clicked mercenary means nothing is selected, so the
    /// frame is reset instead.
    /// </summary>
    private void EventSetPanelSoldier(EventManager.EventParam event_param_)
    {
        UI_GuildStrengthManagementManager.MercenaryManager manager = event_param_.param as UI_GuildStrengthManagementManager.MercenaryManager;
        if (manager == null)
            return;       

        UI_GuildStrengthManagementManager.GuildStrengthMercenary mercenary = manager.GetClickedMercenary();
        if(mercenary == null)
        {
            SetPanelUnClicked(mercany_type.soldier);
            return;
        }

        SetPanel(mercany_type.soldier, mercenary);
    }

    /// <summary>
    /// Follows the same flow as EventSetPanelSoldier, for the general list.
    /// </summary>
    private void EventSetPanelGeneral(EventManager.EventParam event_param_)
    {
        UI_GuildStrengthManagementManager.MercenaryManager manager = event_param_.param as UI_GuildStrengthManagementManager.MercenaryManager;
        if (manager == null)
            return;

        UI_GuildStrengthManagementManager.GuildStrengthMercenary mercenary = manager.GetClickedMercenary();
        if (mercenary == null)
        {
            SetPanelUnClicked(mercany_type.general);
            return;
        }

        SetPanel(mercany_type.general, mercenary);
    }
}
