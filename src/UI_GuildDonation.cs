/*
 * Drives a guild donation popup: the player picks the gold or seal (crystal) tab, steps a pending
 * amount up or down with plus and minus buttons, previews the guild points and contribution it
 * would earn, and sends the donation to the server. Start fills the fixed labels, selects the gold
 * tab, loads per-tab limits and per-step rewards from the system variable table, hooks the
 * donation reply event and opens the popup with CloseEvent as its close callback. All preview
 * state lives in the CUR_ fields, which DataSetting resets on each tab change.
 * GuildDonationSuccess handles the server reply by updating guild wealth and closing the popup,
 * and OnDestroy unhooks the event.
 */
using UnityEngine;
using System.Collections;

public class UI_GuildDonation : MonoBehaviour
{
    /// <summary>
    /// Ids of system variable table rows holding the per-step amount (MIN) and the cap (MAX) for
    /// gold and for seal donations; DataSetting reads the pair for the current tab.
    /// </summary>
    private enum SYSTEM_VARIABLE_ID
    {
        DONATE_GOLD_MIN = 2043
        , DONATE_GOLD_MAX = 2044
        , DONATE_WEALTH_MIN = 2047
        , DONATE_WEALTH_MAX = 2048
    };

    /// <summary>
    /// Ids of table rows giving the guild points and contribution earned per step of a gold or a
    /// seal donation.
    /// </summary>
    private enum DONATION_POINT_ID
    {
        GOLD_CONTRIBUTION = 2045
        , GOLD_POINT = 2046
        , DIA_CONTRIBUTION = 2049
        , DIA_POINT = 2050
    }

    /// <summary>
    /// The numeric value of the current tab is sent as the donation type in OnClickDonationButton,
    /// so changing these numbers changes what the request carries.
    /// </summary>
    private enum VIEW_TYPE
    {
        GOLD = 50000001
        , SEAL = 50000002
    };

    private enum DIRECTION
    {
        RIGHT = 0
        , LEFT
    }

    /// <summary>
    /// Indices into DonationValue; MAX is the array length, so any new entry must go before it.
    /// </summary>
    private enum DONATION_POINT
    {
        GOLD_POINT = 0
        , GOLD_CONTRIBUTION
        , DIA_POINT
        , DIA_CONTRIBUTION
        , MAX
    }

    /// <summary>
    /// Single state id used both when creating the event state and when attaching the reply
    /// handler.
    /// </summary>
    private enum CommonState
    {
        Default = 0
    };


    public UILabel[] Labels;                    //UI_Donation_Label > 0. TITLE, 1. GOLD_TAB, 2. SEAL_TAB, 3. LIST_1_TITLE, 4. LIST_1_VALUE, 5. LIST_2_TITLE, 6. LIST_2_VALUE, 7. GIFT_TITLE, 8. LIST_3_TITLE, 9. LIST_3_VALUE, 10. LIST_4_TITLE, 11. LIST_4_VALUE, 12. DONATION_BUTTON_TITLE, 13. DONATION_BUTTON_VALUE 
    public UISprite[] Sprites;                  //UI_Donation_Sprite > 0. TAB_SELECT_1, 1. TAB_SELECT_2, 2. LIST_1_ICON, 3. LIST_2_ICON, 4. DONATION_BUTTON_ICON
    public UIProgressBar ProgressBar;           //기부액 표시바
    private static EventManager.SetState eventDonation;

    private int CUR_MAX_DONATION_VALUE;         //기부버튼 눌렀을때 올라갈 수치의 최대 값
    /// <summary>
    /// Each plus press adds this value to CUR_DONATION_VALUE and each minus press subtracts it, and
    /// DataSetting zeroes the amount whenever it reloads this value, so the pending amount is
    /// always a multiple of it.
    /// </summary>
    private int CUR_MIN_DONATION_VALUE;         //기부버튼 눌렀을때 올라갈 수치의 최소 값
    private int CUR_DONATION_VALUE;             //기부버튼 눌렀을때 올라갈 수치
    private long CUR_GUILD_POINT;               //기부버튼 눌렀을때 올라갈 포인트
    private long CUR_GUILD_CONTRIBUTION;        //기부버튼 눌렀을때 올라갈 공헌도

