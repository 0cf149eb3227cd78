/*
 * Holds references to the world map popup's widgets, including its scroll views, NPC node parent
 * and warp cost popup. The region and NPC type arrays are created with fixed lengths of 4 and 3,
 * and all their slots start null.
 */
using UnityEngine;

public class WorldMapPopupObj
{
	public GameObject PopupBody;
	public GameObject ZoneInfo;
	public GameObject ZoneMap;
	public GameObject BlackBG;
	public UILabel TicketCount;
    public UITexture WorldMapBG;
    public UIPanel MainWorldPanel;
	public UIScrollView MainWorldScrollObj;
	public UITexture MainWorld;
	public UISprite MiniMap;
	public UIScrollView ScrollObj;
	public UIGrid scrollGrid;
	public GameObject nodeParent;
	public GameObject npcNode;

    public GameObject Popup;
    public UILabel WarpCost;

	public UILabel[] RegionNameButtons = new UILabel[4];
	public UILabel[] NpcTypeButtonsLabel = new UILabel[3];
	public UIButton[] NpcTypeButtons = new UIButton[3];

    public GameObject[] NpcTypeButtonsEff = new GameObject[3];
}
