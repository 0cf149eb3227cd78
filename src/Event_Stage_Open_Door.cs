/*
 * Runs a stage event that opens a door, configured through the DoorEventInfo that DoorManager
 * returns for the trigger chosen in the inspector. Start caches the door animator, the blocking
 * wall effect, the show-up effect and two sound names. ActivateEvent then starts two coroutines
 * that run side by side. In the normal path they are _DoorOpen and _DoorEffect, and _DoorOpen ends
 * the event. In the reverse path they are _ReverseDoorOpen and _ReverseDoorEffect, and
 * _ReverseDoorEffect ends the event. FinishEvent hands control to the next event or reports to the
 * stage area.
 */
using System.Collections;
using UnityEngine;

public class Event_Stage_Open_Door : Event_Stage {
	public E_DOOR_EVENT_TRIGGER e_doorEventTrigger;
	public float waitTime;

	private string animationSound;
	private string effectSound;

	/// <summary> 반전 문을 여는 형태인지 판단하는 Flag </summary>
	public bool       		reverse = false;

	/// <summary> 문이 열리는 애니메이션을 재생하는 객체 </summary>
	private GameObject obj_animatorDoor { get; set; }

	/// <summary> 충돌체로 막는 문을 재생하는 객체 </summary>
	private GameObject		obj_wallEffect { get; set; }

	/// <summary> 머리 위에서 소환되는 이펙트를 재생하는 객체 </summary>
	private GameObject obj_showupEffect { get; set; }

	/// <summary> 이펙트가 발동할 때 Shader Fadeout 효과 표시 </summary>
	private MeshRenderer[] arr_shaderRenderer;
	/// <summary>
	/// Shader float that the fade coroutines lower from 1 to 0 on every wall renderer's material.
	/// </summary>
	private string shaderAlphaPropertyName = "_MainPower";
	/// <summary>
	/// Alpha lost per second. At 1, alpha goes from 1.0 to 0 in about one second, which is roughly
	/// 60 frames at 60 fps.
	/// </summary>
	private float shaderSpeed = 1f;

	/// <summary>
	/// Value written to the door Animator's "State" integer parameter to start the opening
	/// animation.
	/// </summary>
	private int animatorState = 1;

	// Use this for initialization
	void Start () {
		DoorEventInfo doorEventInfo = null;

		// Door objects and sounds come from DoorManager per trigger value and are not assigned in
		// the inspector.
		DoorEventInfo tempDoorEventInfo = DoorManager.instance.GetDoorEventInfo(e_doorEventTrigger);
		doorEventInfo = tempDoorEventInfo;

		if (doorEventInfo == null) {
			LogMgr.LogError (LogEnum.Default, "{0} {1}", e_doorEventTrigger.ToString (), " door event info is null");
			// On a missing entry the door objects stay null. The later code checks obj_wallEffect
			// and obj_showupEffect before using them.
			return;
		} else {
			obj_animatorDoor	= doorEventInfo.obj_animatorDoor;
			obj_wallEffect		= doorEventInfo.obj_wallEffect;
			obj_showupEffect	= doorEventInfo.obj_showupEffect;

			animationSound		= doorEventInfo.animationSound;
			effectSound			= doorEventInfo.effectSound;
		}

		if (obj_wallEffect) {
			arr_shaderRenderer = obj_wallEffect.GetComponentsInChildren<MeshRenderer>();
		}

		if(obj_showupEffect) {
			// Hidden at start so it appears only when an effect coroutine turns it on.
			obj_showupEffect.SetActive( false );
		}
	}

	/// <summary> 문이 열리는 이벤트 실행 </summary>
	public override void ActivateEvent() {
		base.ActivateEvent();

		LogMgr.Log( LogEnum.Default, "Event_Open_Door ActivateEvent" );
		// isShowEvent stays true until DeactivateEvent clears it at the end of the event.
		StageManager.instance.isShowEvent = true;
		StageManager.instance.MoveTarget_EndArea();

		LogMgr.Log( LogEnum.Default, "Event_Open_Door ActivateEvent, reverse :" + reverse );
		if( reverse ) {
			StartCoroutine( "_ReverseDoorOpen" );
			StartCoroutine( "_ReverseDoorEffect" );
		}
		else {
			StartCoroutine( "_DoorOpen" );
			StartCoroutine( "_DoorEffect" );

			if(TutorialManager.instance != null && TutorialManager.instance.IsTutorial() == true) {
				TutorialManager.instance.FirstGuideEffect();
			}
		}
	}

	/// <summary> 문이 열리는 이벤트 실행 완료 처리 </summary>
	public override void DeactivateEvent() {
		base.DeactivateEvent();

		StageManager.instance.isShowEvent = false;
		// Virtual hook so a subclass can change how the end-area target is reset.
		InitTargetEndArea();

		if(obj_wallEffect) {
			obj_wallEffect.SetActive(false);
		}

		if(obj_showupEffect) {
			obj_showupEffect.SetActive (false);
		}
	}

	public virtual void InitTargetEndArea() {
		StageManager.instance.InitTarget_EndArea();
	}

