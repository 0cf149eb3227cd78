/*
 * Shows one unit's slot on a stage result screen: portrait, name, level and an EXP slider animated
 * from the unit's earlier EXP to its new CharacterStatus. SetData fills the slot and stores the
 * level-up count and the new status. Activate then starts one of two AnimationExp coroutines: one
 * wraps the bar once per level gained, the other slides it within the current level. Skip stops
 * whichever is running and jumps to the final values. Each coroutine sets currentSequenceComplete
 * when it ends, so a later Activate does nothing, and it raises ActiveSlotFinished, as Skip also
 * does when it has a status.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UI_ResultUnitInfo : UI_Sequence
{
	public delegate void DelegateCutsceneEvent();

	/// <summary>
	/// Raised with no arguments when the slot's animation finishes or is skipped.
	/// </summary>
	public event UI_ResultUnitInfo.DelegateCutsceneEvent ActiveSlotFinished;

	/// <summary>
	/// Hides the level effect and every slot widget, so nothing shows until Activate calls
	/// Toggle(true).
	/// </summary>
	public void Awake()
	{
		if (this.obj_levelEffect)
		{
			this.obj_levelEffect.SetActive(false);
		}
		this.Toggle(false);
	}

	/// <summary>
	/// Returns at once if the sequence is already complete, which SetData sets for a null status
	/// and each animation sets when it ends.
	/// </summary>
	public override void Activate()
	{
		if (base.currentSequenceComplete)
		{
			return;
		}
		this.Toggle(true);
		if (this.levelUpCount != 0)
		{
			// Started by method name so that Skip's StopCoroutine("AnimationExp") can stop it.
			base.StartCoroutine("AnimationExp", new KeyValuePair<int, CharacterStatus>(this.levelUpCount, this.newStaus));
		}
		else
		{
			// Returns without marking the sequence complete, so the slot stays visible with an
			// empty bar.
			if (NetworkData.UserInfo.instance == null || NetworkData.UserInfo.instance.data == null)
			{
				return;
			}
			// This stored status supplies the starting EXP, and the within-level animation slides
			// from it towards the new status's EXP.
			CharacterStatus characterStatus = SingleDungeonData.instance.GetCharacterStatus(this.unitId);
			if (characterStatus == null || this.newStaus == null)
			{
				return;
			}
			// The handle is kept because a coroutine started from an IEnumerator cannot be stopped
			// by name; Skip uses it.
			this.expCoroutine = base.StartCoroutine(this.AnimationExp(new KeyValuePair<float, CharacterStatus>((float)characterStatus.Exp, this.newStaus)));
		}
	}

	/// <summary>
	/// A null status hides the slot and marks it complete, so Activate skips it. A missing table
	/// row leaves the slot unchanged.
	/// </summary>
	public override void SetData(long id, int levelUpCount, CharacterStatus status, bool isClear)
	{
		if (status == null)
		{
			this.Toggle(false);
			base.currentSequenceComplete = true;
			base.gameObject.SetActive(false);
			return;
		}
		TableDataBaseCharacter tableDataBaseCharacter = TableManager.instance.tableBaseCharacter.GetData((int)id);
		ITableDataResources tableDataResources = TableManager.instance.tableResources.GetData((int)id);
		if (tableDataBaseCharacter == null || tableDataResources == null)
		{
			return;
		}
		if (this.ActiveGroup != null)
		{
			this.ActiveGroup.SetActive(true);
		}
		if (this.DeactiveText != null)
		{
			this.DeactiveText.gameObject.SetActive(false);
		}
		if (Main.stageType == E_StageEventType.STORY)
		{
			this.SetUnitPosition(true);
		}
		else
		{
			this.SetUnitPosition(false);
		}
		this.unitId = status.ID;
		// Starting level for the display. For example, a new level 7 after 2 level-ups starts at
		// 5, and AnimationExp counts it back up to 7.
		this.unitLevel = status.Level - levelUpCount;
		this.lbl_unitName.text = CommonMethod.GetLocalText(tableDataBaseCharacter.name_kor);
		if (this.spt_unitImage != null)
		{
			this.spt_unitImage.spriteName = tableDataResources.spriteName;
		}
		this.levelUpCount = levelUpCount;
		this.newStaus = status;
		CharacterStatus characterStatus = SingleDungeonData.instance.GetCharacterStatus(this.unitId);
		// A NextLevelExp of 0 gives an empty bar instead of a division by zero. Toggle(true) in
		// Activate zeroes the slider again before either animation runs.
		if (characterStatus.NextLevelExp == 0L)
		{
			this.sld_unitExp.value = 0f;
		}
		else
		{
			this.sld_unitExp.value = (float)characterStatus.Exp / (float)characterStatus.NextLevelExp;
		}
		this.SetExp(characterStatus.Exp, characterStatus.NextLevelExp);
	}

	/// <summary>
	/// Stops both forms of the animation: the name-started one by name and the other through
	/// expCoroutine. It then shows the final fraction, level and EXP text.
	/// </summary>
	public override void Skip()
	{
		base.Skip();
		if (this.newStaus == null)
		{
			return;
		}
		this.Toggle(true);
		base.StopCoroutine("AnimationExp");
		if (this.expCoroutine != null)
		{
			base.StopCoroutine(this.expCoroutine);
			this.expCoroutine = null;
		}
		if (this.newStaus.NextLevelExp == 0L)
		{
			this.sld_unitExp.value = 0f;
		}
		else
		{
			this.sld_unitExp.value = (float)this.newStaus.Exp / (float)this.newStaus.NextLevelExp;
		}
		this.lbl_unitLevel.text = this.newStaus.Level.ToString() + ".";
		this.SetExp(this.newStaus.Exp, this.newStaus.NextLevelExp);
		if (this.ActiveSlotFinished != null)
		{
			this.ActiveSlotFinished();
		}
	}

	/// <summary>
	/// Always zeroes the slider, whatever the value of visible. ActiveGroup and DeactiveText are
	/// always set to opposite states.
	/// </summary>
	public void Toggle(bool visible)
	{
		if (this.spt_unitImage != null)
		{
			this.spt_unitImage.gameObject.SetActive(visible);
		}
		this.lbl_unitName.gameObject.SetActive(visible);
		this.lbl_unitLevel.gameObject.SetActive(visible);
		this.sld_unitExp.value = 0f;
		if (this.lbl_expPer != null)
		{
			this.lbl_expPer.gameObject.SetActive(visible);
		}
		if (this.ActiveGroup != null)
		{
			this.ActiveGroup.SetActive(visible);
		}
		if (this.DeactiveText != null)
		{
			this.DeactiveText.gameObject.SetActive(!visible);
		}
	}

	/// <summary>
	/// Reparents obj_unit_info under one of two anchors and zeroes its local position so it sits
	/// exactly on that anchor.
	/// </summary>
	private void SetUnitPosition(bool _isUse)
	{
		if (_isUse)
		{
			if (this.obj_unit_position_text != null)
			{
				this.obj_unit_position_text.SetActive(true);
			}
			if (this.obj_use_unit_position != null && this.obj_unit_info != null)
			{
				this.obj_unit_info.transform.parent = this.obj_use_unit_position.transform;
				this.obj_unit_info.transform.localPosition = Vector3.zero;
			}
		}
		else
		{
			if (this.obj_unit_position_text != null)
			{
				this.obj_unit_position_text.SetActive(false);
			}
			if (this.obj_not_use_unit_position != null && this.obj_unit_info != null)
			{
				this.obj_unit_info.transform.parent = this.obj_not_use_unit_position.transform;
				this.obj_unit_info.transform.localPosition = Vector3.zero;
			}
		}
	}

	/// <summary>
	/// Key is the number of levels gained. The bar rises by 1 per second and wraps to 0 each time
	/// it fills, adding one level. After the last wrap, the effect shows, the coroutine waits 1 s
	/// and sets stopLevelUp. The bar then rises at 0.25 per second to the final fraction, and count
	/// passes Key to end the loop. For example, Key 2 with 30/100 EXP: two fills raise the level
	/// twice, then the bar climbs from 0 to 0.3.
	/// </summary>
	private IEnumerator AnimationExp(KeyValuePair<int, CharacterStatus> levelUpInfo)
	{
		int count = 0;
		if (levelUpInfo.Value.NextLevelExp > 0L)
		{
			float expValue = (float)levelUpInfo.Value.Exp / (float)levelUpInfo.Value.NextLevelExp;
			bool stopLevelUp = false;
			while (count <= levelUpInfo.Key)
			{
				float animationSpeed = 1f;
				// Once count reaches Key, this slower speed covers the final approach.
				if (count >= levelUpInfo.Key)
				{
					animationSpeed = 0.25f;
				}
				this.sld_unitExp.value += animationSpeed * Time.deltaTime;
				if (!stopLevelUp)
				{
					if (this.sld_unitExp.value >= 1f)
					{
						count++;
						this.unitLevel++;
						if (count >= levelUpInfo.Key)
						{
							if (this.obj_levelEffect != null)
							{
								this.obj_levelEffect.SetActive(true);
							}
							yield return new WaitForSeconds(1f);
							stopLevelUp = true;
						}
						this.sld_unitExp.value = 0f;
						this.SetExp(levelUpInfo.Value.Exp, levelUpInfo.Value.NextLevelExp);
					}
				}
				else if (this.sld_unitExp.value >= expValue)
				{
					this.sld_unitExp.value = expValue;
					this.SetExp(levelUpInfo.Value.Exp, levelUpInfo.Value.NextLevelExp);
					count++;
				}
				this.lbl_unitLevel.text = this.unitLevel.ToString() + ".";
				yield return null;
			}
		}
		else
		{
			// A NextLevelExp of 0 shows a full bar at once with no animation.
			this.sld_unitExp.value = 1f;
			this.SetExp(levelUpInfo.Value.Exp, levelUpInfo.Value.NextLevelExp);
			this.lbl_unitLevel.text = this.unitLevel.ToString() + ".";
		}
		// completedWait comes from the base class and delays completion after the bar settles.
		yield return new WaitForSeconds(this.completedWait);
		base.currentSequenceComplete = true;
		if (this.ActiveSlotFinished != null)
		{
			this.ActiveSlotFinished();
		}
		yield break;
	}

	/// <summary>
	/// Key is the old EXP. For example, old 20, new 50, next 100: the bar starts at 0.2 and rises
	/// by 0.25 per second. It stops on the first frame past 0.5, so it ends just above that value.
	/// </summary>
	private IEnumerator AnimationExp(KeyValuePair<float, CharacterStatus> info)
	{
		if (info.Value.NextLevelExp > 0L)
		{
			float expValue = (float)info.Value.Exp / (float)info.Value.NextLevelExp;
			this.sld_unitExp.value = (float)info.Key / (float)info.Value.NextLevelExp;
			while (expValue >= this.sld_unitExp.value)
			{
				this.sld_unitExp.value += 0.25f * Time.deltaTime;
				this.SetExp(info.Value.Exp, info.Value.NextLevelExp);
				this.lbl_unitLevel.text = this.unitLevel.ToString() + ".";
				yield return null;
			}
		}
		else
		{
			this.sld_unitExp.value = 1f;
			this.SetExp(info.Value.Exp, info.Value.NextLevelExp);
			this.lbl_unitLevel.text = this.unitLevel.ToString() + ".";
		}
		yield return new WaitForSeconds(this.completedWait);
		base.currentSequenceComplete = true;
		if (this.ActiveSlotFinished != null)
		{
			this.ActiveSlotFinished();
		}
		yield break;
	}

	/// <summary>
	/// Writes "value/max" with comma grouping and resizes the label to fit the text. Each call also
	/// logs the value as a warning.
	/// </summary>
	private void SetExp(long _value, long _max)
	{
		LogMgr.LogWarning(LogEnum.Default, "_value ========== ", new object[]{_value});
		if (this.lbl_expPer != null)
		{
			this.lbl_expPer.text = CommonMethod.GetCommaText(_value) + "/" + CommonMethod.GetCommaText(_max);
			this.lbl_expPer.AssumeNaturalSize();
		}
	}

	public GameObject obj_levelEffect;

	public UISprite spt_unitImage;

	public UILabel lbl_unitName;

	public UILabel lbl_unitLevel;

	public UISlider sld_unitExp;

	public UILabel lbl_expPer;

	public GameObject ActiveGroup;

	public UILabel DeactiveText;

	public GameObject obj_unit_position_text;

	public GameObject obj_use_unit_position;

	public GameObject obj_not_use_unit_position;

	public GameObject obj_unit_info;

	private int unitId;

	/// <summary>
	/// Displayed level, which AnimationExp increments on each wrap of the bar.
	/// </summary>
	private int unitLevel;

	private int levelUpCount;

	/// <summary>
	/// The status the slot animates towards. Skip does nothing when it is null.
	/// </summary>
	private CharacterStatus newStaus;

	private Coroutine expCoroutine;
}
