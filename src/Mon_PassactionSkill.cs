/*
 * A monster skill that, once activated, checks its angled area every frame and ends the attack as
 * soon as the area holds any target. Activate arms the isattack flag, and MonOneAttack only stores
 * the angle that later checks use. One check hits each living target whose tag matches targetTag,
 * ignoring letter case. It then turns off the collider, clears the target list and returns the
 * owning monster to IDLE.
 */
using UnityEngine;

public class Mon_PassactionSkill : SkillObject
{
	public int hitCount = 0;

	protected int skillId;

	public bool isContinuous;

	protected float curTime;

	protected float effectPlayTime;

	protected float hitInterval;

	protected float hitTime;

	protected int curAttackCount;

	public float skillAngle;

	public float skillRange = 0f;

    private bool isattack = false;

	protected override void Awake()
	{
		base.Awake();
	}

	void OnEnable()
	{
		if (sphereCol == null)
			sphereCol = GetComponent<SphereCollider>();
		if (sphereCol != null)
			sphereCol.enabled = true;
	}

	void OnDisable()
	{
		lst_targets.Clear();
		if (sphereCol == null)
			sphereCol = GetComponent<SphereCollider>();
		if (sphereCol != null)
			sphereCol.enabled = false;
	}

	private void Start()
	{

	}

	public override void Activate(UnitData data)
	{
		base.Activate(data);
		this.skillId = data.currentUseSkillID;

		sphereCol = GetComponent<SphereCollider>();
		if (sphereCol != null)
		{
			sphereCol.enabled = true;
			sphereCol.isTrigger = true;
		}

        this.isattack = true;
    }

	protected override void Update()
	{
        // isattack is cleared only when a matching target is hit. Without one, the check runs
        // again on later frames.
        if (isattack == true)
        {
            UpdateOneHit_Angle(skillAngle);
        }
    }

    // 범위 공격.
    public override void MonOneAttack(float angle = 360f)
	{
		// Only records the angle for the next Update. Until this is called, skillAngle keeps its
		// serialized value.
		skillAngle = angle;
	}

    // 지속딜.
    public void PlayContinuousAttack(int hitCnt)
	{
        this.isContinuous = true;
    }

	public void StopContinuousAttack()
	{
		this.isContinuous = false;
	}
	
	protected void UpdateOneHit_Angle(float angle)
	{
        if (unitData == null)
            return;

		GameObject[] targets = GetTargets(angle);
		if (targets.Length > 0)
		{
            bool is_attacked = false;

			unitData.currentUseSkillID = skillId;
			Hit_Data hitData = new Hit_Data(unitData, gameObject, skillId);

			for (int i = 0; i < targets.Length; ++i)
			{
				// ToLower on both sides makes the tag comparison ignore letter case, so Player and
				// player match.
				if (targets[i].tag != null && targets[i].tag.ToLower().CompareTo(targetTag.ToLower()) == 0)
				{
					PC_StateManager unit_state_mgr = targets[i].GetComponentInParent<PC_StateManager>();
					// Die 상태면 주지 않음.
					if (unit_state_mgr != null && unit_state_mgr.state == E_PC_State.DIE)
						continue;

                    if (targets[i].transform.name == "BodyCollider")
                        SkillHitSend(targets[i].transform.parent, hitData);
                    else
                        SkillHitSend(targets[i].transform, hitData);

                    this.isattack = false;
                    is_attacked = true;
                }
            }

            if (is_attacked && SoundManager.instance != null)
                SoundManager.instance.PlaySFX(SoundManager.instance.LoadFromGroup("Hit"));

            // OnDisable is called directly rather than through SetActive. The object stays active
            // while its collider turns off and lst_targets is emptied.
            OnDisable();

            if (unitData.gameObject != null)
            {
                // The owning monster's MonsterStateManager is looked up on unitData's object or
                // one of its parents.
                MonsterStateManager _Monster = unitData.gameObject.GetComponentInParent<MonsterStateManager>();

                if (_Monster != null)
                {
                    _Monster.ChangeState(E_MonsterState.IDLE);
                }
            }
        }
	}
}
