/*
 * Plain data holders: widget references for the waypoint popup and for one of its list entries,
 * plus a set of four map ids.
 */
using UnityEngine;



public class WayPointPopupObj
{
	public GameObject PopupBody;
	public UIScrollView ScrollObj;
	public UIGrid scrollGrid;
	public TweenPosition twCom;
}

public class WayPointListItemData
{
	public UISprite MainObj;
	public UISprite Deco;
	public UILabel DecoLabel;
	public GameObject MoveButton;
    public GameObject Eff;
    public BoxCollider coll;
	public bool Open;
	public UIButton btnCom;
}

public class CurrWorldMap
{
	public int baseMapId;
	public int regionMapId;
	public int worldMapId;
	public int MainWorldId;
}
