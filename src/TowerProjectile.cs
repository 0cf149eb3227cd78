/*
 * An area attack that, HitTime seconds after activation, sends Hit with its Hit_Data to every
 * tagged object overlapping its trigger and within AttackRange, then plays explosion sounds.
 * Trigger enter and exit keep lst_target as the set of tagged objects currently inside. The sphere
 * collider is enabled only while the object is active. Activate resets the timer and schedules
 * Deactivate after aliveTime. It is switched off on the world map.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

[RequireComponent(typeof(SphereCollider))]
public class TowerProjectile : MonoBehaviour
{
	public float AttackRange = 2.0f;

	public E_TagDefine targetTag;
	
	public float aliveTime = 0f;
	
	public float HitTime = 0f;
	
	public float targetAngle = 0f;

    protected Hit_Data hitData;
	
	private List<GameObject> lst_target = null;
	
	SphereCollider my_col;

	void Awake ()
	{
		if( GlobalUtil.GetCheckWorldmap() ){
			this.enabled = false;
		}
		my_col = (SphereCollider)GetComponent<SphereCollider>();
		if( my_col != null )
		{
			// The collider stays off until OnEnable, so nothing is collected before activation.
			my_col.enabled = false;
		}
	}
	
	void Start ()
	{
		if( lst_target == null ) lst_target = new List<GameObject>();
		lst_target.Clear();
	}
	
	void OnEnable()
	{
		my_col = (SphereCollider)GetComponent<SphereCollider>();
		if( my_col != null )
		{
			my_col.enabled = true;
		}
	}
	
	void OnDisable()
	{
		// Clearing on disable stops a reused projectile from hitting objects from its previous
		// placement.
		if( lst_target != null ) lst_target.Clear();
		my_col = (SphereCollider)GetComponent<SphereCollider>();
		if( my_col != null )
		{
			my_col.enabled = false;
		}
	}
	
	bool isHit;
	float time;
	void Update ()
	{
		if(GlobalUtil.GetCheckWorldmap())
			return;
		
		if( !isHit )
		{
			// With HitTime 0 the attack fires on the first Update; isHit limits it to one attack
			// per activation.
			if( time >= HitTime ){
				AttackStart();
				isHit = true;
			}else{
				time += Time.deltaTime;
			}
		}
	}

	void OnTriggerEnter( Collider col )
	{
		// The tag is matched case-insensitively against the enum name.
		if( targetTag.ToString().ToLower() != col.tag.ToLower() )
			return;
		
		if( lst_target.Contains(col.gameObject) == true )
			return;
		
		lst_target.Add (col.gameObject);
	}

	void OnTriggerStay(Collider col)
	{
	}
	
	void OnTriggerExit( Collider col )
	{
		if( targetTag.ToString().ToLower() != col.tag.ToLower() )
			return;

		if( lst_target.Contains(col.gameObject) == true )
		{
			lst_target.Remove (col.gameObject);
		}
	}

	public void Activate(Hit_Data data, Vector3 dir)
	{
		if (GlobalUtil.GetCheckWorldmap())
			return;
		
		gameObject.SetActive(true);
        hitData = data;
		
		isHit = false;
		time = 0f;
		
		// aliveTime counts from activation; if it is shorter than HitTime, the object is
		// deactivated before the attack fires.
		Invoke ("Deactivate", aliveTime);
	}
	
	public void Deactivate()
	{
		if (GlobalUtil.GetCheckWorldmap())
			return;
		
		gameObject.SetActive(false);
	}
	
	public void AttackStart()
	{
		// Objects destroyed while inside the trigger are dropped before use.
		lst_target.RemoveAll( t => t == null );
		for( int i = 0; i < lst_target.Count; i++ )
		{
			// A target must both overlap the collider and lie within AttackRange of the centre.
			if( Vector3.Distance( lst_target[i].transform.position, transform.position ) <= AttackRange )
			{
				// DontRequireReceiver lets targets without a Hit method be skipped silently.
				lst_target[i].SendMessage( "Hit", hitData, SendMessageOptions.DontRequireReceiver );
			}
		}
		SoundManager.instance.PlaySFX( SoundManager.instance.Load( SoundDefine.FX.TOWERFIRE_BOMB), 0 );
		SoundManager.instance.PlaySFX(SoundManager.instance.LoadFromGroup("Hit"), 0);
	}
}
