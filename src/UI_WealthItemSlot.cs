/*
 * Displays one goods item in a slot: its icon, grade background, name and amount, all resolved
 * through GameItem from the item id.
 */
using UnityEngine;

public class UI_WealthItemSlot : MonoBehaviour
{
    public UISprite img_Icon = null;
    public UISprite bg_grade = null;
    public UILabel lb_amount = null;
    public UILabel lb_name = null;

    private int _slotItemId = 0;
    public int slotItemId
    {
        get { return _slotItemId; }
        set { _slotItemId = value; }
    }

    private int _amount = 0;
    public int amount
    {
        get { return _amount; }
        set { _amount = value; }
    }

    private void Awake()
    {
        // Replaces any inspector values with the sprites on the children named Icon and Bg_Grade;
        // lb_amount and lb_name come only from the inspector.
        img_Icon = transform.Find("Icon").GetComponent<UISprite>();
        bg_grade = transform.Find("Bg_Grade").GetComponent<UISprite>();

    }

    void Start()
    {
    }

    /// <summary>
    /// Stores the id and amount, then redraws the slot.
    /// </summary>
    public void InitWealthItemSlot(int _typeId, int _amount)
    {
        slotItemId = _typeId;
        amount = _amount;
        SetData(slotItemId, amount);
    }

    private void SetData(int _id, int _amount)
    {
        // Each widget is updated only when its reference is not null.
        if (img_Icon != null)
        {
            CommonMethod.SetSprite(img_Icon, GameItem.instance.GetItemIconPath(ProductType.Goods, _id, CommonClass.ItemInfo.IconProperty.Icon, CommonClass.ItemInfo.IconSize.Big));
        }

        if (bg_grade != null)
        {
            CommonMethod.SetSprite(bg_grade, GameItem.instance.GetItemIconPath(ProductType.Goods, _id, CommonClass.ItemInfo.IconProperty.Background, CommonClass.ItemInfo.IconSize.Big));
        }

        if (lb_name != null)
        {
            // The name label gets the text that GetItemIconPath returns for the ItemName property.
            lb_name.text = GameItem.instance.GetItemIconPath(ProductType.Goods, _id, CommonClass.ItemInfo.IconProperty.ItemName, CommonClass.ItemInfo.IconSize.Big);
        }

        if (lb_amount != null)
        {
            lb_amount.text = _amount.ToString();
        }
    }

}
