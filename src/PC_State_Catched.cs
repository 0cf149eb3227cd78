/*
 * State for a unit held by a throw. On entry it places itself one unit from targetEnemy, faces it,
 * removes one state attribute and enables the ThrowHit child area. Between 44% and 60% of the
 * Catched clip, the area checks for hits and the unit is knocked back from the target each frame;
 * it returns to IDLE when the clip ends.
 */
using UnityEngine;

public class PC_State_Catched : PC_AbstractState
{
	private ThrowHitArea	_area;
	private GameObject		target;
	
	public override void ActivateState()
	{
		base.ActivateState();
		
		//던지기 스킬에 잡혀있는 대상 지정
		target = con.targetCon.targetEnemy;

		// 위치 이동. 기존코드 상으로 타겟 크기에 따라 이동되는 것으로 보여서 일단 하드코딩
		Vector3 distanceNormal = base.transform.position - target.transform.position;
		distanceNormal.Normalize();
		// Places the unit one unit away from the target, on its own side. For example, with the
		// unit at (3,0,0) and the target at the origin, the direction is (1,0,0) and the new
		// position is (1,0,0).
		gameObject.transform.position = target.transform.position + distanceNormal;
		
		// 던진 대상 바라보게
		transform.LookAt(target.transform);

		unitData.DelStateAttribute(10000);
		Transform tf = transform.Find ("ThrowHit");
		if (tf != null)
		{
			_area = tf.GetComponent<ThrowHitArea>();
		}
		if (_area != null) { _area.gameObject.SetActive(true); }
	}

	public override void DeactivateState()
	{
		base.DeactivateState();

		if (_area != null){ _area.isThrow = false; }
		if (_area != null) { _area.gameObject.SetActive(false); }
	}
	
	public override void UpdateCustom()
	{
		base.UpdateCustom();
		
		AnimatorStateInfo aniStateInfo = animator.GetCurrentAnimatorStateInfo(0);

		CheckPlayingAniMotion(aniStateInfo.fullPathHash == hashData.stateCatched, aniStateInfo.normalizedTime);

		if( aniStateInfo.fullPathHash == hashData.stateCatched && aniStateInfo.normalizedTime >= 1.0f )
		{
			stateMgr.SetState(E_PC_State.IDLE);
		}
		else if(aniStateInfo.fullPathHash == hashData.stateCatched && aniStateInfo.normalizedTime > 0.44f && aniStateInfo.normalizedTime <= 0.6f )
		{
			if (_area != null) { _area.CheckAreaAttack(); }
			float power = 2.5f;

			if (_area != null) { _area.isThrow = true; }
			stateMgr.unit.KnockBack(target.transform.position, Time.deltaTime * power);
		}
		else if(aniStateInfo.fullPathHash == hashData.stateCatched && aniStateInfo.normalizedTime > 0.6f)
		{
			if (_area != null) { _area.isThrow = false; }
		}
	}

	public override void StateHit(Hit_Data hitData)
	{
		base.StateHit(hitData);
	}
}
