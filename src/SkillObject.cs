/*
 * Base component for pooled skill effects. It owns the sphere trigger and the lst_targets list
 * that the trigger handlers keep, the skill table rows loaded by SetSkillInfo, and the knockback
 * values used when SkillHitSend delivers a hit. Activate has to run before SetSkillInfo because
 * the table lookup reads the caster's dic_skillInfo. Most other members are empty hooks for
 * subclasses. Several helpers branch on GlobalUtil.GetCheckWorldmap() to pick single-scene or
 * world-map components.
 */
using System.Collections.Generic;
using UnityEngine;

public class SkillObject : MonoBehaviour
{
    protected SphereCollider sphereCol;
    public string targetTag;
    public float moveSpeed;
    /// <summary>
    /// Knockback chance on a scale of 10000: SkillHitSend rolls 1 to 10000 against it, so 2500
    /// means 25 percent.
    /// </summary>
    public int isknock;
    public int isknockper;

    protected TableDataSkillInfo table_data_skill_info;
    protected TableDataSkillLevelUp<int> table_data_skill_level_up;

    protected EffectType effectType;
    protected float      aliveTime;

    public Transform target_transform;
    // 몬스터 검색을 위한 오브젝트ID
    protected uint targetObjectID;

    [HideInInspector]
    protected UnitData unitData;

    [HideInInspector]
    protected WorldMap_UnitData worldMap_unitData;


    /// <summary>
    /// The trigger handlers keep each GameObject in this list at most once.
    /// </summary>
    protected List<GameObject> lst_targets = new List<GameObject>();

    protected virtual void Awake()
    {
        // A child collider is preferred. The object's own collider is only the fallback.
        sphereCol = GetComponentInChildren<SphereCollider>();
        if (sphereCol == null)
        {
            sphereCol = GetComponent<SphereCollider>();
        }
    }

    protected virtual void Update()
    {
    }

    public virtual void Initialize(TableDataSkillInfo info)
    {
        // Level 1 row is tried first, then level 0; if both are missing a warning is logged and
        // the knockback values are left as they are.
        TableDataSkillLevelUp<int> skillLevelUpData = TableManager.instance.tableSkillLevelUp.GetData(info.reference_id, 1);
        if (skillLevelUpData == null)
        {
            skillLevelUpData = TableManager.instance.tableSkillLevelUp.GetData(info.reference_id, 0);
            if (skillLevelUpData == null)
            {
                LogMgr.LogWarning(LogEnum.Default, string.Format("[SkillObject : Initialize] Not Found Skill Data. ID {0}", info.reference_id));
                return;
            }
        }
        isknock = skillLevelUpData.Isknock;
        isknockper = skillLevelUpData.IsknockPer;
    }

    public void InitProjectile(EffectType _type, float _aliveTime = -1f)
    {
        effectType  = _type;
        // The default of -1 is stored as given.
        aliveTime   = _aliveTime;
    }


    /// <summary>
    /// 스킬을 사용하는 오브젝트에 의해 데이터가 셋팅이 되고 활성화 되면 호출
    /// </summary>
    public virtual void Activate(UnitData data)
    {
        unitData = data;

        // The target tag comes from the caster, so targets are only collected once Activate has
        // run. A null tag makes both trigger handlers ignore everything.
        targetTag = data.GetTargetTag_String();
    }

    public virtual void Activate(WorldMap_UnitData data)
    {
        unitData = data;

        targetTag = data.GetTargetTag_String();
    }

    public virtual void SetData(Vector3 forward)
    {
    }

    public virtual void SetData(int skill_id_)
    {
        // Same lookup order as Initialize, using a raw skill id instead of a table row.
        TableDataSkillLevelUp<int> skillLevelUpData = TableManager.instance.tableSkillLevelUp.GetData(skill_id_, 1);
        if (skillLevelUpData == null)
        {
            skillLevelUpData = TableManager.instance.tableSkillLevelUp.GetData(skill_id_, 0);
            if (skillLevelUpData == null)
            {
                LogMgr.LogWarning(LogEnum.Default, string.Format("[SkillObject : SetData] Not Found Skill Data. ID {0}", skill_id_));
                return;
            }
        }
        isknock = skillLevelUpData.Isknock;
        isknockper = skillLevelUpData.IsknockPer;
    }

