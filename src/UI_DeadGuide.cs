using UnityEngine;

/// <summary>
/// Panel after death linking to upgrade screens; each button is wired by path and method name, and
/// some show a lock when the character level is too low.
/// </summary>
public class UI_DeadGuide : MonoBehaviour
{
    public void Initialize()
    {
        UpdateUI();
        SupportManager.instance.OpenUIPopup(UI_POPUP_STATE.DEAD_GUID, new EventDelegate(CloseEvent), null);
    }

    void UpdateUI()
    {
        ButtonEventSetting("ButtonSet/btn_Equip",                   "GoInventory"       ,"IDS_System_Button_Armor");
        ButtonEventSetting("ButtonSet/btn_Shop"                     , "GoShop"           , "IDS_System_Button_Store");
        ButtonEventSetting("ButtonSet/btn_Skill"                    , "GoSkill"          , "IDS_System_Button_Skill");
        ButtonEventSetting("ButtonSet/btn_Dungeon"                  , "GoDungeon"        , "IDS_System_Button_Dungeon");
        ButtonEventSetting("ButtonSet/btn_CollectionBook", "GoCollectionBook", "IDS_System_Menu_Collection");
        ButtonEventSetting("ButtonSet/btn_UpgradeClass", "GoUpgradeClass", "IDS_Job_Step_Title");
        ButtonEventSetting("ButtonSet/btn_NickNameTitle", "GoNickNameTitle", "IDS_Title_Btn");
        ButtonEventSetting("ButtonSet/btn_Exit",                    "Exit"               ,"IDS_System_Button_Close");

        LabelSetting("Head/lbl_HeadText"            ,"IDS_Death_Title_Revival");
        LabelSetting("Head/lbl_Notice"              ,"IDS_System_Desc_Upgrade");

        LabelSetting("Desc/lbl_Equipment"           ,"IDS_Death_Msg_ArmorDesc");
        LabelSetting("Desc/lbl_Shop"                ,"IDS_Death_Msg_StoreDesc");
        LabelSetting("Desc/lbl_Skill"               ,"IDS_Death_Msg_SkillDesc");
        LabelSetting("Desc/lbl_Dungeon"             ,"IDS_Death_Msg_DungeonDesc");
    }

    void ButtonEventSetting(string _path,string _eventMethods, string _localize)
    {
        Transform tr = transform.Find(_path);
        
        UIEventTrigger trigger = tr.GetComponent<UIEventTrigger>();
        // The method is found by name, so renaming any Go method silently breaks its button.
        trigger.onClick.Add(new EventDelegate(this, _eventMethods));

        UILabel _Label = tr.GetComponentInChildren<UILabel>();
        _Label.text = CommonMethod.GetLocalText(_localize);

        ButtonLockSetting(tr);
    }

