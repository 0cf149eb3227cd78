/*
 * Configures the server-list scroll view with two columns and fills it from the network manager's
 * world list when SetScrollView runs.
 */
using UnityEngine;

public class UI_ServerScrollView : UI_ScrollView<UI_ServerScrollItem, RES_WorldEntity>
{
	public override void Awake()
	{
		scroll_view_name = "Scroll View";
		scroll_item_prefab_name = "NotBundle/ServerListScrollItem";
		column_limit = 2;
		Initialize();
	}

	public override void Start()
	{
	}

	/// <summary>
	/// Call after the world list is loaded.
	/// </summary>
	public void SetScrollView()
	{
		SetListInfo(NetworkManager.instance.lst_world);
		Reset();
	}
}
