/*
 * Base component for units that gathers child components in Awake and then drives their visual
 * feedback. That feedback covers emissive colour flashes on the skinned mesh for hits, heals and
 * status conditions, reusable hit effects, pooled effects, floating damage text and HP bars. Awake
 * has to finish before Start, because Start builds hit effects at effectPos and reads unitData.
 * The mesh colour state is shared: normalColor is the colour read in Awake, conditionColor is the
 * current status tint, and hit flashes return to conditionColor, so status changes must go through
 * SkinnedMeshColorChangeCondition. Effect fetches go through IsEffectVisible, which derived
 * classes can override to suppress them.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class UnitController : MonoBehaviour
{
	// Hit_Data.isKnock values: 1 knocks down, 2 knocks out (MonsterController.KnockDownHit).
	public enum eKnockType { small = 1, big = 2 }

	/// <summary>
	/// Emissive colour read from the first material in Awake; heal flashes and condition resets
	/// return to it.
	/// </summary>
	protected Color normalColor;
	protected float normalBright;
	/// <summary>
	/// Current status tint; _Hit restores this after its white flash, so a status colour survives
	/// hits.
	/// </summary>
	protected Color conditionColor;
	/// <summary>
	/// Cached so each flash reuses one WaitForSeconds instead of allocating a new one; this one
	/// waits 0.2 seconds.
	/// </summary>
	public WaitForSeconds m_Hit03fSecond;
	public WaitForSeconds m_Hit05fSecond;
	public WaitForSeconds m_Hit10fSecond;

	public GameObject m_EffectHitObj;
	public GameObject m_EffectBarrierHitObj;
	public GameObject m_EffectMagicHitObj;
	public GameObject m_EffectRechargeShieldHitObj;

	public Rigidbody _rigidbody;
	public bool IsDie = false;

	public UnitDetectArea detectArea { get; protected set; }
	public UnitWeaponArea weaponArea { get; protected set; }
	public ThrowHitArea throwHitArea { get; protected set; }

	public Animator animator { get; protected set; }
	public UnitData unitData { get; set; }

    public UnityEngine.AI.NavMeshAgent navMeshAgent { get; protected set; }
	public CapsuleCollider bodyCol { get; protected set; }

	protected UnitState unitState { get; set; }

	public SkinnedMeshRenderer skinnedRender { get; protected set; }
	public Transform effectPos { get; protected set; }



	protected virtual void Awake()
	{
		// The areas and unitData may sit on child objects, so any of them can be null;
		// ReceiveDieMessage needs both areas present.
		detectArea = GetComponentInChildren<UnitDetectArea>();
		weaponArea = GetComponentInChildren<UnitWeaponArea>();
		throwHitArea = GetComponentInChildren<ThrowHitArea>();
		unitData = GetComponentInChildren<UnitData>();
		animator = GetComponent<Animator>();
		
		if (unitData != null)
		{
			// The renderer is picked by layer: monster, boss and guardian units use the Unit_Body
			// layer, players the Player layer. If several children match, the last one in the
			// returned array wins.
			var skins = GetComponentsInChildren<SkinnedMeshRenderer>();
			for (int i = 0; i < skins.Length; ++i)
			{
				if (unitData.unitType == UnitDataType.MONSTER ||
					unitData.unitType == UnitDataType.BOSS ||
					unitData.unitType == UnitDataType.GUARDIAN)
				{
					if (skins[i].gameObject.layer == LayerMask.NameToLayer("Unit_Body"))
					{
						skinnedRender = skins[i];
					}
				}
				else if (unitData.unitType == UnitDataType.PLAYER)
				{
					if (skins[i].gameObject.layer == LayerMask.NameToLayer("Player"))
					{
						skinnedRender = skins[i];
					}
				}
			}

			if (skinnedRender != null)
			{
				// Only material 0's _Emit colour becomes the normal colour, and the burn-dissolve
				// keyword is switched off on that material. Reading .materials gives per-renderer
				// material copies, so these edits leave the shared asset alone.
				normalColor = skinnedRender.materials[0].GetColor("_Emit");
				conditionColor = normalColor;
				skinnedRender.materials[0].DisableKeyword("USE_BURN_DISSOLVE");
			}
		}

		// Looks for the effect anchor under the Bip001 bone first, then directly under the root;
		// Start and SetHitEffect need it non-null.
		effectPos = transform.Find("Bip001/EffectPos");
		effectPos = (effectPos != null) ? effectPos : transform.Find("EffectPos");

		m_Hit03fSecond = new WaitForSeconds(0.2f);
		m_Hit05fSecond = new WaitForSeconds(0.5f);
		m_Hit10fSecond = new WaitForSeconds(1.0f);


		
		_rigidbody = GetComponent<Rigidbody>();

    }

	// Use this for initialization
	protected virtual void Start()
	{
        // One hit effect is instantiated per unit and kept inactive under effectPos so
        // SetHitEffect can reuse it. Bosses also get a shield-hit effect, and that is the only
        // case where m_EffectRechargeShieldHitObj exists.
        m_EffectHitObj = GameObject.Instantiate(EffectManager.instance.GetEffect(EffectType.MONSTER_HIT), effectPos.position, Quaternion.identity);
		m_EffectHitObj.transform.parent = effectPos;
		m_EffectHitObj.SetActive(false);

		if (unitData.unitType == UnitDataType.BOSS)
		{
			m_EffectRechargeShieldHitObj = GameObject.Instantiate(EffectManager.instance.GetEffect(EffectType.RAID_BOSS_SHIELD_HIT), effectPos.position, Quaternion.identity);
			m_EffectRechargeShieldHitObj.transform.parent = effectPos;
			m_EffectRechargeShieldHitObj.SetActive(false);
		}
	}

	// Update is called once per frame
	protected virtual void Update()
	{

	}

    private void PlaySoundHit()
    {

    }

	/// <summary>
	/// Weapon 에 타격 당했을경우 
	/// </summary>
	protected IEnumerator _Hit()
	{
		// Flashes every material white for 0.2 seconds, then restores conditionColor rather than
		// normalColor so an active status tint is kept.
		SkinnedMeshColorChange(Color.white,10f);
		yield return m_Hit03fSecond;
		SkinnedMeshColorChange(conditionColor,normalBright);
	}

	protected IEnumerator _Hit2()
	{
		SkinnedMeshColorChange(Color.white, 10f);
		yield return m_Hit03fSecond;
		SkinnedMeshColorChange(conditionColor, normalBright);
	}

	/// <summary>
	/// Plays the heal sound and shows a heal effect when effects are visible. It then flashes
	/// yellow for 0.2 seconds and returns to normalColor, which covers any status tint until the
	/// next condition update.
	/// </summary>
	private IEnumerator _AddHP(bool isskill, int _value)
	{
		SoundManager.instance.PlaySFX(SoundManager.instance.Load("Health", false), 0f);

		if (IsEffectVisible())
        {
			if (isskill)
			{
				string name_ = "Add_HP_UP_SKILL";

				// The skill heal effect lives as a named child of skillEffectParent. An existing
				// child is reactivated and hidden again after its particle duration; otherwise a
				// new one is fetched, parented and given that name so later heals find and reuse
				// it.
				if (unitData.skillEffectParent == null)
				{
					unitData.SetSkillEffectParentRoot();
				}

				if (unitData.skillEffectParent != null)
				{
					Transform find_effect_transform = unitData.skillEffectParent.Find(name_);
					if (find_effect_transform != null)
					{
						find_effect_transform.gameObject.SetActive(true);

						StartCoroutine(_Release(EffectType.ADD_HP_UP_SKILL, find_effect_transform.gameObject));
					}
					else 
					{
						// This local effectPos shadows the field and points at skillEffectParent,
						// so the new effect takes that parent's position and rotation.
						Transform effectPos = null;
						effectPos = unitData.skillEffectParent;

						if (effectPos != null)
						{
							GameObject go = FetchEffect(EffectType.ADD_HP_UP_SKILL, "Prefabs/Effect/FX_Heal_Body", Vector3.zero, Quaternion.identity, true);
							if (go != null)
							{
								go.transform.parent = unitData.skillEffectParent;
								go.transform.position = effectPos.position;
								go.transform.rotation = effectPos.rotation;

								go.name = name_;

								go.SetActive(true);
							}
						}
					}
				}
            }
            else
            {
				// Non-skill heals use a pooled, auto-released effect at the unit's effect anchor.
				FetchEffect(EffectType.ADD_HP_UP, effectPos.position, Quaternion.identity, true);
            }
        }
		SkinnedMeshColorChange(Color.yellow, 1f);
		yield return m_Hit03fSecond;
		SkinnedMeshColorChange(normalColor, 1f);
	}

	/// <summary>
	/// Sets _Emit on every material of the chosen renderer; it does nothing when Awake found no
	/// renderer.
	/// </summary>
	protected void SkinnedMeshColorChange(Color color, float temp)
	{
		if (skinnedRender == null)
		{
			return;
		}

		for (int i = 0; i < skinnedRender.materials.Length; ++i)
		{
			skinnedRender.materials[i].SetColor("_Emit", color);
		}
	}
	protected void CharacterShader_SkinnedMeshHitColorChange(int _velue)
	{
		if (skinnedRender == null)
		{
			return;
		}

		for (int i = 0; i < skinnedRender.materials.Length; ++i)
		{
			skinnedRender.materials[i].SetInt("_Damage_Color",_velue);            
		}        
	}
	protected void SkinnedMeshBrightChange(float _value)
	{
		if (skinnedRender == null)
		{
			return;
		}

		for (int i = 0; i < skinnedRender.materials.Length; ++i)
		{
			skinnedRender.sharedMaterials[i].SetFloat("_FxBright", _value);
        }
    }





    /// <summary>
    /// Chooses _Hit or _Hit2 by the stamina-barrier flag in unitData's skill state.
    /// </summary>
    public virtual void Hit(Tuple<GameObject, UnitData> tuple)
	{
		if (unitData.m_unitstate_skill.IsStaminabarrier == false) 
		{
			StartCoroutine(_Hit());
		}
		else 
		{
			StartCoroutine(_Hit2());
		}
	}

	/// <summary>
	/// DoT 일 때 다른 경로로 넘어오기 때문에 alive 체크 불필요
	/// </summary>
	public virtual void Hit(Hit_Data hitData)
	{        
		// StartCoroutine cannot run on an inactive object, so the flash is skipped for hidden
		// units.
		if (gameObject.activeInHierarchy)
		{
			StartCoroutine(_Hit());
		}
	}

	public virtual void KnockDownHit(Hit_Data hitData)
	{

	}


	public virtual bool IsObjectDie()
	{
		return false;
	}
	
	/// <summary>
	/// 몬스터용 
	/// </summary>
	public void Hit()
	{
		StartCoroutine(_Hit());
    }
    
    /// <summary>
    /// This overload starts the heal coroutine with no active check; the (bool, int) overload below
    /// skips inactive objects.
    /// </summary>
    public virtual void AddHP(int _value,bool isskill)
    {      
		StartCoroutine(_AddHP(isskill,_value));

	}

	public virtual void InGadget(GadgetInfo info)
	{
	}

	public virtual void OutGadget()
	{
	}

	public virtual void INBoxOpen(GameObject target)
	{

	}
	public virtual void OUTBoxOpen()
	{

	}

	public void AddHP(bool isskill , int _value)
	{

		if (gameObject.activeInHierarchy)
		{
			StartCoroutine(_AddHP(isskill,_value));
		}
	}

	public virtual void Attack(GameObject target)
	{

	}

	public void SetUnitState(UnitState state)
	{
		unitState = state;
	}

	public virtual void ReceiveDieMessage(GameObject monster)
	{
		// Drops the dead object from both the detect and weapon lists so it is no longer targeted.
		detectArea.RemoveTarget(monster);
		weaponArea.RemoveTarget(monster);
	}

	public virtual bool IsGround()
	{
		return true;
	}
 

	public virtual void Revival()
	{
		// Clears the local death flag before unitData restores its own state.
		IsDie = false;
		unitData.Revival();
    }

	public virtual void RecoveryHP()
	{

		unitData.RecoveryHP();
	}




	/// <summary>
	/// Re-selects the renderer for player units only and accepts the Player or Enemy layer; if
	/// nothing matches, the previous renderer is kept. It does not re-read normalColor, so
	/// conditionColor is reset to the colour captured in Awake.
	/// </summary>
	public void SetSkinedMeshRenderer()
	{
		var skins = GetComponentsInChildren<SkinnedMeshRenderer>();
		for ( int i = 0; i < skins.Length; ++i )
		{
			if ( unitData.unitType == UnitDataType.PLAYER )
			{
				if ( skins[i].gameObject.layer == LayerMask.NameToLayer( "Player" )
					||skins[i].gameObject.layer == LayerMask.NameToLayer("Enemy") )
				{
					skinnedRender = skins[i];
				}
			}
		}

		if ( skinnedRender == null )
		{
			LogMgr.LogError(LogEnum.Default,  "=============케릭터 skinnedRender == null" );
		}

		else{
			conditionColor = normalColor;
		}

	}

	/// <summary>
	/// Reuses the prebuilt hit effect. The shield-hit variant, which only bosses have, takes
	/// effectPos's rotation; any other type uses the general hit effect with no rotation. Each
	/// activation restarts the Animator's current state from its start, the legacy Animation and
	/// every particle system.
	/// </summary>
	public void SetHitEffect( EffectType efftype, Transform pos )
	{
		GameObject gameObj = null;

		if ( efftype == EffectType.RAID_BOSS_SHIELD_HIT )
		{
			gameObj = m_EffectRechargeShieldHitObj;
			gameObj.transform.rotation = effectPos.rotation;
		}
		else
		{
			gameObj = m_EffectHitObj;
			gameObj.transform.rotation = Quaternion.identity;
		}

		gameObj.transform.position = effectPos.position;
		gameObj.SetActive( true );

		var animators = gameObj.GetComponentInChildren<Animator>();
		if ( animators != null )
		{
			AnimatorStateInfo asi = animators.GetCurrentAnimatorStateInfo( 0 );
			animators.Play( asi.fullPathHash );
		}

		var ani = gameObj.GetComponentInChildren<Animation>();
		if ( ani != null )
		{
			ani.Play();
		}

		ParticleSystem[] particles = gameObj.GetComponentsInChildren<ParticleSystem>();
		if ( particles != null )
		{
			for ( int i = 0; i < particles.Length; ++i )
			{
				particles[i].Play();
			}
		}
	}

	/// <summary>
	/// Deactivates instead of destroying, so the object stays under its parent and can be found and
	/// reactivated by name.
	/// </summary>
	public void Release(EffectType effectType, GameObject obj)
	{
		if (obj == null)
		{
			return;
		}

		obj.SetActive(false);
	}

	private IEnumerator _Release(EffectType effectType, GameObject obj)
	{
		// Waits for the object's particle duration, as reported by GlobalUtil, before hiding it.
		yield return new WaitForSeconds(GlobalUtil.GetParticleSystemDuration(obj));
		Release(effectType, obj);
	}



	/// <summary>
	/// 캐릭터 생존 여부에 따라 콜라이더 활성화
	/// </summary>
	public void ActivateBodyCollider(bool _isActivate)
	{
		// Nothing in this class assigns bodyCol, so it has to be set through its protected setter
		// before this runs.
		bodyCol.enabled = _isActivate;
	}

	/// <summary>
	/// Returns null when there is no pool or effects are hidden. The bar is parented under the UI
	/// manager, a UI event is raised for it, and its local scale is reset to one after reparenting.
	/// The caller holds it until DetachHp returns it to the pool.
	/// </summary>
	public UI_Hpbar AttachHP(GameObject target)
	{

		if (PoolManager.instance == null)
		{
			return null;
		}

		var isEffectVisible = IsEffectVisible();
		if (isEffectVisible == true)
		{
			GameObject go = PoolManager.instance.Fetch(E_PoolObjectType.UI_HPBAR, target.transform.position, Quaternion.identity);
			if (go != null)
			{
				if (UIManager.instance != null)
				{
					go.transform.parent = UIManager.instance.transform;
				}

				EventManager.instance.CreateEventRegister((int)CommonEnum.Event_Type.UI, (int)CommonEnum.Event_Code.UI_FixedAnimationObj_Play_Ini, EventManager.instance.CreateEventParam().SetInfo(go));

				go.transform.localScale = Vector3.one;
				UI_Hpbar bar = go.GetComponent<UI_Hpbar>();
				bar.SetTargetPos(target);
				return bar;
			}
		}
		return null;
	}

	public void DetachHp(UI_Hpbar bar)
	{
		if (bar == null)
		{
			return;
		}
		// Clears the follow target before the bar goes back to the pool.
		bar.targetPos = null;

		PoolManager.instance.Release(E_PoolObjectType.UI_HPBAR, bar.gameObject);
		bar = null;
	}

	/// <summary>
	/// Applies to non-player units only and touches material 0's _Emit; Revert restores normalColor
	/// and ignores color. Unlike the condition methods, it leaves conditionColor unchanged.
	/// </summary>
	public void SkinnedMeshColorChange(Color color, bool Revert)
	{
		if ( unitData.unitType == UnitDataType.PLAYER )
		{
			return;			
		}

		if ( skinnedRender == null )
		{
			return;
		}

		if (Revert)
		{
			skinnedRender.materials[0].SetColor("_Emit", normalColor);
		}
		else
		{
			skinnedRender.materials[0].SetColor("_Emit", color);
		}
	}

	/// <summary>
	/// With check true, color becomes the new condition tint. With check false and either idx 0 or
	/// at most one entry in m_SkillAttribute, the tint returns to normalColor. Otherwise idx is the
	/// attribute being removed, and the tint comes from the remaining attribute with the longest
	/// positive m_LifeTime.
	/// </summary>
	public void SkinnedMeshColorChangeCondition(Color color, bool check, int idx = 0)
	{
		if (skinnedRender == null)
		{
			return;
		}

		if (check)
		{
			SkinnedMeshColorChangeConditionSetting(color);

		}
		else
		{
			if (idx.Equals(0))
			{
				SkinnedMeshColorChangeConditionSetting(normalColor);


			}
			else
			{
				if (unitData.m_SkillAttribute.Count > 1)
				{
					int finalID = 0;
					float timeVal = 0f;

					// Picks the longest-lived entry, skipping key idx and entries whose m_SkillID
					// is 10000; strict > keeps the first of equal lifetimes. Example: keys 10001
					// (life 3) and 10006 (life 5) with idx 10006 select 10001, which maps to
					// ConditionColor[0].
					foreach (var checkValue in unitData.m_SkillAttribute)
					{
						if (checkValue.Value.m_LifeTime > timeVal)
						{
							if (!checkValue.Key.Equals(idx))
							{	
								if (!checkValue.Value.m_SkillID.Equals(10000))
								{
									finalID = checkValue.Key;
									timeVal = checkValue.Value.m_LifeTime;
								}
							}



						}

					}

					// No qualifying entry was found, so the tint goes back to normal.
					if (finalID.Equals(0))
					{
				
						SkinnedMeshColorChangeConditionSetting(normalColor);
					}
					else
					{

						Color finalColor = new Color();

						// The attribute key picks an entry of CommonData.ConditionColor; keys
						// outside these cases leave finalColor as a new Color().
						switch (finalID)
						{
							case 10001:
								finalColor = CommonData.ConditionColor[0];
								break;

							case 10003:
								finalColor = CommonData.ConditionColor[1];
								break;

							case 10006:
								finalColor = CommonData.ConditionColor[2];
								break;

							case 10014:
								finalColor = CommonData.ConditionColor[4];
								break;

							case 10008:
								finalColor = CommonData.ConditionColor[3];
								break;
						}

						SkinnedMeshColorChangeConditionSetting(finalColor);

					}
				}
				else
				{
					SkinnedMeshColorChangeConditionSetting(normalColor);
				}
			}
		}
	}

	private void SkinnedMeshColorChangeConditionSetting(Color _color)
	{

		// Stored first so later hit flashes restore this tint; there is no renderer null check
		// here, so callers perform it.
		conditionColor = _color;



		for (int i = 0; i < skinnedRender.materials.Length; ++i)
		{
			skinnedRender.materials[i].SetColor("_Emit", conditionColor);
		}

	}

	public void ChangeNavMesh_DestPosition(Vector3 _tranPos)
	{
		// The agent is turned on while the destination is set, then put back in its earlier
		// enabled state.
		bool isEnable = navMeshAgent.enabled;

		navMeshAgent.enabled = true;
		navMeshAgent.destination = _tranPos;
		navMeshAgent.enabled = isEnable;
	}
	/// <summary>
	/// Returns before touching the areas when unitData is missing. The tag goes to unitData, the
	/// weapon area and the detect area, and each area object is moved to this unit's layer.
	/// </summary>
	public void SetTargetTag(E_TagDefine _targetTag)
	{		
		if (unitData == null) 
		{			
			return;
		}
		unitData.targetTag = _targetTag;		
		if (weaponArea != null)
		{			
			weaponArea.SetTargetTag(_targetTag);
			if (weaponArea.gameObject.layer != gameObject.layer)
			{
				weaponArea.gameObject.layer = gameObject.layer;
			}
		}

		if (detectArea != null)
		{			
			detectArea.SetTargetTag(_targetTag);
			if (detectArea.gameObject.layer != gameObject.layer)
			{
				detectArea.gameObject.layer = gameObject.gameObject.layer;
			}
		}
	}

	/// <summary>
	/// Lowercased to match the form UnitDetectArea compares tags in; returns string.Empty when
	/// unitData is missing.
	/// </summary>
	public string GetTargetTag_String()
	{
		string str = string.Empty;
		if(unitData == null)
		{
			return str;
		}
        
		str = unitData.targetTag.ToString().ToLower();
		return str;
	}





	/// <summary>
	/// 몹/캐릭터/대상에게 텍스트 출력
	/// dot 스킬만 사용중
	/// </summary>
	protected void UI_UnitPointVariation_Dot(int _value, E_PoolObjectType _poolType, Vector3 _pos, Quaternion _rot)
	{
		if (IsDie && PoolManager.instance == null)
		{
			return;
		}

		// Text objects come from the pool only when effects are visible; otherwise go stays null
		// and nothing is shown.
		GameObject go = null;

		if (IsEffectVisible())
		{
			go = PoolManager.instance.Fetch(_poolType, _pos, _rot);
		}

		if (go == null)
		{
			return;
		}

		Transform obj = go.transform;
		if (UIManager.instance != null)
		{
			obj.parent = UIManager.instance.parent_damage;
		}

		if (EventManager.instance != null)
		{
			EventManager.instance.CreateEventRegister((int)CommonEnum.Event_Type.UI, (int)CommonEnum.Event_Code.UI_FixedAnimationObj_Play_Ini, EventManager.instance.CreateEventParam().SetInfo(obj.gameObject));

		}

		obj.localScale = Vector3.one;

		UI_Damage uiText = obj.GetComponent<UI_Damage>();

		if (uiText != null)
		{
			uiText.SetDamage(_value, _poolType, false);
			Animation animation = obj.GetComponentInChildren<Animation>();
			if (animation != null)
			{
				animation.Play();
			}
			// Coroutines are started by method name, so renaming UpdateUnitPointHeal_Dot,
			// UpdateUnitPointDotDamage_Dot or UpdateDamageUI breaks this without a compile error.
			// Heal numbers, poison and bleeding numbers, and all other types each get a coroutine
			// that waits for the text animation to end and then returns the object to the pool.
			if (gameObject.activeInHierarchy)
			{
				if (_poolType == E_PoolObjectType.UI_SKILLHPUP)
				{
					StartCoroutine("UpdateUnitPointHeal_Dot", uiText);
				}
				else if (_poolType == E_PoolObjectType.UI_POSIONDAMAGE
					|| _poolType == E_PoolObjectType.UI_POSIONDAMAGE_MONSTER
					|| _poolType == E_PoolObjectType.UI_BLEEDINGDAMAGE
					|| _poolType == E_PoolObjectType.UI_BLEEDINGDAMAGE_MONSTER)
				{
					StartCoroutine("UpdateUnitPointDotDamage_Dot", uiText);
				}
				else
				{
					StartCoroutine("UpdateDamageUI", uiText.gameObject);
				}
			}
		}
	}

	/// <summary>
	/// Waits until the text animation stops, then releases under the UI_Damage's _temptype; an
	/// object with no Animation is never released here.
	/// </summary>
	private IEnumerator UpdateUnitPointHeal_Dot(UI_Damage _uiFont)
	{
		if (_uiFont != null)
		{
			Animation ani = _uiFont.GetComponentInChildren<Animation>();
			if (ani != null)
			{
				while (ani.isPlaying)
				{
					yield return null;
				}
				if (PoolManager.instance != null)
				{
					PoolManager.instance.Release(_uiFont._temptype, _uiFont.gameObject);
				}
			}
		}
	}

	private IEnumerator UpdateUnitPointDotDamage_Dot(UI_Damage _uiFont)
	{
		Animation ani = _uiFont.GetComponentInChildren<Animation>();
		if (ani != null)
		{
			while (ani.isPlaying)
			{
				yield return null;
			}
			PoolManager.instance.Release(_uiFont._temptype, _uiFont.gameObject);
		}
	}

	IEnumerator UpdateUnitPointHeal(UI_Damage _uiFont)
	{
		Animation ani = _uiFont.GetComponentInChildren<Animation>();
		if (ani != null)
		{
			while (ani.isPlaying)
			{
				yield return null;
			}
			PoolManager.instance.Release(_uiFont._temptype, _uiFont.gameObject);
		}
	}

	IEnumerator UpdateUnitPointDotDamage(UI_Damage _uiFont)
	{
		Animation ani = _uiFont.GetComponentInChildren<Animation>();
		if (ani != null)
		{
			while (ani.isPlaying)
			{
				yield return null;
			}
			PoolManager.instance.Release(_uiFont._temptype, _uiFont.gameObject);
		}
	}

	/// <summary>
	/// Bitwise AND of the two flag values, so only bits set in both survive: 6 &amp; 2 gives 2,
	/// while 6 &amp; 1 gives 0.
	/// </summary>
	public HpType ChangeDamageType(int _damageType, HpType _type)
	{
		return (HpType)(_damageType & (int)_type);
    }

	/// <summary>
	/// 기본 rotation을 적용한 effect 생성
	/// </summary>
	/// <param name="_path"></param>
	/// <returns></returns>
	public GameObject FetchEffect(string _path)
	{
		// Paths resolve to an EffectType through EffectManager; an unknown path (NONE) yields
		// null.
		EffectType type = EffectManager.instance.GetEffectType(_path);
		if(type == EffectType.NONE)
		{
			return null;
		}

		return FetchEffect(type, Vector3.zero, Quaternion.identity);
	}

	public GameObject FetchEffect(string _path, Vector3 _pos, Quaternion _rot, bool _isAutoRelease = true)
	{
		EffectType type = EffectManager.instance.GetEffectType(_path);
		if(type == EffectType.NONE)
		{
			return null;
		}
		return FetchEffect(type, _pos, _rot, _isAutoRelease);
	}

	public GameObject FetchEffect(EffectType effect_type_, string name_, Vector3 pos_, Quaternion rot_, bool is_auto_release_ = true)
	{ 
		if (IsEffectVisible())
		{
			return EffectManager.instance.Fetch(effect_type_, name_, pos_, rot_, is_auto_release_ );
		}
		return null;
	}

	public GameObject FetchEffect(EffectType _effectType)
	{
		return FetchEffect(_effectType, Vector3.zero, Quaternion.identity);
	}

	public GameObject FetchEffect(EffectType _effectType, bool _isAutoRelease = true)
	{
		return FetchEffect(_effectType, Vector3.zero, Quaternion.identity,_isAutoRelease);
	}

	/// <summary>
	/// Every FetchEffect overload ends here or at the named overload, and each returns null while
	/// IsEffectVisible is false.
	/// </summary>
	public GameObject FetchEffect(EffectType _effectType, Vector3 _pos, Quaternion _rot, bool _isAutoRelease = true)
	{
		if(IsEffectVisible())
		{
			return EffectManager.instance.Fetch(_effectType, _pos, _rot, _isAutoRelease);
		}
		return null;
	}

	/// <summary>
	/// Base units always show effects; derived classes can override this to hide them.
	/// </summary>
	public virtual bool IsEffectVisible()
	{
		return true;
	}

	/// <summary>
	/// 상황에따라서 effect를 무시
	/// </summary>
	public GameObject FetchEffectOptionIgnore(EffectType effectType, Vector3 pos, Quaternion rot, bool isAutoRelease = true)
	{
		
		// Fetches even when IsEffectVisible is false.
		return EffectManager.instance.Fetch(effectType, pos, rot, isAutoRelease);
	}


	protected IEnumerator RaceDamage(List<int> _lstElementDamage)
	{
		// After a 0.25-second delay, shows one floating number per positive entry in the list. The
		// list index selects the label: the pool type is UI_WEAKNESS_HUMAN_MONSTER or
		// UI_WEAKNESS_HUMAN plus i, so entry 2 uses the enum member two after that base, and the
		// list order must follow the enum order. Zero or negative entries are skipped but still
		// use up their index.
		if (IsEffectVisible())
		{
			yield return new WaitForSeconds(0.25f);

			for (int i = 0; i < _lstElementDamage.Count; ++i)
			{
				if (0 >= _lstElementDamage[i])
				{
					continue;
				}

				Vector3 correctionValue = new Vector3(0.1f, -0.2f, 0.0f);
				// A missing camera ends the whole loop, not just this entry.
				if (UI_Camera.GetCurrentCamera(null) == null)
				{
					break;
				}

				if (Camera.main == null)
				{
					break;
				}

				// Only monsters, bosses and players get numbers; other unit types pass through the
				// loop without showing anything.
				if (unitData.unitType == UnitDataType.MONSTER || unitData.unitType == UnitDataType.BOSS)
				{
					// The unit's position plus a small offset goes through the main camera to
					// screen space, then back to world space through the UI camera, so the number
					// appears over the unit among the UI objects.
					GameObject obj = PoolManager.instance.Fetch(
						E_PoolObjectType.UI_RACE_MONSTER,
						UI_Camera.GetCurrentCamera(null).ScreenToWorldPoint(Camera.main.WorldToScreenPoint(transform.position + correctionValue)),
						Quaternion.identity);

					if (obj != null)
					{
						obj.transform.parent = UIManager.instance.parent_damage;
						obj.transform.localScale = Vector3.one;
						obj.GetComponent<UI_Damage>().SetDamage(_lstElementDamage[i], (E_PoolObjectType)((int)E_PoolObjectType.UI_WEAKNESS_HUMAN_MONSTER + i), false);
						obj.GetComponent<UI_Damage>().SetDamageType(E_PoolObjectType.UI_RACE_MONSTER);
						obj.GetComponentInChildren<Animation>().Play();
						StartCoroutine("UpdateDamageUI", obj);
					}
				}
				else if (unitData.unitType == UnitDataType.PLAYER)
				{
					GameObject obj = PoolManager.instance.Fetch(
						E_PoolObjectType.UI_RACE,
						UI_Camera.GetCurrentCamera( null ).ScreenToWorldPoint( Camera.main.WorldToScreenPoint( transform.position + correctionValue ) ),
						Quaternion.identity );
					   
					if(obj != null)
					{
						obj.transform.parent = UIManager.instance.parent_damage;
						obj.transform.localScale = Vector3.one;
						obj.GetComponent<UI_Damage>().SetDamage(_lstElementDamage[i], (E_PoolObjectType)((int)E_PoolObjectType.UI_WEAKNESS_HUMAN + i), false);
						obj.GetComponent<UI_Damage>().SetDamageType(E_PoolObjectType.UI_RACE);
						obj.GetComponentInChildren<Animation>().Play();
						StartCoroutine("UpdateDamageUI", obj);
					}


				}
			}
		}
		yield return true;
	}

	/// <summary>
	/// Expects the object to have an Animation and a UI_Damage child; once the animation stops, the
	/// object is released under that UI_Damage's _temptype.
	/// </summary>
	private IEnumerator UpdateDamageUI(GameObject obj)
	{
		Animation ani = obj.GetComponentInChildren<Animation>();
		while (ani.isPlaying)
		{
			yield return null;
		}
		E_PoolObjectType temp = obj.GetComponentInChildren<UI_Damage>()._temptype;
		PoolManager.instance.Release(temp, obj);
	}


	public void UIRaceDamageMMO(List<int> _lstElementDamage)
	{
		
		// Returns early when the object is inactive or the list is empty; otherwise RaceDamage is
		// started by name.
		if ( !gameObject.activeSelf )
		{
			return;
		}

		if ( _lstElementDamage.Count == 0 )
		{
			return;
		}

		StartCoroutine( "RaceDamage" , _lstElementDamage );
	}

	/// <summary>
	/// Subtracts the sum of the elemental parts from the total with no clamping: 100 with [20, 0,
	/// 15] gives 65, and parts larger than the total give a negative result.
	/// </summary>
	public int GetNormalDamage(int _damageAll, List<int> _lstElementDamage )
	{
		int elementalTotlaDamage = 0;
		for (int i = 0; i < _lstElementDamage.Count; ++i)
		{
			elementalTotlaDamage += _lstElementDamage[i];
		}

		return _damageAll - elementalTotlaDamage;
	}
}
