/*
 * An area skill that, when TimeAttack is called, hits every target in a full circle without tag or
 * death checks. Nothing happens while GlobalUtil.GetCheckWorldmap() is true. Its sphere collider
 * is enabled while the object is active, and MonSkillRange resizes it.
 */
using UnityEngine;

public class Mon_Skill_TimeAttack : SkillObject
{
	public int skillID;
	public float SkillRadius = 0.0f; 

	protected override void Awake()
	{
		base.Awake();
	}

	void OnEnable()
	{
		if (GlobalUtil.GetCheckWorldmap())
			return;

		if (sphereCol == null)
			sphereCol = GetComponent<SphereCollider>();

		if (sphereCol != null)
			sphereCol.enabled = true;
	}

	void OnDisable()
	{
		lst_targets.Clear();

		if (GlobalUtil.GetCheckWorldmap())
			return;

		if (sphereCol == null)
			sphereCol = GetComponent<SphereCollider>();

		if (sphereCol != null)
			sphereCol.enabled = false;
	}

	public override void Activate(UnitData data)
	{
		base.Activate(data);
		this.skillID = data.currentUseSkillID;
	}

	public void TimeAttack()
	{
		if (GlobalUtil.GetCheckWorldmap())
			return;

		// 360 degrees makes the angle filter accept targets in every direction.
		GameObject[] targets = GetTargets(360.0f);
		if (targets.Length > 0)
		{
			Hit_Data hitData = new Hit_Data(unitData, gameObject, skillID);

			for (int i = 0; i < targets.Length; ++i)
			{
				if (targets[i].transform.name == "BodyCollider")
					SkillHitSend(targets[i].transform.parent, hitData);
				else
					SkillHitSend(targets[i].transform, hitData);
			}
		}
	}

	public override void MonSkillRange(float Radius)
	{
		// Relies on sphereCol already being set. OnEnable assigns it only when not on the world
		// map.
		sphereCol.radius = Radius;
	}
}
