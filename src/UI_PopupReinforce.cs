/*
 * Fills the reinforce popup for one chosen item and decides which of two buttons, reinforce or
 * combine, is shown and whether it can be pressed. InitPopup resolves the child objects and hands
 * the item to the status and random-option widgets. It then sums the gold cost of every item in
 * UI_CharManagement's multi-select list, which sets the cost label, the count label and the
 * reinforce button state. Last, it compares the item's level with the table maximum: at or above
 * it, the combine button replaces the reinforce button. The two Enable methods only restyle and
 * toggle the buttons that SetBtn_Reinforce and SetBtn_Combine show or hide.
 */
using UnityEngine;
using System;

//강화팝업//
public class UI_PopupReinforce : UI_PoupItemBase
{
    public UI_ItemStatusInfo statusInfo;
    public UI_ItemRandomOption randomOptionInfo;
    public UI_ItemSetOption setOptionInfo;    
    public UILabel lb_costText;
    public UILabel lb_select_count;
    public UIButton btn_reinforce;
    public UIButton btn_combine;

    /// <summary>
    /// Overlay images on each button, shown while that button is disabled; they are looked up with
    /// a null check, so the Enable methods skip them when the child is absent.
    /// </summary>
    GameObject obj_dimmed;
    GameObject obj_dimmed_combine;

    bool isInit = false;

    void Awake()
    {
        if (!isInit)
            InitObjectLink();
    }
    
    // 성장 - 선택한 아이템아이템에 대한 정보
    public void InitPopup(CommonClass.ItemInfo item)
    {
        if (!isInit)
            InitObjectLink();

        // Each call re-reads the item and the shared multi-select list, so calling it again after
        // the selection changes refreshes the labels and buttons.
        SetInfoData(item);
        statusInfo.InitItemStatusInfo(item);
        statusInfo.SetAddValue(false);
        
        randomOptionInfo.InitItemRandomStatusInfo(item.equip_item);
        // The labels are looked up again only while still null, using the same paths as
        // InitObjectLink.
        if (lb_costText == null)
        {
            lb_costText = transform.Find("Frame/Btn_Reinforce/Btn_Image/LB_Reinforce_Cost").GetComponent<UILabel>();
        }

        if (lb_select_count == null)
        {
            lb_select_count = transform.Find("Frame/LB_SelectCount").GetComponent<UILabel>();
        }

        // Cost is the plain sum of levelup_goldCost over every selected material, and a material
        // with no level-up table row adds nothing. Example: materials costing 100 and 250 give
        // 350, so with 300 gold the button is disabled.
        if (UI_CharManagement.instance.listMultiSelectedItems != null)
        {
            bool bEnable = false;
            int sumCost = 0;

            TableDataItemLevelUpInfo tTableDataItemLevelupInfo = null;
            for (int k = 0; k < UI_CharManagement.instance.listMultiSelectedItems.Count; k++)
            {                
                tTableDataItemLevelupInfo = TableManager.instance.tableDataItemLevelUpInfo.GetData(UI_CharManagement.instance.listMultiSelectedItems[k].table_id);
                if (tTableDataItemLevelupInfo != null)
                {
                    sumCost += tTableDataItemLevelupInfo.levelup_goldCost;
                }

                // bEnable turns true as soon as the list holds one entry, so an empty but non-null
                // list leaves the button disabled with a cost of 0.
                if(bEnable == false)
                {
                    bEnable = true;
                }
            }
            SetCostText(sumCost);
            SetCountText(UI_CharManagement.instance.listMultiSelectedItems.Count, UI_CharManagement.REMAIN_ITEM_SELECT_MAX);

            // The gold check runs only when something is selected; holding exactly the summed cost
            // is enough to keep the button enabled.
            if (bEnable && NetworkData.UserInfo.instance.GetGoods(WealthType.Gold) < sumCost)
            {
                bEnable = false;
            }

            // 버튼 색 처리
            EnableButton_Reinforce(bEnable);
        }
        else
        {
            // With no selection list at all, the popup shows zero cost, a zero count against
            // REMAIN_ITEM_SELECT_MAX and a disabled reinforce button.
            SetCostText(0);
            SetCountText(0, UI_CharManagement.REMAIN_ITEM_SELECT_MAX);
            EnableButton_Reinforce(false);
        }

        TableDataBaseItem tTableDataBaseItem = TableManager.instance.tableBaseItemInfo.GetData(item.table_id);
        if (tTableDataBaseItem != null)
        {
            // At or above the table's max level the item can only be combined. The combine button
            // is pressable only when the item's level-up row has an upgrade_id above zero; a
            // missing row disables it.
            if (item.level >= tTableDataBaseItem.maxlv)
            {
                SetBtn_Combine();

                TableDataItemLevelUpInfo tTableDataItemLevelupInfo = TableManager.instance.tableDataItemLevelUpInfo.GetData(item.table_id);
                if(tTableDataItemLevelupInfo != null)
                {
                    if (tTableDataItemLevelupInfo.upgrade_id > 0)
                    {
                        EnableButton_Combine(true);
                    }
                    else
                    {
                        EnableButton_Combine(false);
                    }
                }
                else
                {
                    EnableButton_Combine(false);
                }
            }
            else
            {
                // Below max level the reinforce button is shown, and its enabled state was already
                // set above from the selection and gold.
                SetBtn_Reinforce();
            }
        }
        else
        {
            // With no base table row for the item, the popup falls back to the reinforce button.
            SetBtn_Reinforce();
        }
    }

