/*
 * A monster projectile attack whose damage is applied on demand. CheckHitTarget sends a hit to
 * everything GetTargets returns in a 120 degree arc, with no tag or death filtering. A separate
 * visual object is handed over through MonSkillProjectile. Deactivate and OnDisable hide and
 * forget it, and it is only hidden when the owner is dead.
 */
using UnityEngine;

public class Mon_Skill_Projectile : SkillObject
{
	public int skillID;
	public float SkillAngle;

    private GameObject skillObject;

	protected override void Awake()
	{
		base.Awake();
		// Every instance starts with a 120 degree arc, whatever the serialized value.
		SkillAngle = 120.0f;
	}

	void OnEnable()
	{

	}

	void OnDisable()
	{
		lst_targets.Clear();

		if (skillObject != null)
		{
            skillObject.SetActive(false);
            skillObject = null;
		}
	}

    public override void Activate(UnitData data)
    {
        base.Activate(data);

        this.skillID = data.currentUseSkillID;

        Vector3 pos = this.transform.localPosition;
        // Adds 0.15 to the current local height on each activation.
        pos.y += 0.15f;
        this.transform.localPosition = pos;
    }

	public void Deactivate()
	{
        if (skillObject != null)
        {
            skillObject.SetActive(false);
            skillObject = null;
        }
	}

	public void CheckHitTarget()
	{
		if (GlobalUtil.GetCheckWorldmap())
			return;

		MonsterController monsterControlls = unitData.gameObject.GetComponent<MonsterController>();
		if (monsterControlls)
		{
			// A dead owner deals no damage, and its visual object is hidden.
			if (monsterControlls.IsDie == true)
			{
                if (skillObject != null)
                    skillObject.SetActive(false);

                return;
			}
		}

        GameObject[] targets = GetTargets(SkillAngle);
		if (targets.Length > 0)
		{
			// The hit is credited to the owning unit's object rather than to this skill object.
			Hit_Data hitData = new Hit_Data(unitData, unitData.gameObject, skillID);

			for (int i = 0; i < targets.Length; ++i)
			{
				if (targets[i].transform.name == "BodyCollider")
					SkillHitSend(targets[i].transform.parent, hitData);
				else
					SkillHitSend(targets[i].transform, hitData);
			}
		}
	}

	public override void SetData(int skill_id_)
	{
        this.skillID = skill_id_;
        base.SetData(skillID);
    }

    // 스킬 보여줌.
    public override void MonSkillProjectile(GameObject skillObj)
	{
        this.skillObject = skillObj;
    }
}
