/*
 * Keeps the scroll list of tower Mercenaries for guild-war preparation. It mirrors the soldier
 * list, with the show and hide roles of codes 9 and 12 swapped. Awake loads the item prefab, takes
 * the UIGrid and UIScrollView on this object, and subscribes to UI_GuildWarManager events that
 * show, hide or rebuild the list. EventSetScrollView reads the tower list from UI_GuildWarData and
 * fills pooled items through SetInfo. It then hides the leftover items and lays out the grid
 * again.
 */
using System.Collections.Generic;
using UnityEngine;

public class UI_GuildWarPreparedTowerScrollView : MonoBehaviour
{
	private GameObject tower_prefab;

	/// <summary>
	/// Pool of created items in display order. It only grows; items beyond the current list length
	/// are deactivated, not destroyed.
	/// </summary>
	private List<GameObject> lst_sroll_item;

	private UIGrid grid;

	private UIScrollView scroll_view;

	private string scroll_item_prefab_path = "Prefabs/OutGame/GuildWar/GuildWarPreparedTowerScrollItem";

	private void Awake()
	{
		lst_sroll_item = new List<GameObject>();
		tower_prefab = RENNOTIA.AssetBundleManager.instance.Load(scroll_item_prefab_path, false, false) as GameObject;
		grid = GetComponent<UIGrid>();
		scroll_view = GetComponent<UIScrollView>();
		EventManager.EventObject eventObject = EventManager.instance.CreateEventObject(8, 8, base.gameObject);
		eventObject.SetEventFunc(typeof(UI_GuildWarManager).GetHashCode(), 4.ToString() + "," + 9.ToString() + "," + 19.ToString() + "," + 5.ToString() + "," + 16.ToString(), EventOn);
		eventObject.SetEventFunc(typeof(UI_GuildWarManager).GetHashCode(), 12, EventOff, true);
		eventObject.SetEventFunc(typeof(UI_GuildWarManager).GetHashCode(), 6, EventOff, true);
		eventObject.SetEventFunc(typeof(UI_GuildWarManager).GetHashCode(), 17, EventOff, true);
		eventObject.SetEventFunc(typeof(UI_GuildWarManager).GetHashCode(), 19, EventOff, false);
		// Rebuilds only on codes 19 and 5, while the soldier list also rebuilds on code 4.
		eventObject.SetEventFunc(typeof(UI_GuildWarManager).GetHashCode(), 19.ToString() + "," + 5.ToString(), EventSetScrollView);
		eventObject = EventManager.instance.CreateEventObject(8, 17, base.gameObject);
		eventObject.SetEventFunc(typeof(UI_GuildWarManager).GetHashCode(), 9, EventOn, true);
		eventObject.SetEventFunc(typeof(UI_GuildWarManager).GetHashCode(), 12, EventOff, true);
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
		// A missing prefab or a null list does nothing. An empty list hides every pooled item.
		List<UI_GuildWarData.Mercenary> mercenaries = UI_GuildWarData.GetMercenaries(GuildStrengthType.Tower, false);
		if (!(tower_prefab == null) && mercenaries != null)
		{
			// Unlike the soldier list, a hidden list is switched on before the items are filled,
			// so new and reused items are set up under an active parent. The previous inactive
			// state is restored at the end.
			bool activeSelf = base.gameObject.activeSelf;
			if (!activeSelf)
			{
				base.gameObject.SetActive(true);
				grid.gameObject.SetActive(true);
				scroll_view.gameObject.SetActive(true);
			}
			int itemIndex = 0;
			for (int i = 0; i < mercenaries.Count; i++)
			{
				// itemIndex equals i on every pass, so reuse takes the slot at the same index.
				if (lst_sroll_item.Count <= i)
				{
					scrollItem = NGUITools.AddChild(base.gameObject, tower_prefab);
					lst_sroll_item.Add(scrollItem);
				}
				else
				{
					scrollItem = lst_sroll_item[itemIndex];
					scrollItem.SetActive(true);
				}
				itemIndex++;
				if (!(scrollItem == null) && (bool)scrollItem.transform.GetComponent<UI_GuildWarPreparedTowerScrollItem>())
				{
					scrollItem.transform.GetComponent<UI_GuildWarPreparedTowerScrollItem>().SetInfo(mercenaries[i]);
				}
			}
			// Example: with ten pooled items and four towers, slots 4 to 9 are deactivated.
			for (int j = itemIndex; j < lst_sroll_item.Count; j++)
			{
				lst_sroll_item[j].SetActive(false);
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
