/*
 * Drives the shinmu button and its charge gauge for the demon-form transformation. AccumCharge
 * fills the gauge; when it is full, the button is enabled, the ready effect shows and the
 * full-charge sound plays once. A click checks that the player is alive, can transform, has a full
 * gauge and passes a quest gate. It then starts the active effect and a timed drain that Update
 * runs until the gauge is empty. Character lookups switch between dungeon and world-map
 * controllers according to GlobalUtil.GetCheckWorldmap. Cancel resets the gauge and effects.
 */
using System;
using System.Collections;
using UnityEngine;

public class UI_Shinmu : MonoBehaviour
{
	/// <summary>
	/// The setter does nothing unless the gauge is full, so nothing can enable the button before it
	/// is charged.
	/// </summary>
	public bool isEnabled
	{
		get
		{
			return this.btn_shinmu.isEnabled;
		}
		set
		{
			if (this.spt_chargeGage.fillAmount >= 1f)
			{
				this.btn_shinmu.isEnabled = value;
				this.spt_smallText.enabled = value;
			}
		}
	}

	/// <summary>
	/// Starts with an empty gauge, a disabled button and all effects off. effect_gaugeLight must be
	/// assigned, because its Animator is read here without a check.
	/// </summary>
	private void Awake()
	{
		UI_Shinmu.instance = this;
		this.spt_smallText.enabled = false;
		this.spt_largeText.enabled = false;
		this.EnableReadyEffect(false);
		this.EnableActiveEffect(false);
		this.EnableDeactiveEffect(false);
		this.spt_chargeGage.fillAmount = 0f;
		this.btn_shinmu.isEnabled = false;
		UIEventListener.Get(this.btn_shinmu.gameObject).onClick = new Action<GameObject>(this.OnClickBtnShinmu);
		this.isActivateShinmu = false;
		this.isReadyDemonform = false;
		this.ani_gaugeLight = this.effect_gaugeLight.GetComponent<Animator>();
	}

	private void Start()
	{
	}

	private void Update()
	{
		if (this.isActivateShinmu)
		{
			this.DecreaseCharge();
		}
	}

	/// <summary>
	/// A missing character or controller counts as dead, so the click is ignored.
	/// </summary>
	private bool CheckDie()
	{
		if (!GlobalUtil.GetCheckWorldmap())
		{
			GameObject currentCharacter = CharacterManager.instance.GetCurrentCharacter();
			if (currentCharacter == null)
			{
				return true;
			}
			PlayerUnitController2 controller = currentCharacter.GetComponent<PlayerUnitController2>();
			return controller == null || controller.IsDie;
		}
		WorldMap_PC_Controller localPlayerController = WorldMap_FieldManager.instance.GetLocalPlayerController();
		return localPlayerController == null || localPlayerController.IsDie;
	}

	/// <summary>
	/// A missing character, controller or state manager counts as unable to transform.
	/// </summary>
	private bool CheckPossibleTransform()
	{
		if (!GlobalUtil.GetCheckWorldmap())
		{
			GameObject currentCharacter = CharacterManager.instance.GetCurrentCharacter();
			if (currentCharacter == null)
			{
				return false;
			}
			PlayerUnitController2 controller = currentCharacter.GetComponent<PlayerUnitController2>();
			return !(controller == null) && !(controller.stateMgr == null) && controller.stateMgr.CheckPossibleDemonform();
		}
		else
		{
			WorldMap_PC_Controller localPlayerController = WorldMap_FieldManager.instance.GetLocalPlayerController();
			return !(localPlayerController == null) && localPlayerController.pcState.CheckPossibleDemonform();
		}
	}