    /// <summary>
    /// 스킬이 발동 될 때마다 타겟, 범위 관련 데이터 셋팅
    /// </summary>
    /// <param name="Range"> 스킬 범위 값 </param>
    /// <param name="_target">타겟 태그</param>
    public void SetCommonSkillData(float Range, string _target = "Enemy")
    {
        // The tag is stored even though the collider lookup below can still fail.
        targetTag = _target;
        if (sphereCol == null)
        {
            sphereCol = GetComponentInChildren<SphereCollider>();
            if (sphereCol == null)
        {
            sphereCol = GetComponent<SphereCollider>();
            }
        }
        // The radius is set in the collider's local units, so the scale of the object's transform
        // also affects the reach.
        sphereCol.radius = Range;
    }

    public void SetTargetTag(string _target)
    {
        targetTag = _target;
    }

    public virtual void MonOneAttack(float angle = 360f)
	{
	}

    public virtual void MonSkillRange(float radius = 1f)
    {
    }

    public virtual void PlayContinuousAttack()
    {
    }

    public virtual void MonSkillProjectile(GameObject skillObj = null)
    {
	}

    public virtual void MonSkill_Target(Transform _target, Transform _attacker)
    {
	}

    public virtual void SetSkillInfo(int skill_id_)
    {
        // Single-scene mode uses the level stored for the caster's skill, and the world map
        // derives the level from the skill grade.
        if (!GlobalUtil.GetCheckWorldmap())
        {
            SetSKillInfo_Single(skill_id_);
        }
        else
        {
            SetSkillInfo_World(skill_id_);
        }
    }

    public virtual void SetSkillInfo(uint _targetObjectID, int skill_id)
    {
        // This overload always uses the world-map lookup, whatever the current mode.
        targetObjectID = _targetObjectID;
        SetSkillInfo_World(skill_id);
    }

    void SetSKillInfo_Single(int skill_id_)
    {
        table_data_skill_info = TableManager.instance.tableDataSkillInfo.GetData(skill_id_);
        if (unitData != null)
        {
            int skill_job = table_data_skill_info.skill_job;
            Skill_Info skill_info_ = unitData.dic_skillInfo[skill_id_];
            if (skill_info_ != null)
            {
                table_data_skill_level_up = TableManager.instance.tableSkillLevelUp.GetData(skill_info_.skillID, skill_info_.skill_level);
            }
        }
    }

    void SetSkillInfo_World(int skill_id)
    {
        table_data_skill_info = TableManager.instance.tableDataSkillInfo.GetData(skill_id);

        // The skill info row is loaded even when the caster or its skill entry is missing, but the
        // level-up row is then left unchanged.
        if (unitData == null)
        {
            return;
        }

        if (!unitData.dic_skillInfo.ContainsKey(skill_id))
        {
            return;
        }


        int level = 1;

        if (table_data_skill_info.skill_grade == 0)
        {
            level = 1;
        }
        else
        {
            // Grades step in blocks of five levels: grade 0 or 1 gives level 1, grade 2 gives
            // level 6, and grade 3 gives level 11.
            level = ((table_data_skill_info.skill_grade - 1) * 5) + 1;
        }

        Skill_Info skill_info_ = unitData.dic_skillInfo[skill_id];

        table_data_skill_level_up = TableManager.instance.tableSkillLevelUp.GetData(skill_info_.skillID, level);
    }


	public virtual void OnEnter(GameObject object_)
    {
	}

    public virtual void OnExit(GameObject object_)
    {
    }

    public virtual void OnTriggerEnter(Collider col)
    {
        if(targetTag == null)
        {
            return;
        }

        // A collider passes if its tag matches targetTag ignoring case, or it is a gadget, or
        // targetTag is "all".
        if(col.tag.ToLower().CompareTo(targetTag.ToLower()) != 0 &&
           col.tag.ToLower().CompareTo("gadget")             != 0 &&
           targetTag.ToLower().CompareTo("all")              != 0)
        {
            return;
        }

        // 타격했기 때문에 리스트에 추가
        if(!lst_targets.Contains(col.gameObject))
        {
            lst_targets.Add(col.gameObject);
        }
        
        // OnEnter runs on every qualifying enter, even when the object was already in the list.
        OnEnter(col.gameObject);
    }

    public virtual void OnTriggerExit(Collider col)
    {
        if(targetTag == null)
        {
            return;
        }

        // This uses the same filter as OnTriggerEnter, so an object collected while targetTag was
        // different may stay in the list after it leaves.
        if(col.tag.ToLower().CompareTo(targetTag.ToLower()) != 0 &&
            col.tag.ToLower().CompareTo("gadget")             != 0 &&
            targetTag.ToLower()                               != "all")
        {
            return;
        }

        if(lst_targets.Contains(col.gameObject))
        {
            lst_targets.Remove(col.gameObject);
        }

        // OnExit runs for every qualifying exit, whether or not the object was listed.
        OnExit(col.gameObject);
    }

    protected virtual void Move()
    {
    }