	/// <summary> 문이 열리는 이펙트 실행 </summary>
	IEnumerator _DoorEffect() {
		LogMgr.Log( LogEnum.Default, "Event_Stage_Open_Door _DoorEffect" );
		if(obj_showupEffect) {
			obj_showupEffect.SetActive( true );
		}

		SoundManager.instance.PlaySFX( SoundManager.instance.Load( effectSound ) , 0.0f );

		// Uses the inspector waitTime field. _DoorOpen declares a local with the same name, so
		// that method waits on the particle duration instead.
		yield return new WaitForSeconds( waitTime );

		float shaderAlpha = 1.0f;
		// With no wall effect there are no renderers to fade, so the coroutine ends after the
		// wait.
		if (arr_shaderRenderer == null) {
			yield break;
		}

		while (shaderAlpha > 0.0f) {
			for (int i = 0; i < arr_shaderRenderer.Length; i++) {
				arr_shaderRenderer [i].material.SetFloat( shaderAlphaPropertyName, shaderAlpha );
			}

			shaderAlpha -= shaderSpeed * Time.deltaTime;
			yield return null;
		}
	}

	/// <summary> 벽 문이 열리는 애니메이션을 재생 </summary>
	IEnumerator _DoorOpen() {
		LogMgr.Log( LogEnum.Default, "Event_Stage_Open_Door _DoorOpen" );
		float waitTime = 0.0f;
		if(obj_showupEffect) {
			// The door animation waits for the show-up particle's duration. If there is no show-up
			// effect, it starts after a zero wait.
			waitTime = obj_showupEffect.GetComponentInChildren<ParticleSystem>().main.duration;
		}
		LogMgr.Log( LogEnum.Default, "Event_Stage_Open_Door _DoorOpen, obj_showupEffect : " + obj_showupEffect );
		LogMgr.Log( LogEnum.Default, "Event_Stage_Open_Door _DoorOpen, waitTime : " + waitTime );

		AudioClip _audio = SoundManager.instance.Load( animationSound );
		if(_audio != null) {
			SoundManager.instance.PlaySFX( _audio, 0.0f );
		}

		yield return new WaitForSeconds( waitTime );

		LogMgr.Log( LogEnum.Default, "Event_Stage_Open_Door _DoorOpen, obj_animatorDoor : " + obj_animatorDoor );
		LogMgr.Log( LogEnum.Default, "Event_Stage_Open_Door _DoorOpen, animatorState : " + animatorState );
		if(obj_animatorDoor != null) {
			obj_animatorDoor.GetComponent<Animator>().SetInteger("State", animatorState);
		}
			
		// In the normal path this is the only place the event completes. _DoorEffect's fade does
		// not delay it.
		FinishEvent();
	}

	/// <summary> 반전 벽 문이 열리는 애니메이션을 재생 </summary>
	IEnumerator _ReverseDoorOpen() {
		LogMgr.Log( LogEnum.Default, "Event_Stage_Open_Door _ReverseDoorOpen" );

		Animator ani = obj_animatorDoor.GetComponent<Animator> ();
		if (ani != null) {
			ani.SetInteger("State", animatorState);
		}

		SoundManager.instance.PlaySFX( SoundManager.instance.Load( animationSound ) , 0.0f );

		// Ends on the next frame. _ReverseDoorEffect waits for the animation and finishes the
		// event.
		yield return null;
	}

	/// <summary> 반전 문이 열리는 이펙트 실행 </summary>
	IEnumerator _ReverseDoorEffect() {
		LogMgr.Log( LogEnum.Default, "Event_Stage_Open_Door _ReverseDoorEffect" );
		// By the time this wait ends, _ReverseDoorOpen, started in the same frame, has already set
		// the State parameter.
		yield return new WaitForSeconds( 0.5f );

		Animator animator = obj_animatorDoor.GetComponent<Animator>();
		if(animator != null) {
			// Animation Time wait
			AnimatorStateInfo info = animator.GetCurrentAnimatorStateInfo( 0 );
			// Takes off the 0.5 s already waited, so the total delay equals the current clip
			// length. A 2 s clip gives 0.5 + 1.5 = 2 s.
			yield return new WaitForSeconds( info.length - 0.5f );

			SoundManager.instance.PlaySFX( SoundManager.instance.Load( effectSound ), 0.0f );

			if(obj_showupEffect) {
				obj_showupEffect.SetActive( true );
			}

			float shaderAlpha = 1.0f;
			while(shaderAlpha > 0.0f) {
				for(int i = 0; i < arr_shaderRenderer.Length; i++) {
					Renderer rend = arr_shaderRenderer[i].GetComponent<Renderer>();
					rend.material.SetFloat( shaderAlphaPropertyName, shaderAlpha );
				}

				shaderAlpha -= shaderSpeed * Time.deltaTime;
				yield return null;
			}

			float waitTime = 0.0f;
			if(obj_showupEffect) {
				// After the fade, waits for the show-up particle to play through before finishing.
				waitTime = obj_showupEffect.GetComponentInChildren<ParticleSystem>().main.duration;
			}
			yield return new WaitForSeconds( waitTime );
		}
		FinishEvent();
	}

	/// <summary> 규칙에 따라 현재 실행중인 이벤트 종료 and 다음 이벤트 실행 </summary>
	public override void CheckFinishEvent(object game_object_ = null) {
	}

	/// <summary> 이벤트 종료 후 처리 </summary>
	public void FinishEvent(object game_object_ = null) {
		DeactivateEvent();
		if(nextEventStage != null) {
			// Set before ActivateEvent because the next event may finish within that call and set
			// currentActiveEvent to its own successor. Setting it afterwards would overwrite that.
			stageArea.currentActiveEvent = nextEventStage;
			nextEventStage.ActivateEvent();
		} else {
			stageArea.NotifyFinishEvent();
			stageArea.targetObject = null;
		}
	}

	public override E_EVENT_TYPE GetEventType() {
		return E_EVENT_TYPE.DOOR_OPEN;
	}

	public override void _SummonSpawnMonster( int _index, int _count, MonsterController _con = null ) {

	}
}