	private void OnClickBtnShinmu(GameObject btn)
	{
		if (this.CheckDie())
		{
			return;
		}
		if (!this.CheckPossibleTransform())
		{
			LogMgr.LogWarning(LogEnum.Default, "Not Change Demonform !!!!", new object[0]);
			return;
		}
		if (this.spt_chargeGage.fillAmount < 1f)
		{
			return;
		}
		// Refuses with a tooltip when quest 30209 exists and its prerequisite quest exists with
		// its reward not yet taken.
		QuestNodeInfo questNodeInfo = QuestGuideManager.instance.FindQuest_ID(30209);
		if (questNodeInfo != null)
		{
			QuestNodeInfo questNodeInfo2 = QuestGuideManager.instance.FindQuest_ID(questNodeInfo.PreQuestID);
			if (questNodeInfo2 != null && !questNodeInfo2._qinfo.Reward)
			{
				CommonMethod.CreateEventOpenTooltip(CommonMethod.GetLocalText("IDS_NoUse_Superman"));
				return;
			}
		}
		// The transform packet is sent only when both world-map managers exist.
		if (WorldMap_PacketManager.instance != null && WorldMap_FieldManager.instance)
		{
			WorldMap_PC_Controller localPlayerController = WorldMap_FieldManager.instance.GetLocalPlayerController();
			if (localPlayerController == null)
			{
				LogMgr.LogWarning(LogEnum.Default, "Not Found Local Player Controller", new object[0]);
				return;
			}
			localPlayerController.SendHeroTransform();
		}
		this.spt_smallText.enabled = false;
		// This must run before isActivateShinmu is set, because EnableReadyEffect does nothing
		// once the flag is true.
		this.EnableReadyEffect(false);
		this.EnableActiveEffect(true);
		this.EnableDeactiveEffect(false);
		if (!GlobalUtil.GetCheckWorldmap())
		{
			GameObject currentCharacter = CharacterManager.instance.GetCurrentCharacter();
			if (currentCharacter != null)
			{
				UnitData unitData = currentCharacter.GetComponent<UnitData>();
				if (unitData != null)
				{
					this.DecreaseShinmu((uint)unitData.statusData.GetDemonformLifeTime());
					if (this.ani_gaugeLight != null)
					{
						// DecreaseShinmu has just set coolTime to the lifetime, so a 20 s lifetime
						// gives an animator speed of 0.5.
						this.ani_gaugeLight.speed = 10f / this.coolTime;
					}
				}
			}
			CharacterManager.instance.ActivateDemonForm();
		}
		else
		{
			StatusData currentCharacterStatusData = NetworkData.UserInfo.instance.GetCurrentCharacterStatusData();
			if (currentCharacterStatusData != null)
			{
				this.DecreaseShinmu((uint)currentCharacterStatusData.demonformStatus.GetDemonform_LifeTime());
				if (this.ani_gaugeLight != null)
				{
					this.ani_gaugeLight.speed = 10f / this.coolTime;
				}
			}
		}
		// Setting the flag makes Update drain the gauge and blocks both AccumCharge overloads and
		// EnableReadyEffect.
		this.isActivateShinmu = true;
		UIButtonScale buttonScale = this.btn_shinmu.gameObject.GetComponent<UIButtonScale>();
		buttonScale.enabled = false;
		QuestGuideManager.instance.Exception_ShowGuideUI(false, 30209);
	}

	/// <summary>
	/// _durationTime is in seconds and becomes the drain length.
	/// </summary>
	public void DecreaseShinmu(uint _durationTime)
	{
		this.coolTime = (float)_durationTime;
		base.StartCoroutine("_DecreaseCharge");
	}

	/// <summary>
	/// Fills the gauge and sets the end time, then ends after one frame. The drain itself happens
	/// in DecreaseCharge.
	/// </summary>
	private IEnumerator _DecreaseCharge()
	{
		this.spt_chargeGage.fillAmount = 1f;
		this.gaugeEndTime = Time.time + this.coolTime;
		yield return null;
	}

	private void DecreaseCharge()
	{
		// Remaining time over total time. For example, with coolTime 20 and 5 s left, the fill is
		// 0.25. At 0 or below, the button disables and draining stops.
		this.spt_chargeGage.fillAmount = (this.gaugeEndTime - Time.time) / this.coolTime;
		if (this.spt_chargeGage.fillAmount <= 0f)
		{
			this.btn_shinmu.isEnabled = false;
			this.isActivateShinmu = false;
		}
	}

	/// <summary>
	/// Sets the fill as an absolute ratio of current to maxGauge. Below full, isReadyDemonform is
	/// cleared so the sound plays again at the next full charge.
	/// </summary>
	public void AccumCharge(float maxGauge, float current)
	{
		if (this.isActivateShinmu)
		{
			return;
		}
		this.spt_chargeGage.fillAmount = current / maxGauge;
		if (this.spt_chargeGage.fillAmount >= 1f)
		{
			this.btn_shinmu.isEnabled = true;
			this.EnableReadyEffect(true);
			this.EnableActiveEffect(false);
			this.spt_smallText.enabled = true;
			UIButtonScale buttonScale = this.btn_shinmu.gameObject.GetComponent<UIButtonScale>();
			buttonScale.enabled = true;
			if (!this.isReadyDemonform)
			{
				SoundManager.instance.PlaySFX(SoundManager.instance.Load(SoundDefine.FX.TRANSFORM_FULLCHARGE, false), 0f);
				this.isReadyDemonform = true;
			}
		}
		else
		{
			this.isReadyDemonform = false;
		}
	}