    /// <summary>
    /// Per-step rewards indexed by DONATION_POINT; DataSetting overwrites all four entries from the
    /// table, so inspector values do not survive once it finds a guild entity.
    /// </summary>
    [SerializeField]
    public int[] DonationValue = new int[(int)DONATION_POINT.MAX];

    private VIEW_TYPE currViewType = VIEW_TYPE.GOLD;
    /// <summary>
    /// Cooldown flag: cleared when a request is sent and set back by ButtonDelay five seconds
    /// later, blocking repeat requests in between.
    /// </summary>
    private bool ButtonCh = true;

    /// <summary>
    /// currViewType is set before DataSetting because DataSetting branches on it to pick labels,
    /// icons and limits.
    /// </summary>
    void Start()
    {
        LabelSetting();
        currViewType = VIEW_TYPE.GOLD;
        ButtonSetting(VIEW_TYPE.GOLD);
        DataSetting();

        EventSetting();

        SupportManager.instance.OpenUIPopup(UI_POPUP_STATE.GUILD_DONATION, new EventDelegate(CloseEvent));
    }

    void Update()
    {

    }

    /// <summary>
    /// Releases the event object and state registered in EventSetting, so the reply handler is no
    /// longer attached to this object.
    /// </summary>
    void OnDestroy()
    {
        EventRelease();
    }

    /// <summary>
    /// Loads table values for the current tab and resets the pending donation and its preview to
    /// zero. Returns false, changing nothing, when GuildData has no guild entity; otherwise every
    /// label and sprite tied to the tab is rewritten, which is why it runs again on each tab
    /// switch.
    /// </summary>
    private bool DataSetting()
    {
        RES_GuildEntity data = GuildData.GetGuildEntity();
        if (data == null)
        {
            return false;
        }

        DonationValue[(int)DONATION_POINT.GOLD_POINT] = TableManager.instance.tableDataSystemVariable.GetData((int)DONATION_POINT_ID.GOLD_POINT).value;
        DonationValue[(int)DONATION_POINT.GOLD_CONTRIBUTION] = TableManager.instance.tableDataSystemVariable.GetData((int)DONATION_POINT_ID.GOLD_CONTRIBUTION).value;
        DonationValue[(int)DONATION_POINT.DIA_POINT] = TableManager.instance.tableDataSystemVariable.GetData((int)DONATION_POINT_ID.DIA_POINT).value;
        DonationValue[(int)DONATION_POINT.DIA_CONTRIBUTION] = TableManager.instance.tableDataSystemVariable.GetData((int)DONATION_POINT_ID.DIA_CONTRIBUTION).value;

        // Gold tab shows guild gold against the player's Gold; seal tab shows guild seal against
        // the player's Crystal, the same currency OnClickDonationButton checks.
        if (currViewType.Equals(VIEW_TYPE.GOLD))
        {
            Labels[(int)LABEL_TYPE.LIST_1_TITLE].text = CommonMethod.GetLocalText("IDS_Accumulated_Guild_Gold");
            Labels[(int)LABEL_TYPE.LIST_2_TITLE].text = CommonMethod.GetLocalText("IDS_Accumulated_Character_Gold");
            Labels[(int)LABEL_TYPE.LIST_1_VALUE].text = CommonMethod.GetCommaText(NetworkData.UserInfo.instance.GetGoods(WealthType.guild_gold));
            Labels[(int)LABEL_TYPE.LIST_2_VALUE].text = CommonMethod.GetCommaText(NetworkData.UserInfo.instance.GetGoods(WealthType.Gold));
            Sprites[(int)SPRITE_TYPE.LIST_1_ICON].spriteName = "item_wealth_25";
            Sprites[(int)SPRITE_TYPE.LIST_2_ICON].spriteName = "indicator_money_icon_2";
            Sprites[(int)SPRITE_TYPE.DONATION_BUTTON_ICON].spriteName = "indicator_money_icon_2";
            CUR_MIN_DONATION_VALUE = TableManager.instance.tableDataSystemVariable.GetData((int)SYSTEM_VARIABLE_ID.DONATE_GOLD_MIN).value;
            CUR_MAX_DONATION_VALUE = TableManager.instance.tableDataSystemVariable.GetData((int)SYSTEM_VARIABLE_ID.DONATE_GOLD_MAX).value;
        }
        else if (currViewType.Equals(VIEW_TYPE.SEAL))
        {
            Labels[(int)LABEL_TYPE.LIST_1_TITLE].text = CommonMethod.GetLocalText("IDS_Accumulated_Guild_Wealth");
            Labels[(int)LABEL_TYPE.LIST_2_TITLE].text = CommonMethod.GetLocalText("IDS_Accumulated_Character_Wealth");
            Labels[(int)LABEL_TYPE.LIST_1_VALUE].text = CommonMethod.GetCommaText(NetworkData.UserInfo.instance.GetGoods(WealthType.guild_seal));
            Labels[(int)LABEL_TYPE.LIST_2_VALUE].text = CommonMethod.GetCommaText(NetworkData.UserInfo.instance.GetGoods(WealthType.Crystal));
            Sprites[(int)SPRITE_TYPE.LIST_1_ICON].spriteName = "item_wealth_26";
            Sprites[(int)SPRITE_TYPE.LIST_2_ICON].spriteName = "indicator_money_icon_3";
            Sprites[(int)SPRITE_TYPE.DONATION_BUTTON_ICON].spriteName = "indicator_money_icon_3";
            CUR_MIN_DONATION_VALUE = TableManager.instance.tableDataSystemVariable.GetData((int)SYSTEM_VARIABLE_ID.DONATE_WEALTH_MIN).value;
            CUR_MAX_DONATION_VALUE = TableManager.instance.tableDataSystemVariable.GetData((int)SYSTEM_VARIABLE_ID.DONATE_WEALTH_MAX).value;
        }

        // Switching tabs changes the step size and rewards, so any pending amount from the old tab
        // is discarded rather than converted.
        CUR_GUILD_POINT = 0;
        Labels[(int)LABEL_TYPE.LIST_3_VALUE].text = CommonMethod.GetCommaText(CUR_GUILD_POINT);
        CUR_GUILD_CONTRIBUTION = 0;
        Labels[(int)LABEL_TYPE.LIST_4_VALUE].text = CommonMethod.GetCommaText(CUR_GUILD_CONTRIBUTION);

        CUR_DONATION_VALUE = 0;
        ProgressBar.value = 0.0f;
        Labels[(int)LABEL_TYPE.DONATION_BUTTON_VALUE].text = "0";

        return true;
    }

