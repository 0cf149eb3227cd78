/*
 * Sends clicks on world map entries to SupportManager, each with an index parsed from a GameObject
 * name. Castle, main-world, world and region items use the parent's name, and NPC and waypoint
 * items use their own name. ButtonClick handles selection and MoveButtonClick handles the move
 * button.
 */
using UnityEngine;

public class UI_WorldMapItem : MonoBehaviour
{
	public WorldMapRegionType worldmapRegionType;
	public WorldMapItemType TYPE = WorldMapItemType.None;

    /// <summary>
    /// Sets the move button's caption to localized text when that child and its label exist.
    /// </summary>
    private void Awake()
    {
        Transform _moveTransform = transform.Find("btn_Move/txt_Move");
        if( _moveTransform != null )
        {
            UILabel _moveUILabel = _moveTransform.GetComponent<UILabel>();
            if(_moveUILabel != null )
            {
                _moveUILabel.text = CommonMethod.GetLocalText("IDS_Party_Teleport_Btn");
            }
        }
    }

    public void ButtonClick()
	{
		if (SupportManager.instance == null)
		{	return;		}

		// The region type is checked before TYPE, so a castle entry routes to
		// CastleMoveButtonClick whatever its TYPE.
		if(worldmapRegionType.Equals(WorldMapRegionType.CASTLE))
		{
			// int.Parse throws if the parent's name is not an integer, so these objects must be
			// named with their index.
			int index = int.Parse(transform.parent.transform.name);
			SupportManager.instance.CastleMoveButtonClick(index);
		}
		else if (TYPE.Equals(WorldMapItemType.MainWorld_Item))
		{
			int index = int.Parse(transform.parent.transform.name);
			SupportManager.instance.MainWorldMapItemClick(index);
		}
		else if (TYPE.Equals(WorldMapItemType.World_Item))
		{
			int index = int.Parse(transform.parent.transform.name);
			SupportManager.instance.WorldMapItemClick(index);
		}
		else if (TYPE.Equals(WorldMapItemType.Region_Item) )
		{
			int index = int.Parse(transform.parent.transform.name);
			SupportManager.instance.RegionMapItemClick(index);
		}
		else if (TYPE.Equals(WorldMapItemType.NPC_Item) )
		{
			int index = int.Parse(transform.name);
			SupportManager.instance.ListItemClick(index);
		}
		else if (TYPE.Equals(WorldMapItemType.WayPoint_Item) )
		{
			int index = int.Parse(transform.name);
			SupportManager.instance.WayListItemClick(index);
		}
	}

	public void MoveButtonClick()
	{
		if (SupportManager.instance == null)
		{	return;		}

		if(TYPE.Equals(WorldMapItemType.NPC_Item) )
		{
			int index = int.Parse(transform.name);
			SupportManager.instance.WorldMapItemMoveButtonClick(index);
		}
		else if (TYPE.Equals(WorldMapItemType.WayPoint_Item))
		{
			int index = int.Parse(transform.name);
			SupportManager.instance.WayMoveButtonClick(index);
		}
		else if (TYPE.Equals(WorldMapItemType.World_Icon))
		{
			// A world icon both moves and selects, passing the same parent-name index to two
			// SupportManager calls.
			int index = int.Parse(transform.parent.transform.name);
			SupportManager.instance.WorldMapItemMoveButtonClick(index);
			SupportManager.instance.ListItemClick(index);
		}
	}
}
