/*
 * Keeps a pooled list of skill entries in a grid inside a scroll view. The skill panel event
 * brings a stSkillPanelInfo, and its list drives SetSkill for each index before extra pooled
 * entries are hidden and the layout is reset. The same skill-clicked event that the entries raise
 * is caught here too: the view maps the sender to its pool index and raises a skill-select event
 * with that index. The prefab and the pool come from Awake, and the handlers are bound in Start.
 */
using System.Collections.Generic;
using UnityEngine;
using RENNOTIA;

public class UI_SkillScrollView : MonoBehaviour {

	const string SkillScrollItemPath = "Prefabs/OutGame/CharacterManagement/SkillScrollItem";
	private GameObject ScrollItemPrefab;
	private List<GameObject> lst_scrollitem;
	private UIGrid grid;
	private UIScrollView view;

	void Awake () {
		grid = transform.GetComponent<UIGrid>();
		view = transform.GetComponent<UIScrollView>();

		// If this load fails, SetSkill logs and skips every entry.
		ScrollItemPrefab = AssetBundleManager.instance.Load(SkillScrollItemPath, false, false) as GameObject;
		lst_scrollitem = new List<GameObject>();
	}
	
	void Start () {
        // 이벤트 셋팅
        {
			EventManager.EventObject e = EventManager.instance.CreateEventObject(
				(int)EventManager.Order.HUD_UI_MANAGER,
				(int)EventManager.Order.HUD_UI_MANAGER_Character_Skill,
				gameObject
			);

			// Bound under the hash code of UI_HeroInfoManager.instance, which must exist by the
			// time Start runs.
			e.SetEventFunc(UI_HeroInfoManager.instance.GetHashCode(), 0, EventInitScrollView, true);
		}

        {
			EventManager.EventObject e = EventManager.instance.CreateEventObject(
				(int)EventManager.Order.HUD_UI_MANAGER,
				(int)EventManager.Order.HUD_UI_MANAGER_Character_Skill_Clicked,
				gameObject
			);

			// Entries listen to this event as well; here it only turns the sender into an index.
			e.SetEventFunc(UI_HeroInfoManager.instance.GetHashCode(), 0, EventClickedScrollItem, true);
		}

	}
	
	void Update () {
	}

	void LaunchEventSetRuneInfo() {
	}	


	void EventInitScrollView(EventManager.EventParam event_param_) {
		if(event_param_.param == null)
			return;

		stSkillPanelInfo info = (stSkillPanelInfo)event_param_.param;
		
		for(int i=0; i<info.lst_skillinfo.Count; ++i) 
			SetSkill(i, info.lst_skillinfo[i]);

		// Hidden entries stay in lst_scrollitem for reuse; 2 skills after an earlier 4 leaves
		// entries 2 and 3 inactive.
		for(int i=info.lst_skillinfo.Count; i<lst_scrollitem.Count; ++i) 
			lst_scrollitem[i].SetActive(false);

		grid.Reposition();
		view.ResetPosition();
	}


	public void EventClickedScrollItem(EventManager.EventParam event_param_) {
		if(event_param_.param == null)
			return;

		GameObject obj = (GameObject)event_param_.param;

		// IndexOf matches by reference, so only entries created by this view give a position.
		int index = lst_scrollitem.IndexOf(obj);
		if(index == -1)
			return;

		EventManager.Event e = EventManager.instance.CreateEvent(
			(int)EventManager.Order.HUD_UI_MANAGER,
			(int)EventManager.Order.HUD_UI_MANAGER_Character_Skill_Select,
			EventManager.eEventDisseminate.None);
		
		e.event_param = EventManager.instance.CreateEventParam<EventManager.EventParam>();
		e.event_param.param = index;

		EventManager.instance.RegisterEvent(e);
	}
	
	/// <summary>
	/// Filling runs from index 0 upward, so a new entry always has index equal to Count and Insert
	/// places it at the end. An existing entry is reactivated and refilled.
	/// </summary>
	void SetSkill(int index, stSkillInfo runeinfo) {
		GameObject scrollitemobject = null;
		if(ScrollItemPrefab == null) {
			LogMgr.Log(LogEnum.Default, "ScrollItemPrefab is null");
			return;
		}

		if(lst_scrollitem.Count <= index) {
			scrollitemobject = GameObject.Instantiate(ScrollItemPrefab) as GameObject;
			if(scrollitemobject == null) {
				LogMgr.Log(LogEnum.Default, "fail to create a rune scroll item");
				return;
			}

			lst_scrollitem.Insert(index, scrollitemobject);
			scrollitemobject.transform.parent = transform;
			// Local scale is reset after parenting so the entry keeps unit scale relative to the
			// grid.
			scrollitemobject.transform.localScale = new Vector3(1,1,1);
		} else {
			scrollitemobject = lst_scrollitem[index];
			scrollitemobject.SetActive(true);
		}

		UI_SkillScrollItem skillscrollitem = scrollitemobject.GetComponent<UI_SkillScrollItem>();
		if(skillscrollitem) {
			skillscrollitem.SetInfo(runeinfo);
		}
		return;
	}
}
