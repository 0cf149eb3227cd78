/*
 * One link of a chain that jumps between targets. Half a second after Fire, Update checks
 * lst_targets once and takes the first target not in the attacked list. If that target is a living
 * enemy, it is hit, and a new link is spawned toward it while hops remain. The attacked list is
 * passed by reference from link to link, so every link in one chain shares and extends the same
 * list. The hop count goes down by one per hit. Starting from 5 there are at most five link hits,
 * and the link that reaches 0 spawns no further link.
 */
using System.Collections.Generic;
using UnityEngine;

public class ChainArrow_Chain : ArcherProjectile
{
	/// <summary>
	/// After AddAttackedMonster runs, this field points at a list shared with the other links, not
	/// at a private copy.
	/// </summary>
	private List<GameObject> lst_attacked_monster = new List<GameObject>();

	private float attack_time = 0.5f;

	private float attack_remained_time;

	private int remained_attack_count;

	private int skill_grade;

	protected override void Awake()
	{
		if (GlobalUtil.GetCheckWorldmap())
		{
			base.enabled = false;
		}
	}

	protected override void Update()
	{
		base.Update();
		attack_remained_time -= Time.deltaTime;
		// The link waits until its delay runs out, and only then checks for a target.
		if (!(attack_remained_time <= 0f))
		{
			return;
		}
		for (int i = 0; i < lst_targets.Count; i++)
		{
			if (AttackedMonster(lst_targets[i]))
			{
				continue;
			}
			unitData.currentUseSkillID = table_data_skill_info.reference_id;
			Hit_Data hit_Data = new Hit_Data(unitData, base.gameObject, table_data_skill_info.reference_id);
			if (lst_targets[i].tag == "Enemy")
			{
				MonsterStateManager monsterState = lst_targets[i].GetComponentInParent<MonsterStateManager>();
				if (monsterState != null)
				{
					if (monsterState.curState == E_MonsterState.DIE)
					{
						// For a dead target the link releases itself and moves on to the next
						// candidate, without stopping further checks.
						Release();
						continue;
					}
				}
				else
				{
					PC_StateManager pcState = lst_targets[i].GetComponentInParent<PC_StateManager>();
					if (pcState == null)
					{
						LogMgr.LogWarning(LogEnum.Default, "NULL : {0}", lst_targets[i].name);
					}
					else if (pcState.state == E_PC_State.DIE)
					{
						Release();
						continue;
					}
				}
				if (lst_targets[i].transform.name == "BodyCollider")
				{
					SkillHitSend(lst_targets[i].transform.parent, hit_Data);
				}
				else
				{
					SkillHitSend(lst_targets[i].transform, hit_Data);
				}
				switch (skill_grade)
				{
				case 1:
					SoundManager.instance.PlaySFX(SoundManager.instance.Load(SoundDefine.FX.CHAINARROW_1ST));
					break;
				case 2:
					SoundManager.instance.PlaySFX(SoundManager.instance.Load(SoundDefine.FX.CHAINARROW_2ND));
					break;
				case 3:
					SoundManager.instance.PlaySFX(SoundManager.instance.Load(SoundDefine.FX.CHAINARROW_3RD));
					break;
				}
				// The count is decremented before the test. So a link given 1 still hits its
				// target but spawns no successor.
				if (--remained_attack_count > 0)
				{
					float distance = Vector3.Distance(lst_targets[i].transform.position, base.transform.position);
					Vector3 toTarget = lst_targets[i].transform.position - base.transform.position;
					// Every later link uses the grade-1 chain effect whatever the grade. The grade
					// still passes through Fire and selects the sound.
					GameObject chainEffect = EffectManager.instance.Fetch(EffectType.SKILL_ARCHER_CHAINARROW_CHAIN_1, toTarget * 0.5f + base.transform.position, Quaternion.LookRotation(toTarget));
					if (null != chainEffect)
					{
						chainEffect.transform.localScale = new Vector3(1f, 1f, distance);
						ChainArrow_Chain chain = chainEffect.transform.GetComponent<ChainArrow_Chain>();
						if (chain != null)
						{
							chain.Activate(unitData);
							chain.SetData(base.transform.forward);
							chain.SetSkillInfo(table_data_skill_info.reference_id);
							chain.SetCommonSkillData(table_data_skill_level_up.range, "Enemy");
							chain.Fire(skill_grade);
							lst_attacked_monster.Add(lst_targets[i]);
							chain.AddAttackedMonster(lst_attacked_monster, remained_attack_count);
						}
					}
				}
			}
			// Setting the timer to MaxValue stops any further attack, so each link acts on at most
			// one target. The link also stops when the first unattacked target is not tagged
			// "Enemy" and so is not hit.
			attack_remained_time = float.MaxValue;
			break;
		}
	}

	public void AddAttackedMonster(List<GameObject> lst_attacked_monster_, int remained_attack_count_)
	{
		lst_attacked_monster = lst_attacked_monster_;
		remained_attack_count = remained_attack_count_;
	}

	private bool AttackedMonster(GameObject target_)
	{
		for (int i = 0; i < lst_attacked_monster.Count; i++)
		{
			if (target_ == lst_attacked_monster[i])
			{
				return true;
			}
		}
		return false;
	}

	public override void Fire(int _skill_grade = 0)
	{
		// Each link attacks 0.5 seconds after it is fired and lives for 1 second.
		attack_remained_time = attack_time;
		aliveTime = 1f;
		skill_grade = _skill_grade;
		base.Fire(0);
	}
}
