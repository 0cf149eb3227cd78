/*
 * A pooled projectile for non-world-map play. It flies along its forward vector, gaining speed
 * over time. When it enters a collider whose tag matches its target, it sends a "Hit" message
 * carrying Hit_Data, plays a hit sound and returns itself to EffectManager. Launchers configure it
 * in the order SetAttacker, SetPower, SetDirection: the first sets the pool key used by Release,
 * the second supplies unitData and targetTag for hit checks, the third restarts the flight curve.
 */
using UnityEngine;
using MMO;

public class Arrow : MonoBehaviour {
	public float speed;
	public float existTime;
	public int power;
	public E_TagDefine targetTag;

	protected Transform myTransform;
	protected GameObject attacker;
    public UnitData unitData;
	protected float accumulateTime;
	protected bool turretAttack = false;
    protected float life_time = 0f;
    protected Quaternion rot_forward;
    protected Quaternion init_rot_forward;
    protected Vector3 mass_point;
    private int skillID = 0;
    private EffectType effect_type;
	// Use this for initialization
	void Awake() {
        // On the world map this component stays off and Arrow_World drives the object.
        if(GlobalUtil.GetCheckWorldmap())
            this.enabled = false;
    }
	protected virtual void Start() {
        myTransform = transform;
	}

	protected virtual void OnEnable() {
		// Runs on every reuse from the pool; life_time is reset by SetDirection instead.
		accumulateTime = 0f;
        skillID = 0;
	}

    void OnDisable()
    {
        // Destroy(this) removes only this component, not the GameObject.
        if (GlobalUtil.GetCheckWorldmap() == true)
            Destroy(this);
    }

    protected virtual void Update()
    {
        life_time += Time.deltaTime;
        
        // The speed multiplier grows quadratically with age: 1 at launch, 1.3 at 0.5 s, 2.2 at 1
        // s.
        float move_time = (life_time) * (life_time) * 1.2f + 1f;
        
        // Quaternion.Lerp clamps its factor, so the turn finishes once life_time reaches 2/3 s.
        if (life_time <= 1f)
            transform.rotation = Quaternion.Lerp(init_rot_forward, rot_forward, life_time * 1.5f);

        // Release hands the object back, but this frame's movement still applies.
        if (accumulateTime >= existTime)
            this.Release();
        myTransform.Translate(myTransform.forward.normalized * speed * move_time * Time.deltaTime, Space.World);
        accumulateTime += Time.deltaTime;
	}

    protected virtual void OnTriggerEnter(Collider col) 
    {
        if (!this.enabled)
            return;

        // Gadget colliders are accepted for PLAYER shooters. Any other collider must have a tag
        // equal to targetTag, ignoring case.
        if (!((col.tag.ToLower().CompareTo("gadget") == 0) && (unitData.unitType == UnitDataType.PLAYER)))
            if (col.tag.ToLower() != targetTag.ToString().ToLower())
                return;

        if (col.gameObject.layer == LayerMask.NameToLayer("Skill_Turret"))
            return;

        UnitController oUnit = col.gameObject.GetComponent<UnitController>();
        // Dead units are skipped, so the arrow flies through them.
        if (oUnit != null && oUnit.IsDie == true)
            return;

        // The skill ID is passed only for turret shots; normal shots report 0.
        Hit_Data oHintData = new Hit_Data(unitData, attacker, turretAttack == true ? skillID : 0);
        // 사운드 실행
        SoundManager.instance.PlaySFX(SoundManager.instance.LoadFromGroup("Hit"), 0f);

        if (col.tag.ToLower().CompareTo("gadget") == 0)
        {
            col.gameObject.SendMessage("Hit", oHintData, SendMessageOptions.DontRequireReceiver);
        }
        else if (col.transform.parent != null)
        {
            // A collider with a parent delivers the hit to the parent object.
            col.transform.parent.gameObject.SendMessage("Hit", oHintData, SendMessageOptions.DontRequireReceiver);
        }
        else
        {
            col.gameObject.SendMessage("Hit", oHintData, SendMessageOptions.DontRequireReceiver);
        }
        // 아군을 공격했다면 아군이 적을 때림
        if (unitData.unitType == UnitDataType.AI_PLAYER && col.transform.parent != null)
            col.transform.parent.gameObject.SendMessage("SetTarget", unitData.gameObject, SendMessageOptions.DontRequireReceiver);
        this.Release();
    }

    void OnTriggerExit(Collider col) {
    }

	protected virtual void OnCollisionEnter(Collision col) {
        if (!this.enabled)
            return;

        if (col.gameObject.tag.ToLower() != targetTag.ToString().ToLower())
			return;

        // Unlike the trigger path, this always passes skillID, which is 0 unless SetTurretAttack
        // ran after the last OnEnable.
        Hit_Data oHintData = new Hit_Data(unitData, attacker, skillID);
        SoundManager.instance.PlaySFX(SoundManager.instance.LoadFromGroup("Hit"), 0f);

        col.gameObject.SendMessage("Hit", oHintData, SendMessageOptions.DontRequireReceiver);     
        this.Release();
	}

	protected void OnCollisionExit(Collision col) {

	}

	/// <summary>
	/// Uses the effect type stored by SetAttacker as the pool key.
	/// </summary>
	protected virtual void Release() { 
		EffectManager.instance.Release(effect_type, gameObject);
	}

    public void SetAttacker(GameObject attacker, EffectType effect_type_)
    {
        this.attacker = attacker;
        this.effect_type = effect_type_;
    }


    public virtual void SetPower(UnitData data) {
        unitData = data;
        if(data != null)
            targetTag = data.targetTag;
	}

    public virtual void SetDirection()
    {
        // Resetting life_time restarts both the acceleration curve and the opening turn.
        this.rot_forward = Quaternion.LookRotation(transform.forward, Vector3.up);

        this.life_time = 0f;
        this.mass_point = transform.position + transform.forward * 2f;
        transform.rotation = Quaternion.LookRotation(mass_point - transform.position, Vector3.up);
        this.init_rot_forward = transform.rotation;
    }

    public void SetSpeed(float speed)
    {
        this.speed = speed;
    }


    public void SetTurretAttack(int _skillid)
    {
        turretAttack = true;
        skillID = _skillid;
    }
}