    //레이블들 Text 설정
    private void LabelSetting()
    {
        Labels[(int)LABEL_TYPE.TITLE].text = CommonMethod.GetLocalText("IDS_Guild_wealth_Donate");
        Labels[(int)LABEL_TYPE.GOLD_TAB].text = CommonMethod.GetLocalText("IDS_Guild_wealth_Gold");
        Labels[(int)LABEL_TYPE.SEAL_TAB].text = CommonMethod.GetLocalText("IDS_Guild_wealth_Gem");
        Labels[(int)LABEL_TYPE.GIFT_TITLE].text = CommonMethod.GetLocalText("IDS_Guild_wealth_Donate_Reward");
        Labels[(int)LABEL_TYPE.LIST_3_TITLE].text = CommonMethod.GetLocalText("IDS_Guild_wealth_Point");
        Labels[(int)LABEL_TYPE.LIST_4_TITLE].text = CommonMethod.GetLocalText("IDS_Guild_wealth_Contribution");
        Labels[(int)LABEL_TYPE.DONATION_BUTTON_TITLE].text = CommonMethod.GetLocalText("IDS_Guild_wealth_Donate");
    }

    /// <summary>
    /// Registers an event state keyed by this type's hash with the Default state; its delegate
    /// returns true unconditionally.
    /// </summary>
    private void CreateEventState()
    {
        EventManager.instance.CreateEventState((int)typeof(UI_GuildDonation).GetHashCode(), (int)CommonState.Default, (int)CommonState.Default
            , delegate ()
            {
                return true;
            });
    }

