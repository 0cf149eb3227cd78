/*
 * Drives one day cell of an attendance popup. Awake binds the cell's NGUI widgets and builds a
 * scale tween that stamps the check mark. The owning popup then sets popupAttend, day and either
 * attendNormalTable or attendContinueTable before calling SetTodayReward or SetTodayBuff. Clicking
 * the cell's button fills the shared UI_SelectReward detail panel from whichever table is set and
 * asks the popup to enable its touch background, and HideRewardPopup closes the panel again.
 */
using UnityEngine;


public class UI_DayAttandanceReward : MonoBehaviour
{
    /// <summary>
    /// Looks up child widgets under this transform by the name constants below.
    /// </summary>
    NGUIContainer ui_container;

    private UISprite reward_icon;
    private UILabel reward_text;
    private UISprite reward_check;
    private UISprite reward_image;
    private UIButton reward_button;
    private TweenScale checkTweenScale;
    private TweenAlpha buttonTweenAlpha;

    private UI_SelectReward selectReward;

    const string SPR_ICON = "Icon";
    const string LBL_TEXT = "Label";
    const string SPR_CHECK = "Check";
    const string BTN_SELECT = "Button";
    const string BTN_IMAGE = "ButtonImage";


    private UI_PopupAttendance _popupAttend;
    public UI_PopupAttendance popupAttend
    {
        get { return _popupAttend; }
        set { _popupAttend = value; }
    }

    private TableDataAttendNormal _attendNormalTable;
    public TableDataAttendNormal attendNormalTable
    {
        get { return _attendNormalTable; }
        set { _attendNormalTable = value; }
    }

    private TableDataAttendContinue _attendContinueTable;
    public TableDataAttendContinue attendContinueTable
    {
        get { return _attendContinueTable; }
        set { _attendContinueTable = value; }
    }

    /// <summary>
    /// Compared with the count passed to SetTodayReward or SetTodayBuff to choose how this cell
    /// looks.
    /// </summary>
    private int _day;
    public int day
    {
        get { return _day; }
        set { _day = value; }
    }

    private void Awake()
    {
        Initialize();
        RegisterEventObject();
    }

    private void Initialize()
    {
        ui_container = new NGUIContainer(transform);
        reward_icon = ui_container.GetNGUI<UISprite>(SPR_ICON);
        reward_text = ui_container.GetNGUI<UILabel>(LBL_TEXT);
        reward_check = ui_container.GetNGUI<UISprite>(SPR_CHECK);
        reward_button = ui_container.GetNGUI<UIButton>(BTN_SELECT);
        reward_image = ui_container.GetNGUI<UISprite>(BTN_IMAGE);

        // Registered once in Awake. When both tables are set, the handler prefers the normal table
        // over the continue table.
        reward_button.onClick.Add(new EventDelegate(CreateEventClickedItemButton));

        // Scales the check from 2x down to 1x over 0.3 s after a 0.5 s delay. The curve reaches
        // 1.5 at time 0.7 before ending at 1, so the stamp passes its target and then settles.
        checkTweenScale = reward_check.gameObject.AddComponent<TweenScale>();
        checkTweenScale.from = Vector3.one * 2f;
        checkTweenScale.to = Vector3.one;
        checkTweenScale.animationCurve = new AnimationCurve(
            new Keyframe(0f, 0f, 0f, 1f),
            new Keyframe(0.7f, 1.5f, 1.5f, 1f),
            new Keyframe(1f, 1f, 1f, 0f)
        );
        checkTweenScale.duration = 0.3f;
        checkTweenScale.delay = 0.5f;
        EventDelegate checkTweenScaleEnd = new EventDelegate(CheckScaleAniEnd);
        checkTweenScale.AddOnFinished(checkTweenScaleEnd);

        // The check starts hidden and is shown only for days up to the current one.
        reward_check.gameObject.SetActive(false);
        reward_button.gameObject.SetActive(true);

        // The detail panel is found as a child named "SelectReward" and is shared by both Show
        // methods.
        selectReward = ui_container.GetNGUI<UISprite>("SelectReward").GetComponent<UI_SelectReward>();
    }

    private void RegisterEventObject()
    {
    }

    public void CreateEventClickedItemButton()
    {
        if (attendNormalTable != null)
        {
            ShowNormalRewardPopup();
        }
        else if (attendContinueTable != null)
        {
            ShowContinueRewardPopup();
        }
    }

