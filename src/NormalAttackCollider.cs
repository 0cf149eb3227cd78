/*
 * Collects objects with the target tag that enter its trigger, then acts once a delay has passed.
 * Single mode sends Hit or KnockDownHit to every collected object, plays one sound, disables the
 * capsule and empties the list. MMO mode ignores the collected targets and calls the owner's
 * NormalAttackStrike once.
 */
using System.Collections.Generic;
using UnityEngine;

public class NormalAttackCollider : MonoBehaviour 
{
	protected SphereCollider sphereCol;
	private float delayDamTime;
	private float hitTime;
	private Hit_Data hitdata;
	private uint ownerObjectID;

	protected List<GameObject> lst_targets = new List<GameObject>();
	public string targetTag = "Enemy";



	public virtual void Initialize_Single(Hit_Data _hitdata, string _targettag, float _delayDamTime)
	{
		hitdata = _hitdata;
		targetTag = _targettag.ToLower();

		delayDamTime = _delayDamTime;
		hitTime = 0;

		gameObject.GetComponent<CapsuleCollider>().enabled = true;

		// Stopping by name first prevents a re-initialization from running two loops that would
		// both advance hitTime.
		StopCoroutine("SingleUpdate");
		StartCoroutine("SingleUpdate");
	}

	public virtual void Initalize_MMO ( string _targetTag , float _delayDamTime , int _isKnock, uint _ownerObjectID )
	{
		targetTag = _targetTag;
		
		delayDamTime = _delayDamTime;
		hitTime = 0;
		
		gameObject.GetComponent<CapsuleCollider>().enabled = true;

		ownerObjectID = _ownerObjectID;
		WorldMap_PC_Controller pc_con = WorldMap_FieldManager.instance.GetPlayerController(ownerObjectID);
		if (pc_con == null) {
			return;		
		}

		StartCoroutine("Update_MMO", pc_con);
	}
	
	private void OnTriggerEnter(Collider col)
	{
		if (col.tag.ToLower() != targetTag)
		{
			return;
		}

		// A GameObject with two colliders enters twice; the Contains check keeps it to one entry
		// and one hit.
		if (!lst_targets.Contains(col.gameObject))
		{
			lst_targets.Add(col.gameObject);
		}
	}
	
	private void OnTriggerExit(Collider col)
	{
		if (col.tag.ToLower() != targetTag)
		{
			return;
		}

		if (lst_targets.Contains(col.gameObject))
		{
			lst_targets.Remove(col.gameObject);
		}
	}
	
	#region COROUTINE

	//싱글용 공격관련 Update
	System.Collections.IEnumerator SingleUpdate()
	{
		while (targetTag != null)
		{
			bool issound = false;

			hitTime += Time.deltaTime;

			// With delayDamTime 0.3 at 60 frames a second, hitTime passes the delay on about the
			// 19th frame. The loop does not end afterwards, so any target added later is hit on
			// the frame it arrives, until Initialize_Single resets hitTime.
			if (hitTime > delayDamTime)
			{
				for (int i = 0; i < lst_targets.Count; i++)
				{
					if (lst_targets [i] == null)
						continue;
					GameObject charObject;
					// The message goes to the parent when there is one, so a child collider passes
					// the hit to its parent object.
					if (lst_targets [i].transform.parent == null) {
						charObject = lst_targets [i].transform.gameObject;		
					} else {
						charObject = lst_targets [i].transform.parent.gameObject;		
					}
				
					if (hitdata.isKnock == 0)
						charObject.transform.SendMessage("Hit", hitdata, SendMessageOptions.DontRequireReceiver);	//공격명령
					else
						charObject.transform.SendMessage("KnockDownHit", hitdata, SendMessageOptions.DontRequireReceiver);	//넉다운 공격 명령

					issound = true;
				}
				if( issound )
					SoundManager.instance.PlaySFX( SoundManager.instance.LoadFromGroup("Hit") );

				CapsuleCollider col = gameObject.GetComponent<CapsuleCollider>();
				col.enabled = false;
				
				lst_targets.Clear();
			}

			yield return null;
		}
	}
	
	System.Collections.IEnumerator Update_MMO( WorldMap_PC_Controller _con )
	{
		WorldMap_PC_Controller ownerPlayer = WorldMap_FieldManager.instance.GetPlayerController (ownerObjectID);
		if (ownerPlayer == null) {
			yield break;
		}

		// onStrike makes NormalAttackStrike run once: inside the loop when the delay passes, or
		// after the loop if targetTag was cleared before then.
		bool onStrike = false;
		
		while (targetTag != null) 
		{
			hitTime += Time.deltaTime;
			
			if (hitTime > delayDamTime) 
			{
				ownerPlayer.NormalAttackStrike();

				targetTag = null;
				onStrike = true;
			}
			
			yield return null;
		}

		if (! onStrike) 
		{
			ownerPlayer.NormalAttackStrike();
		}			
	}
	#endregion
}