    /// <summary>
    /// event object 할당 + event function 할당
    /// </summary>
    private void EventSetting()
    {
        // CreateEventState registers the type-hash key that SetEventFunc below attaches
        // GuildDonationSuccess to.
        CreateEventState();

        // Listens for the guild server's donation reply, bound to this popup's GameObject.
        EventManager.EventObject event_object = EventManager.instance.CreateEventObject((int)MMO.GLOBAL_EVENT.GUILD_SERVER, (int)MMO.MINOR50_EVENT.GUILD_DONATION
                                                    , this.gameObject);

        event_object.SetEventFunc(typeof(UI_GuildDonation).GetHashCode(), (int)CommonState.Default, GuildDonationSuccess
                                , true);
    }

    /// <summary>
    /// event object 해제 + event function 해제
    /// </summary>
    private void EventRelease()
    {
        // Uses the same event ids and type hash as EventSetting to undo both registrations.
        EventManager.instance.ReleaseEventObject((int)MMO.GLOBAL_EVENT.GUILD_SERVER, (int)MMO.MINOR50_EVENT.GUILD_DONATION
            );

        EventManager.instance.ReleaseEventState(typeof(UI_GuildDonation).GetHashCode());
    }

    /// <summary>
    /// 탭(기부타입) 선택에 따른 ui셋팅
    /// </summary>
    /// <param name="type"></param>
    private void ButtonSetting(VIEW_TYPE type)
    {
        // Only the tab highlight sprites and the reward preview labels change here; amounts and
        // limits are reset by DataSetting, which every caller runs right after.
        bool isGoldTab = true;
        if (type.Equals(VIEW_TYPE.GOLD))
        {
            isGoldTab = true;
        }
        else
        {
            isGoldTab = false;
        }
        CUR_GUILD_POINT = 0;
        Labels[(int)LABEL_TYPE.LIST_3_VALUE].text = CommonMethod.GetCommaText(CUR_GUILD_POINT);
        CUR_GUILD_CONTRIBUTION = 0;
        Labels[(int)LABEL_TYPE.LIST_4_VALUE].text = CommonMethod.GetCommaText(CUR_GUILD_CONTRIBUTION);

        Sprites[(int)SPRITE_TYPE.TAB_SELECT_1].gameObject.SetActive(isGoldTab);
        Sprites[(int)SPRITE_TYPE.TAB_SELECT_2].gameObject.SetActive(!isGoldTab);
    }

