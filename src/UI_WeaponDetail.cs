/*
 * Weapon detail panel: Activate checks the weapon in the item table, blanks every status label and
 * then checks the resources table; the order button shows the order-unit object.
 */
using UnityEngine;
using System.Collections.Generic;

public class UI_WeaponDetail : MonoBehaviour
{
    public UISprite unitImage;
    public UILabel unitLevel;
    public UILabel unitName;
    public UISprite[] spt_SkillImages;
    public UILabel[] lbl_skillLevel;
    public GameObject obj_orderUnit;
    public List<UILabel> lst_status = new List<UILabel>();

    // Use this for initialization
    void Start ()
    {
	
	}
	
	// Update is called once per frame
	void Update ()
    {
	
	}

    public void Activate(int weaponID, int[] skillIDs)
    {
        TableDataItemInfo data = TableManager.instance.tableItemInfo.GetData(weaponID);

        // An unknown weapon id returns before the status labels are cleared, leaving their
        // previous text.
        if (data == null)
            return;

        for (int i = 0; i < lst_status.Count; i++)
        {
            lst_status[i].text = string.Empty;
        }

        ITableDataResources resources = TableManager.instance.tableResources.GetData(weaponID);

        if (resources == null)
            return;
    }

    public void OnClickOrderUnit()
    {
        obj_orderUnit.SetActive(true);
    }
}
