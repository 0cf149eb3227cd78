/*
 * Grab state. On entry it takes stateMgr.unit.backHoldTarget, falls back to ATTACK when that
 * target is missing or is a HIT_PASS monster, turns toward it, and calls BackHold on a monster or
 * Catched on a player. A highlight zoom comes on through the free camera or the regular camera
 * manager: in story and PVE only for non-auto characters, and in other stage types always.
 * UpdateCustom returns to IDLE when the target dies or the clip ends, and the zoom goes off at 60%
 * of the clip or on exit.
 */
using UnityEngine;

// Back Hold
public class PC_State_BackHold : PC_AbstractState
{
	public float	backHoldAngle = 100.0f;
	public float	backHoldDistance = 5.0f;

	private Transform	targetT;
	private MonsterStateManager	targetManager;
	private PC_StateManager	pc_targetManager;

	/// <summary>
	/// True only while this state has the highlight zoom on. It ensures the zoom is switched off at
	/// most once per activation, whether UpdateCustom or DeactivateState gets there first.
	/// </summary>
	private bool			isZoomin;
	
	public override void ActivateState()
	{
		PlayerUnitController2	con = stateMgr.unit;

		targetT = con.backHoldTarget;

		if( targetT == null )
		{
			LogMgr.LogWarning( LogEnum.Default,"@@@@@@@@@ backHoldTarget = null stateMgr.SetState(E_PC_State.ATTACK); @@@@@@@@@@@@" );
			// Returns before base.ActivateState, so this call does no animator or AI setup; the
			// manager is moved to ATTACK instead.
			stateMgr.SetState(E_PC_State.ATTACK, true);
			return;
		}

		//Macho Tutorial
		if (TutorialManager.instance != null)
		{
			if (TutorialManager.instance.IsTutorial())
			{
				TutorialManager.instance.CurrEventSuccess(TutorialManager.InGameTutorial.GRAB);
			}
		}
		
		// 여기서 기본 행동
		base.ActivateState();

		
		// 몬스터 매니져 컴포넌트가 가까운 부모 GameObject는 몬스터가 분명하다.
		targetManager = targetT.GetComponentInParent<MonsterStateManager>();
		
		
		// 만약 몬스터면
		if( targetManager != null )
		{
			MonsterController mc = targetT.GetComponentInParent<MonsterController>(); 

			// Without a MonsterController the state stays active but skips the facing, the grab
			// call and the zoom.
			if( null == mc ) { return ; }

			// hitType에 따라서 백홀드를 할 수도 있고 아닐수도 있다.
			if ( mc.battleAttribute.hitType == E_Monster_Hit_Type.HIT_PASS ) {
				// A HIT_PASS monster cannot be grabbed, so the unit attacks instead.
				stateMgr.SetState(E_PC_State.ATTACK, true);
				return ;
			}

			// 타겟의 위치로 방향을 바꾼다.
			Vector3	lookPos = new Vector3( targetT.position.x, transform.position.y, targetT.position.z );
			transform.LookAt( lookPos );
			
			mc.BackHold();
		}
		else
		{
			// pc_targetManager is set only in this branch, and it is what UpdateCustom checks when
			// the target is not a monster.
			pc_targetManager = targetT.GetComponentInParent<PC_StateManager>();
			PlayerUnitController2	tpc = targetT.GetComponentInParent<PlayerUnitController2>(); 
			
			if( null == tpc ) { return ; }
			
			// 타겟의 위치로 방향을 바꾼다.
			Vector3	lookPos = new Vector3( targetT.position.x, transform.position.y, targetT.position.z );
			transform.LookAt( lookPos );
			
			tpc.Catched();

			
		}

		if( Main.stageType == E_StageEventType.STORY || Main.stageType == E_StageEventType.PVE ) {
			if ( !con.isAutoChar ) {
				if (GlobalUtil.GetUseFreeCamera())
				{
					MainCameraManager.instance.HighlightZoom(true);
				}
				else
				{
					CameraManager.instance.HighlightZoom( true );
				}
				isZoomin = true;
			}
		}

		else 
		{
			if (GlobalUtil.GetUseFreeCamera())
			{
				MainCameraManager.instance.HighlightZoom(true);
			}
			else
			{
				CameraManager.instance.HighlightZoom( true );
			}
			isZoomin = true;
		}
	}
	
