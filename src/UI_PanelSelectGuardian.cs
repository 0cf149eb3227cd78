/*
 * Popup for picking a sub-character for a story dungeon from the player's own characters, leaving
 * out the leader. ClickedOpenButton checks the stage type, builds the candidate list and hands it
 * to ConsituteScrollView, which reuses or creates scroll items. SelectedItem keeps a single
 * selected index. ClickedDecisionButton writes the chosen character to SingleDungeonData and
 * UI_StageReady and closes the popup through SupportManager. Closing runs CloseEvent, which
 * deactivates the panel. Awake must run before ConsituteScrollView, since it creates the item list
 * and loads the item prefab.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using RENNOTIA;

public class UI_PanelSelectGuardian : MonoBehaviour
{
    NGUIContainer ui_container;

    private const string TS_FRAME = "Frame";
    private const string SV_SCROLL_VIEW = "Scroll View";
    /// <summary>
    /// This is the same path as SV_SCROLL_VIEW, so the UIGrid is fetched from the scroll view
    /// object itself.
    /// </summary>
    private const string GR_GRID = "Scroll View";

    private List<UI_ScrollItemSelectGuardian> lst_scroll_items;
    private GameObject prefab_scroll_item;
    /// <summary>
    /// One parameter object, refilled for each item before it is passed to SetScrollItem.
    /// </summary>
    private UI_ScrollItemSelectGuardian.ScrollItemSelectGuardianParam scroll_item_param = new UI_ScrollItemSelectGuardian.ScrollItemSelectGuardianParam();

    /// <summary>
    /// Position in lst_scroll_items of the chosen item; -1 means no selection.
    /// </summary>
    private int selected_scroll_item_index = -1;

    public void Awake()
    {
        lst_scroll_items = new List<UI_ScrollItemSelectGuardian>();

        ui_container = new NGUIContainer( transform );
        ui_container.GetNGUI<UIScrollView>(SV_SCROLL_VIEW);
        ui_container.GetNGUI<UIGrid>(GR_GRID);

        // Once the frame finishes scaling, the scroll view's panel is marked dirty so it redraws
        // at the final size.
        ui_container.GetNGUI<TweenScale>( TS_FRAME ).SetOnFinished( delegate () { ui_container.GetNGUI<UIScrollView>( SV_SCROLL_VIEW ).panel.SetDirty(); } );
        ui_container.GetNGUI<TweenScale>( TS_FRAME ).to = new Vector3(UI_Resolution.x,UI_Resolution.y,1f);
        ui_container.GetNGUI<UILabel>( "Frame/SpriteFrame/DecisionButton/Label" ).text = CommonMethod.GetLocalText( "IDS_Status_Button_Execute" );
        
        prefab_scroll_item = AssetBundleManager.instance.Load("Prefabs/OutGame/OutGame_Common/ScrollItemSelectGuardian", false, false) as GameObject;

    }

    public void Start()
    {
 
    }

    public void ConsituteScrollView(List<CharacterStatus> friend_list_)
    {
        // All pooled items are hidden first, so items beyond the new list's length stay hidden.
        for(int i=0;i<lst_scroll_items.Count;i++)
        {
            lst_scroll_items[i].gameObject.SetActive(false);
        }

        UI_ScrollItemSelectGuardian guardianComponent = null;
        int index = 0;

        if (friend_list_ != null)
        {
            for (int i = 0; i < friend_list_.Count; i++)
            {

                // Items are reused by position. Example: 5 existing items and 7 characters reuse
                // items 0 to 4 and create 2 new ones.
                if (lst_scroll_items.Count > index)
                {
                    guardianComponent = lst_scroll_items[index];
                }
                else
                {
                    guardianComponent = NGUITools.AddChild(ui_container.GetNGUI<UIScrollView>(SV_SCROLL_VIEW).gameObject, prefab_scroll_item).GetComponent<UI_ScrollItemSelectGuardian>();
                    lst_scroll_items.Add(guardianComponent);
                }

                if (guardianComponent != null)
                {
                    scroll_item_param.panel_parent = this;
                    scroll_item_param.is_my_character = false;

                    scroll_item_param.level = friend_list_[i].Level;
                    scroll_item_param.guid = friend_list_[i].ID;

                    // When the character ID has no base-character row, the player's own nickname
                    // is shown instead.
                    TableDataBaseCharacter tableChar = TableManager.instance.tableBaseCharacter.GetData(friend_list_[i].ID);
                    if (tableChar != null)
                        scroll_item_param.nick_name = CommonMethod.GetLocalText(tableChar.name_kor);
                    else
                        scroll_item_param.nick_name = NetworkData.UserInfo.instance.data.NickName;
                    scroll_item_param.combat_power = friend_list_[i].TotalPower;
                    scroll_item_param.leader_character = friend_list_[i].ID;

                    // The item's own position in lst_scroll_items, matching the index later passed
                    // to SelectedItem.
                    scroll_item_param.index = index;

                    // A fresh array is made for each item. Skill slots are keyed "0" to "2", and
                    // any missing key leaves 0 in its slot.
                    scroll_item_param.skill_ids = new int[3] { 0, 0, 0 };
                    if (friend_list_[i].SelectSkills.ContainsKey("0")) scroll_item_param.skill_ids[0] = friend_list_[i].SelectSkills["0"];
                    if (friend_list_[i].SelectSkills.ContainsKey("1")) scroll_item_param.skill_ids[1] = friend_list_[i].SelectSkills["1"];
                    if (friend_list_[i].SelectSkills.ContainsKey("2")) scroll_item_param.skill_ids[2] = friend_list_[i].SelectSkills["2"];

                    guardianComponent.gameObject.SetActive(true);
                    guardianComponent.SetScrollItem(scroll_item_param);
                    index++;
                }
            }
        }

        // The selected index survives a rebuild, so whatever item now sits at that position is
        // highlighted again.
        SelectedItemEffect(selected_scroll_item_index);
        ui_container.GetNGUI<UIGrid>(GR_GRID).Reposition();
        ui_container.GetNGUI<UIScrollView>(SV_SCROLL_VIEW).ResetPosition();
    }

    public void ClickedOpenButton()
    {
        // Only story-type dungeons open the panel; other types return before it becomes visible.
        var stageEventInfo = TableManager.instance.stageEventBaseData.GetStageEventData(UI_StageReady.instance.stageID);

        SingleDungeonType type = CommonMethod.GetSingleDungeonType(stageEventInfo.stageType);

        if (type != SingleDungeonType.STORY)
            return;

        gameObject.SetActive(true);

        List<CharacterStatus> friend_list = new List<CharacterStatus>();

        for (int i = 0; i < SingleDungeonData.instance.listMyStatusData.Count; i++)
        {
            // The current leader is skipped so it cannot also be chosen as sub-character.
            if (SingleDungeonData.instance.listMyStatusData[i].ID == NetworkData.UserInfo.instance.data.LeaderCharater)
            {
                continue;
            }
            else
            {
                friend_list.Add(SingleDungeonData.instance.listMyStatusData[i]);
            }
        }
        ConsituteScrollView(friend_list);
        // CloseEvent is handed to the popup system so that closing the popup also deactivates this
        // panel.
        SupportManager.instance.OpenUIPopup(UI_POPUP_STATE.ADEVENTURE_SUB_CHARACTER_SELECT, new EventDelegate(CloseEvent), null);

    }

    public void ClickedCloseButton()
    {
        SupportManager.instance.CloseUI(0);
    }

    private void CloseEvent()
    {
        this.gameObject.SetActive(false);
    }

    public void ClickedDecisionButton()
    {
        // With no valid selection, the sub-character is reset to 0, an error is logged and the
        // panel stays open.
        if (selected_scroll_item_index >= 0 && selected_scroll_item_index < lst_scroll_items.Count)
        {
            SingleDungeonData.instance.subCharacter_idx = lst_scroll_items[selected_scroll_item_index].char_guid;

            UI_StageReady.instance.SetFriendCharacter(SingleDungeonData.instance.GetCharacterStatus((int)lst_scroll_items[selected_scroll_item_index].char_guid));

            ClickedCloseButton();
        }
        else
        {
            SingleDungeonData.instance.subCharacter_idx = 0;
            LogMgr.LogError(LogEnum.Default, "Not Use Web ================= ClickedDecisionButton");
        }
    }

    public void SelectedItem(int index_)
    {
        // The previous highlight is cleared first. Passing -1 only removes the highlight; the
        // stored index is left unchanged.
        if (selected_scroll_item_index != -1)
        {
            lst_scroll_items[selected_scroll_item_index].SetSelectedEffect(false);
        }

        if (index_ == -1)
        {
            return;
        }

        // Clicking the selected item again deselects it. Example: with 2 selected, clicking 2
        // gives -1, while clicking 3 unhighlights 2, highlights 3 and stores 3.
        if (selected_scroll_item_index == index_)
        {
            lst_scroll_items[index_].SetSelectedEffect(false);
            selected_scroll_item_index = -1;
        }
        else
        {
            lst_scroll_items[index_].SetSelectedEffect(true);
            selected_scroll_item_index = index_;
        }
     
    }

    /// <summary>
    /// Same highlight logic as SelectedItem, but the stored index is never changed.
    /// </summary>
    private void SelectedItemEffect(int index_)
    {
        if (selected_scroll_item_index != -1)
        {
            lst_scroll_items[selected_scroll_item_index].SetSelectedEffect(false);
        }

        if (index_ == -1)
        {
            return;
        }

        lst_scroll_items[index_].SetSelectedEffect(true);
    }
}
