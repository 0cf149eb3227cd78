/*
 * Lists the friendly and opponent guild members as pooled user-info objects inside scroll views,
 * and slides the panel between the two sides with a tween. Awake caches the scroll views, loads
 * the prefabs and textures through the asset bundle manager, creates the pool lists and registers
 * the event handlers. On the open-battlefield event, EventSetPanel passes each member's index to
 * SetUserInfo. SetUserInfo reuses or creates the user object for that index and places it in a
 * scroll item holding BATTLEFIELD_NUM_PER_ONE_FRAME users. Users left over from a larger earlier
 * list are then hidden and both grids are laid out again.
 */
using UnityEngine;
using System.Collections.Generic;

public class UI_GuildWarPanelBattleField : MonoBehaviour
{
	private UIScrollView 	friendly_scroll_view;
	private UIScrollView 	enemy_scroll_view;

	private GameObject	ScrollItemPrefab;
	private GameObject	UserInfoPrefab;

	/// <summary>
	/// Played forward when the enemy side is requested and in reverse for the friendly side.
	/// </summary>
	private TweenPosition	tp;

	private string 		friendly_scroll_view_path 	= "FriendlyScrollView";
	private string 		enemy_scroll_view_path 		= "EnumyScrollView";

	private string 		scroll_item_prefab_path 	= "Prefabs/OutGame/GuildWar/GuildWarFieldScrollViewItem";
	private string 		user_prefab_path 			= "Prefabs/OutGame/GuildWar/GuildWarFieldUserInfo";

	private string		map_02_path				= "UI/Texture/map_02";

	private Texture		tex_map_02;
	private Texture		tex_map_04;

	/// <summary>
	/// One scroll item per frame of users for each side; entries are only ever added, never
	/// removed.
	/// </summary>
	private List<GameObject>		lst_friendly_group	= null;
	private List<GameObject>		lst_enemy_group		= null;

	/// <summary>
	/// Pooled user-info objects, where position i holds the object last used for member i of that
	/// side.
	/// </summary>
	private List<GameObject>		lst_friendly_user	= null;
	private List<GameObject>		lst_enemy_user		= null;

	void Awake()
	{
		// Returning here leaves every other field null and registers no handler, so the panel
		// never reacts to events.
		tp = GetComponent<TweenPosition>();
		if(tp == null){
			LogMgr.Log(LogEnum.Default, "fail to create TweenPosition in Ui_PanelBattleField");
			return;
		}

		// Find looks up a direct child by name; a missing child makes GetComponent throw.
		friendly_scroll_view 	= transform.Find(friendly_scroll_view_path).GetComponent<UIScrollView>();
		enemy_scroll_view 		= transform.Find(enemy_scroll_view_path).GetComponent<UIScrollView>();

		ScrollItemPrefab		= RENNOTIA.AssetBundleManager.instance.Load(scroll_item_prefab_path) as GameObject;
		UserInfoPrefab 		= RENNOTIA.AssetBundleManager.instance.Load(user_prefab_path) as GameObject;

		tex_map_02			= RENNOTIA.AssetBundleManager.instance.Load(map_02_path) as Texture;
		tex_map_04			= RENNOTIA.AssetBundleManager.instance.Load(map_02_path) as Texture;

		lst_friendly_group		= new List<GameObject>();
		lst_enemy_group			= new List<GameObject>();

		lst_friendly_user		= new List<GameObject>();
		lst_enemy_user			= new List<GameObject>();

		// Two event objects are created under different UI event ids, and each one binds the
		// change-field handlers.
		EventManager.EventObject evObj = EventManager.instance.CreateEventObject( 
			EventManager.eEventPerformer.GUILDWAR_MANAGER, 
			(int)EventManager.eUIEvent.GuildWar_UI_PanelField, 
			gameObject);
		evObj.SetEventFunc(
			typeof(UI_GuildWarManager).GetHashCode(),
			(int)eGuildWarEvent.ChangeField_To_Friendly,
			EventChangeField_To_Friendly,
			true);
		evObj.SetEventFunc(
			typeof(UI_GuildWarManager).GetHashCode(),
			(int)eGuildWarEvent.ChangeField_To_Enemy,
			EventChangeField_To_Enemy,
			true);

		evObj = EventManager.instance.CreateEventObject(
			EventManager.eEventPerformer.GUILDWAR_MANAGER, 
			(int)EventManager.eUIEvent.GuildWar_UI_PanelBattleField, 
			gameObject
		);

		evObj.SetEventFunc(
			typeof(UI_GuildWarManager).GetHashCode(),
			(int)eGuildWarEvent.OpenPanelBattleField,
			EventSetPanel,
			true);

		evObj.SetEventFunc(
			typeof(UI_GuildWarManager).GetHashCode(),
			(int)eGuildWarEvent.ChangeField_To_Friendly,
			EventChangeField_To_Friendly,
			true);
		evObj.SetEventFunc(
			typeof(UI_GuildWarManager).GetHashCode(),
			(int)eGuildWarEvent.ChangeField_To_Enemy,
			EventChangeField_To_Enemy,
			true);
	}

