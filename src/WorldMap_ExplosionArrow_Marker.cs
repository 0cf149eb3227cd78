/*
 * Places a marker on the target of an explosion arrow. It follows the target 0.5 units above it,
 * counts down its own lifetime and releases itself. Fire clears earlier targets and takes its
 * range from the level-up data. SecondFire does the same with half that range and a one-second
 * life. PlaySound chooses a sound from the grade and the step count.
 */
using UnityEngine;

public class WorldMap_ExplosionArrow_Marker : ArcherProjectile
{
	private int skill_grade;

	protected override void Awake()
	{
		if (!GlobalUtil.GetCheckWorldmap())
		{
			base.enabled = false;
		}
	}

	public void SetMarker(Transform _targetTransform, uint _targetObjectID)
	{
		target_transform = _targetTransform;
		targetObjectID = _targetObjectID;
	}

	/// <summary>
	/// Grade 0 always plays the first boom. Grades 1 and 2 play the large boom at step 0 and the
	/// small one at any later step. Any other grade plays nothing.
	/// </summary>
	private void PlaySound(int _skillGrade, int _stepCount)
	{
		switch(_skillGrade)
		{
			case 0:
				SoundManager.instance.PlaySFX(SoundManager.instance.Load(SoundDefine.FX.EXPLOSION_BOOM1ST));
			break;
			case 1:
			if(_stepCount == 0)
				SoundManager.instance.PlaySFX(SoundManager.instance.Load(SoundDefine.FX.EXPLOSION_BOOM2ND));
			else
				SoundManager.instance.PlaySFX(SoundManager.instance.Load(SoundDefine.FX.EXPLOSION_BOOMSMALL2ND));
			break;
			case 2:
			if(_stepCount == 0)
				SoundManager.instance.PlaySFX(SoundManager.instance.Load(SoundDefine.FX.EXPLOSION_BOOM3RD));
			else
				SoundManager.instance.PlaySFX(SoundManager.instance.Load(SoundDefine.FX.EXPLOSION_BOOMSMALL3RD));
			break;
		}
	}

	protected override void Update()
	{
		// Without a target the marker does not move, its lifetime does not count down, and it is
		// never released from here.
		if (target_transform == null)
		{
			return;
		}
		Vector3 position = target_transform.position;
		position.y += 0.5f;
		base.transform.position = position;
		if ((aliveTime -= Time.deltaTime) <= 0f)
		{
			Release();
		}
	}

	public override void Release()
	{
		base.Release();
		if (skill_grade < 0)
		{
			skill_grade = 0;
		}
	}

	public override void Fire(int _skill_grade = 0)
	{
		if (lst_targets != null)
		{
			lst_targets.Clear();
		}

		if( null != unitData && table_data_skill_info != null)
		{
			unitData.currentUseSkillID = table_data_skill_info.reference_id;
		}
		float range = 0f;

		skill_grade = _skill_grade;
		aliveTime = 0.5f;
		if (table_data_skill_level_up != null)
		{
			range = table_data_skill_level_up.range;
			SetCommonSkillData(range);
		}
	}

	public void SecondFire(int _skill_grade, int _step)
	{
		lst_targets.Clear();
		unitData.currentUseSkillID = table_data_skill_info.reference_id;
		float range = 0f;

		skill_grade = _skill_grade;
		aliveTime = 1f;
		// The blast radius is half the table range: a range of 4 gives 2.
		range = table_data_skill_level_up.range / 2f;
		SetCommonSkillData(range);
	}
}