    /// <summary>
    /// Reads the current target from the player controller on _t, which is a different component in
    /// each mode.
    /// </summary>
    protected Transform GetTargetTransformInController(Transform _t)
    {
        if (!GlobalUtil.GetCheckWorldmap())
        {
            PlayerUnitController2 unit_controller_ = _t.GetComponent<PlayerUnitController2>();
            return unit_controller_.target_transform;
        }
        else
        {        
            WorldMap_PC_Controller unit_controller = _t.GetComponent<WorldMap_PC_Controller>();
            return unit_controller.target;
        }
    }

    protected bool GetMonsterAlive(GameObject _targetObject)
    {
        // A missing state component counts as alive after a warning. Only the DIE state returns
        // false. The search walks up the parents.
        bool is_monster_alive = true;

        if (!GlobalUtil.GetCheckWorldmap())
        {
            MonsterStateManager monster_data_ = _targetObject.GetComponentInParent<MonsterStateManager>();
            if (monster_data_ == null)
            {
                is_monster_alive = true;
                LogMgr.LogWarning(LogEnum.Default, "NULL : {0}", _targetObject.name);
            }
            else if (monster_data_.curState == E_MonsterState.DIE)
            {
                is_monster_alive = false;
            }
        }
        else
        {
            WorldMap_Monster_State monster_data_ = _targetObject.GetComponentInParent<WorldMap_Monster_State>();
            if (monster_data_ == null)
            {
                is_monster_alive = true;
                LogMgr.LogWarning(LogEnum.Default, "NULL : {0}", _targetObject.name);
            }
            else if (monster_data_.curState == E_MonsterState.DIE)
            {
                is_monster_alive = false;
            }

        }

        return is_monster_alive;
    }

    public virtual void Fire(int skill_grade = 0)
    {
    }

    public virtual void SetObjectID(uint _objectID)
    {

    }

    public void SkillHitSend(Transform taget, Hit_Data tempdata, bool isclear = false)
    {
        //컨트롤러 스킬데이터에 isknock이 적용되지 않았다면
        int nRandom = Random.Range(1, 10001);
        int _isknock_ = 0;
        if (nRandom <= isknockper)
        {
            _isknock_ = isknock;
        }

        // 컨트롤러에서 넙백이 적용되었다면
        if (tempdata.isKnock > 0)
        {
            _isknock_ = tempdata.isKnock;
        }
        else
        {
            tempdata.isKnock = _isknock_;
        }
        // The hit data names the receiving object, so a shared Hit_Data reports the most recent
        // target.
        tempdata.obj = taget.gameObject;
        if (_isknock_ == 0)
        {
            // A knockback of 0 sends "Hit", and any other value sends "KnockDownHit". Receivers
            // are optional.
            taget.SendMessage("Hit", tempdata, SendMessageOptions.DontRequireReceiver);
        }
        else
        {
            taget.SendMessage("KnockDownHit", tempdata, SendMessageOptions.DontRequireReceiver);
        }

        SoundManager.instance.PlaySFX(SoundManager.instance.LoadFromGroup("Hit"));

        // Clearing is optional, so callers can reuse the target list for later hits.
        if (isclear)
        {
            lst_targets.Clear();
        }

    }



    /// <summary>
    /// 유닛의 전방을 기준으로 angle * 0.5의 각도를 만들어 좌우를 측정함, 알파세계 기준 45도 각도
    /// </summary>
    public GameObject[] GetTargets(float angle)
	{
		Transform transform = unitData.gameObject.transform;
		List<GameObject> result = new List<GameObject>();
		// The angle is the full cone width. 90 keeps targets up to 45 degrees on either side of
		// the caster's forward.
		angle *= 0.5f;
		for (int i = 0; i < lst_targets.Count; i++)
		{
			Vector3 targetPos = lst_targets[i].transform.position;
			Vector3 unitPos = Vector3.zero;
			unitPos = transform.position;
			// Heights are flattened, so only horizontal direction counts.
			targetPos.y = 0f;
			unitPos.y = 0f;
			Vector3 from = targetPos - unitPos;
			Vector3 unitForward = Vector3.zero;
			unitForward = transform.forward;
			// The angle is measured from the caster's forward, not the skill object's.
			// Vector3.Angle returns 0 to 180.
			float targetAngle = Vector3.Angle(from, unitForward);
			if (targetAngle <= angle)
            {
				result.Add(lst_targets[i]);
			}
		}
		return result.ToArray();
	}

    /// <summary>
    /// 스킬 라이프 타임 설정
    /// </summary>
    public virtual void SetLifeTime(float _lifeTime)
    {
    }
}