    /// <summary>
    /// 좌, 우 버튼에 따른 기부액, 기부바, 길드포인트, 길드공헌도 ui 변경
    /// </summary>
    /// <param name="dir"></param>
    private void ProgressBarSetting(DIRECTION dir)
    {
        // RIGHT adds one step and LEFT removes one; both return early without touching the bar
        // once the limit is hit, and points and contribution move by one per-step reward with each
        // step.
        if (dir.Equals(DIRECTION.RIGHT))
        {
            // The step is added only if the amount stays within the max. For example, with min 300
            // and max 1000, the amount goes 0, 300, 600 and then stops at 900.
            if (CUR_DONATION_VALUE + CUR_MIN_DONATION_VALUE <= CUR_MAX_DONATION_VALUE)
            {
                CUR_DONATION_VALUE += CUR_MIN_DONATION_VALUE;
                if (currViewType.Equals(VIEW_TYPE.GOLD))
                {
                    CUR_GUILD_POINT += DonationValue[(int)DONATION_POINT.GOLD_POINT];
                    Labels[(int)LABEL_TYPE.LIST_3_VALUE].text = CommonMethod.GetCommaText(CUR_GUILD_POINT);
                    CUR_GUILD_CONTRIBUTION += DonationValue[(int)DONATION_POINT.GOLD_CONTRIBUTION];
                    Labels[(int)LABEL_TYPE.LIST_4_VALUE].text = CommonMethod.GetCommaText(CUR_GUILD_CONTRIBUTION);
                }
                else if (currViewType.Equals(VIEW_TYPE.SEAL))
                {
                    CUR_GUILD_POINT += DonationValue[(int)DONATION_POINT.DIA_POINT];
                    Labels[(int)LABEL_TYPE.LIST_3_VALUE].text = CommonMethod.GetCommaText(CUR_GUILD_POINT);
                    CUR_GUILD_CONTRIBUTION += DonationValue[(int)DONATION_POINT.DIA_CONTRIBUTION];
                    Labels[(int)LABEL_TYPE.LIST_4_VALUE].text = CommonMethod.GetCommaText(CUR_GUILD_CONTRIBUTION);
                }
            }
            else
            {
                return;
            }
        }
        else if (dir.Equals(DIRECTION.LEFT))
        {
            // Since the amount is a multiple of the step, one press from 300 with a step of 300
            // lands on 0 and the next press returns early.
            if (CUR_DONATION_VALUE > 0)
            {
                CUR_DONATION_VALUE -= CUR_MIN_DONATION_VALUE;
                if (currViewType.Equals(VIEW_TYPE.GOLD))
                {
                    CUR_GUILD_POINT -= DonationValue[(int)DONATION_POINT.GOLD_POINT];
                    Labels[(int)LABEL_TYPE.LIST_3_VALUE].text = CommonMethod.GetCommaText(CUR_GUILD_POINT);
                    CUR_GUILD_CONTRIBUTION -= DonationValue[(int)DONATION_POINT.GOLD_CONTRIBUTION];
                    Labels[(int)LABEL_TYPE.LIST_4_VALUE].text = CommonMethod.GetCommaText(CUR_GUILD_CONTRIBUTION);
                }
                else if (currViewType.Equals(VIEW_TYPE.SEAL))
                {
                    CUR_GUILD_POINT -= DonationValue[(int)DONATION_POINT.DIA_POINT];
                    Labels[(int)LABEL_TYPE.LIST_3_VALUE].text = CommonMethod.GetCommaText(CUR_GUILD_POINT);
                    CUR_GUILD_CONTRIBUTION -= DonationValue[(int)DONATION_POINT.DIA_CONTRIBUTION];
                    Labels[(int)LABEL_TYPE.LIST_4_VALUE].text = CommonMethod.GetCommaText(CUR_GUILD_CONTRIBUTION);
                }
            }
            else
            {
                return;
            }
        }
        // Bar fill is the amount over the cap: with cap 1000 and step 300 the top amount 900 fills
        // it to 0.9, and it reaches 1.0 only when the cap is a multiple of the step.
        ProgressBar.value = (float)((float)CUR_DONATION_VALUE / (float)CUR_MAX_DONATION_VALUE);
        Labels[(int)LABEL_TYPE.DONATION_BUTTON_VALUE].text = CUR_DONATION_VALUE.ToString();
    }

    /// <summary>
    /// Copies the final guild gold and seal totals from the reply into local goods and refreshes
    /// the wealth display. The tooltip and close run even when the parameter is null.
    /// </summary>
    private void GuildDonationSuccess(EventManager.EventParam event_param_)
    {
        MMO.Receive_Guild_Donation packet = (MMO.Receive_Guild_Donation)event_param_.param;
        if(packet != null)
        {
            // Only guild totals are set here; the player's own Gold or Crystal is not changed by
            // this handler.
            NetworkData.UserInfo.instance.SetGoods(WealthType.guild_gold, packet.nFinalGuildGold);
            NetworkData.UserInfo.instance.SetGoods(WealthType.guild_seal, packet.nFinalGuildSeal);

            UI_Shortcut_MMO.instance.SetWealthUIValue();
        }
        CommonMethod.CreateEventOpenTooltip(CommonMethod.GetLocalText("IDS_Donate_Success"));
        OnClickCloseButton();
    }

    //기부버튼 딜레이 조정
    private IEnumerator ButtonDelay()
    {
        // WaitForSeconds follows Time.timeScale, so the five-second cooldown stretches if game
        // time is slowed.
        yield return new WaitForSeconds(5.0f);
        ButtonCh = true;
    }



    /// <summary>
    /// Re-clicking the active tab returns early and keeps the pending amount; switching tabs resets
    /// it through DataSetting.
    /// </summary>
    public void OnClickGoldTab()
    {
        if (currViewType.Equals(VIEW_TYPE.GOLD))
        {
            return;
        }

        currViewType = VIEW_TYPE.GOLD;

        ButtonSetting(currViewType);

        DataSetting();
    }

