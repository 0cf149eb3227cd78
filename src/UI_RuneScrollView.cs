/*
 * Keeps a pooled list of rune entries under a UIGrid inside a UIScrollView. On the rune panel
 * event it fills the entries from a stRunePanelInfo, creating them from a prefab as needed and
 * hiding any left over, then lays the grid out again. When an entry raises its clicked event, the
 * view turns that GameObject into its list index and raises a rune-select event with that index.
 * Awake loads the prefab and creates the pool, so it must run before either event arrives.
 */
using System.Collections.Generic;
using UnityEngine;
using RENNOTIA;

public class UI_RuneScrollView : MonoBehaviour {

	const string RuneScrollItemPath = "Prefabs/OutGame/CharacterManagement/RuneScrollItem";
	private GameObject RuneItemPrefab;
	private List<GameObject> lst_scrollitem;
	private UIGrid grid;
	private UIScrollView view;

	void Awake () {
		grid = transform.GetComponent<UIGrid>();
		view = transform.GetComponent<UIScrollView>();

		// The prefab is loaded once; if it is null, every SetRune call only logs and returns, so
		// no entries are shown.
		RuneItemPrefab = AssetBundleManager.instance.Load(RuneScrollItemPath, false, false) as GameObject;
		lst_scrollitem = new List<GameObject>();
	}
	
	void Start () {
        // 이벤트 셋팅
        {
			EventManager.EventObject e = EventManager.instance.CreateEventObject
			(
				(int)EventManager.Order.HUD_UI_MANAGER,
				(int)EventManager.Order.HUD_UI_MANAGER_Character_Rune,
				gameObject
			);

			// EventInitRuneView is bound to the rune panel event under the hash code of
			// UI_HeroInfoManager.instance, which must already exist by Start.
			e.SetEventFunc(UI_HeroInfoManager.instance.GetHashCode(), 0, EventInitRuneView, true);
		}

        {
			EventManager.EventObject e = EventManager.instance.CreateEventObject
			(
				(int)EventManager.Order.HUD_UI_MANAGER,
				(int)EventManager.Order.HUD_UI_MANAGER_Character_Rune_Clicked,
				gameObject
			);

			e.SetEventFunc(UI_HeroInfoManager.instance.GetHashCode(), 0, EventClickedScrollItem, true);
		}
	}
	
	void Update () {

	}


	void EventInitRuneView(EventManager.EventParam event_param_) {
		if(event_param_.param == null)
			return;

		stRunePanelInfo info = (stRunePanelInfo)event_param_.param;

		for(int i=0; i<info.lst_Runeinfo.Count; ++i) 
			SetRune(i, info.lst_Runeinfo[i]);
			
		// Entries past the new count stay pooled but hidden; with 5 entries and 3 runes, entries 3
		// and 4 are deactivated.
		for(int i=info.lst_Runeinfo.Count; i<lst_scrollitem.Count; ++i) 
			lst_scrollitem[i].SetActive(false);

		// Grid layout and scroll position are recomputed after entries are shown, hidden or added.
		grid.Reposition();
		view.ResetPosition();
	}

	public void EventClickedScrollItem(EventManager.EventParam event_param_) {
		if(event_param_.param == null)
			return;

		GameObject obj = (GameObject)event_param_.param;

		// A GameObject that is not in this pool gives -1 and is ignored.
		int index = lst_scrollitem.IndexOf(obj);
		if(index == -1)
			return;

		EventManager.Event e = EventManager.instance.CreateEvent(
			(int)EventManager.Order.HUD_UI_MANAGER,
			(int)EventManager.Order.HUD_UI_MANAGER_Character_Rune_Select,
			EventManager.eEventDisseminate.None);
		
		e.event_param = EventManager.instance.CreateEventParam<EventManager.EventParam>();
		e.event_param.param = index;

		EventManager.instance.RegisterEvent(e);
	}
	
	/// <summary>
	/// Reuses the pooled entry at index or creates a new one. Indices are filled in order from 0,
	/// so when index equals Count the Insert simply appends.
	/// </summary>
	void SetRune(int index, stRuneInfo runeinfo) {
		GameObject scrollitemobject = null;
		if(RuneItemPrefab == null) {
			LogMgr.Log(LogEnum.Default, "ScrollItemPrefab is null");
			return;
		}

		if(lst_scrollitem.Count <= index) {
			scrollitemobject = GameObject.Instantiate(RuneItemPrefab) as GameObject;
			if(scrollitemobject == null) {
				LogMgr.Log(LogEnum.Default, "fail to create a rune scroll item");
				return;
			}

			lst_scrollitem.Insert(index, scrollitemobject);
			scrollitemobject.transform.parent = transform;
			// Assigning a parent keeps world scale, so local scale is reset to 1 under the grid.
			scrollitemobject.transform.localScale = new Vector3(1,1,1);
		} else {
			scrollitemobject = lst_scrollitem[index];
			scrollitemobject.SetActive(true);
		}

		UI_RuneScrollItem runescrollitem = scrollitemobject.GetComponent<UI_RuneScrollItem>();
		if(runescrollitem) {
			runescrollitem.SetInfo(runeinfo);
		}
		return;
	}
}
