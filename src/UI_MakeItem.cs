using UnityEngine;

public class UI_MakeItem : MonoBehaviour {

    public UILabel lbl_itemName;
    public UISprite[] spt_itemIcons;
    public UILabel[] spt_itemNumber;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void Activate()
    {
    }

    /// <summary>
    /// A press only logs a warning.
    /// </summary>
    public void OnClickMake()
    {
        LogMgr.LogWarning(LogEnum.Default, "[UI_MakeItem : OnclickMake] Click");
    }
}
