/*
 * Keeps the scroll list of soldier Mercenaries for guild-war preparation and pools one item
 * GameObject per entry. Awake loads the item prefab, takes the UIGrid and UIScrollView on this
 * object, and subscribes to UI_GuildWarManager events that show, hide or rebuild the list.
 * EventSetScrollView reads the soldier list from UI_GuildWarData and fills pooled items through
 * SetInfo. It then hides the leftover items and lays out the grid again.
 */
using System.Collections.Generic;
using UnityEngine;

public class UI_GuildWarPreparedSoldierScrollView : MonoBehaviour
{
	private GameObject soldier_prefab;

	/// <summary>
	/// Pool of created items in display order. It only grows; items past the current list length
	/// are deactivated, not destroyed.
	/// </summary>
	private List<GameObject> lst_sroll_item;

	private UIGrid grid;

	private UIScrollView scroll_view;

	private string scroll_item_prefab_path = "Prefabs/OutGame/GuildWar/GuildWarPreparedSoldierScrollItem";

	private void Awake()
	{
		lst_sroll_item = new List<GameObject>();
		soldier_prefab = RENNOTIA.AssetBundleManager.instance.Load(scroll_item_prefab_path, false, false) as GameObject;
		grid = GetComponent<UIGrid>();
		scroll_view = GetComponent<UIScrollView>();
		EventManager.EventObject eventObject = EventManager.instance.CreateEventObject(8, 8, base.gameObject);
		// The comma-joined string subscribes EventOn to codes 4, 12, 19, 5 and 16 in one call.
		// Code 19 is also subscribed to EventOff below, with the flag false.
		eventObject.SetEventFunc(typeof(UI_GuildWarManager).GetHashCode(), 4.ToString() + "," + 12.ToString() + "," + 19.ToString() + "," + 5.ToString() + "," + 16.ToString(), EventOn);
		eventObject.SetEventFunc(typeof(UI_GuildWarManager).GetHashCode(), 9, EventOff, true);
		eventObject.SetEventFunc(typeof(UI_GuildWarManager).GetHashCode(), 19, EventOff, false);
		eventObject.SetEventFunc(typeof(UI_GuildWarManager).GetHashCode(), 6, EventOff, true);
		eventObject.SetEventFunc(typeof(UI_GuildWarManager).GetHashCode(), 17, EventOff, true);
		eventObject.SetEventFunc(typeof(UI_GuildWarManager).GetHashCode(), 4.ToString() + "," + 19.ToString() + "," + 5.ToString(), EventSetScrollView);
		// A second event object, with codes 8 and 17, shows the list on code 12 and hides it on
		// code 9. This is the reverse of the tower list's mapping.
		eventObject = EventManager.instance.CreateEventObject(8, 17, base.gameObject);
		eventObject.SetEventFunc(typeof(UI_GuildWarManager).GetHashCode(), 12, EventOn, true);
		eventObject.SetEventFunc(typeof(UI_GuildWarManager).GetHashCode(), 9, EventOff, true);
	}

	private void EventOn(EventManager.EventParam event_param_)
	{
		base.gameObject.SetActive(true);
	}

	private void EventOff(EventManager.EventParam event_param_)
	{
		base.gameObject.SetActive(false);
	}

	public void EventSetScrollView(EventManager.EventParam event_param_)
	{
		GameObject scrollItem = null;
		List<UI_GuildWarData.Mercenary> mercenaries = UI_GuildWarData.GetMercenaries(GuildStrengthType.Soldier, false);
		// A missing prefab or a null list leaves the current items untouched. An empty list falls
		// through and hides every pooled item.
		if (!(soldier_prefab == null) && mercenaries != null)
		{
			int itemIndex = 0;
			for (int i = 0; i < mercenaries.Count; i++)
			{
				// Create only past the end of the pool; itemIndex equals i on every pass, so reuse takes
				// the slot at the same index.
				if (lst_sroll_item.Count <= i)
				{
					scrollItem = NGUITools.AddChild(base.gameObject, soldier_prefab);
					lst_sroll_item.Add(scrollItem);
				}
				else
				{
					scrollItem = lst_sroll_item[itemIndex];
					scrollItem.SetActive(true);
				}
				itemIndex++;
				if (!(scrollItem == null) && (bool)scrollItem.transform.GetComponent<UI_GuildWarPreparedSoldierScrollItem>())
				{
					scrollItem.transform.GetComponent<UI_GuildWarPreparedSoldierScrollItem>().SetInfo(mercenaries[i]);
				}
			}
			// Example: with five pooled items and three soldiers, slots 0 to 2 are refilled and
			// slots 3 and 4 are deactivated.
			for (int j = itemIndex; j < lst_sroll_item.Count; j++)
			{
				lst_sroll_item[j].SetActive(false);
			}
			// If the list is hidden, it is switched on only for Reposition and ResetPosition and
			// switched off again afterwards. This way it stays hidden while its layout is
			// refreshed.
			bool activeSelf = base.gameObject.activeSelf;
			if (!activeSelf)
			{
				base.gameObject.SetActive(true);
				grid.gameObject.SetActive(true);
				scroll_view.gameObject.SetActive(true);
			}
			if ((bool)grid)
			{
				grid.Reposition();
			}
			if ((bool)scroll_view)
			{
				scroll_view.ResetPosition();
			}
			if (!activeSelf)
			{
				base.gameObject.SetActive(false);
				grid.gameObject.SetActive(false);
				scroll_view.gameObject.SetActive(false);
			}
		}
	}
}
