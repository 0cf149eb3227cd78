/*
 * Builds and animates a two-level shortcut menu. Awake caches the left and right top and bottom
 * containers, then MakeStruct_loadTable creates a ShortcutSlot for each table row, and AddSlot
 * files it under a top holder named "0" or under a bottom holder named by its sub ID. Enabling the
 * object fades the top level in and registers CloseEvent with SupportManager. Event_SelectSlot
 * then shows the bottom holder whose name equals the picked group ID and switches to step 2.
 * Closing runs through ClosePanel and PanelReverse: they reverse the tweens, wait out the close
 * duration, then call ExecuteEvent to open the chosen feature and OnExit to fade the menu out.
 * SetDirty and SetUp record marks by ID so the RefreshDirty_TopDepth and RefreshUp_TopDepth passes
 * can copy them onto matching top slots.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Text;

public class UI_MainCategory : MonoBehaviour
{
	/// <summary>
	/// Singleton reference assigned in Awake; the last instance to run Awake is the one other code
	/// reaches through it.
	/// </summary>
	public static UI_MainCategory instance;

	/// <summary>
	/// Every slot built by MakeStruct_loadTable, in table order; the Visible_Slot helpers and
	/// Update_Slot search this list rather than the hierarchy.
	/// </summary>
	List<ShortcutSlot> list_slot = new List<ShortcutSlot>();

	/// <summary>
	/// Cap compared with a container's child count in AddSlot; that count includes the startpoint
	/// marker and each ID holder, not individual slots.
	/// </summary>
	private const int PANEL_SLOT_MAXCOUNT = 7;

	/// <summary>
	/// Position tweens play at the open duration and are switched to the close duration when
	/// reversing; InitData restores the open value before the next opening.
	/// </summary>
	private const float TWEEN_DURATION_OPEN = 0.25f;
	private const float TWEEN_DURATION_CLOSE = 0.15f;

	/// <summary>
	/// Alpha durations for the "Info" exit hint: a slower fade-in set in Awake, a quick fade-out
	/// set in ResetExitInfo.
	/// </summary>
	private const float TWEENALPHA_DURATION_OPEN = 0.5f;
	private const float TWEENALPHA_DURATION_CLOSE = 0.1f;

	public GameObject obj_Left;
	public GameObject obj_Right;
	public GameObject obj_ExitCollider;

	private Transform Panel_Left_Top = null;
	private Transform Panel_Left_Down = null;
	private Transform Panel_Right_Top = null;
	private Transform Panel_Right_Down = null;

	private Transform Slot_LeftTop = null;
	private Transform Slot_LeftDown = null;
	private Transform Slot_RightTop = null;
	private Transform Slot_RightDown = null;

	private Transform Startpoint_LeftTop = null;
	private Transform Startpoint_LeftBottom = null;
	private Transform Startpoint_RightTop = null;
	private Transform Startpoint_RightBottom = null;

	private Transform obj_ExitInfo = null;
	private UIButton obj_exit_step1 = null;
	private UIButton obj_exit_step2 = null;
	private UILabel lbl_exit = null;

	private TweenPosition tween_Left_Top = null;
	private TweenPosition tween_Left_Down = null;
	private TweenPosition tween_Right_Top = null;
	private TweenPosition tween_Right_Down = null;

	private TweenAlpha tween_Info = null;

	/// <summary>
	/// Changed only through SetCurrentStep; ClosePanel branches on it to decide whether the bottom
	/// panels are reversed before the top ones.
	/// </summary>
	private ePanelStep currentSTEP;

	/// <summary>
	/// Prefab paths chosen by the row's leftRight value in MakeStruct_loadTable.
	/// </summary>
	private const string SLOT_PREFAB_LEFT = "Prefabs/OutGame/OutGameEtc/shortcut_slot_L";
	private const string SLOT_PREFAB_RIGHT = "Prefabs/OutGame/OutGameEtc/shortcut_slot_R";

	/// <summary>
	/// Hierarchy path of the selected top slot, "0/" plus the slot's object name, e.g. "0/Top_3";
	/// empty means nothing is selected. Deselect_Slot looks the old slot up by this path under both
	/// top containers.
	/// </summary>
	private string selectTranName_OLD = string.Empty;

	/// <summary>
	/// Set by ExecuteEvent for the actions that load another scene; OnExit reads it to skip fading
	/// the menu out, and Exit_MainCategory reads it to close the panels directly.
	/// </summary>
	private bool SceneChange = false;
	public bool IsUIMainCategory = false;

	/// <summary>
	/// IDs whose slots carry a dirty mark, kept without duplicates; RefreshDirty_TopDepth copies
	/// them onto top slots with the same table_groupID.
	/// </summary>
	List<int> DirtyMarked_SubID = new List<int>();
	/// <summary>
	/// Single ID holding the up mark, with -1 meaning none; each visible SetUp call replaces it.
	/// </summary>
	int UpMarked_SubId = -1;

	/// <summary>
	/// Scratch list for the Visible_Slot helpers; FindAll replaces it with a new list on each call.
	/// </summary>
	List<ShortcutSlot> listTemp = new List<ShortcutSlot>();

	/// <summary>
	/// True when the menu was closed through CloseEvent; OnDisable then skips its own CloseUI call,
	/// so SupportManager is not told twice.
	/// </summary>
	bool BackCheck = false;
	void Awake()
	{
		instance = this;

		// Every path below must exist under the Inspector-assigned roots. Transform.Find returns
		// null for a missing path, and the chained GetComponent then throws and stops Awake.
		Panel_Left_Top = obj_Left.transform.Find("Step_Top/Frame/Panel").GetComponent<Transform>();
		Panel_Left_Down = obj_Left.transform.Find("Step_Down/Frame/Panel").GetComponent<Transform>();
		Panel_Right_Top = obj_Right.transform.Find("Step_Top/Frame/Panel").GetComponent<Transform>();
		Panel_Right_Down = obj_Right.transform.Find("Step_Down/Frame/Panel").GetComponent<Transform>();

		Slot_LeftTop = obj_Left.transform.Find("Step_Top/Frame/Slot").GetComponent<Transform>();
		Slot_LeftDown = obj_Left.transform.Find("Step_Down/Frame/Slot").GetComponent<Transform>();
		Slot_RightTop = obj_Right.transform.Find("Step_Top/Frame/Slot").GetComponent<Transform>();
		Slot_RightDown = obj_Right.transform.Find("Step_Down/Frame/Slot").GetComponent<Transform>();

		Startpoint_LeftTop = Slot_LeftTop.transform.Find("startpoint").GetComponent<Transform>();
		Startpoint_LeftBottom = Slot_LeftDown.transform.Find("startpoint").GetComponent<Transform>();
		Startpoint_RightTop = Slot_RightTop.transform.Find("startpoint").GetComponent<Transform>();
		Startpoint_RightBottom = Slot_RightDown.transform.Find("startpoint").GetComponent<Transform>();

		obj_exit_step1 = obj_ExitCollider.transform.Find("Exit_Step1").GetComponent<UIButton>();
		obj_exit_step2 = obj_ExitCollider.transform.Find("Exit_Step2").GetComponent<UIButton>();

		tween_Left_Top = obj_Left.transform.Find("Step_Top/Frame").GetComponent<TweenPosition>();
		tween_Left_Down = obj_Left.transform.Find("Step_Down/Frame").GetComponent<TweenPosition>();
		tween_Right_Top = obj_Right.transform.Find("Step_Top/Frame").GetComponent<TweenPosition>();
		tween_Right_Down = obj_Right.transform.Find("Step_Down/Frame").GetComponent<TweenPosition>();
		obj_ExitInfo = transform.Find("Info").GetComponent<Transform>();
		tween_Info = transform.Find("Info").GetComponent<TweenAlpha>();

		if (obj_ExitInfo != null)
		{
			lbl_exit = obj_ExitInfo.transform.Find("lbl_text").GetComponent<UILabel>();
		}

		// Tweens start disabled, so nothing animates until PlayUI_TOP or Event_SelectSlot enables
		// them.
		tween_Left_Top.enabled = false;
		tween_Left_Top.duration = TWEEN_DURATION_OPEN;
		tween_Left_Down.enabled = false;
		tween_Left_Down.duration = TWEEN_DURATION_OPEN;
		tween_Right_Top.enabled = false;
		tween_Right_Top.duration = TWEEN_DURATION_OPEN;
		tween_Right_Down.enabled = false;
		tween_Right_Down.duration = TWEEN_DURATION_OPEN;
		tween_Info.duration = TWEENALPHA_DURATION_OPEN;
		tween_Info.enabled = false;

		// Everything starts hidden; FinishedFadeIn_Top shows the top level when the object is
		// enabled.
		Panel_Left_Top.gameObject.SetActive(false);
		Panel_Left_Down.gameObject.SetActive(false);
		Panel_Right_Top.gameObject.SetActive(false);
		Panel_Right_Down.gameObject.SetActive(false);

		Slot_LeftTop.gameObject.SetActive(false);
		Slot_LeftDown.gameObject.SetActive(false);
		Slot_RightTop.gameObject.SetActive(false);
		Slot_RightDown.gameObject.SetActive(false);

		obj_exit_step1.gameObject.SetActive(true);
		obj_exit_step2.gameObject.SetActive(false);

		// Slots are built here, after every container and startpoint is cached, because AddSlot
		// parents each slot under them.
		MakeStruct_loadTable();
		selectTranName_OLD = string.Empty;

		IsUIMainCategory = false;

		DirtyMarked_SubID.Clear();
		UpMarked_SubId = -1;
	}

	void Start()
	{
		// lbl_exit is assigned only when the "Info" child exists, so this line depends on it.
		lbl_exit.text = CommonMethod.GetLocalText("IDS_UIMain_ClickClose");
	}

	/// <summary>
	/// Empties the slot list and resets the mark state; the slot objects themselves stay in the
	/// hierarchy.
	/// </summary>
	void Destroy()
	{
		list_slot.Clear();

		DirtyMarked_SubID.Clear();
		UpMarked_SubId = -1;
	}

	#region public ========================================

	/// <summary>
	/// Runs on every opening (through FinishedFadeIn_Top) and on disable. A forced Deselect_Slot
	/// clears the highlight, the selection path is forgotten, and the position tweens get back the
	/// open duration after a close shortened them.
	/// </summary>
	private void InitData()
	{
		Deselect_Slot(0, string.Empty, true);
		selectTranName_OLD = string.Empty;

		tween_Left_Top.duration = TWEEN_DURATION_OPEN;
		tween_Left_Down.duration = TWEEN_DURATION_OPEN;
		tween_Right_Top.duration = TWEEN_DURATION_OPEN;
		tween_Right_Down.duration = TWEEN_DURATION_OPEN;
		tween_Info.duration = TWEEN_DURATION_OPEN;
	}

	public void Enable_SceneChange()
	{
		Refresh_SlotStatus();
	}

	public void Refresh_SlotStatus()
	{
		// Re-evaluates every slot for the loaded scene. Each branch first passes false to all
		// slots, then overrides a few of them.
		E_SceneType scene = GlobalUtil.GetApplicationLoaded_SceneType();
		switch (scene)
		{
			// In guild scenes, the slots with top group ID 700 and bottom sub ID 700 receive false
			// once more. In all other scenes, the guild lobby and my-guild slots get false and the
			// two guild war slots get true.
			case E_SceneType.GUILD:
			case E_SceneType.GUILDLOBBY:
				Update_Slot(false);
				Visible_Slot_Top(700, false);

				Visible_Slot_Bottom(700, false);
				break;
			case E_SceneType.LOBBY:
			case E_SceneType.PRIVATELOBBY:
			case E_SceneType.FIELD:
			case E_SceneType.BASE:
			default:
				Update_Slot(false);
				Visible_Slot(eEventDelegate.GUILD_LOBBY, false);
				Visible_Slot(eEventDelegate.GUILDMANAGER_MYGUILD, false);
				Visible_Slot(eEventDelegate.GUILDWAR, true);
				Visible_Slot(eEventDelegate.GUILDWAR_STRENGTH, true);					
				break;
		}
	}

	/// <summary>
	/// Opening sequence: clear any pending scene change, refresh slot states, fade the top level
	/// in, show the exit collider, then register with SupportManager, passing CloseEvent as the
	/// delegate for this UI state.
	/// </summary>
	public void OnEnable()
	{
		SceneChange = false;

		Refresh_SlotStatus();

		PlayUI_TOP(true);

		IsUIMainCategory = true;
		BackCheck = false;

		obj_ExitCollider.SetActive(true);

		SupportManager.instance.OpenUI(UI_STATE.MAIN_CATEGORY, new EventDelegate(CloseEvent));

		SupportManager.instance.IsMainCategoryCollectionBookDot();
	}

	public void OnDisable()
	{
		// Hides every panel and container at once, without tweens, then clears the selection.
		FinishedFadeIn_Bottom();

		InitData();

		// Only in scenes with a field manager: calls RemainRestartCoolTime for the local player's
		// three skill buttons.
		if (WorldMap_FieldManager.instance != null)
		{
			WorldMap_PC_Controller player = WorldMap_FieldManager.instance.GetLocalPlayerController();

			if (player != null)
			{
				player.RemainRestartCoolTime(E_BUTTONS.SKILL1);
				player.RemainRestartCoolTime(E_BUTTONS.SKILL2);
				player.RemainRestartCoolTime(E_BUTTONS.SKILL3);
			}
		}

		IsUIMainCategory = false;

		// When the menu was closed by a route other than CloseEvent, SupportManager is told here
		// with CloseUI(1).
		if (BackCheck == false)
		{
			SupportManager.instance.CloseUI(1);
		}
	}

	public void PlayUI_TOP(bool _FadeIN = true)
	{
		// With true: reset to the top level, then play the top tweens and the hint fade forward
		// with the label fully opaque. With false: reverse the top tweens at the close duration
		// and fade the hint, but leave the panels active.
		if (_FadeIN == true)
		{
			FinishedFadeIn_Top();

			tween_Left_Top.enabled = true;
			tween_Right_Top.enabled = true;

			tween_Left_Top.PlayForward();
			tween_Right_Top.PlayForward();

			tween_Info.enabled = true;
			lbl_exit.color = new Color32(255, 255, 255, 255);
			tween_Info.PlayForward();
		}
		else
		{
			tween_Left_Top.duration = TWEEN_DURATION_CLOSE;
			tween_Right_Top.duration = TWEEN_DURATION_CLOSE;
			tween_Left_Top.PlayReverse();
			tween_Right_Top.PlayReverse();

			ResetExitInfo();
		}
	}

	/// <summary>
	/// Leaves only the top level showing: both top panels and containers active, both bottom ones
	/// hidden.
	/// </summary>
	public void FinishedFadeIn_Top()
	{
		InitData();

		Panel_Left_Top.gameObject.SetActive(true);
		Panel_Left_Down.gameObject.SetActive(false);
		Panel_Right_Top.gameObject.SetActive(true);
		Panel_Right_Down.gameObject.SetActive(false);

		Slot_LeftTop.gameObject.SetActive(true);
		Slot_LeftDown.gameObject.SetActive(false);
		Slot_RightTop.gameObject.SetActive(true);
		Slot_RightDown.gameObject.SetActive(false);
	}

	public void FinishedFadeIn_Bottom()
	{
		// Hides all eight objects immediately; OnDisable uses this.
		Panel_Left_Top.gameObject.SetActive(false);
		Panel_Left_Down.gameObject.SetActive(false);
		Panel_Right_Top.gameObject.SetActive(false);
		Panel_Right_Down.gameObject.SetActive(false);

		Slot_LeftTop.gameObject.SetActive(false);
		Slot_LeftDown.gameObject.SetActive(false);
		Slot_RightTop.gameObject.SetActive(false);
		Slot_RightDown.gameObject.SetActive(false);
	}
	#endregion

	#region slot - similar to quest_category2
	//utility
	public void MakeStruct_loadTable()
	{
		// Without the table nothing is built and the menu stays empty.
		if (TableManager.instance.tableDataUIMainCategory == null)
		{
			return;
		}

		int count = TableManager.instance.tableDataUIMainCategory.GetCount();

		LogMgr.Log(LogEnum.Default, "MakeStruct_loadTable");
		LogMgr.Log(LogEnum.Default, "MainCategory Count : {0}" ,count);

		// Rows are processed in index order. A null row or a failed prefab load ends the whole
		// build, so later rows get no slot and the final hiding of the containers below is skipped
		// as well.
		for (int i = 0; i < count; i++)
		{
			TableDataUIMainCategory data = TableManager.instance.tableDataUIMainCategory.GetDataByIndex(i);
			if (null == data)
			{
				LogMgr.Log(LogEnum.Default, "main category index i is null : {0}", i);
				return;
			}

			GameObject obj_slot = null;
			// A leftRight value that is neither LEFT nor RIGHT leaves obj_slot null and stops the
			// build, the same as a failed load.
			switch ((ePrefab_LR)data.leftRight)
			{
				case ePrefab_LR.LEFT:
					{
						obj_slot = ResourceManager.instance.LoadResource(SLOT_PREFAB_LEFT);
						break;
					}
				case ePrefab_LR.RIGHT:
					{
						obj_slot = ResourceManager.instance.LoadResource(SLOT_PREFAB_RIGHT);
						break;
					}
			}
			if (obj_slot == null)
			{
				LogMgr.LogWarning(LogEnum.Default, "[Load Error] MainCategory Prefab을 읽지 못했습니다.");
				return;
			}

			ShortcutSlot slot = obj_slot.GetComponent<ShortcutSlot>();
			// The slot is set up from its row first. The last argument to AddSlot comes from the
			// slot's box collider and becomes the vertical spacing for stacked bottom slots.
			slot.Register_SlotEvent((eEventDelegate)data.event_delegate, data.locked,data.unlockLevel);
			slot.AddContents(data);
			slot.Update_Slot();
			AddSlot(obj_slot, (ePrefab_LR)data.leftRight, data.groupID, data.subID, slot.GetWidth_BoxCollider());

			// The Contains check keeps the same component from being listed twice.
			if (list_slot.Contains(slot) == false)
			{
				list_slot.Add(slot);
			}
		}

		// AddSlot activates each container it fills; they are hidden again here, so the menu shows
		// nothing until it is enabled.
		Slot_LeftTop.gameObject.SetActive(false);
		Slot_LeftDown.gameObject.SetActive(false);
		Slot_RightTop.gameObject.SetActive(false);
		Slot_RightDown.gameObject.SetActive(false);
	}
	
	void Visible_Slot_Top(int _tableGroupID, bool _lock)
	{
		// Passes _lock to every slot whose table group ID matches, e.g. 700 from
		// Refresh_SlotStatus.
		listTemp.Clear();
		listTemp = list_slot.FindAll(item => item.table_groupID == _tableGroupID);
		foreach (ShortcutSlot item in listTemp)
		{
			item.Update_Slot(_lock);
		}
	}

	void Visible_Slot_Bottom(int _table_subID, bool _lock)
	{
		listTemp.Clear();
		listTemp = list_slot.FindAll(item => item.table_subID == _table_subID);
		foreach (ShortcutSlot item in listTemp)
		{
			item.Update_Slot(_lock);
		}
	}
	

	void Visible_Slot(eEventDelegate _event, bool _lock)
	{
		// Only the first slot with that delegate is updated; any later slot with the same delegate
		// is left as it was.
		ShortcutSlot slot = list_slot.Find(item => item.GetDelegate() == _event);
		if (slot != null)
		{
			slot.Update_Slot(_lock);
		}
	}

	// 무조건 작동
	void Update_Slot(bool _lock=false)
	{
		// Passes the same value to every slot, whatever its group or scene.
		for (int i = 0; i < list_slot.Count; i++)
		{
			list_slot[i].Update_Slot(_lock);
		}
	}

	public void AddSlot(GameObject _obj_slot, ePrefab_LR _eLeftRight, int _groupID, int _subID, float _height)
	{
		if (_obj_slot == null) return;

		// The ID pair picks the level. Group > 0 with sub 0 makes a top slot; group 0 with sub > 0
		// makes a bottom slot under a holder named by the sub ID. Any other pair keeps the
		// defaults, top level and holder "0", so every top slot ends up in holder "0". Example:
		// group 3, sub 0, left goes to Slot_LeftTop/0 as "Top_3"; group 0, sub 3 goes to
		// Slot_LeftDown/3 as "Bottom_3".
		int slotID = 0;
		ePanelStep ePanelStep = ePanelStep.PANEL_STEP_1;
		if (_groupID > 0 && _subID == 0)
		{
			ePanelStep = ePanelStep.PANEL_STEP_1;
			slotID = _subID;
		}
		else if (_groupID == 0 && _subID > 0)
		{
			ePanelStep = ePanelStep.PANEL_STEP_2;
			slotID = _subID;
		}

		Transform tran_parent = null;
		Vector3 vec_startpoint = Vector3.zero;

		ePrefab_LR leftRight = _eLeftRight;
		switch (leftRight)
		{
			case ePrefab_LR.LEFT:
				{
					if (ePanelStep == ePanelStep.PANEL_STEP_1)
					{
						tran_parent = Slot_LeftTop;
						vec_startpoint = Startpoint_LeftTop.localPosition;
						_obj_slot.name = "Top_" + _groupID;
						// Top slots get panel depth 12; bottom slots keep the prefab's depth.
						_obj_slot.gameObject.GetComponent<ShortcutSlot>().SetPanelDepth(12);
					}
					else if (ePanelStep == ePanelStep.PANEL_STEP_2)
					{
						tran_parent = Slot_LeftDown;
						vec_startpoint = Startpoint_LeftBottom.localPosition;
						_obj_slot.name = "Bottom_" + _subID;
					}
				}
				break;
			case ePrefab_LR.RIGHT:
				{
					if (ePanelStep == ePanelStep.PANEL_STEP_1)
					{
						tran_parent = Slot_RightTop;
						vec_startpoint = Startpoint_RightTop.localPosition;
						_obj_slot.name = "Top_" + _groupID;
						_obj_slot.gameObject.GetComponent<ShortcutSlot>().SetPanelDepth(12);
					}
					else if (ePanelStep == ePanelStep.PANEL_STEP_2)
					{
						tran_parent = Slot_RightDown;
						vec_startpoint = Startpoint_RightBottom.localPosition;
						_obj_slot.name = "Bottom_" + _subID;
					}
				}
				break;
		}

		// Reached only when leftRight is neither LEFT nor RIGHT.
		if (tran_parent == null) return;

		// New holders and additions to existing holders both need fewer than 7 children in the
		// container. Because the startpoint marker is one of them, at most six ID holders fit.
		if (tran_parent.childCount < PANEL_SLOT_MAXCOUNT)
		{
			tran_parent.gameObject.SetActive(true);

			Transform slot = tran_parent.Find(slotID.ToString());
			// First slot for this ID: a new empty holder named by the ID is placed at the
			// container's startpoint, and the slot is parented to it.
			if (slot == null)
			{
				GameObject obj_empty = (new GameObject());
				obj_empty.name = slotID.ToString();
				obj_empty.transform.parent = tran_parent;
				_obj_slot.transform.parent = obj_empty.transform;

				obj_empty.transform.localPosition = vec_startpoint;
				obj_empty.transform.rotation = Quaternion.identity;
				obj_empty.transform.localScale = Vector3.one;
			}
			else
			{
				// Later slots stack downward by index. With spacing 80 and two slots already in
				// the holder, the third lands at y = -160.
				int cnt_child = slot.childCount;
				// add
				_obj_slot.transform.parent = slot;
				_obj_slot.transform.localPosition = Vector3.zero;
				_obj_slot.transform.rotation = Quaternion.identity;
				_obj_slot.transform.localScale = Vector3.one;
				_obj_slot.transform.localPosition = new Vector3(0, -(_height * cnt_child), 0);
			}
		}
	}

	// _tranName - "groupID/subID"
	public bool Deselect_Slot(int _groupID, string _tranName, bool _AllReset = false)
	{
		// The path always starts with the top holder "0", since AddSlot puts every top slot there;
		// the name "Top_3" gives "0/Top_3".
		string curr = "0" + "/" + _tranName;

		// The first selection only records the path and reports a change; there is no old
		// highlight to clear.
		if (selectTranName_OLD.Length == 0)
		{
			selectTranName_OLD = curr;
		}
		else if (selectTranName_OLD.Length > 0)
		{
			// AllReset - false면 같은 버튼누름
			if (_AllReset == false && selectTranName_OLD.CompareTo(curr) == 0)
				return false;

			// Returns false only when the same slot is picked again without a forced reset.
			// Otherwise the old slot is set to NONE in whichever top container holds it. A forced
			// reset leaves the stored path for the caller to clear, as InitData does.
			if (Slot_LeftTop != null)
			{
				// _AllReset - true면 강제 리셋
				Transform tran = Slot_LeftTop.Find(selectTranName_OLD);
				if (tran != null)
				{
					tran.gameObject.GetComponent<ShortcutSlot>().Update_Select(eSelectSlot.NONE);
				}
			}
			if (Slot_RightTop != null)
			{
				Transform tran = Slot_RightTop.Find(selectTranName_OLD);
				if (tran != null)
				{
					tran.gameObject.GetComponent<ShortcutSlot>().Update_Select(eSelectSlot.NONE);
				}
			}

			if (_AllReset == false)
				selectTranName_OLD = curr;
		}

		return true;
	}

	public void Event_SelectSlot(int _groupID, string _tranName = "")
	{
		// Group ID 0 is ignored, and a repeated click on the selected slot stops at Deselect_Slot.
		if (_groupID == 0) return;

		// false면 동일버튼이고, true면 다른버튼임
		if (Deselect_Slot(_groupID, _tranName, false) == false)
		{
			LogMgr.LogWarning(LogEnum.Default, "[Skip] 선택된 Group이라 지나감");
			return;
		}

		// A tutorial in progress is advanced by the click.
		if (TutorialManager.instance != null && TutorialManager.instance.IsTutorial())
		{
			TutorialManager.instance.TouchTutorialNextStep();
		}

		if (Slot_LeftDown != null)
		{
			// The bottom holder is looked up by the group ID, because bottom holders are named by
			// sub ID; a top slot of group 3 opens Slot_LeftDown/3. Only that holder stays visible,
			// and the left side is tried before the right.
			Transform tran = Slot_LeftDown.Find(_groupID.ToString());
			if (tran != null)
			{
				for (int i = 0; i < Slot_LeftDown.childCount; i++)
				{
					if (Slot_LeftDown.GetChild(i).name == _groupID.ToString())
						Slot_LeftDown.GetChild(i).gameObject.SetActive(true);
					else
						Slot_LeftDown.GetChild(i).gameObject.SetActive(false);
				}

				tween_Left_Down.enabled = true;
				// If the bottom panel is already open, the tween restarts from its beginning, so
				// switching groups animates again.
				if (Panel_Left_Down.gameObject.activeSelf == true) tween_Left_Down.ResetToBeginning();
				tween_Left_Down.PlayForward();

				SetCurrentStep(ePanelStep.PANEL_STEP_2);
				Panel_Left_Down.gameObject.SetActive(true);
				Slot_LeftDown.gameObject.SetActive(true);

				// With no argument, the coroutine closes the right bottom panel if it is open, so
				// only one side's bottom level shows; the right-side branch passes true to close
				// the left one.
				StartCoroutine(PanelDownReverse());
				return;
			}
		}

		if (Slot_RightDown != null)
		{
			Transform tran = Slot_RightDown.Find(_groupID.ToString());
			if (tran != null)
			{
				for (int i = 0; i < Slot_RightDown.childCount; i++)
				{
					if (Slot_RightDown.GetChild(i).name == _groupID.ToString())
						Slot_RightDown.GetChild(i).gameObject.SetActive(true);
					else
						Slot_RightDown.GetChild(i).gameObject.SetActive(false);
				}

				tween_Right_Down.enabled = true;
				if (Panel_Right_Down.gameObject.activeSelf == true) tween_Right_Down.ResetToBeginning();
				tween_Right_Down.PlayForward();

				SetCurrentStep(ePanelStep.PANEL_STEP_2);
				Slot_RightDown.gameObject.SetActive(true);
				Panel_Right_Down.gameObject.SetActive(true);

				StartCoroutine(PanelDownReverse(true));
				return;
			}
		}
	}

	IEnumerator PanelDownReverse(bool Left = false)
	{
		// Each branch reverses the tween at the close duration and waits that long before hiding
		// the panel and container, so the slide-out finishes before they vanish. The flag names
		// the side to close, not the side just opened.
		if (Left && Panel_Left_Down.gameObject.activeSelf == true)
		{
			tween_Left_Down.duration = TWEEN_DURATION_CLOSE;
			tween_Left_Down.PlayReverse();
			yield return new WaitForSeconds(TWEEN_DURATION_CLOSE);

			Panel_Left_Down.gameObject.SetActive(false);
			Slot_LeftDown.gameObject.SetActive(false);
		}

		if (!Left && Panel_Right_Down.gameObject.activeSelf == true)
		{
			tween_Right_Down.duration = TWEEN_DURATION_CLOSE;
			tween_Right_Down.PlayReverse();
			yield return new WaitForSeconds(TWEEN_DURATION_CLOSE);

			Panel_Right_Down.gameObject.SetActive(false);
			Slot_RightDown.gameObject.SetActive(false);
		}
		yield return null;
	}
	#endregion

	#region exit - 이벤트 실행

	// click
	public void OnClickedExit()
	{
		// Hands the close request to SupportManager with argument 0, whereas OnDisable uses
		// CloseUI(1).
		SupportManager.instance.CloseUI(0);
	}

	public void CloseEvent()
	{
		// Marks this close as handled so OnDisable skips CloseUI, hides the exit collider, then
		// closes with EXIT, which runs OnExit after the animation.
		BackCheck = true;
		obj_ExitCollider.SetActive(false);
		ClosePanel(eEventDelegate.EXIT);
	}

	// 상위패널에서 quest 시 Tween 애니매이션 되고 종료하기 위해
	public void Exit_MainCategory(bool _shortcutClick = false)
	{
		// Nothing happens while the object is inactive, which also keeps ClosePanel's coroutines
		// from starting on it.
		if (!this.gameObject.activeSelf)
			return;

		// A plain close request goes through UI_WorldMap.FadeIN_MainCategory; a shortcut click or
		// a pending scene change closes the panels here with the EXIT event.
		if (_shortcutClick == false && SceneChange == false)
		{
			if (UI_WorldMap.instance == null)
				return;

			UI_WorldMap.instance.FadeIN_MainCategory();
		}
		else
		{
			ClosePanel(eEventDelegate.EXIT);
		}
	}

	// from OnClickedExit or after execute
	public void ClosePanel(eEventDelegate _EventDelegate = eEventDelegate.NONE)
	{
		// At step 1 only the top level is reversed, and only while active in the hierarchy,
		// because Unity cannot start a coroutine on an inactive object. At step 2 the bottom level
		// is reversed first when either bottom panel is showing.
		switch (currentSTEP)
		{
			case ePanelStep.PANEL_STEP_1:
				{
					if (this.gameObject.activeInHierarchy)
					{
						StartCoroutine(PanelReverse(false, _EventDelegate));
					}
				}
				break;
			case ePanelStep.PANEL_STEP_2:
				{
					bool bDown = false;
					if (Panel_Left_Down.gameObject.activeSelf || Panel_Right_Down.gameObject.activeSelf)
					{
						bDown = true;
					}

					StartCoroutine(PanelReverse(bDown, _EventDelegate));
				}
				break;
		}
	}

	IEnumerator PanelReverse(bool _downPanel = false, eEventDelegate _EventDelegate = eEventDelegate.NONE)
	{
		// Bottom panels close first and wait out the close duration, then the top panels and hint
		// close. In total the close takes 0.15 s, or 0.3 s when a bottom panel was open.
		if (_downPanel)
		{
			tween_Left_Down.duration = TWEEN_DURATION_CLOSE;
			tween_Right_Down.duration = TWEEN_DURATION_CLOSE;
			tween_Left_Down.PlayReverse();
			tween_Right_Down.PlayReverse();
			yield return new WaitForSeconds(TWEEN_DURATION_CLOSE);

			Panel_Left_Down.gameObject.SetActive(false);
			Slot_LeftDown.gameObject.SetActive(false);
			Panel_Right_Down.gameObject.SetActive(false);
			Slot_RightDown.gameObject.SetActive(false);
		}

		tween_Left_Top.duration = TWEEN_DURATION_CLOSE;
		tween_Right_Top.duration = TWEEN_DURATION_CLOSE;
		tween_Left_Top.PlayReverse();
		tween_Right_Top.PlayReverse();

		ResetExitInfo();

		yield return new WaitForSeconds(TWEEN_DURATION_CLOSE);

		// ExecuteEvent runs before OnExit because it sets SceneChange, which OnExit reads to
		// decide whether to fade the menu out.
		tween_Info.enabled = false;

		ExecuteEvent(_EventDelegate);

		OnExit(_EventDelegate);
		
		yield return null;
	}

	void ResetTween()
	{
		tween_Left_Top.ResetToBeginning();
		tween_Left_Down.ResetToBeginning();
		tween_Right_Top.ResetToBeginning();
		tween_Right_Down.ResetToBeginning();
	}

	void ResetExitInfo()
	{
		// The label turns transparent at once, while the alpha tween fades the rest of the hint
		// over 0.1 s.
		tween_Info.duration = TWEENALPHA_DURATION_CLOSE;
		tween_Info.PlayReverse();
		lbl_exit.color = new Color32(255, 255, 255, 0);
	}
	#endregion

	#region execute - 일반적으로 패널전환
	public void SetCurrentStep(ePanelStep _step)
	{
		// The two exit colliders match the two levels: step 1's is active at the top level, step
		// 2's once a bottom panel opens.
		currentSTEP = _step;
		switch (currentSTEP)
		{
			case ePanelStep.PANEL_STEP_1:
				obj_exit_step1.gameObject.SetActive(true);
				obj_exit_step2.gameObject.SetActive(false);
				break;
			case ePanelStep.PANEL_STEP_2:
				obj_exit_step1.gameObject.SetActive(false);
				obj_exit_step2.gameObject.SetActive(true);
				break;
		}
	}

	public void ExecuteEvent(eEventDelegate _delegate)
	{
		// Only CHARACTER_CHANGE and GUILD_LOBBY set SceneChange to true; a value with no case
		// leaves it unchanged and opens nothing.
		switch (_delegate)
		{
			case eEventDelegate.NONE: 								SceneChange = false; break;
			case eEventDelegate.CHARACTER_CHANGE: 			SceneChange = true;	 OnChangeCharacter(); break;		// 씬변경있음
			case eEventDelegate.EQUIPMENT: 							SceneChange = false; OnEquipment(); break;
			case eEventDelegate.SKILL: 								SceneChange = false; OnSkill(); break;
			case eEventDelegate.COSTUME: 								SceneChange = false; OnCostume(); break;

			case eEventDelegate.ACHIEVEMENT: 						SceneChange = false; OnAchievement(); break;
			case eEventDelegate.STORE: 								SceneChange = false; OnStore(); break;

			case eEventDelegate.GUILD_LOBBY: 						SceneChange = true;  OnGuildLobby(); break;		// 씬변경있음
			case eEventDelegate.GUILDMANAGER_MYGUILD: 			SceneChange = false; OnGuildManager_MyGuild(); break;
			case eEventDelegate.GUILDWAR: 							SceneChange = false; OnGuildWar(); break;
			case eEventDelegate.GUILDWAR_STRENGTH: 				SceneChange = false; OnGuildWar_Strength(); break;

			case eEventDelegate.GAMEOPTION: 							SceneChange = false; OnGameOption(); break;
			case eEventDelegate.DUNGEON_SINGLE: 					SceneChange = false; OnDungeonSingle(); break;
			case eEventDelegate.FRIEND: 								SceneChange = false; OnFriend(); break;
			case eEventDelegate.COLLECTION_BOOK: 					SceneChange = false; CollectionBook(); break;
			case eEventDelegate.ITEM_COLLECTION_BOOK:				SceneChange = false; ItemCollectionBook(); break;
			case eEventDelegate.RANK: 									SceneChange = false; OnRank(); break;
			case eEventDelegate.EVENT: 								SceneChange = false; OnEvent(); break;
			case eEventDelegate.QUESTBOOK: 							SceneChange = false; OnQuestBook(); break;          
			case eEventDelegate.DAILYBOOK: 							SceneChange = false; OnDailyBook(); break;
			case eEventDelegate.BOARD: 							   SceneChange = false; OnBoard(); break;
			case eEventDelegate.EXCHANGE_MARKET: 					SceneChange = false; OnExchangeMarket(); break;

			case eEventDelegate.NORMAL_MAKE_ITEM:					SceneChange = false; OnNormal_ItemMake(); break;

			case eEventDelegate.SKILL_PASSIVE:						SceneChange = false; OnSkillPassive(); break;
			case eEventDelegate.CALL_TITLE:							SceneChange = false; OnNickNameTitle(); break;
			case eEventDelegate.VEHICLE:							SceneChange = false; OnVehicle(); break;
			case eEventDelegate.UPGRADE_CLASS:					SceneChange = false; OnUpgradeClass(); break;
			case eEventDelegate.COMMUNITY:						SceneChange = false; OnCommunity(); break;

			case eEventDelegate.EXIT: 									SceneChange = false; OnExit(_delegate); break;
		}
	}
	#endregion

	#region onClick - 실제 실행
	public void OnExit(eEventDelegate _delegate)
	{
		// After a scene-changing action the menu is not faded out here. Otherwise DUNGEON_SINGLE
		// passes true to FadeOUT_MainCategory and every other action passes false.
		if (SceneChange)
		{
			return;
		}
		else
		{
			if (UI_WorldMap.instance == null)
				return;

			switch (_delegate)
			{
				case eEventDelegate.DUNGEON_SINGLE:
					UI_WorldMap.instance.FadeOUT_MainCategory(true);
					break;

				default:
					{
						UI_WorldMap.instance.FadeOUT_MainCategory(false);
					}
					break;
			}
		}
	}

	public void OnChangeCharacter()
	{
		LogMgr.LogWarning(LogEnum.Default, "[Execute] 영웅선택");

		// 예외처리
		if (OnClick_Exception()) return;

		// Auto navigation is stopped and the nav controller reset before the scene is left.
		QuestGuideManager.instance.Naigation_Stop(eSTATUSPLAYER_AUTOPILOT.EVENT_CLICK);
		ResetNavController();
		E_SceneType scene = GlobalUtil.GetApplicationLoaded_SceneType();
		switch (scene)
		{
			// In the field, the local player is also stopped, set to IDLE and marked as warping.
			// In lobby-type scenes, only the scene type, cooldowns and warp flag are set. Both
			// branches then route packet handling to SingleDungeonData's processor and load the
			// character select scene.
			case E_SceneType.FIELD:
				if (WorldMap_PacketManager.instance != null)
				{
					WorldMap_PC_Controller player = WorldMap_FieldManager.instance.GetLocalPlayerController();
					if (player != null)
					{
						player.AutoStop();

						NetworkData.UserInfo.instance.SetPreSceneType(GlobalUtil.GetApplicationLoaded_SceneType());
						NetworkData.UserInfo.instance.ResetCoolTime();

						player.SetIsWarp(true, 0);
						player.pcState.ChangeState(E_PC_State.IDLE);
					}

					WorldMap_PacketManager.instance.SetPreScene();
					WorldMap_PacketManager.instance.SetPacketProcess(SingleDungeonData.instance.PacketProcess);
					CommonMethod.LoadLevel("CharacterSelect_Renewal", false);
				}
				break;
			case E_SceneType.LOBBY:
			case E_SceneType.GUILDLOBBY:
			case E_SceneType.BASE:
				if (WorldMap_PacketManager.instance != null)
				{
					WorldMap_PC_LobbyController player = WorldMapLobby.instance.GetLocalPlayerController();
					if (player != null)
					{
						NetworkData.UserInfo.instance.SetPreSceneType(GlobalUtil.GetApplicationLoaded_SceneType());
						NetworkData.UserInfo.instance.ResetCoolTime();
						player.SetIsWarp(true, 0);
					}

					WorldMap_PacketManager.instance.SetPreScene();
					WorldMap_PacketManager.instance.SetPacketProcess(SingleDungeonData.instance.PacketProcess);
					CommonMethod.LoadLevel("CharacterSelect_Renewal", false);
				}
				break;
		}

		// Runs for every scene type, including those with no case above, and again after a case
		// has already called it.
		WorldMap_PacketManager.instance.SetPreScene();
	}

	/// <summary>
	/// 장비
	/// </summary>
	public void OnEquipment()
	{
		LogMgr.LogWarning(LogEnum.Default, "[Execute] 장비");
		SupportManager.instance.OpenCharManagement(ItemCategory.NONE, ItemSortType.NONE);
	}

	/// <summary>
	/// 스킬
	/// </summary>
	public void OnSkill()
	{
		LogMgr.LogWarning(LogEnum.Default, "[Execute] 스킬");

		// 예외처리
		if (OnClick_Exception()) return;
		UI_SkillManagement.instance.OpenSkillManagement(SKILLTAB.Active);
	}

	/// <summary>
	/// 코스튬
	/// </summary>
	public void OnCostume()
	{
		LogMgr.LogWarning(LogEnum.Default, "[Execute] 코스튬");

		// 예외처리
		if (OnClick_Exception()) return;
		SupportManager.instance.OpenCostumeShop();
	}

	/// <summary>
	/// 보석
	/// </summary>
	public void OnGem()
	{
		LogMgr.LogWarning(LogEnum.Default, "[Execute] 보석");

		// 예외처리
		if (OnClick_Exception()) return;
		SupportManager.instance.OpenCharManagement(ItemCategory.NONE, ItemSortType.NONE);
	}

	/// <summary>
	/// 승급석
	/// </summary>
	public void OnSoulStone()
	{
		LogMgr.LogWarning(LogEnum.Default, "[Execute] 승급석");

		// 예외처리
		if (OnClick_Exception()) return;
		SupportManager.instance.OpenCharManagement(ItemCategory.NONE, ItemSortType.NONE);
	}

	/// <summary>
	/// 도전과제
	/// </summary>
	public void OnAchievement()
	{
		LogMgr.LogWarning(LogEnum.Default, "[Execute] 도전과제");

		if (AlarmMessageManager.instance != null)
		{
			AlarmMessageManager.instance.Stop_Alarm(eAlarmGroup.ALARM_MISSION);
		}

		if (UI_QuestListAll.instance != null)
		{
			UI_QuestListAll.instance.OnVisible(true, QUEST_TAB.NONE);
		}
	}

	/// <summary>
	/// 도전과제
	/// </summary>
	public void OnAchievement_Tap()
	{
		LogMgr.LogWarning(LogEnum.Default, "[Execute] 도전과제");

		if (AlarmMessageManager.instance != null)
		{
			AlarmMessageManager.instance.Stop_Alarm(eAlarmGroup.ALARM_MISSION);
		}

		if (UI_QuestListAll.instance != null)
		{
			UI_QuestListAll.instance.OnVisible(true, QUEST_TAB.ACHIEVEMENTS);
		}
	}

	/// <summary>
	/// 상점
	/// </summary>
	public void OnStore()
	{
		LogMgr.LogWarning(LogEnum.Default, "[Execute] 상점");

		// 예외처리
		if (OnClick_Exception()) return;
		ResetNavController();

		if (SupportManager.instance != null)
		{
			SupportManager.instance.OpenShop();
		}
	}

	/// <summary>
	/// 길드로비
	/// </summary>
	public void OnGuildLobby()
	{
		LogMgr.LogWarning(LogEnum.Default, "[Click] 길드로비");

		// 예외처리
		if (OnClick_Exception()) return;
		// Without a guild name, the player only gets a tooltip and the menu closes through
		// CloseEvent.
		if (string.IsNullOrEmpty(CommonMethod.GetLocalPlayerGuildName()))
		{
			CommonMethod.CreateEventOpenTooltip(CommonMethod.GetLocalText("IDS_Guild_PopupMsg_NoGuild"));
			CloseEvent();
			return;
		}

		if (WorldMap_PacketManager.instance)
		{
			WorldMap_PacketManager.instance.SendPacket(new MMO.Request_Guild_Info(MMO.WorldMap_CM_Protocol.CM_GUILD_INFO));
			// The warp request is sent only after the guild info response arrives; if by then the
			// local player is in battle or dead, the menu closes instead.
			PacketProcessResult.RegisterCallBack(MMO.WorldMap_SM_Protocol.SM_GUILD_INFO.ToString(), (result_) =>
			{
				if (WorldMap_PacketManager.instance != null)
				{
					if (WorldMap_FieldManager.instance != null)
					{
						if (WorldMap_FieldManager.instance.GetLocalPlayerBattleState() || WorldMap_FieldManager.instance.GetLocalPlayerDie())
						{
							CloseEvent();
							return;
						}
					}
					ResetNavController();
					QuestGuideManager.instance.Naigation_Stop(eSTATUSPLAYER_AUTOPILOT.EVENT_CLICK);
					WorldMap_PacketManager.instance.SendPacket(new MMO.Request_DungeonPortalWarp(MMO.WorldMap_CM_Protocol.CM_MAP_DUNGEON_PORTALWARP, (uint)1100));
					// Records the guild lobby both as the current lobby type and as the previous
					// lobby name for the next scene.
					UI_Common.instance.curLobbyType = UI_LOBBY_TYPE.GUILD;
					NetworkData.UserInfo.instance.beforeLobbyName = "Level_GuildLobby_A";
				}
			});
		}
	}

	public void OnClickGuildLobby()
	{
		// Both outcomes load the guild lobby scene. A guild member loads it directly. Otherwise
		// the approval info response either reruns this method, when the player is in a guild by
		// then, or loads the scene itself.
		NetworkData.UserInfo.instance.beforeLobbyName = "Level_GuildLobby_A";
		if (WorldMap_PacketManager.instance)
		{
			WorldMap_PacketManager.instance.SendPacket(new MMO.Request_Guild_Info(MMO.WorldMap_CM_Protocol.CM_GUILD_INFO));
			PacketProcessResult.RegisterCallBack(MMO.WorldMap_SM_Protocol.SM_GUILD_INFO.ToString(), (result_) =>
			{
				if (GuildData.IsGuild() == true)
				{
					CommonMethod.LoadLevel("Level_GuildLobby_A", false);
				}
				else if (WorldMap_PacketManager.instance)
				{
					WorldMap_PacketManager.instance.SendPacket(new MMO.Request_Guild_Member_Approval_Myinfo(MMO.WorldMap_CM_Protocol.CM_GUILD_MEMBER_APPROVAL_MYINFO));
					PacketProcessResult.RegisterCallBack(MMO.WorldMap_SM_Protocol.SM_GUILD_MEMBER_APPROVAL_MYINFO.ToString(), (data_) =>
					{
						if (GuildData.IsGuild() == true)
						{
							OnClickGuildLobby();
						}
						else
						{
							CommonMethod.LoadLevel("Level_GuildLobby_A", false);
						}
					});
				}
			});
		}
	}

	void PacketResultGuildTowerInfo(object result_)
	{
		CommonMethod.LoadLevel("Level_GuildLobby_A", false);
	}

	/// <summary>
	/// 길드관리
	/// </summary>
	public void OnGuildManager_MyGuild()
	{
		LogMgr.LogWarning(LogEnum.Default, "[Execute] 길드관리");

		// SetGuildData requests guild info or approval info depending on membership, and either
		// response raises OPEN_GUILDINFO.
		SetGuildData();

		// 튜토리얼
		if (TutorialManager.instance != null && TutorialManager.instance.IsTutorial())
		{
			TutorialManager.instance.TouchTutorialNextStep();
		}
	}

	void SetGuildData()
	{
		if (GuildData.IsGuild() == true)
		{
			if (WorldMap_PacketManager.instance)
			{
				WorldMap_PacketManager.instance.SendPacket(new MMO.Request_Guild_Info(MMO.WorldMap_CM_Protocol.CM_GUILD_INFO));
				PacketProcessResult.RegisterCallBack(MMO.WorldMap_SM_Protocol.SM_GUILD_INFO.ToString(), (result_) => { EventManager.instance.CreateEventRegister((int)EventSubscriber.OPEN_GUILDINFO); });
			}
		}
		else if (WorldMap_PacketManager.instance)
		{
			WorldMap_PacketManager.instance.SendPacket(new MMO.Request_Guild_Member_Approval_Myinfo(MMO.WorldMap_CM_Protocol.CM_GUILD_MEMBER_APPROVAL_MYINFO));
			PacketProcessResult.RegisterCallBack(MMO.WorldMap_SM_Protocol.SM_GUILD_MEMBER_APPROVAL_MYINFO.ToString(), (data_) => { EventManager.instance.CreateEventRegister((int)EventSubscriber.OPEN_GUILDINFO); });
		}
	}

	public void PacketResultClickedGuild(object param)
	{
		if (GuildData.IsGuild() == true)
		{
			// The param is cast with as, so a value of any other type reaches
			// RES_GuildInfoDataContainer as null.
			CommonMethod.CreateEventOpenGuildInfo(new RES_GuildInfoDataContainer(param as MMO.Receive_Guild_Info));
		}
		else
		{
			CommonMethod.CreateEventOpenTooltip(CommonMethod.GetLocalText("IDS_Guild_IsNotJoin"));
		}
	}

	/// <summary>
	/// 길드전쟁
	/// </summary>
	public void OnGuildWar()
	{
		LogMgr.LogWarning(LogEnum.Default, "[Execute] 길드전쟁");

		// Works only inside the guild lobby scene; anywhere else it returns without feedback.
		if (GlobalUtil.GetApplicationLoaded_SceneType() != E_SceneType.GUILDLOBBY)
		{
			return;
		}

		// 예외처리
		if (OnClick_Exception()) return;
		ResetNavController();

		switch (GlobalUtil.GetApplicationLoaded_SceneType())
		{
			case E_SceneType.LOBBY:
			case E_SceneType.PRIVATELOBBY:
				if (WorldMap_PacketManager.instance != null)
				{
					WorldMap_PacketManager.instance.PacketProcessLock(true);
				}
				break;
		}

		// Guild members get the GUILD_WAR_INFO event with the ClickedGuildWarButton parameter;
		// others get an access-denied tooltip.
		if (GuildData.IsGuild())
		{
			EventManager.instance.CreateEventRegister<EventManager.EventParam>((int)EventSubscriber.GUILD_WAR_INFO, (int)UI_GuildLobbyManager.GuildLobbyEvent.ClickedGuildWarButton);
		}
		else
		{
			CommonMethod.CreateEventOpenTooltip(CommonMethod.GetLocalText("IDS_Guild_Msg_AccessDenied"));
		}
	}

	/// <summary>
	/// 병력관리
	/// </summary>
	public void OnGuildWar_Strength()
	{
		LogMgr.LogWarning(LogEnum.Default, "[Execute] 병력관리");

		// Like OnGuildWar, it needs the guild lobby scene. Members then request tower info, and
		// MMOResultOnClickGuildStrengthManagement handles the response.
		if (GlobalUtil.GetApplicationLoaded_SceneType() != E_SceneType.GUILDLOBBY)
		{
			return;
		}

		// 예외처리
		if (OnClick_Exception()) return;
		ResetNavController();

		switch (GlobalUtil.GetApplicationLoaded_SceneType())
		{
			case E_SceneType.FIELD:
				if (WorldMap_PacketManager.instance != null)
				{
					WorldMap_PacketManager.instance.PacketProcessLock(true);
				}
				break;
		}

		if (GuildData.IsGuild())
		{
			if (WorldMap_PacketManager.instance)
			{
				WorldMap_PacketManager.instance.SendPacket(new MMO.Request_Guild_Tower_Info(MMO.WorldMap_CM_Protocol.CM_GUILD_TOWER_INFO));
				PacketProcessResult.RegisterCallBack(MMO.WorldMap_SM_Protocol.SM_GUILD_TOWER_INFO.ToString(), MMOResultOnClickGuildStrengthManagement);
			}
		}
		else
		{
			CommonMethod.CreateEventOpenTooltip(CommonMethod.GetLocalText("IDS_Guild_Msg_AccessDenied"));
		}
	}

	public void ResultOnClickGuildStrengthManagement(object eventparam)
	{
		// Makes the same checks as MMOResultOnClickGuildStrengthManagement, but an allowed state
		// loads the GuildStrengthManagement scene instead of raising an event.
		if (OnClick_Exception()) return;
		ResetNavController();

		// TowerInfo가 없으면
		if (GuildData.GetGuildTowerInfoDataContainer() == null)
		{
			CommonMethod.CreateEventOpenTooltip(CommonMethod.GetLocalText("SysMsg_Invalid_Path_Management_Menu"));
			return;
		}

		switch (GuildData.GuildWarState())
		{
			case GuildWarState.BATTLE:
			case GuildWarState.MAINTENANCE:
			case GuildWarState.WAITING:
				CommonMethod.CreateEventOpenTooltip(CommonMethod.GetLocalText("IDS_GuildWar_Msg_AccessDenied"));
				break;
			default:
				CommonMethod.LoadLevel("GuildStrengthManagement", false);
				break;
		}
	}

	public void MMOResultOnClickGuildStrengthManagement(object eventparam)
	{
		if (OnClick_Exception()) return;
		ResetNavController();

		// TowerInfo가 없으면
		if (GuildData.GetGuildTowerInfoDataContainer() == null)
		{
			// Missing tower info gives a tooltip. After that, the BATTLE, MAINTENANCE and WAITING
			// war states refuse access, and any other state raises GUILD_TOWER_INFO.
			CommonMethod.CreateEventOpenTooltip(CommonMethod.GetLocalText("SysMsg_Invalid_Path_Management_Menu"));
			return;
		}

		switch (GuildData.GuildWarState())
		{
			case GuildWarState.BATTLE:
			case GuildWarState.MAINTENANCE:
			case GuildWarState.WAITING:
				CommonMethod.CreateEventOpenTooltip(CommonMethod.GetLocalText("IDS_GuildWar_Msg_AccessDenied"));
				break;
			default:
				EventManager.instance.CreateEventRegister((int)EventSubscriber.GUILD_TOWER_INFO);
				break;
		}
	}

	/// <summary>
	/// 게임옵션
	/// </summary>
	public void OnGameOption()
	{
		LogMgr.LogWarning(LogEnum.Default, "[Execute] 게임옵션");

		UI_Common.instance.OpenOptionUI();
	}

	/// <summary>
	/// 싱글던전
	/// </summary>
	public void OnDungeonSingle()
	{
		LogMgr.LogWarning(LogEnum.Default, "[Execute] 싱글던전");

		// The single dungeon popup is opened with its own CloseEvent as the close delegate.
		SupportManager.instance.OpenUIPopup(UI_POPUP_STATE.SINGLE_DUNGEON, new EventDelegate(UI_SingleDungeon.instance.CloseEvent));
	}

	/// <summary>
	/// 친구
	/// </summary>
	public void OnFriend()
	{
		LogMgr.LogWarning(LogEnum.Default, "[Execute] 친구");

		if (SupportManager.instance != null)
		{
			SupportManager.instance.OpenFriend();
		}
	}

	/// <summary>
	/// 도감
	/// </summary>
	public void CollectionBook()
	{
		LogMgr.LogWarning(LogEnum.Default, "[Execute] 도감");

		if (SupportManager.instance != null)
		{
			SupportManager.instance.CollectionBookOpen();
		}
	}

	public void ItemCollectionBook()
	{
		LogMgr.LogWarning(LogEnum.Default, "[Execute] 아이템 도감");

		if (SupportManager.instance != null)
		{
			SupportManager.instance.ItemCollectionBookOpen();
		}
	}

	/// <summary>
	/// 랭크
	/// </summary>
	public void OnRank()
	{
		LogMgr.LogWarning(LogEnum.Default, "[Execute] 랭크");
		CommonMethod.CreateEventOpenRankBoard();
	}

	/// <summary>
	/// 출석부
	/// </summary>
	public void OnDailyBook()
	{
		LogMgr.LogWarning(LogEnum.Default, "[Execute] 출석부");

		CommonMethod.CreateEventOpenAttendance();
	}

	/// <summary>
	/// 이벤트
	/// </summary>
	public void OnEvent()
	{
		LogMgr.LogWarning(LogEnum.Default, "[Execute] 이벤트");
		CommonMethod.CreateEventOpenEventBoard();
	}

	/// <summary>
	/// 공지사항
	/// </summary>
	public void OnBoard()
	{
		LogMgr.LogWarning(LogEnum.Default, "[Execute] 공지사항");

		// Opens an event view with a fixed address and the localized notice title.
		CommonMethod.CreateEventOpenEvent("https://community.example/board/notice", CommonMethod.GetLocalText("IDS_HUD_Notice"));
	}   

	/// <summary>
	/// 커뮤니티
	/// </summary>
	public void OnCommunity()
	{
		LogMgr.LogWarning(LogEnum.Default, "[Execute] 커뮤니티");

		CommonMethod.CreateEventOpenEvent("https://community.example/", CommonMethod.GetLocalText("IDS_HUD_Community"));
	}

	/// <summary>
	/// 퀘스트목록
	/// </summary>
	public void OnQuestBook()
	{
		LogMgr.LogWarning(LogEnum.Default, "[Execute] 퀘스트 목록");

		// 예외처리
		if (OnClick_Exception()) return;

		UI_WorldMap.instance.OpenQuestCategory(null);
	}

	/// <summary>
	/// 거래소
	/// </summary>
	public void OnExchangeMarket()
	{
		LogMgr.LogWarning(LogEnum.Default, "[Execute] 거래소");

		if (SupportManager.instance != null)
		{
			SupportManager.instance.MarketOpen();
		}
	}
	
	/// <summary>
	/// 일반아이템 제작
	/// </summary>
	public void OnNormal_ItemMake()
	{
		LogMgr.LogWarning(LogEnum.Default, "[Execute] 일반아이템 제작");

		if (SupportManager.instance != null)
		{
			SupportManager.instance.OpenMakeItem(0);
		}
	}

	public void OnSkillPassive()
	{
		LogMgr.LogWarning(LogEnum.Default, "[Execute] OnSkillPassive");
		// 예외처리
		if (OnClick_Exception()) return;
		UI_SkillManagement.instance.OpenSkillManagement(SKILLTAB.Passive);
	}

	public void OnNickNameTitle()
	{
		LogMgr.LogWarning(LogEnum.Default, "[Execute] 칭호");

		if (SupportManager.instance != null)
		{
			SupportManager.instance.OpenNickNameTitle();
		}
	}

	public void OnVehicle()
	{
		LogMgr.LogWarning(LogEnum.Default, "[Execute] 탈것");

		if (SupportManager.instance != null)
		{
			SupportManager.instance.OpenVehicle();
		}
	}

	public void OnUpgradeClass()
	{
		LogMgr.LogWarning(LogEnum.Default, "[Execute] 전직");

		if (SupportManager.instance != null)
		{
			SupportManager.instance.OpenUpgradeClass();
		}
	}

	private void Disconnect_WorldMap()
	{
		CommonMethod.Disconnect_WorldMap();
	}

	public bool OnClick_Exception()
	{
		// While the party-move alarm is visible, shows a refusal tooltip and returns true; callers
		// then abandon their action.
		StringBuilder exceptionLocalText = new StringBuilder();
		if (UI_PartyMove_Alarm.instance != null && UI_PartyMove_Alarm.instance.gameObject.activeSelf)
		{
			exceptionLocalText.Append(CommonMethod.GetLocalText("IDS_Party_Msg_Deny"));

			CommonMethod.CreateEventOpenTooltip(exceptionLocalText.ToString());
			return true;
		}
		return false;
	}

	public void OnStory_Disconnect_WorldMap()
	{
		if (OnClick_Exception()) return;

		Disconnect_WorldMap();
	}

	public void ResetNavController()
	{
		CommonMethod.ResetNavController();
	}

	public void Naigation_Stop()
	{
		// For the current scene type, asks the local controller to stop navigation with
		// SCENE_CHANGE. Other scene types do nothing, and the stop call's result changes nothing
		// afterwards.
		E_SceneType sceneType = GlobalUtil.GetApplicationLoaded_SceneType();
		switch (sceneType)
		{
			case E_SceneType.PRIVATELOBBY:
				if (Lobby.instance != null)
				{
					PC_LobbyController localController = Lobby.instance.GetPCController();
					if (localController != null && localController.Navigation_Stop(eSTATUSPLAYER_AUTOPILOT.SCENE_CHANGE) == true)
					{
						return;
					}
				}
				break;
			case E_SceneType.LOBBY:
			case E_SceneType.BASE:
				WorldMap_PC_LobbyController player = WorldMapLobby.instance.GetLocalPlayerController();
				if (player != null && player.Navigation_Stop(eSTATUSPLAYER_AUTOPILOT.SCENE_CHANGE))
				{
					return;
				}
				break;
			case E_SceneType.FIELD:
				WorldMap_PC_Controller dfPlayer = WorldMap_FieldManager.instance.GetLocalPlayerController();
				if (dfPlayer != null && dfPlayer.Navigation_Stop(eSTATUSPLAYER_AUTOPILOT.SCENE_CHANGE) == true)
				{
					return;
				}
				break;
		}
	}

	public void SetDirty(eEventDelegate _object, bool _visible)
	{
		// For each row with this delegate, marks the matching slots in the holder named by the
		// row's sub ID in each container. Top slots record their group ID and bottom slots the
		// row's sub ID, so a dirty bottom slot in holder 3 adds 3 to DirtyMarked_SubID. A bottom
		// hit refreshes the top level and ends the search; otherwise the scan continues and ends
		// with NoticeManager.RefreshExtend.
		if (TableManager.instance.tableDataUIMainCategory == null)
		{
			return;
		}

		int count = TableManager.instance.tableDataUIMainCategory.GetCount();
		for (int i = 0; i < count; i++)
		{
			TableDataUIMainCategory data = TableManager.instance.tableDataUIMainCategory.GetDataByIndex(i);
			if (null == data)
			{
				// A null row ends the method before any refresh.
				return;
			}

			if (data.event_delegate == (int)_object)
			{
				Transform left_top = Slot_LeftTop.Find(data.subID.ToString());
				if (left_top != null)
				{
					for (int j = 0; j < left_top.childCount; j++)
					{
						ShortcutSlot slot = left_top.GetChild(j).GetComponent<ShortcutSlot>();
						if (slot != null)
						{
							if (slot.GetDelegate() == _object)
							{
								slot.SetDirty(_visible);
								Add_DirtyMark(slot.table_groupID, _visible);
							}
						}
					}
				}

				Transform right_top = Slot_RightTop.Find(data.subID.ToString());
				if (right_top != null)
				{
					for (int j = 0; j < right_top.childCount; j++)
					{
						ShortcutSlot slot = right_top.GetChild(j).GetComponent<ShortcutSlot>();
						if (slot != null)
						{
							if (slot.GetDelegate() == _object)
							{
								slot.SetDirty(_visible);
								Add_DirtyMark(slot.table_groupID, _visible);
							}
						}
					}
				}

				Transform left_bottom = Slot_LeftDown.Find(data.subID.ToString());
				if (left_bottom != null)
				{
					for (int j = 0; j < left_bottom.childCount; j++)
					{
						ShortcutSlot slot = left_bottom.GetChild(j).GetComponent<ShortcutSlot>();
						if (slot != null)
						{
							if (slot.GetDelegate() == _object)
							{
								slot.SetDirty(_visible);
								Add_DirtyMark(data.subID, _visible);
							}
						}
					}
					RefreshDirty_TopDepth();
					return;
				}
				else
				{
					Transform right_bottom = Slot_RightDown.Find(data.subID.ToString());
					if (right_bottom != null)
					{
						for (int j = 0; j < right_bottom.childCount; j++)
						{
							ShortcutSlot slot = right_bottom.GetChild(j).GetComponent<ShortcutSlot>();
							if (slot != null)
							{
								if (slot.GetDelegate() == _object)
								{
									slot.SetDirty(_visible);
									Add_DirtyMark(data.subID, _visible);
								}
							}
						}
						RefreshDirty_TopDepth();
						return;
					}
				}
			}
		}
		NoticeManager.instance.RefreshExtend();
	}

	public void SetUp(eEventDelegate _object, bool _visible)
	{
		// Mirrors SetDirty for the up mark, but a bottom hit stops the scan with break and the top
		// level is not refreshed; RefreshUp_TopDepth does that.
		if (TableManager.instance.tableDataUIMainCategory == null)
		{
			return;
		}

		int count = TableManager.instance.tableDataUIMainCategory.GetCount();
		for (int i = 0; i < count; i++)
		{
			TableDataUIMainCategory data = TableManager.instance.tableDataUIMainCategory.GetDataByIndex(i);
			if (null == data)
			{
				return;
			}

			if (data.event_delegate == (int)_object)
			{
				Transform left_top = Slot_LeftTop.Find(data.subID.ToString());
				if (left_top != null)
				{
					for (int j = 0; j < left_top.childCount; j++)
					{
						ShortcutSlot slot = left_top.GetChild(j).GetComponent<ShortcutSlot>();
						if (slot != null)
						{
							if (slot.GetDelegate() == _object)
							{
								slot.SetUp(_visible);
								Add_UpMark(slot.table_groupID, _visible);
							}
						}
					}
				}

				Transform right_top = Slot_RightTop.Find(data.subID.ToString());
				if (right_top != null)
				{
					for (int j = 0; j < right_top.childCount; j++)
					{
						ShortcutSlot slot = right_top.GetChild(j).GetComponent<ShortcutSlot>();
						if (slot != null)
						{
							if (slot.GetDelegate() == _object)
							{
								slot.SetUp(_visible);
								Add_UpMark(slot.table_groupID, _visible);
							}
						}
					}
				}

				Transform left_bottom = Slot_LeftDown.Find(data.subID.ToString());
				if (left_bottom != null)
				{
					for (int j = 0; j < left_bottom.childCount; j++)
					{
						ShortcutSlot slot = left_bottom.GetChild(j).GetComponent<ShortcutSlot>();
						if (slot != null)
						{
							if (slot.GetDelegate() == _object)
							{
								slot.SetUp(_visible);
								Add_UpMark(data.subID, _visible);
							}
						}
					}
					break;
				}
				else
				{
					Transform right_bottom = Slot_RightDown.Find(data.subID.ToString());
					if (right_bottom != null)
					{
						for (int j = 0; j < right_bottom.childCount; j++)
						{
							ShortcutSlot slot = right_bottom.GetChild(j).GetComponent<ShortcutSlot>();
							if (slot != null)
							{
								if (slot.GetDelegate() == _object)
								{
									slot.SetUp(_visible);
									Add_UpMark(data.subID, _visible);
								}
							}
						}
						break;
					}
				}
			}
		}
	}

	void Add_DirtyMark(int _subID, bool _visible)
	{
		// Keeps the list free of duplicates: a visible call adds the ID once, a hidden call
		// removes it if present. Example: two visible calls for 3, then one hidden call for 3,
		// leave 3 absent.
		if (_visible)
		{
			if (DirtyMarked_SubID.Contains(_subID) == false)
			{
				DirtyMarked_SubID.Add(_subID);
			}
		}
		else
		{
			if (DirtyMarked_SubID.Contains(_subID) == true)
			{
				DirtyMarked_SubID.Remove(_subID);
			}
		}
	}

	void Add_UpMark(int _subID, bool _visible)
	{
		// Only the latest ID is kept, and any hidden call clears it, whichever ID it names.
		if (_visible)
		{
			UpMarked_SubId = _subID;
		}
		else
		{
			UpMarked_SubId = -1;
		}
	}

	public void Clear_DirtyMark()
	{
		DirtyMarked_SubID.Clear();
	}

	public void Clear_UpMark()
	{
		UpMarked_SubId = -1;
	}

	public void RefreshDirty_TopDepth()
	{
		if (TableManager.instance.tableDataUIMainCategory == null)
		{
			return;
		}

		// First clears both marks on every top slot, then sets dirty on each top slot whose group
		// ID is in DirtyMarked_SubID; with the list [3], only the top slot of group 3 shows dirty.
		// The up mark is not restored here, so RefreshUp_TopDepth has to run afterwards to show it
		// again.
		Transform left = Slot_LeftTop.Find("0");
		if (left != null)
		{
			for (int j = 0; j < left.childCount; j++)
			{
				ShortcutSlot slot = left.GetChild(j).GetComponent<ShortcutSlot>();
				if (slot != null)
				{
					slot.SetDirty(false);
					slot.SetUp(false);
				}
			}
		}

		Transform right = Slot_RightTop.Find("0");
		if (right != null)
		{
			for (int j = 0; j < right.childCount; j++)
			{
				ShortcutSlot slot = right.GetChild(j).GetComponent<ShortcutSlot>();
				if (slot != null)
				{
					slot.SetDirty(false);
					slot.SetUp(false);
				}
			}
		}

		for (int i = 0; i < DirtyMarked_SubID.Count; i++)
		{
			int subID = DirtyMarked_SubID[i];

			Transform left_ = Slot_LeftTop.Find("0");
			if (left_ != null)
			{
				for (int j = 0; j < left_.childCount; j++)
				{
					ShortcutSlot slot = left_.GetChild(j).GetComponent<ShortcutSlot>();
					if (slot != null)
					{
						if (slot.table_groupID == subID)
						{
							slot.SetDirty(true);
						}
					}
				}
			}

			Transform right_ = Slot_RightTop.Find("0");
			if (right_ != null)
			{
				for (int j = 0; j < right_.childCount; j++)
				{
					ShortcutSlot slot = right_.GetChild(j).GetComponent<ShortcutSlot>();
					if (slot != null)
					{
						if (slot.table_groupID == subID)
						{
							slot.SetDirty(true);
						}
					}
				}
			}
		}
		NoticeManager.instance.RefreshExtend();
	}

	public void RefreshUp_TopDepth()
	{
		if (TableManager.instance.tableDataUIMainCategory == null)
		{
			return;
		}

		// Only the left top container is searched for the up-marked group.
		if (UpMarked_SubId != -1)
		{
			Transform left_ = Slot_LeftTop.Find("0");
			if (left_ != null)
			{
				for (int j = 0; j < left_.childCount; j++)
				{
					ShortcutSlot slot = left_.GetChild(j).GetComponent<ShortcutSlot>();
					if (slot != null)
					{
						if (slot.table_groupID == UpMarked_SubId)
						{
							slot.SetUp(true);
						}
					}
				}
			}
		}
	}
	#endregion
}
