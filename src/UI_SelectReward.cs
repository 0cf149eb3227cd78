/*
 * Fills the reward detail panel. Awake binds the icon and the name and explanation labels by name
 * under this transform, and SetItemInfo writes the sprite and both texts.
 */
using UnityEngine;


public class UI_SelectReward : MonoBehaviour
{

    NGUIContainer ui_container;

    private UISprite item_icon;
    private UILabel item_name;
    private UILabel item_explain;
    private TweenScale checkTweenScale;

    const string SPR_ICON = "Icon";
    const string LBL_NAME = "ItemName";
    const string LBL_EXPLAIN = "ItemExplain";

    private void Awake()
    {
        Initialize();
    }

    private void Initialize()
    {
        ui_container = new NGUIContainer(transform);
        item_icon = ui_container.GetNGUI<UISprite>(SPR_ICON);
        item_name = ui_container.GetNGUI<UILabel>(LBL_NAME);
        item_explain = ui_container.GetNGUI<UILabel>(LBL_EXPLAIN);
    }

    /// <summary>
    /// Unity runs Awake when the object is first activated, so callers activate the panel before
    /// this call to make sure the widgets are bound.
    /// </summary>
    public void SetItemInfo(string iconName, string itemName, string itemExplain)
    {
        CommonMethod.SetSprite(item_icon, iconName);
        item_name.text = itemName;
        item_explain.text = itemExplain;
    }
}
