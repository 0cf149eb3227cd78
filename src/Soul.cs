/*
 * A pooled orb that flies from a spawn point to a target along a Bezier curve and, on arrival,
 * credits the target and plays pickup feedback. SetSoul activates it, plays the appear sound and
 * stores target, type and amount. It then calls EndMoveOut, which builds the curve and sets
 * MoveIn, so Update drives MoveInSide every frame. SoulDestroy clears the target and flags and
 * deactivates the object, which is how SoulManager finds it free for reuse.
 */
using UnityEngine;

public class Soul : MonoBehaviour 
{
	public OrbType 		orbType;
	public Transform 	targetT;
	public Transform[]  soulEffect;
	public float 		moveSpeed = 0f;
	bool 				MoveIn = false;
	Vector3 			midPos;
	Bezier bezier;

	float tempTime;
	int orbMount;

	void Update () 
	{
		if( MoveIn ) {
			MoveInSide();
		}
	}

	public void SetSoul( Transform t, Vector3 startPos, OrbType type, int mount) 
	{
		gameObject.SetActive (true);

		SoundManager.instance.PlaySFX (SoundManager.instance.Load(SoundDefine.FX.APPEAR_SOUL), 0);
		targetT = t;
		transform.position = startPos;
		orbType = type;
		orbMount = mount;

		Vector3 randPos = Random.insideUnitSphere;
		randPos.y = 1f;
		// midPos is the start plus a random offset with y forced to 1, so it always sits one unit
		// above the start.
		midPos = startPos + randPos;

		EndMoveOut ();
	}

	float curTime = 0f;
	void MoveOutSide() 
	{
		var vel = Vector3.zero;

		transform.position = Vector3.SmoothDamp (transform.position, midPos, ref vel, 0.2f);
		curTime += Time.deltaTime;

		if (curTime >= 1f) {
			MoveIn = true;
			curTime = 0;
		}
	}

	void EndMoveOut() 
	{
		MoveIn = true;

		Vector3 randVec = Random.insideUnitSphere * 3;
		Vector3 randVec2 = Random.insideUnitSphere * 3;
		// Both control points get y = 1 and are random offsets of up to 3 units around the world
		// origin, passed to the curve as absolute positions.
		randVec.y = randVec2.y = 1;

		bezier = new Bezier(transform.position, randVec, randVec2, targetT.transform.position);
		tempTime = 0;
	}

	void MoveInSide() 
	{
		Vector3 testVec = targetT.localPosition - transform.localPosition;

        testVec.Normalize();
		testVec.y = 0;

		tempTime += Time.deltaTime;

		if(tempTime <= 1.5f)
		{
			// The curve's end is moved to the target every frame so the orb follows a moving
			// target; after 1.5 s the position stops updating along the curve.
			bezier.SetTargetPos( targetT.transform.position );
			transform.position = bezier.GetPointAtTime(tempTime);
		}

		float targetMounDist = Vector3.Distance (targetT.localPosition, transform.localPosition);

		// The orb finishes when it is within 0.3 units (local positions) or after 4 s, whichever
		// comes first. Off the world map the target's UnitData is credited here; on the world map
		// only the effect and cleanup run.
		if(0.3f > targetMounDist || tempTime > 4f)
        {
            if (!GlobalUtil.GetCheckWorldmap())
            {
                UnitData targetUnitData = targetT.GetComponent<UnitData>();
                targetUnitData.CatchOrb( orbType, orbMount );
            }

            EffectGetSoul ();
			// EffectGetSoul reads targetT, so it must run before SoulDestroy nulls it.
			SoulDestroy ();
		}
	} 

	void SoulDestroy() 
	{
		targetT = null;
		gameObject.SetActive(false);
		curTime = 0;
		MoveIn = false;
	}

	void EffectGetSoul()
	{
		SoundManager.instance.PlaySFX(SoundManager.instance.Load(SoundDefine.FX.GET_SOUL), 0);
			
		UnitController character = targetT.GetComponent<UnitController>();
		
		GameObject effect2 = EffectManager.instance.Fetch(EffectType.PLAYER_GET_SOUL);
		
		if (null != effect2)
		{
			// The effect is parented to the character's effectPos with zeroed local pose so it
			// follows the character.
			effect2.transform.parent = character.effectPos;
			effect2.transform.localPosition = Vector3.zero;
			effect2.transform.localRotation = Quaternion.identity;
		}
	}
}
