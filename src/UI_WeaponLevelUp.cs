/*
 * Weapon level-up panel: Activate looks up the weapon in the item table and only then activates
 * the make-item sub panel, so an unknown id leaves it untouched. The level-up button only logs a
 * warning.
 */
using UnityEngine;

public class UI_WeaponLevelUp : MonoBehaviour
{
    public UILabel lbl_weaponName;
    public UILabel lbl_makeItemName;
    public UILabel lbl_itemName;
    public UILabel lbl_itemNumber;
    
    public UILabel[] lbl_statusNames;
    public UILabel[] lbl_statusNumber;

    public UI_MakeItem uiMakeItem;

    // Use this for initialization
    void Start ()
    {
	
	}
	
	// Update is called once per frame
	void Update ()
    {
	
	}

    public void Activate(int weaponID, int weaponLevel)
    {
        TableDataItemInfo itemData = TableManager.instance.tableItemInfo.GetData(weaponID);

        if (itemData == null)
            return;

        uiMakeItem.Activate();
    }

    public void OnCliclLevelUp()
    {
        LogMgr.LogWarning(LogEnum.Default, "OnClick Weapon Level Up");
    }
}
