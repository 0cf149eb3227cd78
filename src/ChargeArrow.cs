/*
 * A charged arrow that hits the first collider with the target tag and then splits. It fans out
 * five normal arrows from the impact point at 0, ±30 and ±60 degrees around the owner's facing.
 * Then it returns itself to the effect pool.
 */
using System.Collections.Generic;
using UnityEngine;

public class ChargeArrow : Arrow
{
	protected override void OnTriggerEnter(Collider col)
	{
		// Both tags are lower-cased, so the match ignores case.
		if (col.tag.ToLower() != targetTag.ToString().ToLower())
		{
			return;
		}
		// A turret shot reports skill id 3203, and any other shot reports 0.
		Hit_Data hitData_ = new Hit_Data(unitData, attacker, (!turretAttack) ? 0 : 3203);
		SoundManager.instance.PlaySFX(SoundManager.instance.LoadFromGroup("Hit"));
		// The hit message goes to the collider's parent, so it depends on the collider being a
		// child of the unit.
		col.transform.parent.gameObject.SendMessage("Hit", hitData_, SendMessageOptions.DontRequireReceiver);
		List<float> list = new List<float>();
		list.Add(0f);
		list.Add(30f);
		list.Add(-30f);
		list.Add(60f);
		list.Add(-60f);
		GameObject gameObject = null;
		Quaternion quaternion = new Quaternion();
		for (int i = 0; i < list.Count; i++)
		{
			quaternion = unitData.transform.rotation * Quaternion.AngleAxis(list[i], Vector3.up);
			gameObject = EffectManager.instance.Fetch(EffectType.ARCHER_NORMAL_ARROW, col.transform.position, quaternion);
			if (null != gameObject)
			{
				gameObject.SendMessage("SetAttacker", base.gameObject, SendMessageOptions.DontRequireReceiver);
				gameObject.SendMessage("SetPower", unitData, SendMessageOptions.DontRequireReceiver);
				gameObject.SendMessage("SetDirection", SendMessageOptions.DontRequireReceiver);
			}
		}
		// The arrow releases itself straight after splitting, so one charged arrow splits only
		// once.
		EffectManager.instance.Release(EffectType.ARCHER_CHARGE_ATTACK, base.gameObject);
	}
}
