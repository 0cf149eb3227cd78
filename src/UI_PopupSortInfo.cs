/*
 * Shows a small popup that names the current item sort order, sliding it in with a position tween.
 * InitObjectLink binds the popup group, its tween and its label, and starts the group hidden.
 * ActivePopup and Awake both run InitObjectLink first if isInit is still false. ActivePopup
 * restarts the tween on each call, while DeactivePopup only hides the group.
 */
using UnityEngine;


//소트메뉴 오픈정보//
public class UI_PopupSortInfo : MonoBehaviour
{
    GameObject group_popup;
    TweenPosition tween_pos;
    UILabel lb_text;

    bool isInit = false;

    void Awake()
    {
        if (!isInit)
            InitObjectLink();
    }
    public void ActivePopup(ItemSortType _type)
    {
        if (!isInit)
            InitObjectLink();

        if (group_popup != null)
        {
            group_popup.SetActive(true);
        }

        if (tween_pos != null)
        {
            // Resetting first makes the slide replay from the beginning even when the popup is
            // already open.
            tween_pos.ResetToBeginning();
            tween_pos.PlayForward();
        }
        
        SetText(GetText(_type));
    }

    public void DeactivePopup()
    {
        if (group_popup != null)
        {
            group_popup.SetActive(false);
        }
    }

    void InitObjectLink()
    {
        group_popup = transform.Find("Popup_SortInfo").gameObject;
        tween_pos = transform.Find("Popup_SortInfo").GetComponent<TweenPosition>();
        lb_text = transform.Find("Popup_SortInfo/Frame/lb_sort_type").GetComponent<UILabel>();

        if (group_popup != null)
        {
            group_popup.SetActive(false);
        }

        // Set last, so later calls to Awake or ActivePopup skip the lookups.
        isInit = true;
    }

    string GetText(ItemSortType _type)
    {
        string result = string.Empty;

        // Maps each sort type to a localized label key. ID and TYPE_WEAPON share the same text as
        // BASIC, and any type not listed leaves the result empty.
        switch (_type)
        {
            case ItemSortType.GRADE:
                result = CommonMethod.GetLocalText("IDS_Inventory_Sort_Grade");
                break;
            case ItemSortType.LEVEL:
                result = CommonMethod.GetLocalText("IDS_Inventory_Sort_Level");
                break;
            case ItemSortType.AMOUNT:
                result = CommonMethod.GetLocalText("IDS_Inventory_Sort_Amount");
                break;
            case ItemSortType.BASIC:
                result = CommonMethod.GetLocalText("IDS_Inventory_Sort_None");
                break;
            case ItemSortType.TYPE_HEAD:
                result = CommonMethod.GetLocalText("IDS_Inventory_Sort_Head");
                break;
            case ItemSortType.TYPE_ARMOR:
                result = CommonMethod.GetLocalText("IDS_Inventory_Sort_Armor");
                break;
            case ItemSortType.TYPE_CLOAK:
                result = CommonMethod.GetLocalText("IDS_Inventory_Sort_Cloak");
                break;
            case ItemSortType.TYPE_HANDS:
                result = CommonMethod.GetLocalText("IDS_Inventory_Sort_Hands");
                break;
            case ItemSortType.TYPE_BOOTS:
                result = CommonMethod.GetLocalText("IDS_Inventory_Sort_Boots");
                break;
            case ItemSortType.TYPE_NECKLACE:
                result = CommonMethod.GetLocalText("IDS_Inventory_Sort_Necklace");
                break;
            case ItemSortType.TYPE_RING:
                result = CommonMethod.GetLocalText("IDS_Inventory_Sort_Ring");
                break;
            case ItemSortType.ID:
            case ItemSortType.TYPE_WEAPON:
                result = CommonMethod.GetLocalText("IDS_Inventory_Sort_None");
                break;
        }

        return result;
    }

    void SetText(string _text)
    {
        if(lb_text != null)
        {
            lb_text.text = _text;
        }
    }
}