    /// <summary>
    /// Same flow as OnClickGoldTab, for the seal tab.
    /// </summary>
    public void OnClickSealTab()
    {
        if (currViewType.Equals(VIEW_TYPE.SEAL))
        {
            return;
        }

        currViewType = VIEW_TYPE.SEAL;

        ButtonSetting(currViewType);

        DataSetting();
    }

    /// <summary>
    /// Plus and minus buttons each move the pending amount by one CUR_MIN_DONATION_VALUE per press.
    /// </summary>
    public void OnClickPlusButton()
    {
        ProgressBarSetting(DIRECTION.RIGHT);
    }

    public void OnClickMinusButton()
    {
        ProgressBarSetting(DIRECTION.LEFT);
    }

    /// <summary>
    /// Asks SupportManager to close the popup; CloseEvent, passed to OpenUIPopup in Start, is the
    /// callback that destroys this GameObject.
    /// </summary>
    public void OnClickCloseButton()
    {
        SupportManager.instance.CloseUI((int)UI_POPUP_STATE.NONE);
    }
    private void CloseEvent()
    {
        Destroy(this.gameObject);
    }

    /// <summary>
    /// Funds are checked before the cooldown flag, so the insufficient-funds tooltip still shows
    /// during the cooldown. With enough goods, no cooldown and a positive amount, it sends the
    /// tab's numeric id and the amount and starts the cooldown; a zero amount only writes a log
    /// line, and nothing is deducted locally.
    /// </summary>
    public void OnClickDonationButton()
    {
        long CUR_USED_GOODS_VALUE = 0;
        if (currViewType.Equals(VIEW_TYPE.GOLD))
        {
            CUR_USED_GOODS_VALUE = NetworkData.UserInfo.instance.GetGoods(WealthType.Gold);
            if (CUR_DONATION_VALUE > CUR_USED_GOODS_VALUE)
            {
                CommonMethod.CreateEventOpenTooltip(CommonMethod.GetLocalText("IDS_Guild_Donation_WealthEmpty"));
                return;
            }
        }
        else
        {
            CUR_USED_GOODS_VALUE = NetworkData.UserInfo.instance.GetGoods(WealthType.Crystal);
            if (CUR_DONATION_VALUE > CUR_USED_GOODS_VALUE)
            {
                CommonMethod.CreateEventOpenTooltip(CommonMethod.GetLocalText("IDS_Guild_Donation_WealthEmpty"));
                return;
            }
        }
        if (!ButtonCh)
        {
            return;
        }

        if (CUR_DONATION_VALUE > 0)
        {
            WorldMap_PacketManager.instance.SendPacket(new MMO.Request_Guild_Donation(MMO.WorldMap_CM_Protocol.CM_GUILD_DONTATION, (int)currViewType, CUR_DONATION_VALUE));
            ButtonCh = false;
            StartCoroutine(ButtonDelay());
        }
        else
        {
            LogMgr.Log(LogEnum.Default, "??");
        }
    }

    /// <summary>
    /// Indices into Labels, in the order listed on the Labels field.
    /// </summary>
    private enum LABEL_TYPE
    {
        TITLE = 0
        , GOLD_TAB
        , SEAL_TAB
        , LIST_1_TITLE
        , LIST_1_VALUE
        , LIST_2_TITLE
        , LIST_2_VALUE
        , GIFT_TITLE
        , LIST_3_TITLE
        , LIST_3_VALUE
        , LIST_4_TITLE
        , LIST_4_VALUE
        , DONATION_BUTTON_TITLE
        , DONATION_BUTTON_VALUE
    }

    /// <summary>
    /// Indices into Sprites; TAB_SELECT_1 and TAB_SELECT_2 are the gold and seal tab highlights
    /// that ButtonSetting toggles.
    /// </summary>
    private enum SPRITE_TYPE
    {
        TAB_SELECT_1 = 0
        , TAB_SELECT_2
        , LIST_1_ICON
        , LIST_2_ICON
        , DONATION_BUTTON_ICON
    }
}