	public override void DeactivateState()
	{
		PlayerUnitController2	con = stateMgr.unit;

		LogMgr.LogWarning( LogEnum.Default,"@@@@@@@@@ backHoldTarget = null @@@@@@@@@@@@" );
		con.backHoldTarget = null;
		
		base.DeactivateState();
			
		// 위치 정보를 없어 주기
		targetT	= null;
		
		// 매니져
		targetManager = null;
		
		if( Main.stageType == E_StageEventType.STORY || Main.stageType == E_StageEventType.PVE ) {
			if ( !con.isAutoChar && isZoomin ) {
				isZoomin = false;
				if (GlobalUtil.GetUseFreeCamera())
				{
					MainCameraManager.instance.HighlightZoom(false);
				}
				else
				{
					CameraManager.instance.HighlightZoom( false );
				}
			}
		}

		else if( isZoomin ) {
			isZoomin = false;
			if (GlobalUtil.GetUseFreeCamera())
			{
				MainCameraManager.instance.HighlightZoom(false);
			}
			else
			{
				CameraManager.instance.HighlightZoom( false );
			}
		}

		if (TutorialManager.instance != null)
		{
			if (TutorialManager.instance.IsTutorial())
			{
				TutorialManager.instance.SuccessCheckOff();
			}
		}
	}
	
	public override void UpdateCustom()
	{
		base.UpdateCustom();

		// 만약 타겟이 죽거나 몬스터가 아니면 바로 돌아감
		if( targetManager == null ) {
			// With no monster manager, the state leaves for IDLE unless the player target exists
			// and is alive.
			if( pc_targetManager == null ) {
				stateMgr.SetState(E_PC_State.IDLE);
				return ;
			}
			if( pc_targetManager.state == E_PC_State.DIE ) {
				stateMgr.SetState(E_PC_State.IDLE);
				return ;
			}
		}
		else if( targetManager.curState == E_MonsterState.DIE){
			stateMgr.SetState(E_PC_State.IDLE);
		    return ;
		}
			
		AnimatorStateInfo aniStateInfo = animator.GetCurrentAnimatorStateInfo(0);

		CheckPlayingAniMotion(aniStateInfo.IsName("Attack.BackHold"), aniStateInfo.normalizedTime);

		// Reaching the end of Attack.BackHold sends the unit to IDLE; the zoom check below still
		// runs in the same frame.
		if( aniStateInfo.IsName("Attack.BackHold") && aniStateInfo.normalizedTime >= 1.0f )
		{
			stateMgr.SetState(E_PC_State.IDLE);
		}

		if	( Main.stageType == E_StageEventType.STORY || Main.stageType == E_StageEventType.PVE ) {
		if ( !con.isAutoChar ) {
				// At 60% of the clip the zoom is dropped early, and clearing isZoomin stops
				// DeactivateState from doing it again.
				if( aniStateInfo.IsName("Attack.BackHold") && aniStateInfo.normalizedTime >= 0.6f && isZoomin ) {
					isZoomin = false;
					if (GlobalUtil.GetUseFreeCamera())
					{
						MainCameraManager.instance.HighlightZoom(false);
					}
					else
					{
						CameraManager.instance.HighlightZoom( false );
					}
				}
				
			}
		}

		else if( aniStateInfo.IsName("Attack.BackHold") && aniStateInfo.normalizedTime >= 0.6f && isZoomin ) 
		{
			isZoomin = false;
			if (GlobalUtil.GetUseFreeCamera())
			{
				MainCameraManager.instance.HighlightZoom(false);
			}
			else
			{
				CameraManager.instance.HighlightZoom( false );
			}
		}
	}
	
	public override void Move()
	{
		base.Move();
	}
	
	public void SetTarget( Transform _Target ) {
		targetT = _Target;
	}
	
	//  백홀드가 걸리는 시간
	void BackHoldHit()
	{
		// Sends a skill-0 Hit flagged isBackHold, with obj set to the target, to the target's
		// parent or, when it has none, to the target itself.
		Hit_Data hitData = new Hit_Data(unitData, this.gameObject, 0, true);
		hitData.isBackHold = true;
		hitData.obj = targetT.gameObject;

		if (targetT.parent != null)
		{
			targetT.parent.SendMessage("Hit", hitData, SendMessageOptions.DontRequireReceiver);
		}
		else
		{
			targetT.SendMessage("Hit", hitData, SendMessageOptions.DontRequireReceiver);
		}

		SoundManager.instance.PlaySFX(SoundManager.instance.LoadFromGroup("Hit"), 0);
	}
}
