/*
 * Builds and drives a scrollable column of theme items for one scenario type, laying each item out
 * from StageUIMgr's theme list and snapping the column with tweens after every drag. Activate
 * picks the starting theme from the play stage and the last cleared stage. It then either
 * simulates a click through ScrollItemClicked or places the column directly through AnalysisItems
 * and DragFinished. When a stage has just been cleared, the _Action coroutine locks input, plays
 * the star, clear and theme-unlock sequences, merges the cleared stage into SingleDungeonData, and
 * hands rewards and next-stage setup to StageUIMgr. CurrIndex is always set as a 1-based theme
 * index and turned into a 0-based array index by AnalysisItems, so those two steps must stay
 * paired.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class StageScroll : MonoBehaviour
	{
	private enum eScrollMainItemTween
		{
		SMIT_NONE,
		SMIT_FORWARD,
		SMIT_REVERSE
		}

	private enum eScrollSubItemTween
		{
		SSIT_NONE,
		SSIT_FORWARD,
		SSIT_REVERSE
		}

	private struct stScrollItemTween
		{
		public eScrollMainItemTween MainState;

		public eScrollSubItemTween SubState;
		}

	public UnityEngine.GameObject ScrollView;
	public UnityEngine.GameObject ItemPrefab;

	/// <summary>
	/// Array index of the item judged closest to the top anchor by DragFinished; AnalysisItems
	/// reads it to decide which items to expand or collapse.
	/// </summary>
	private int ScrollTopIndex;

	public UIScrollView ScrollViewScript;
	private StageScrollItem[] ScrollItems;
	public scStageUIMgr StageUIMgr;

	public E_ScenarioType curScenarioType;

	public UIToggle toggle;

	/// <summary>
	/// Previous and current selected item; -1 means none yet. After AnalysisItems runs, CurrIndex
	/// is a 0-based index into ScrollItems.
	/// </summary>
	private int PrevIndex = -1;
	private int CurrIndex = -1;
	/// <summary>
	/// Despite its name, this always receives a theme index; UpdateItems and the _Action lookups
	/// reuse it to reselect the last shown theme.
	/// </summary>
	private int preStageID = -1;

	/// <summary>
	/// Set while a click's hide/show sequence runs, so a second click is dropped until ChangeTheme
	/// clears it.
	/// </summary>
	private bool bClicking = false;

	/// <summary>
	/// Theme index the layout was built around; the position formulas offset every item relative to
	/// it.
	/// </summary>
	private int themeIndex;

	/// <summary>
	/// Makes UpdateItems ignore its first toggle callback.
	/// </summary>
	private bool first = false;

	// ScrollViewScript 초기화, 드래그 끝났을 때 DragFinished호출 등록
	private void Awake()
		{
		ScrollViewScript = this.ScrollView.GetComponent<UIScrollView>();
			// Every drag release on the scroll view re-runs the nearest-item search and snap in
			// DragFinished.
			ScrollViewScript.onDragFinished = new UIScrollView.OnDragFinished(this.DragFinished);
		}

	// 큰 테마 클릭 했을 경우
	public void Activate()
		{
		// Set only in branches that click a theme while a cleared stage is pending; at the end it
		// decides whether _Action runs.
		bool waitScrollItemClick = false;
		StageInfo clearInfo = SingleDungeonData.instance.clearStageInfo;
		StageUIMgr.changeTheme = true;

		// A play stage of 0 means this scenario has not been reached, so nothing is built.
		int stageId = StageUIMgr.GetPlayStage(curScenarioType);

		if(stageId == 0) // 아직 접근 안했을 
			return;

		int difficult = StageUIMgr.GetStageDifficult();

		StageEventInfo info = TableManager.instance.stageEventBaseData.GetStageEventData(stageId);
		if(curScenarioType == E_ScenarioType.MAIN_SCENARIO)
			{
			if(clearInfo == null)
				{
				this.InitScroll(StageUIMgr.GetThemeList(curScenarioType, difficult), info.themeIndex);
				StageUIMgr.curScenarioType = curScenarioType;
				toggle.startsActive = true;
				this.ScrollItemClicked(info.themeIndex, info.themeIndex);
				}
			else if (clearInfo != null)
				{
				StageEventInfo clearEventInfo = TableManager.instance.stageEventBaseData.GetStageEventData(clearInfo.ID);
				if(clearEventInfo != null)
					{
					StageEventInfo nextStageInfo = null;
					// A nextstageid of 0 makes the cleared stage stand in as its own next stage,
					// so the difficulty comparison below sees no change.
					if (clearEventInfo.nextstageid.Equals (0))
						nextStageInfo = clearEventInfo;
					else
						nextStageInfo = TableManager.instance.stageEventBaseData.GetStageEventData(clearEventInfo.nextstageid);

					if (nextStageInfo != null)
						{
						if(clearEventInfo.stage_difficult != nextStageInfo.stage_difficult) // 다음 스테이지 난이도가 다르면
							{
							// Only the local copy is cleared; the final check against
							// SingleDungeonData still sees the pending clear, but
							// waitScrollItemClick stays false here, so _Action does not start.
							clearInfo = null;
							// 누른 테마를 다음 스테이지에서 설정 해줌
							info = nextStageInfo;
							difficult = info.stage_difficult;
							StageUIMgr.SetStageDifficult(info.stage_difficult);
							this.InitScroll(StageUIMgr.GetThemeList(curScenarioType, info.stage_difficult), info.themeIndex);
							StageUIMgr.curScenarioType = curScenarioType;
							toggle.startsActive = true;
							this.ScrollItemClicked(info.themeIndex, info.themeIndex);
							}
						else
							{
							// Same difficulty: story stages are clicked so _Action can run its
							// sequences, while other stage types are placed without a click.
							info = TableManager.instance.stageEventBaseData.GetStageEventData(clearInfo.ID);
							difficult = info.stage_difficult;
							StageUIMgr.SetStageDifficult(info.stage_difficult);
							if (info.stageType == E_StageEventType.STORY)
								{
								this.InitScroll(StageUIMgr.GetThemeList(curScenarioType, difficult), info.themeIndex);
								StageUIMgr.curScenarioType = curScenarioType;
								waitScrollItemClick = true;
								toggle.startsActive = true;
								this.ScrollItemClicked(info.themeIndex, info.themeIndex);
								}
							else
								{
								// Without a click, CurrIndex gets the 1-based theme index that
								// AnalysisItems then decrements, and DragFinished snaps the column
								// to it.
								stageId = StageUIMgr.GetPlayStage (curScenarioType);
								info = TableManager.instance.stageEventBaseData.GetStageEventData (stageId);
								this.InitScroll (StageUIMgr.GetThemeList (curScenarioType, difficult), info.themeIndex);
								CurrIndex = info.themeIndex;
								preStageID = info.themeIndex;
								this.AnalysisItems ();
								this.DragFinished ();
								if(SingleDungeonData.instance.isSettingNextStage)
									StageUIMgr.NextStageReady(info.stageType);
								}
							}
						}
					}
				}
			else
				{
				this.InitScroll(StageUIMgr.GetThemeList(curScenarioType, difficult), info.themeIndex);
				CurrIndex = info.themeIndex;
				preStageID = info.themeIndex;
				this.AnalysisItems();
				this.DragFinished();
				if(SingleDungeonData.instance.isSettingNextStage)
					StageUIMgr.NextStageReady(info.stageType);
				}
			}
		else
			{
			if (clearInfo != null)
				{
				info = TableManager.instance.stageEventBaseData.GetStageEventData(clearInfo.ID);
				// In the sub-scenario only these four character stage types take the
				// click-and-animate path; any other cleared type is placed directly.
				if (info.stageType == E_StageEventType.WARRIOR
				    || info.stageType == E_StageEventType.MACHO
				    || info.stageType == E_StageEventType.ARCHER
				    || info.stageType == E_StageEventType.SORCERER)
					{
					info = TableManager.instance.stageEventBaseData.GetStageEventData(clearInfo.ID);
					this.InitScroll(StageUIMgr.GetThemeList(curScenarioType, difficult), info.themeIndex);
					StageUIMgr.curScenarioType = curScenarioType;
					waitScrollItemClick = true;
					toggle.startsActive = true;
					this.ScrollItemClicked(info.themeIndex, info.themeIndex);
					}
				else
					{
					stageId = StageUIMgr.GetPlayStage(curScenarioType);
					info = TableManager.instance.stageEventBaseData.GetStageEventData(stageId);
					this.InitScroll(StageUIMgr.GetThemeList(curScenarioType, difficult), info.themeIndex);
					CurrIndex = info.themeIndex;
					preStageID = info.themeIndex;
					this.AnalysisItems();
					this.DragFinished();
					if(SingleDungeonData.instance.isSettingNextStage)
						StageUIMgr.NextStageReady(info.stageType);
					}
				}
			else
				{
				this.InitScroll(StageUIMgr.GetThemeList(curScenarioType, difficult), info.themeIndex);
				CurrIndex = info.themeIndex;
				preStageID = info.themeIndex;
				this.AnalysisItems();
				this.DragFinished();
				if(SingleDungeonData.instance.isSettingNextStage)
					StageUIMgr.NextStageReady(info.stageType);
				}
			}
		StageUIMgr.DifficultyCheck = true;
		// difficult holds the Difficulty enum value plus one, and 3 is tested as a literal, so
		// each level presses its matching difficulty button.
		if(difficult == (int)Difficulty.EASY + 1)
			StageUIMgr.OnClickDifficultyEasy();
		else if(difficult == (int)Difficulty.HARD + 1)
			StageUIMgr.OnClickDifficultyHard();
		else if(difficult == 3)
			StageUIMgr.OnClickDifficultyVeryHard();
		// The handler is added only when the toggle has none, so repeated Activate calls don't
		// stack UpdateItems. It is bound by method name, so renaming UpdateItems breaks it.
		if(toggle.onChange == null || toggle.onChange.Count == 0)
			{
			EventDelegate updateItem = new EventDelegate(this, "UpdateItems");
			EventDelegate.Add(toggle.onChange, updateItem);
			}

		// This reads the shared clearStageInfo rather than the local one, which the
		// difficulty-change branch may have nulled.
		if(SingleDungeonData.instance.clearStageInfo == null)
			return; // 처음으로 진입 했을 때
		if(waitScrollItemClick)
            StartCoroutine("_Action");
	}

	public void UpdateStageScroll(Dictionary<int, List<ThemeStageInfo>> _dicInfo, int theme)
		{
		// Reuses existing items instead of rebuilding them, then reselects the theme.
		UpdateScroll(_dicInfo, theme);
		int playStage = SingleDungeonData.instance.PlayStage;
		StageEventInfo info = TableManager.instance.stageEventBaseData.GetStageEventData(playStage);
		if(info != null)
			{
			// On hard difficulty the theme is capped at the play stage's theme, so with a play
			// stage in theme 3 a request for theme 5 selects theme 3.
			if(info.stage_difficult - 1 == (int)Difficulty.HARD && theme > info.themeIndex)
				theme = info.themeIndex;
			}
		this.ScrollItemClicked(theme, theme);
		}

	
	/// <summary>
	/// Discards every old item and builds one per dictionary entry, in the dictionary's enumeration
	/// order. Destroy is deferred to the end of the frame, so old objects still exist during this
	/// call.
	/// </summary>
	private void InitScroll(Dictionary<int, List<ThemeStageInfo>> _dicInfo, int theme)
		{
		if(this.ScrollItems != null)
			{
			for(int i = 0; i < this.ScrollItems.Length; i++)
				{
				if(this.ScrollItems[i] != null)
					UnityEngine.Object.Destroy(this.ScrollItems[i].gameObject);
				}
			}
		this.ScrollItems = new StageScrollItem[_dicInfo.Values.Count];
		themeIndex = theme;

		int idx = 0;
		GameObject go;
		foreach(var info in _dicInfo)
			{
			go = (GameObject)UnityEngine.Object.Instantiate(this.ItemPrefab);
			go.name = "ScrollItem";
			this.ScrollItems[idx] = go.GetComponent<StageScrollItem>();
			// Only the first stage of each theme feeds the item, so an empty list throws here.
			this.ScrollItems[idx].SetScrollItem(info.Value[0]);
			// Rows are spaced by subScrollItemHeight + 6.05. With a height of 100 and themeIndex
			// 2, idx 0 gives 249.55, idx 1 gives 143.5 and idx 2 gives 37.45, so item themeIndex-1
			// sits at 143.5 with the others stepped around it.
			float posY = 200f - ScrollItems[idx].subScrollItemHeight * 0.5f - 6.5f - (ScrollItems[idx].subScrollItemHeight + 6.05f) * ((idx + 1) - themeIndex);
			go.transform.parent = this.ScrollView.transform;
			go.transform.localPosition = new Vector3(0f, posY, 0f);
			go.transform.localScale = new Vector3(1f, 1f, 1f);
			idx++;
			}
		}

	/// <summary>
	/// Grows the array when there are more themes while keeping the existing items. Existing items
	/// keep their positions and are reactivated; new ones use the same layout formula as
	/// InitScroll.
	/// </summary>
	private void UpdateScroll(Dictionary<int, List<ThemeStageInfo>> _dicInfo, int theme)
		{
		if(ScrollItems != null)
			{
			// The array never shrinks; surplus slots are hidden by the loop at the end.
			if(_dicInfo.Values.Count > ScrollItems.Length) // 갯수가 늘어나면 
				{
				StageScrollItem[] temp = new StageScrollItem[_dicInfo.Values.Count];
				Array.Copy(ScrollItems, temp, ScrollItems.Length);
				ScrollItems = temp;
				}
			}
		else
			{
			this.ScrollItems = new StageScrollItem[_dicInfo.Values.Count];
			}
		themeIndex = theme;

		int idx = 0;
		GameObject go;
		foreach(var info in _dicInfo)
			{
			if(ScrollItems[idx] == null)
				{
				go = (GameObject)UnityEngine.Object.Instantiate(this.ItemPrefab);
				go.name = "ScrollItem";
				this.ScrollItems[idx] = go.GetComponent<StageScrollItem>();
				float posY = 200f - ScrollItems[idx].subScrollItemHeight * 0.5f - 6.5f - (ScrollItems[idx].subScrollItemHeight + 6.05f) * ((idx + 1) - themeIndex);
				go.transform.parent = this.ScrollView.transform;
				go.transform.localPosition = new Vector3(0f, posY, 0f);
				go.transform.localScale = new Vector3(1f, 1f, 1f);
				}
			else
				{
				ScrollItems[idx].gameObject.SetActive(true);
				}
			this.ScrollItems[idx].SetScrollItem(info.Value[0]);
			idx++;
			}

		// 빈 오브젝트 처리.
		for(int i = idx; i < this.ScrollItems.Length; i++)
			{
			// Any slot past the current theme count is deactivated, so a slot left null from an
			// earlier grow would throw here.
			this.ScrollItems[i].gameObject.SetActive(false);
			}
		}

	// 스크롤 뷰 내에 계산하여 상단 스크롤 아이템 인덱스 찾기
	public void DragFinished()
		{
		// Starts large so the first item always wins the comparison. With zero themes the loop
		// does nothing and ScrollTopIndex keeps its old value.
		float nearest = 1000f;
		float checkDist = 0f;
		int difficult = StageUIMgr.GetStageDifficult();
		Dictionary<int, List<ThemeStageInfo>> dicInfo = this.StageUIMgr.GetThemeList(curScenarioType, difficult);
		int count = dicInfo.Values.Count;
		for(int i = 0; i < count; i++)
			{
			// 아이템 y 위치
			// + 메인 아이템 y
			// + 1/2 * 서브아이템 높이
			// + 스크롤 뷰 y 위치 더함
			checkDist = 200f - (this.ScrollItems[i].transform.localPosition.y
				                   + this.ScrollItems[i].ScrollMainItem.transform.localPosition.y
				                   + ScrollItems[i].subScrollItemHeight * 0.5f
				                   + this.transform.localPosition.y);

			// Keeps the item whose computed offset from 200 is smallest in absolute value, keeping
			// the signed offset for the tween.
			if(Mathf.Abs(nearest) > Mathf.Abs(checkDist))
				{
				nearest = checkDist;
				this.ScrollTopIndex = i;
				}
			}
		// Counts the items below the top one; the sub scenario counts one more.
		int idxCheck = count - 1 - ScrollTopIndex;
		if(curScenarioType == E_ScenarioType.SUB_SCENARIO)
			idxCheck = count - ScrollTopIndex;

		int viewIndexCount = 3;
		if(idxCheck < viewIndexCount)
			{
			// When fewer than three items would follow, the top index moves up. For example, count
			// 5 with top 3 in main gives idxCheck 1, so top becomes 1, or 2 if CurrIndex is at
			// least 1; it is then clamped at 0 and its offset is recomputed.
			ScrollTopIndex -= (viewIndexCount - idxCheck);
			if(CurrIndex >= ScrollTopIndex && curScenarioType == E_ScenarioType.MAIN_SCENARIO)
				ScrollTopIndex++;
			if(ScrollTopIndex < 0)
				ScrollTopIndex = 0;
			nearest = 200f - (this.ScrollItems[ScrollTopIndex].transform.localPosition.y
				+ this.ScrollItems[ScrollTopIndex].ScrollMainItem.transform.localPosition.y
				+ ScrollItems[ScrollTopIndex].subScrollItemHeight * 0.5f
				+ this.transform.localPosition.y);
			}

		nearest -= 6.05f;
		for(int i = 0; i < count; i++)
			{
			// Every item tweens by the same offset over 0.3 seconds, so the column moves as one
			// block.
			this.ScrollItems[i].PlayTween(StageScrollItem.eTweenTarget.TT_SCROLLITEM, StageScrollItem.eTweenDir.TD_FORWARD, 0.3f, nearest);
			}
		}

	public void ScrollItemClicked(int ClickedIndex, int stageID)
		{
		// ClickedIndex is 1-based while CurrIndex is 0-based after AnalysisItems, so clicking the
		// current theme is ignored.
		if(this.PrevIndex != -1 && this.CurrIndex == (ClickedIndex - 1))
			return;
		// 한개의 컨텐츠 연출하는 방식으로 변경
		if(ClickedIndex - 1 == this.CurrIndex)
			return;

		if(bClicking)
			return;
		UI_StageEffectList.instance.StopEffect(E_UIStageSelectEffect.STAGEOPENIDLE, false);
		bClicking = true;
		if(this.PrevIndex != -1 && this.CurrIndex != -1)
			{
			this.ScrollItems[this.PrevIndex].ChangeNameColor(false);
			this.ScrollItems[this.CurrIndex].ChangeNameColor(true);
			}

		// The old current item becomes the previous one, and the new current item is stored
		// 1-based until AnalysisItems converts it.
		this.PrevIndex = CurrIndex;
		this.CurrIndex = ClickedIndex;
		for(int i = 0; i < StageUIMgr.StageIcons.Length; i++)
			{
			StageUIMgr.StageIcons[i].StopAnimation();
			}
		StageUIMgr.SelectTheme(stageID, curScenarioType); // 테마 클릭하면 테마 스테이지를 선택해줌
		this.AnalysisItems();
		// Clicks stay blocked for the hide time plus the show time of the theme change, after
		// which ChangeTheme releases them.
		this.Invoke("ChangeTheme", StageUIMgr.ChangeThemeHideTotalTime() + StageUIMgr.ChangeThemeShowTotalTime());
		preStageID = stageID;
		}

	void ChangeTheme()
		{
		bClicking = false;
		}

	/// <summary>
	/// Decrements CurrIndex to a 0-based index, then expands the current item and collapses or
	/// expands the others according to the direction of the move.
	/// </summary>
	private void AnalysisItems()
	{
		int difficult = StageUIMgr.GetStageDifficult();
		Dictionary<int, List<ThemeStageInfo>> dicInfo = StageUIMgr.GetThemeList(curScenarioType, difficult);

		int count = dicInfo.Values.Count;
		this.CurrIndex--;

		if (this.PrevIndex != -1)
		{
			this.ScrollItems[PrevIndex].ReverseItem2();
		}
		else
		{
			// On the first selection the whole column shifts in steps of height + 6.05. For
			// example, with count 8, themeIndex 5 and CurrIndex 4, changeValue is -1; for the last
			// item it is CurrIndex - themeIndex - 2. Indexes below 3 get no shift.
			int changeValue = -1;
			if (CurrIndex >= 3 && (CurrIndex < (count - 1)))
			{
				changeValue = CurrIndex - themeIndex;
				for (int i = 0; i < count; i++)
				{
					this.ScrollItems[i].transform.localPosition = new Vector3(this.ScrollItems[i].transform.localPosition.x,
						this.ScrollItems[i].transform.localPosition.y + ((this.ScrollItems[i].subScrollItemHeight + 6.05f) * changeValue),
						this.ScrollItems[i].transform.localPosition.z);
				}
			}
			else if (CurrIndex >= (count - 1))
			{
				changeValue = CurrIndex - themeIndex - 2;
				for (int i = 0; i < count; i++)
				{
					this.ScrollItems[i].transform.localPosition = new Vector3(this.ScrollItems[i].transform.localPosition.x,
						this.ScrollItems[i].transform.localPosition.y + ((this.ScrollItems[i].subScrollItemHeight + 6.05f) * changeValue),
						this.ScrollItems[i].transform.localPosition.z);
				}
			}

		}
		// Throws if CurrIndex was not set before this call, because the decrement would leave it
		// at -2.
		this.ScrollItems[CurrIndex].ForwardItem2();

		// Moving down: if the top index is past the previous item and the new item isn't just
		// above the top, items outside the range from PrevIndex+1 to CurrIndex are expanded;
		// otherwise the items from PrevIndex+1 to CurrIndex are reversed.
		if (this.PrevIndex < this.CurrIndex)
		{
			if (this.ScrollTopIndex > PrevIndex)
			{
				if (this.CurrIndex != (this.ScrollTopIndex - 1))
				{
					for (int i = 0; i <= PrevIndex; i++)
					{
						this.ScrollItems[i].ForwardItem1();
					}

					for (int i = CurrIndex + 1; i < count; i++)
					{
						this.ScrollItems[i].ForwardItem1();
					}
				}
				else
				{
					for (int i = PrevIndex + 1; i <= CurrIndex; i++)
					{
						this.ScrollItems[i].ReverseItem1();
					}
				}
			}
			else
			{
				for (int i = PrevIndex + 1; i <= CurrIndex; i++)
				{
					this.ScrollItems[i].ReverseItem1();
				}
			}
		}
		else if (PrevIndex > CurrIndex)
		{
			// Moving up: when the new item sits just above the top index, items outside the range
			// from CurrIndex+1 to PrevIndex are reversed; otherwise the items in that range are
			// expanded.
			if (CurrIndex == this.ScrollTopIndex - 1)
			{
				for (int i = 0; i <= CurrIndex; i++)
				{
					this.ScrollItems[i].ReverseItem1();
				}

				for (int i = PrevIndex + 1; i < count; i++)
				{
					this.ScrollItems[i].ReverseItem1();
				}
			}
			else
			{
				for (int i = CurrIndex + 1; i <= PrevIndex; i++)
				{
					this.ScrollItems[i].ForwardItem1();
				}
			}
		}
	}

	public void UpdateItems()
		{
			// Shows or hides this column with the toggle; the later steps run only when switching
			// on.
			gameObject.SetActive(toggle.value);

			if(!first)
			{
				first = true;
				return;
			}
				
			StageUIMgr.changeTheme = true;
			if(toggle.value)
				{
				UI_StageEffectList.instance.StopEffect(E_UIStageSelectEffect.STAGEOPENIDLE, false);
				// Reselects the theme last shown in this column and marks this scenario as the
				// active one.
				StageUIMgr.SelectTheme(preStageID, curScenarioType);
				StageUIMgr.SetSelectedIndex(curScenarioType, preStageID);
				StageUIMgr.curScenarioType = curScenarioType;
				}
		}

	IEnumerator _Action()
		{
		// Input on the UI root stays locked until the final line of this coroutine.
		GlobalUtil.ClickLocked("UI Root", true);
		int difficult_ = StageUIMgr.GetStageDifficult();
		int clearStageID = SingleDungeonData.instance.clearStageInfo.ID;
		if(curScenarioType == E_ScenarioType.MAIN_SCENARIO)
			{
			// The theme to click is taken from the cleared stage ID: for 10203, easy gives 10203 /
			// 100 = 102 and hard gives (10203 % 10000) / 100 = 2.
			if (StageUIMgr.curDifficulty == Difficulty.EASY)
				ScrollItemClicked(clearStageID / 100, clearStageID / 100);
			else if (StageUIMgr.curDifficulty == Difficulty.HARD)
				ScrollItemClicked((clearStageID % 10000) / 100, (clearStageID % 10000) / 100);
			}
		else
			{
			this.ScrollItemClicked(clearStageID % 1000, clearStageID / 100);
			}

		// The wait gives the click's theme change time to play before the clear sequences start.
		yield return new WaitForSeconds(0.5f);

		bool newStage = true;
		StageEventInfo info = TableManager.instance.stageEventBaseData.GetStageEventData(clearStageID);
		if (info != null)
			{
			if (info.stageType == E_StageEventType.STORY)
				newStage = false;
			}

		int playStage = StageUIMgr.GetPlayStage(curScenarioType);
		for (int i = 0; i < SingleDungeonData.instance.Stage.Count; i++)
			{
			if (playStage == SingleDungeonData.instance.Stage[i].ID)
				{
				if (info.stageType == E_StageEventType.STORY)
					{
					if (!SingleDungeonData.instance.Stage[i].IsClear)
						newStage = true;
					}
				else
					{
					if (SingleDungeonData.instance.Stage[i].IsClear)
						newStage = false;
					}
				break;
				}
			}
		// The loop result above is overwritten here, so newStage ends up true only when the
		// cleared stage's nextstageid equals the current play stage.
		newStage = false;
		if (info.nextstageid > 0)
			if (info.nextstageid == playStage)
				newStage = true;

		E_StageEventType eventType;
		if (newStage) // 새로운 아이콘
			{
			StageInfo stage = SingleDungeonData.instance.clearStageInfo;
			if (stage.ID % 100 == 3) // 테마의 스테이지 3번은 테마 클리어 연출이 추가 됨.
				{
				// StartCoroutine runs StageClearDirection up to its first yield straight away, so
				// it reads clearStageInfo before that value is nulled further down.
				this.StartCoroutine("StageClearDirection");
				StageUIMgr.UpdateStageInfo(stage, curScenarioType);
				eventType = curScenarioType == E_ScenarioType.MAIN_SCENARIO ? E_StageEventType.THEME : StageUIMgr.GetCharacterThemeType();
				List<ThemeStageInfo> curInfo = StageUIMgr.GetThemeStageList(StageUIMgr.GetThemeTypeToStageType(eventType), preStageID, difficult_);
				StageUIMgr.UpdateEpisodeCleraPercentage(curInfo, curScenarioType);
				// This waits for ThemeDirection to mark the theme cleared and unlock the next
				// theme before the new stage icon is added.
				yield return StartCoroutine("ThemeDirection");

				ThemeStageInfo newInfo = StageUIMgr.AddNewStage(playStage);
				StageUIMgr.StageIcons[newInfo.stageIndex - 1].SetStageIcon(newInfo);
				yield return new WaitForSeconds(1.0f);
				}
			else
				{
				this.StartCoroutine("StageClearDirection");
				eventType = curScenarioType == E_ScenarioType.MAIN_SCENARIO ? E_StageEventType.THEME : StageUIMgr.GetCharacterThemeType();
				List<ThemeStageInfo> curInfo = StageUIMgr.GetThemeStageList(StageUIMgr.GetThemeTypeToStageType(eventType), preStageID, difficult_);
				StageUIMgr.UpdateEpisodeCleraPercentage(curInfo, curScenarioType);
				}
			}
		else // 기존의 아이콘
			{
			yield return new WaitForSeconds(1.0f);
			StageInfo stage = SingleDungeonData.instance.clearStageInfo;
			// The icon slot comes from the last two digits of the ID: an ID ending in 03 gives
			// index 2.
			int index = stage.ID % 100 - 1;
			StageIcon stageicon = StageUIMgr.StageIcons[index];
			yield return StartCoroutine(stageicon._ShowStarDirection(stage.ClearGrade, false));

			StageUIMgr.UpdateStageInfo(stage, curScenarioType);
			eventType = curScenarioType == E_ScenarioType.MAIN_SCENARIO ? E_StageEventType.THEME : StageUIMgr.GetCharacterThemeType();
			List<ThemeStageInfo> curInfo = StageUIMgr.GetThemeStageList(StageUIMgr.GetThemeTypeToStageType(eventType), preStageID, difficult_);
			StageUIMgr.UpdateEpisodeCleraPercentage(curInfo, curScenarioType);
			}
		// 보상부분을 진행하기전에 연출부분을 먼저 보냄

		StageInfo clearStage = SingleDungeonData.instance.clearStageInfo;
		StageInfo newStageInfo = new StageInfo();
		newStageInfo.ID = playStage;
		bool bNewData = true;
		// Overwrites the list entry that has the cleared stage's ID, and adds a bare entry for the
		// play stage only if no entry has that ID.
		for (int i = 0; i < SingleDungeonData.instance.Stage.Count; i++) 
			{
			if (SingleDungeonData.instance.Stage [i].ID == clearStage.ID) {
				SingleDungeonData.instance.Stage [i] = clearStage;
			}
			if (newStageInfo.ID == SingleDungeonData.instance.Stage[i].ID) {
				bNewData = false;
			}
		}
		if (bNewData) {
			SingleDungeonData.instance.Stage.Add (newStageInfo);
		}
		// Cleared only after the sequences and the merge, because the code above reads it; later
		// Activate calls then skip _Action.
		SingleDungeonData.instance.clearStageInfo = null;
		StageUIMgr.AddThemeReward();
		if(newStage)
			{
			E_StageEventType tempEventType = curScenarioType == E_ScenarioType.MAIN_SCENARIO ? E_StageEventType.THEME : StageUIMgr.GetCharacterThemeType();
			StageUIMgr.UpdateRoute(tempEventType, preStageID, false);
			ThemeStageInfo newInfo = StageUIMgr.GetStageInfo(playStage);
			StageUIMgr.StageIcons[newInfo.stageIndex - 1].SetStageIcon(newInfo);
			}
		if(SingleDungeonData.instance.isSettingNextStage)
			StageUIMgr.NextStageReady(eventType);

		GlobalUtil.ClickLocked("UI Root", false);
	}

	public IEnumerator StageClearDirection()
		{
		StageInfo stage = SingleDungeonData.instance.clearStageInfo;
		StageUIMgr.UpdateStageInfo(stage, curScenarioType);
		ThemeStageInfo tempInfo = StageUIMgr.GetStageInfo(stage.ID);
		// stageIndex is 1-based, while StageIcons is indexed from 0.
		StageUIMgr.StageIcons[tempInfo.stageIndex - 1].SetStageIcon(tempInfo);
		yield return null;
		}

	public IEnumerator StageOpenDirection()
		{
		int nextStageId = StageUIMgr.GetPlayStage(curScenarioType);
		ThemeStageInfo newStageInfo = StageUIMgr.AddNewStage(nextStageId);
		StartCoroutine(StageUIMgr.StageIcons[newStageInfo.stageIndex - 1]._ShowDirectionEffect(E_UIStageSelectEffect.STAGEOPEN, newStageInfo));
		// The icon is refreshed at 60% of the open effect's duration, while the effect coroutine
		// keeps running.
		yield return new WaitForSeconds(UI_StageEffectList.instance.GetEffectWaitTime(E_UIStageSelectEffect.STAGEOPEN) * 0.6f);
		StageUIMgr.StageIcons[newStageInfo.stageIndex - 1].SetStageIcon(newStageInfo);
		}

	public IEnumerator ThemeDirection()
		{
		StageScrollItem curStage = ScrollItems[CurrIndex];
		int stageid = curStage.newinfo.stageID;
		ThemeStageInfo curThemeInfo = StageUIMgr.GetThemeInfo(stageid);
		curThemeInfo.isClear = true;
		curThemeInfo.isLock = false;
		curThemeInfo.isSelectable = false;
		// The cleared state is written back into StageUIMgr's table, keyed by stage type,
		// difficulty, theme and stage index, so later lookups see it.
		StageUIMgr.dic_ThemeInfo[curThemeInfo.stageType][curThemeInfo.stageDifficult][curThemeInfo.themeIndex][curThemeInfo.stageIndex] = curThemeInfo;
		curStage.SetScrollItem(curThemeInfo);

		int nextScrollStageID = CurrIndex + 1;
		ThemeStageInfo themeInfo = new ThemeStageInfo();
		// When the cleared theme is the last one, no next item exists and nothing more is done.
		if (nextScrollStageID < ScrollItems.Length)
			{
			StageScrollItem curscrollStage = ScrollItems[nextScrollStageID];
			themeInfo = curscrollStage.newinfo;
			}
		if (nextScrollStageID >= ScrollItems.Length)
			yield break;
		themeInfo.isClear = false;
		themeInfo.isSelectable = true;
		themeInfo.isLock = false;
		StageUIMgr.dic_ThemeInfo[themeInfo.stageType][themeInfo.stageDifficult][themeInfo.themeIndex][themeInfo.stageIndex] = themeInfo;
		ScrollItems[nextScrollStageID].SetScrollItem(themeInfo);
		// Selecting the unlocked next theme goes through the normal click path, so the bClicking
		// guard and the tweens apply to it.
		ScrollItemClicked(themeInfo.themeIndex, themeInfo.themeIndex);
		yield return null;
		}

}