	private void EventChangeField_To_Friendly(EventManager.EventParam param)
	{
		tp.PlayReverse();
	}

	private void EventChangeField_To_Enemy(EventManager.EventParam param)
	{
		tp.PlayForward();
	}

	private void EventSetPanel(EventManager.EventParam event_param_)
	{
		// Passing i keeps member i in pool slot i, so the group and slot follow from the member's
		// position.
		for (int i = 0; i < UI_GuildWarData.GetGuildMembers().Count; i++) {
			SetUserInfo(UI_GuildWarData.GetGuildMembers()[i],
										i,
										friendly_scroll_view,
										lst_friendly_group,
										lst_friendly_user,
										tex_map_02);
		}
		for (int i = 0; i < UI_GuildWarData.GetOppenentMembers().Count; i++) {
			SetUserInfo(UI_GuildWarData.GetOppenentMembers()[i],
										i, 
										enemy_scroll_view, 
										lst_enemy_group, 
										lst_enemy_user, 
										tex_map_04);
		}

		// Hides pooled users past the current count: with 8 pooled and 5 members, slots 5 to 7 are
		// deactivated.
		for (int i = UI_GuildWarData.GetGuildMembers().Count; i < lst_friendly_user.Count; i++) {
			lst_friendly_user[i].SetActive(false);
		}
		for (int i = UI_GuildWarData.GetOppenentMembers().Count; i < lst_enemy_user.Count; i++) {
			lst_enemy_user[i].SetActive(false);
		}

		// The grid is laid out first so ResetPosition scrolls over the children that are now
		// active.
		friendly_scroll_view.GetComponentInChildren<UIGrid>().Reposition();
		friendly_scroll_view.GetComponent<UIScrollView>().ResetPosition();

		enemy_scroll_view.GetComponentInChildren<UIGrid>().Reposition();
		enemy_scroll_view.GetComponent<UIScrollView>().ResetPosition();
	}

	private void SetUserInfo(UI_GuildWarData.GuildMember member_,
							int index_,
							UIScrollView scroll_view_,
							List<GameObject> lst_group_,
							List<GameObject> lst_user_,
							Texture texture_)
	{
		// A null member returns before touching the pool or any scroll item.
		if (member_ == null) return;

		GameObject user 		= null;
		// The pool grows only when the index reaches its count; otherwise the earlier object is
		// reused.
		if (lst_user_.Count <= index_) {
			user = GameObject.Instantiate(UserInfoPrefab);
			if (user == null) {
				LogMgr.Log(LogEnum.Default, "fail to generate the user in the UI_PanelBattleField script");
				return;
			}
			lst_user_.Add(user);
		} else {
			user = lst_user_[index_];
		}

		user.SetActive(true);
		user.GetComponent<UI_GuildWarFieldScrollItemUserInfo>().SetInfo(member_);

		//scroll item 
		GameObject scroll_item 	= null;
		// With BATTLEFIELD_NUM_PER_ONE_FRAME at, say, 4, member 9 goes to group 2, slot 1 (from 9
		// % 4 below).
		int index			= index_ / UI_GuildWarData.BATTLEFIELD_NUM_PER_ONE_FRAME;
		// Creates every missing group up to the needed index as NGUI children of the scroll view.
		while (lst_group_.Count <= index) {
			scroll_item = NGUITools.AddChild(scroll_view_.gameObject, ScrollItemPrefab);
			if (scroll_item == null) {
				LogMgr.Log(LogEnum.Default, "fail to generate the scroll_item in the UI_PanelBattleField script");
				return;
			}
			lst_group_.Add(scroll_item);
		}

		lst_group_[index].GetComponent<UI_GuildWarFieldScrollViewItem>().RegisterUser(user, index_ % UI_GuildWarData.BATTLEFIELD_NUM_PER_ONE_FRAME);
		// scroll_item is non-null only when a group was created in this call, so only the newest
		// group gets the texture and white color here.
		if (scroll_item != null) {
			Color item_color = new Color(1.0f, 1.0f, 1.0f);
			scroll_item.GetComponent<UI_GuildWarFieldScrollViewItem>().SetItem(
				texture_
				, item_color
			);
		}
	}
}
