/*
 * Displays one quest reward in a slot. initUI writes the icon, a name or amount label and a count
 * label according to the reward type, scales item and coin icons down, and dims the slot when the
 * reward has already been taken. The type, count, icon path and name it stores are read back by
 * Visible_ToolTip. That method fills the shared reward tooltip unless
 * QuestGuideManager.IsReward_Mission returns true for the stored quest id. A separate effect child
 * can be played for a fixed time through SetVisible_FX, and initUI depends on the widgets Awake
 * finds.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// UI_Quest_Main - 리스트 스크롤뷰의 slot으로 출력될 Sprite, Label
/// </summary>

public class UI_Quest_RewardSlot : MonoBehaviour
{
    private UISprite spt_icon;                                          // Slot용 Sprite 아이콘
    private UILabel lbl_text;                                           // Slot용 Label (이름)
    private UILabel lbl_count;                                          // Slot용 Label (소량)
    
    private BoxCollider col_button;                                     // 보상 타입이 아이템으로 표시되어 있다면 버튼 이벤트함수

    private Transform obj_slotFX;                                       // Slot에 추가로 들어가는 Direction FX
    private const int _baseRenderQ_FX = 3600;                           // FX 편차를 두기 위한 보정치 (72 * 50)

    private string goodsName;
    private string icon_spritePath = string.Empty;
    private int reward_itemType = -1;
    private int reward_itemCount = -1;
    /// <summary>
    /// -1 means not set; a slot not tied to a quest keeps -1, which turns off the manager check in
    /// IsReward_Mission.
    /// </summary>
    private int ref_questID = -1;
    /// <summary>
    /// Layer name handed to the tooltip; initUI defaults it to "UI".
    /// </summary>
    private string layer_name;

    /// <summary>
    /// These are public fields, so each instance can set them in the inspector. Direction_Process
    /// waits START_TIME and then DISAPPEAR_TIME, which is 1.0 + 1.5 = 2.5 s by default.
    /// </summary>
    public float START_TIME = 1.0f;                                       // 납기 Direction FX 시작 종료 시간, (default)
    public float DISAPPEAR_TIME = 1.5f;                                   // 납기 Direction FX 시작 종료 시간, Before 시간 + After 시간

    #region 초기화 (공통)	
    void Awake()
    {
        spt_icon = this.transform.Find("spt_icon").GetComponent<UISprite>();
        lbl_text = this.transform.Find("lbl_text").GetComponent<UILabel>();
        lbl_count = this.transform.Find("lbl_count").GetComponent<UILabel>();
        col_button = this.GetComponent<BoxCollider>();
        
        obj_slotFX = this.transform.Find("FX_RankUp/FX_UI_RewardItemRankUp").GetComponent<Transform>();
        // The effect starts hidden and is switched on only by SetVisible_FX(true).
        obj_slotFX.gameObject.SetActive(false);

        goodsName = string.Empty;
        ref_questID = -1;
        // The name label starts hidden; initUI shows it only for WEALTH rewards.
        lbl_text.gameObject.SetActive(false);
    }

    void Start()
    {
        //FX 설정
        if (obj_slotFX != null)
        {
            GlobalUtil.FX_BaseRenderQ(obj_slotFX, _baseRenderQ_FX);
        }

        obj_slotFX.gameObject.SetActive(false);
    }
    #endregion 초기화(공통)


    #region 슬롯 UI 세팅
    /// <summary>
    /// Setting _reward to true dims the slot, _questID enables the manager check before a tooltip,
    /// and _layer_name picks the layer passed to the tooltip.
    /// </summary>
    public void initUI(int _itemID, int _itemType, int _itemCount, string _spritePath, int _questID = -1, bool _reward = false, string _layer_name = "UI")
    {
        ref_questID = _questID;
        layer_name = _layer_name;

        if (spt_icon != null)
        {
            CommonMethod.SetSprite(spt_icon, _spritePath);
            // The path is stored only when the sprite exists, and is handed to the tooltip later.
            icon_spritePath = _spritePath;
        }

        switch (_itemType)
        {
            case (int)E_ITEM_TYPE.WEALTH:                                                       //0
                TableDataWealth temp_Wealth = TableManager.instance.tableDataWealth.GetData(_itemID);
                if (temp_Wealth != null)
                {
                    // goodsName holds the currency name for the tooltip title, while the label
                    // shows the amount, for example 25000 as 25,000.
                    goodsName = CommonMethod.GetLocalText(temp_Wealth.name_kor);
                }

                string str = _itemCount.ToString("#,##0");
                lbl_text.text = str;                                       
                break;
            case (int)E_ITEM_TYPE.ITEM_N:										                // 아이템(일반) - 1
                TableDataBaseItem tableBase_Item = TableManager.instance.tableBaseItemInfo.GetData(_itemID);
                if (tableBase_Item != null)
                {
                    // Name labels for item types are filled here but hidden further down; the text
                    // is still used as the tooltip title.
                    lbl_text.text = CommonMethod.GetLocalText( tableBase_Item.name_kor);
                }
                break;
            case (int)E_ITEM_TYPE.ITEM_S:										                // 재료 - 2
                TableDataMaterialItem tableResource_Item = TableManager.instance.tableMaterialItem.GetData(_itemID);
                if (tableResource_Item != null)
                {
                    lbl_text.text = CommonMethod.GetLocalText( tableResource_Item.name_kor);
                }
                break;
            case (int)E_ITEM_TYPE.ITEM_C:										                // 코인 - 3
                TableDataUpgradeItem tableUpgrade_Item = TableManager.instance.tableDataUpgradeItem.GetData(_itemID);
                if (tableUpgrade_Item != null)
                {
                    lbl_text.text = CommonMethod.GetLocalText( tableUpgrade_Item.name_kor);
                }
                break;
            case (int)E_ITEM_TYPE.PAPERPIECE:										           // 종이조각 - 4
                lbl_text.text = string.Empty;
                break;
            case (int)E_ITEM_TYPE.GAMECUBE:								                      // 게임큐브 - 5
                // Game cube leaves the label with its previous text.
                break;          
        }

        // 아이콘 크기 조정(아이템이면 Size 0.75배 출력)
        switch (_itemType)
        {
            case (int)E_ITEM_TYPE.ITEM_N:										                // 아이템(일반) - 1
            case (int)E_ITEM_TYPE.ITEM_C:										                // 코인 - 3
                // Only normal items and coins are scaled to 0.75; other types do not touch the
                // icon's scale.
                spt_icon.GetComponent<Transform>().localScale = new Vector3(0.75f, 0.75f, 0.75f);
                break;
            default:
                break;
        }

        // 수량 라벨 조정(재료/코인 중 수량이 있으면 Label On)
        switch (_itemType)
        {
            case (int)E_ITEM_TYPE.ITEM_S:										                // 재료 - 2
            case (int)E_ITEM_TYPE.ITEM_C:										                // 코인 - 3
                // A material or coin reward of 5 shows "x5"; a count of 0 or less hides the label.
                if (_itemCount > 0)
                {
                    lbl_count.gameObject.SetActive(true);
                    lbl_count.text = string.Format("x{0}", _itemCount.ToString());
                }
                else
                {
                    lbl_count.gameObject.SetActive(false);
                }
                break;
            default:
                lbl_count.gameObject.SetActive(false);
                break;
        }

        // WEALTH is the only type whose text label is visible, and it always hides the count
        // label.
        if(_itemType == (int)E_ITEM_TYPE.WEALTH)
        {
            lbl_text.gameObject.SetActive(true);
            lbl_count.gameObject.SetActive(false);
        }
        else
        {
            lbl_text.gameObject.SetActive(false);
        }

        // 이미 획득한 보상이라면 슬롯 Color 조정
        ChangeAlpha(lbl_text, lbl_count, spt_icon, _reward);

        // Stored last, after all the label work, for Visible_ToolTip and GetRewardItemType.
        reward_itemType = _itemType;
        reward_itemCount = _itemCount;
    }
    #endregion


    #region Direction_FX
    private IEnumerator Direction_Process()
    {
        this.obj_slotFX.gameObject.SetActive(true);
        yield return new WaitForSeconds(START_TIME);

        yield return new WaitForSeconds(DISAPPEAR_TIME);
        obj_slotFX.gameObject.SetActive(false);
    }

    public void SetVisible_FX(bool _visible)
    {
        if (_visible)
        {
            // Each call starts its own coroutine, which switches the effect on and then off on its
            // own timer.
            StartCoroutine(Direction_Process());
        }
        else
        {
            obj_slotFX.gameObject.SetActive(false);
        }
    }
    #endregion Direction_FX


    #region 보상 슬롯 UI출력, 툴팁표시
    /// <summary>
    /// 활성화, 비활성화
    /// </summary>
    public void SetVisible(bool _visible)
    {
        this.gameObject.SetActive(_visible);
    }

    // 툴팁
    private bool IsReward_Mission()
    {
        // A negative id, such as the -1 set in Awake or the initUI default, skips the manager call
        // and returns false.
        if (ref_questID < 0)
            return false;

        return QuestGuideManager.instance.IsReward_Mission(ref_questID);
    }

    public void Visible_ToolTip()
    {
        // No tooltip is shown while QuestGuideManager.IsReward_Mission reports true for this
        // quest.
        if (IsReward_Mission()) { return; }

        string tool_title = string.Empty;
        string tool_desc = string.Empty;

        switch (reward_itemType)
        {
            // For WEALTH the title is the currency name and the description is the formatted
            // amount already in the label.
            case (int)E_ITEM_TYPE.WEALTH:
                tool_title = goodsName;
                tool_desc = lbl_text.text;
                break;
            default:
                tool_title = lbl_text.text;
                // For other types the title is the hidden name label's text and the description is
                // the raw count, for example 1200 without separators. A count of 0 or less leaves
                // the description empty.
                if (reward_itemCount > 0)
                {
                    tool_desc = reward_itemCount.ToString();
                }
                break;
        }

        // The collider height and the layer number of layer_name are passed along; NameToLayer
        // gives -1 for a name that has no layer.
        UI_Reward_Tooltip.instance.Set_ItemTooltip(this.gameObject
            , icon_spritePath
            , tool_title
            , tool_desc
            , col_button.size.y
            , LayerMask.NameToLayer(layer_name));
        UI_Reward_Tooltip.instance.Visible(true);
    }

    public void Unvisible_ToolTip()
    {
        UI_Reward_Tooltip.instance.Visible(false);
    }
    #endregion

    //보상 타입 반환
    public int GetRewardItemType()
    {
        return reward_itemType;
    }

    // 의뢰 보상 획득시 원본에서 투명하게 수정
    private void ChangeAlpha(UILabel _lbl_txt, UILabel _lbl_count, UISprite spt_bg, bool _reward)
    {
        // Returns without any change when the name label or the sprite is missing.
        if (_lbl_txt == null || spt_bg == null)
        {
            return;
        }

        if (_reward)
        {
            if (_lbl_txt != null)
            {
                // Each color channel is converted from 0..1 to a byte and kept; 0.5 becomes 127
                // because the cast truncates 127.5. Only alpha is replaced, with 80 of 255 (about
                // 31%) for a taken reward.
                _lbl_txt.color = new Color32((byte)((_lbl_txt.color.r * 255.0f)),
                    (byte)((_lbl_txt.color.g * 255.0f)),
                    (byte)((_lbl_txt.color.b * 255.0f)),
                    80);
            }

            if (_lbl_txt != null)
            {
                _lbl_count.color = new Color32((byte)((_lbl_count.color.r * 255.0f)),
                    (byte)((_lbl_count.color.g * 255.0f)),
                    (byte)((_lbl_count.color.b * 255.0f)),
                    80);
            }

            if (spt_bg != null)
            {
                spt_bg.color = new Color32((byte)((spt_bg.color.r * 255.0f)),
                    (byte)((spt_bg.color.g * 255.0f)),
                    (byte)((spt_bg.color.b * 255.0f)),
                    80);
            }
        }
        else
        {
            if (_lbl_txt != null)
            {
                // Rewards not yet taken get full alpha 255, which undoes any earlier dimming of a
                // reused slot.
                _lbl_txt.color = new Color32((byte)((_lbl_txt.color.r * 255.0f)),
                    (byte)((_lbl_txt.color.g * 255.0f)),
                    (byte)((_lbl_txt.color.b * 255.0f)),
                    255);
            }

            if (_lbl_count != null)
            {
                _lbl_count.color = new Color32((byte)((_lbl_count.color.r * 255.0f)),
                    (byte)((_lbl_count.color.g * 255.0f)),
                    (byte)((_lbl_count.color.b * 255.0f)),
                    255);
            }

            if (spt_bg != null)
            {
                spt_bg.color = new Color32((byte)((spt_bg.color.r * 255.0f)),
                    (byte)((spt_bg.color.g * 255.0f)),
                    (byte)((spt_bg.color.b * 255.0f)),
                    255);
            }
        }
    }
}