	/// <summary>
	/// Sets the denominator used by the single-argument AccumCharge.
	/// </summary>
	public void AccumMaxGauge(int value)
	{
		this.accumulationMax = (float)value;
	}

	/// <summary>
	/// Ignored while active or once the stage event is FINISH. In dungeons the ratio is added; for
	/// example, a max of 200 and a charge of 50 add 0.25. On the world map, the charge is treated
	/// as a total and replaces the fill.
	/// </summary>
	public void AccumCharge(float charge)
	{
		if (this.isActivateShinmu)
		{
			return;
		}
		if (StageManager.instance != null && StageManager.instance.GetCurrentEventType() == E_EVENT_TYPE.FINISH)
		{
			return;
		}
		float chargeRatio = charge / this.accumulationMax;
		if (!GlobalUtil.GetCheckWorldmap())
		{
			this.spt_chargeGage.fillAmount += chargeRatio;
		}
		else
		{
			this.spt_chargeGage.fillAmount = chargeRatio;
		}
		if (this.spt_chargeGage.fillAmount >= 1f)
		{
			this.btn_shinmu.isEnabled = true;
			this.EnableReadyEffect(true);
			this.EnableActiveEffect(false);
			this.spt_smallText.enabled = true;
			UIButtonScale buttonScale = this.btn_shinmu.gameObject.GetComponent<UIButtonScale>();
			buttonScale.enabled = true;
			if (!this.isReadyDemonform)
			{
				SoundManager.instance.PlaySFX(SoundManager.instance.Load(SoundDefine.FX.TRANSFORM_FULLCHARGE, false), 0f);
				this.isReadyDemonform = true;
			}
		}
		else if (this.isReadyDemonform)
		{
			this.isReadyDemonform = false;
		}
	}

	/// <summary>
	/// Stops the fill coroutine and clears the active flag before EndReleaseEffect, so its
	/// EnableReadyEffect(false) call takes effect.
	/// </summary>
	public void Cancel()
	{
		base.StopCoroutine("_DecreaseCharge");
		this.spt_chargeGage.fillAmount = 0f;
		this.btn_shinmu.isEnabled = false;
		this.isActivateShinmu = false;
		this.EndReleaseEffect();
	}

	public void EnableReadyEffect(bool _isEnabledEffect)
	{
		if (this.isActivateShinmu)
		{
			return;
		}
		if (this.effect_readyLight != null)
		{
			this.effect_readyLight.SetActive(_isEnabledEffect);
		}
	}

	public void EnableActiveEffect(bool _isEnabledEffect)
	{
		if (this.effect_activeLight != null)
		{
			this.effect_activeLight.SetActive(_isEnabledEffect);
		}
		if (this.effect_gaugeLight != null)
		{
			this.effect_gaugeLight.SetActive(_isEnabledEffect);
		}
	}

	public void EnableDeactiveEffect(bool _isEnabledEffect)
	{
		if (this.effect_deactiveLight != null)
		{
			this.effect_deactiveLight.SetActive(_isEnabledEffect);
		}
	}

	public void EndReleaseEffect()
	{
		this.EnableReadyEffect(false);
		this.EnableActiveEffect(false);
		this.EnableDeactiveEffect(false);
		// Clearing this flag lets the full-charge sound play on the next full gauge.
		this.isReadyDemonform = false;
	}

	public void VisibleDemonform(bool isVisible)
	{
		if (this.btn_shinmu != null)
		{
			this.btn_shinmu.gameObject.SetActive(isVisible);
		}
	}

	public static UI_Shinmu instance;

	public UIButton btn_shinmu;

	public UISprite spt_chargeGage;

	public GameObject effect_readyLight;

	public GameObject effect_activeLight;

	public GameObject effect_deactiveLight;

	public GameObject effect_gaugeLight;

	public UISprite spt_coolTime;

	public UISprite spt_smallText;

	public UISprite spt_largeText;

	public UILabel lbl_time;

	/// <summary>
	/// Drain duration in seconds. It is overwritten by each DecreaseShinmu call.
	/// </summary>
	public float coolTime;

	public float accumulationMax;

	private bool isActivateShinmu;

	private Animator ani_gaugeLight;

	private bool isReadyDemonform;

	/// <summary>
	/// Time.time at which the drain reaches an empty gauge.
	/// </summary>
	private float gaugeEndTime;
}
