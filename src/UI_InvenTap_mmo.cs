/*
 * Tracks which inventory tab is selected and gives it the highlighted sprites. Tab_Visible is
 * sized in Awake to match arrBtnInvenTab, and SetInvenTab sets it to true only at the chosen
 * index.
 */
using UnityEngine;

public class UI_InvenTap_mmo : MonoBehaviour {
	public UIButton[] arrBtnInvenTab ;
	public GameObject[] arrTapLight ;

	public bool[] Tab_Visible ;

	void Awake()
	{
		Tab_Visible = new bool[arrBtnInvenTab.Length] ;
	}

	void Start () {


	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// tabIndex must lie within the button array.
	/// </summary>
	public bool IsVisible(int tabIndex)
    {
		return Tab_Visible[tabIndex];
    }

	/// <summary>
	/// A tab with no Background UISprite is skipped and keeps its old flag; an out-of-range
	/// tabIndex marks every other tab unselected.
	/// </summary>
	public void SetInvenTab( int tabIndex )
	{
		for(int index=0;index<arrBtnInvenTab.Length ; index++)
		{
			Transform trBack = arrBtnInvenTab[index].transform.Find( "Background" );
			if( null == trBack )
				continue;

			UISprite uiSprBack = trBack.GetComponent<UISprite>();
			if( null == uiSprBack )
				continue;


			UIButton uiBtn = arrBtnInvenTab[index].GetComponent<UIButton>();
			if( tabIndex == index )
			{
				uiBtn.normalSprite = "bg_tab_mmo_01";
                uiBtn.hoverSprite = "bg_tab_mmo_01";
                uiBtn.pressedSprite = "bg_tab_mmo_01";

				uiSprBack.spriteName = "bg_tab_mmo_01";
				Tab_Visible[index] = true;
			}

			


			else 
			{
				uiBtn.normalSprite = "bg_tab_mmo_02";
                uiBtn.hoverSprite = "bg_tab_mmo_02";
                uiBtn.pressedSprite = "bg_tab_mmo_02";

				uiSprBack.spriteName = "bg_tab_mmo_02";
				Tab_Visible[index] = false;
			}
			
		}
	}
}