    /// <summary>
    /// Only the collection, title, dungeon and class buttons have lock rules; others return without
    /// marking.
    /// </summary>
    void ButtonLockSetting(Transform buttonTr)
    {
        string objName = buttonTr.name;

        int unlockPossibleLevel = 0;

        switch (objName)
        {
            case "btn_CollectionBook":
            case "btn_NickNameTitle":
                {
                    int _CategoryLayout = 0;

                    if (objName.Equals("btn_CollectionBook"))
                    {
                        _CategoryLayout = (int)UI_WorldMap.MainCategory.Collection;
                    }
                    else if (objName.Equals("btn_NickNameTitle"))
                    {
                        _CategoryLayout = (int)UI_WorldMap.MainCategory.Title;
                    }

                    TableDataUIMainCategory data = TableManager.instance.tableDataUIMainCategory.GetData(_CategoryLayout);
                    unlockPossibleLevel = data.unlockLevel;
                    break;
                }
            case "btn_Dungeon":
                {
                    // 999 is the start for a minimum; the lowest dungeon open level wins, and with
                    // no dungeons it stays 999.
                    int unlockLevel = 999;
                    for (int i = 0; i < TableManager.instance.tableDataSingleDungeon.GetCount(); ++i)
                    {
                        TableDataSingleDungeon data = TableManager.instance.tableDataSingleDungeon.GetDataByIndex(i);
                        if (unlockLevel > data.openValue)
                        {
                            unlockLevel = data.openValue;
                        }
                    }
                    unlockPossibleLevel = unlockLevel;
                    break;
                }
            case "btn_UpgradeClass":
                {
                    int unlockLevel = 999;

                    int userCharacterIdx = NetworkData.UserInfo.instance.Character.ID;
                    int userCharacterStep = NetworkData.UserInfo.instance.Character.JobStep;
                    // Characters past job step 1 get no lock mark on the class button.
                    if (userCharacterStep > 1) return;

                    for (int i = 0; i < TableManager.instance.tableDataJobStep.GetGroupData(userCharacterIdx).Count; ++i)
                    {
                        TableDataJobStep<int> data = TableManager.instance.tableDataJobStep.GetData(userCharacterIdx, (int)UserInfo.CharacterJobType.FIRST_JOB);
                        if (unlockLevel > data.unlockLevel)
                        {
                            unlockLevel = data.unlockLevel;
                            break;
                        }
                    }
                    unlockPossibleLevel = unlockLevel;
                    break;
                }
            default:
                return;
        }

        // Shows the needed level in the "[n1]" slot of the localized text and the lock overlay;
        // the button still gets its click handler.
        if (NetworkData.UserInfo.instance.Character.Level < unlockPossibleLevel)
        {
            UILabel lblObj = buttonTr.Find("lbl_unlockLevel").GetComponent<UILabel>();
            string _localTxt = CommonMethod.GetLocalText("IDS_Indun_ChaLv") ;
            _localTxt = _localTxt.Replace("[n1]", unlockPossibleLevel.ToString());
            lblObj.text = _localTxt;
            lblObj.gameObject.SetActive(true);

            buttonTr.Find("btn_unlock").gameObject.SetActive(true);
            
        }
    }

    void ButtonLock(string objName)
    {

    }

    void LabelSetting(string _path, string _localize)
    {
        Transform tr = transform.Find(_path);
        UILabel _Label = tr.GetComponent<UILabel>();
        _Label.text = CommonMethod.GetLocalText(_localize);
    }



    void GoInventory()
    {
        Exit();
        SupportManager.instance.OpenCharManagement(ItemCategory.NONE, ItemSortType.NONE);
    }
    void GoShop()
    {
        Exit();
        SupportManager.instance.OpenShop();
    }
    void GoSkill()
    {
        Exit();
        UI_SkillManagement.instance.OpenSkillManagement(SKILLTAB.Active);
    }
    void GoDungeon()
    {
        // In battle the dungeon popup is refused with a message, though the panel still closes.
        if (WorldMap_FieldManager.instance != null)
        {
            WorldMap_PC_Controller _Player = WorldMap_FieldManager.instance.GetLocalPlayerController();
            if (_Player.IsBattleState)
            {
                _Player.BattleStateMessage((int)IsBattleStateReson.RESON_ENTER_LIMITDUNGEON);
                Exit();
                return;
            }
        }
        Exit();
        UI_WorldMap.instance.FadeOUT_MainCategory(true);
        SupportManager.instance.OpenUIPopup(UI_POPUP_STATE.SINGLE_DUNGEON, new EventDelegate(UI_SingleDungeon.instance.CloseEvent), null);
        if (SupportManager.instance.IsSupport() == false)
        {
            if (UI_Chatting.instance)
            {
                UI_Chatting.instance.StopChat_UI();
            }
            if (UI_QuestAlarm_Over.instance)
            {
                UI_QuestAlarm_Over.instance.OnClicked_Close();
            }
        }
    }
    void GoCollectionBook()
    {
        Exit();
        SupportManager.instance.CollectionBookOpen();
    }

    void GoUpgradeClass()
    {
        Exit();

        SupportManager.instance.OpenUpgradeClass();
    }

    void GoNickNameTitle()
    {
        Exit();
        SupportManager.instance.OpenNickNameTitle();
    }

    /// <summary>
    /// Destroys the panel and asks the popup manager to close it; CloseEvent only destroys, since
    /// the manager is already closing.
    /// </summary>
    void Exit()
    {
        Destroy(gameObject);
        SupportManager.instance.CloseUI(0);
    }

    void CloseEvent()
    {
        Destroy(gameObject);
    }
}