    public void ShowNormalRewardPopup()
    {
        string itemIconName = string.Empty;
        string itemName = string.Empty;

        string itemCount = attendNormalTable.rewardCount.ToString();
        string itemExplain = string.Empty;

        // For example, day 7 or 14 uses IDS_Attend_Count_01 with only the count placed in [n1].
        // Day 3 uses IDS_Attend_Count_02 with the item name in [n1] and the count in [n2].
        bool isDay2Up = (day % 7 == 0) ? false : true;

        string localKey = isDay2Up ? "IDS_Attend_Count_02" : "IDS_Attend_Count_01";
        itemExplain = CommonMethod.GetLocalText(localKey);

        // The reward icon and name are filled by the popup through ref, before the explanation text
        // is built.
        popupAttend.GetAttendNormalReward(attendNormalTable, ref itemIconName, ref itemName);

        if (isDay2Up)
        {
            itemExplain = itemExplain.Replace("[n1]", itemName).Replace("[n2]", itemCount);
        }
        else
        {
            itemExplain = itemExplain.Replace("[n1]", itemCount);
        }

        selectReward.gameObject.SetActive(true);
        selectReward.SetItemInfo(itemIconName, itemName, itemExplain);
        popupAttend.ActiveTouchBG(true);
    }

    public void ShowContinueRewardPopup()
    {
        TableDataAttendContinue data = attendContinueTable;

        // The count text starts with a space so it can be appended directly to the item name
        // below.
        string itemCount = string.Format("{0}{1}", " ", CommonMethod.GetLocalText("IDS_Attend_Count_01", data.resultItemValue.ToString()));
        string itemIconName = data.spriteName;
        string itemName = string.Empty;

        // resultItemType selects the table that holds the name: 0 wealth, 1 base item, 2 material,
        // 3 upgrade item. Any other value leaves itemName empty.
        switch (data.resultItemType)
        {
            case 0:
                {
                    itemName = string.Format("{0}{1}", CommonMethod.GetLocalText(TableManager.instance.tableDataWealth.GetData(data.resultItemID).name_kor), itemCount);
                    break;
                }
            case 1:
                {
                    itemName = string.Format("{0}{1}", CommonMethod.GetLocalText(TableManager.instance.tableBaseItemInfo.GetData(data.resultItemID).name_kor), itemCount);
                    break;
                }
            case 2:
                {
                    itemName = string.Format("{0}{1}", CommonMethod.GetLocalText(TableManager.instance.tableMaterialItem.GetData(data.resultItemID).name_kor), itemCount);
                    break;
                }
            case 3:
                {
                    itemName = string.Format("{0}{1}", CommonMethod.GetLocalText(TableManager.instance.tableDataUpgradeItem.GetData(data.resultItemID).name_kor), itemCount);
                    break;
                }
        }

        // The row's localize key is formatted with the row index as its argument.
        string itemExplain = CommonMethod.GetLocalText(data.localize, new string[] { data.index.ToString() });
        selectReward.gameObject.SetActive(true);
        selectReward.SetItemInfo(itemIconName, itemName, itemExplain);
        popupAttend.ActiveTouchBG(true);
    }

    public void HideRewardPopup()
    {
        selectReward.gameObject.SetActive(false);
    }

    public void SetTodayReward(int today, string icon_name, string item_text)
    {
        CommonMethod.SetSprite(reward_icon, icon_name);
        reward_text.text = item_text;
        reward_image.alpha = 0.1f;

        // Example with today = 3: days 1 and 2 get alpha 0.6 and a check shown at rest, because
        // the tween is disabled. Day 3 returns to 0.1 and replays the stamp. Days 4 and later stay
        // at 0.1 with no check.
        if (day <= today)
        {
            reward_image.alpha = 0.6f;
            reward_check.gameObject.SetActive(true);
            checkTweenScale.enabled = false;
        }

        if (day == today)
        {
            reward_image.alpha = 0.1f;
            RewardCheckTweenScale(0.5f);

            // The popup highlights this cell, with the flag true when today is a multiple of 7.
            popupAttend.SetHighlight(this.transform.position, (today % 7 == 0));
        }

    }

    /// <summary>
    /// Uses the same states as SetTodayReward but keys them to the continuous-attendance count and
    /// uses attendContinueTable's sprite, so that table must be set first. No highlight is
    /// requested.
    /// </summary>
    public void SetTodayBuff(int continueDay, string buff_text)
    {
        string iconName = attendContinueTable.spriteName;
        string itemText = buff_text;
        CommonMethod.SetSprite(reward_icon, iconName);
        reward_text.text = itemText;
        reward_image.alpha = 0.1f;

        if (day <= continueDay)
        {
            reward_image.alpha = 0.6f;
            reward_check.gameObject.SetActive(true);
            checkTweenScale.enabled = false;
        }

        if (day == continueDay)
        {
            reward_image.alpha = 0.1f;
            RewardCheckTweenScale(0.5f);
        }
    }

    /// <summary>
    /// ResetToBeginning returns the check to 2x scale, so the stamp replays on every call.
    /// </summary>
    private void RewardCheckTweenScale(float duration)
    {
        checkTweenScale.ResetToBeginning();

        checkTweenScale.PlayForward();
    }

    /// <summary>
    /// Runs when the stamp tween finishes, restoring alpha 0.1 and showing the button.
    /// </summary>
    private void CheckScaleAniEnd()
    {
        reward_image.alpha = 0.1f;
        reward_button.gameObject.SetActive(true);
    }
}
