/*
 * Builds the normal store's category menu in Start. After configuring and starting the base scroll
 * view, it collects every TableDataShopCategory whose on_off is 1 and puts them in ascending order
 * of order. It then hands them to SetListInfo and calls Reset.
 */
using System.Collections.Generic;

public class UI_StoreNormalSelectMenuScrollView : UI_ScrollView<UI_StoreNormalSelectMenuScrollViewItem, TableDataShopCategory>
{
    public override void Start()
    {
        scroll_view_name = "Scroll View";
        scroll_item_prefab_name = "prefabs/outgame/store/storeui/UI_StoreNormalSelectMenuScrollViewItem";
        not_unload = true;

        base.Start();

        List<TableDataShopCategory> _list = new List<TableDataShopCategory>();

        var _categorys = TableManager.instance.tableDataShopCategory.GetEnumerator();
        while (_categorys.MoveNext())
        {
            if (_categorys.Current.Value.on_off == 1)
                _list.Add(_categorys.Current.Value);
        }

        // Ascending by order, so orders 3, 1, 2 become 1, 2, 3. The swap loop below only swaps
        // strictly greater neighbours, so the result stays ascending.
        _list.Sort((x, y) => { return x.order.CompareTo(y.order); });

        TableDataShopCategory _temp = null;
        for (int i = _list.Count-1; i > 0; --i)
        {
            for (int j = 0; j < i; j++)
            {
                if(_list[j].order > _list[j+1].order)
                {
                    _temp = _list[j];
                    _list[j] = _list[j + 1];
                    _list[j + 1] = _temp;
                }
            }
        }
        
        SetListInfo(_list);

        Reset();
    }
}