    /// <summary>
    /// Shows the reinforce button and hides the combine button, looking each one up under Frame
    /// first if it is still unset. SetBtn_Combine does the reverse, so when both buttons are found,
    /// only one is active after either call.
    /// </summary>
    public void SetBtn_Reinforce()
    {
        if (btn_reinforce == null)
        {
            btn_reinforce = transform.Find("Frame/Btn_Reinforce").GetComponent<UIButton>();
        }
        if (btn_combine == null)
        {
            btn_combine = transform.Find("Frame/Btn_Combine").GetComponent<UIButton>();
        }

        if (btn_reinforce != null)
        {
            btn_reinforce.gameObject.SetActive(true);
        }
        if (btn_combine != null)
        {
            btn_combine.gameObject.SetActive(false);
        }
    }

    public void SetBtn_Combine()
    {
        if (btn_reinforce == null)
        {
            btn_reinforce = transform.Find("Frame/Btn_Reinforce").GetComponent<UIButton>();
        }
        if (btn_combine == null)
        {
            btn_combine = transform.Find("Frame/Btn_Combine").GetComponent<UIButton>();
        }

        if (btn_reinforce != null)
        {
            btn_reinforce.gameObject.SetActive(false);
        }
        if (btn_combine != null)
        {
            btn_combine.gameObject.SetActive(true);
        }
    }

    //강화버튼//
    public void EnableButton_Reinforce(bool _isEnable)
    {
        // The enabled state shows in three ways: the sprite name, UIButton.isEnabled, which blocks
        // clicks, and the dimmed overlay, which is active only while the button is disabled.
        if(_isEnable == true)
        {            
            if(btn_reinforce != null)
            {         
                btn_reinforce.normalSprite = "Btn_Frame_02";
            }
        }
        else
        {
            if (btn_reinforce != null)
            {
                btn_reinforce.normalSprite = "Btn_Frame_01";
            }
        }        

        if(btn_reinforce != null)
        {
            btn_reinforce.isEnabled = _isEnable;
        }

        if(obj_dimmed != null)
        {
            obj_dimmed.SetActive(!_isEnable);
        }
    }

    //합성버튼//
    public void EnableButton_Combine(bool _isEnable)
    {
        // Same pattern as the reinforce button, but with a different sprite for the enabled state.
        if (_isEnable == true)
        {
            if (btn_combine != null)
            {
                btn_combine.normalSprite = "Btn_Frame_04";
            }
        }
        else
        {
            if (btn_combine != null)
            {
                btn_combine.normalSprite = "Btn_Frame_01";
            }
        }

        if (btn_combine != null)
        {
            btn_combine.isEnabled = _isEnable;
        }

        if (obj_dimmed_combine != null)
        {
            obj_dimmed_combine.SetActive(!_isEnable);
        }
    }

    //강화비용텍스트//
    public void SetCostText(int _cost)
    {
        if(lb_costText != null)
        {
            // The cost is written through CommonMethod.GetCommaText, and the call is skipped when
            // the label was not found.
            lb_costText.text = CommonMethod.GetCommaText(_cost);
        }
    }

    public void SetCountText(int _select_count, int _max_count)
    {
        if(lb_select_count != null)
        {   
            // The localized IDS_Inventory_SelectCount text receives the selected count and the
            // maximum as its two arguments.
            lb_select_count.text = CommonMethod.GetLocalText("IDS_Inventory_SelectCount", _select_count.ToString(), _max_count.ToString());
        }
    }

    public void ExpAni() //궁극으로 강화 했을때 강화 버튼 눌렀을때
    {
        statusInfo.ItemExpAniStart(); //경험치 게이지 변화 하는
    }

    void InitObjectLink()
    {
        // Binds the cost label and both buttons by their paths under Frame. The dimmed overlays
        // below are optional and stay null when their child is missing.
        lb_costText = transform.Find("Frame/Btn_Reinforce/Btn_Image/LB_Reinforce_Cost").GetComponent<UILabel>();
        btn_reinforce = transform.Find("Frame/Btn_Reinforce").GetComponent<UIButton>();
        btn_combine = transform.Find("Frame/Btn_Combine").GetComponent<UIButton>(); 

        Transform temp = null;

        temp = transform.Find("Frame/Btn_Reinforce/Btn_Image/img_dimmed");
        if (temp != null)
        {
            obj_dimmed = temp.gameObject;
            temp = null;
        }

        temp = transform.Find("Frame/Btn_Combine/Btn_Image/img_dimmed");
        if (temp != null)
        {
            obj_dimmed_combine = temp.gameObject;
            temp = null;
        }
    }
}
