using UnityEngine;

/// <summary>
/// A costume shop package with its purchase and selection state.
/// </summary>
public class CostumeItemData
{
	public MMO.CSPACKET_SHOP_TBL_PACKAGEGOODS Data;
	
    //이미 구매했니?!
	public bool IsBuy;

	public bool IsSelect;

    //오브젝트 뇨오~
	public UI_CostumeShopListItem Com;
}
