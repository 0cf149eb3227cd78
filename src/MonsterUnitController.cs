/*
 * The base controller for monster units. It caches navigation, animation and collider components,
 * keeps a pooled HP bar attached while enabled, and turns each incoming hit into damage plus a
 * floating damage number. Hit works out damage from the attacker's data and updates unitData and
 * the bar. It then fetches a popup from the pool and starts a coroutine that returns it once its
 * animation ends. DetectTarget lazily picks a target from the detection area, or falls back to the
 * current character.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;

public class MonsterUnitController : UnitController
{
    public WayPoint wayPoint;
    public float patrollTime = 3;
    public float waitForPatrollTime = 0;
    protected GameObject detectTarget;

    /// 체력바 관련
    protected UI_Hpbar hpBar;

    protected override void Awake()
    {
        base.Awake();

        GameObject obj = GameObject.Find("HashData");
        if (obj != null)
            hashData = obj.GetComponent<MonsterHashData>();

        nav = GetComponent<NavMeshAgent>();
        // The object must have children named BodyCollider and TargetMark. Find returns null
        // otherwise, and these lines throw.
        bodyCol = transform.Find("BodyCollider").GetComponent<CapsuleCollider>();
        animator = GetComponent<Animator>();
        myTransform = transform;

        // targetMark is set here because Unity runs Awake before OnEnable, and AttachHpBar places
        // the bar at this mark.
        targetMark = myTransform.Find("TargetMark").gameObject;
    }

    protected override void Start()
    {
        base.Start();

        if (hpBar == null)
        {
            AttachHpBar();
        }
    }

    void OnEnable()
    {
        // OnEnable runs before Start on first spawn. Whichever runs first attaches the bar, and
        // the null check stops a second one.
        if (hpBar == null)
        {
            AttachHpBar();
        }
    }

    void OnDisable()
    {
        DetachHpBar();
    }

    protected override void Update()
    {
        base.Update();
    }

    public override void Hit(Tuple<GameObject, UnitData> tuple)
    {
        base.Hit(tuple);

        UnitData attacker_data_ = tuple.Item2;
        float critical_dmg = attacker_data_.GetCriticalDamage();

        // 기력 방벽
        if (unitData.m_unitstate_skill.IsStaminabarrier == true)
        {
            // While the stamina barrier is up, the critical part is set to zero before damage is
            // worked out.
            critical_dmg = 0.0f;
        }

        float real_dmg = attacker_data_.GetDamage(1, unitData, critical_dmg);

        unitData.HitDamage((int)real_dmg);
        if (hpBar != null)
        {
            hpBar.SetHp(unitData.hp, unitData.maxHp);
        }

        E_PoolObjectType type = E_PoolObjectType.UI_MONSTERDAMAGE;

        // The critical popup style is used whenever critical_dmg is not negative.
        if (critical_dmg >= 0.0f)
        {
            type = E_PoolObjectType.UI_CRITICALDAMAGE_MONSTER;
        }

        // The target mark's world position goes through the main camera to screen space, then back
        // through the UI camera, so the popup sits over the monster in UI space.
        GameObject go = PoolManager.instance.Fetch(type, UICamera.mainCamera.ScreenToWorldPoint(Camera.main.WorldToScreenPoint(targetMark.transform.position)), Quaternion.identity);
        if (go != null)
        {
            if (UIManager.instance != null)
                go.transform.parent = UIManager.instance.transform;
            EventManager.instance.CreateEventRegister(eEventType.RESET_UI_TEMP_COUNT, (int)E_STAGE.RESET_UI_TEMP_COUNT_STAGE,
                                           EventManager.instance.CreateEventParam().SetInfo(go), true);
            go.transform.localScale = new Vector3(1, 1, 1);
            go.GetComponent<UI_Damage>().SetDamage((int)real_dmg, type);
            go.GetComponentInChildren<Animation>().Play();

            // CheckUIDamage returns the popup to the pool after its animation.
            StartCoroutine("CheckUIDamage", go);
        }
    }

    IEnumerator CheckUIDamage(GameObject damage)
    {
        Animation ani = damage.GetComponentInChildren<Animation>();
        // Checks once per frame. The popup goes back to the pool under the type it records in
        // _temptype.
        while (ani.isPlaying)
        {
            yield return null;
        }
        PoolManager.instance.Release(damage.GetComponent<UI_Damage>()._temptype, damage);
    }

    protected void AttachHpBar()
    {
        if (PoolManager.instance == null)
            return;

        GameObject go = PoolManager.instance.Fetch(E_PoolObjectType.UI_HPBAR, targetMark.transform.position, Quaternion.identity);
        if (go != null)
        {
            if (UIManager.instance != null)
                go.transform.parent = UIManager.instance.transform;
            EventManager.instance.CreateEventRegister(eEventType.RESET_UI_TEMP_COUNT, (int)E_STAGE.RESET_UI_TEMP_COUNT_STAGE,
                                           EventManager.instance.CreateEventParam().SetInfo(go), true);
            go.transform.localScale = new Vector3(1, 1, 1);

            hpBar = go.GetComponent<UI_Hpbar>();
            hpBar.SetTargetPos(targetMark);
        }
    }

    protected void DetachHpBar()
    {
        if (hpBar == null)
            return;

        // Clearing hpBar lets OnEnable attach a fresh bar when the object is enabled again. The
        // null guard above makes repeated calls harmless.
        PoolManager.instance.Release(E_PoolObjectType.UI_HPBAR, hpBar.gameObject);
        hpBar = null;
    }

    public MonsterHashData hashData { get; set; }
    public NavMeshAgent nav { get; set; }
    public int wayPointIndex { get; set; }
    public GameObject DetectTarget
    {
        get {
            // Unity's null comparison also treats a destroyed object as null, so a lost target is
            // found again on the next read.
            if (detectTarget == null)
            {
                detectTarget = detectArea.GetFirstTarget() ?? CharacterManager.instance.GetCurrentCharacter();
            }
            return detectTarget;
        }
    }

    public GameObject PreAttaker {get;private set;}

    public bool isDie { get; set; }

    public Transform myTransform { get; set; }

    public GameObject targetMark { get; set; }

    public UnitDetectArea DetectedArea
    {
        get
        {
            return detectArea;
        }
    }

    public UnitWeaponArea WeaponArea
    {
        get
        {
            return weaponArea;
        }
    }

    public void ActivateNav()
    {
        nav.enabled = true;
    }

    public virtual void BackHold(GameObject obj)
    {
        // Does nothing here. Subclasses can override it.
        return;
    }
}
