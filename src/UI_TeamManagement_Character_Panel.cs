/*
 * One character tile: Activate fills image, level and name from the base-character and resources
 * tables, then hooks OnClickItem to the tile's UIButton, which opens the detail window for the
 * stored character id.
 */
using UnityEngine;

public class UI_TeamManagement_Character_Panel : MonoBehaviour {
    public UI_UnitDetailWindow ui_detailWindow;
    public UISprite spt_CharacterImage;
    public UILabel lbl_level;
    public UILabel lbl_name;

    public int characterID { get; set; }
    public int characterLevel { get; set; }

	// Use this for initialization
	void Start ()
    {
	
	}
	
	// Update is called once per frame
	void Update ()
    {
	
	}

    public void Activate(int id, int level)
    {
        // Stored before any lookup, so a click still uses these values even if a table row is
        // missing.
        this.characterID = id;
        this.characterLevel = level;

        TableDataBaseCharacter data = TableManager.instance.tableBaseCharacter.GetData(id);

        if (data == null)
        {
            LogMgr.LogWarning(LogEnum.Default, "[UI_TeamManagement_Character_Panel : Activate(int id)] Not Found Table Data");
            return;
        }

        // The resources table is queried with the character id itself.
        ITableDataResources resources = TableManager.instance.tableResources.GetData(id);

        if (resources == null)
        {
            LogMgr.LogWarning(LogEnum.Default, "[UI_TeamManagement_Character_Panel : Activate(int id)] Not Found Table Data Resources");
            return;
        }

        spt_CharacterImage.spriteName = resources.spriteName;
        lbl_level.text = level.ToString();

        lbl_name.text = data.name_kor;

        UIButton btn = this.gameObject.GetComponent<UIButton>();

        if (btn == null)
            return;

        // NGUI resolves the method by this name string, so renaming OnClickItem breaks the hookup.
        EventDelegate del = new EventDelegate(this, "OnClickItem");
        EventDelegate.Add(btn.onClick, del);
    }

    public void OnClickItem()
    {
        ui_detailWindow.Activate(characterID);
    }
}
