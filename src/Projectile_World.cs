/*
 * Moves a world-map projectile toward a target each frame and reports a hit through the field
 * manager when it touches an object whose name matches the target's. Activate_Network stores the
 * hit packet and target transform and switches on the object, or its parent for animation-driven
 * projectiles, which fires OnEnable and sets trigger. Update then steers toward a point half a
 * unit above the target. A hit and a lost target both end through Deactivate, and every entry
 * point returns early when the world-map check is false.
 */
using UnityEngine;

[RequireComponent(typeof(BoxCollider))]
public class Projectile_World : MonoBehaviour
{
	public E_TagDefine targetTag;
	public float		aliveTime = 0f;
	
	public float		targetAngle = 0f;
	
	Transform myTransform;
	
	MMO.Receive_Archer_NormalAttack _hitPacket;
	public bool trigger;
	
	Transform targetTransform;

	public float moveSpeed = 1f;

	[Header ("* Projectile이 Animation 때문에 움직이는 타입이면 체크 *")]
	public bool isAnimationMoveProjectile;
	
	void Awake ()
	{
		if (!GlobalUtil.GetCheckWorldmap()){
			this.enabled = false;
		}
	}
	
	void Start ()
	{
		if( isAnimationMoveProjectile ){
			// When animation moves the projectile, the parent is the object that gets translated
			// and toggled, so Update, Activate_Network and Deactivate all act on the parent.
			myTransform = transform.parent;
		}else{
			myTransform = transform;
		}
	}
	
	void OnEnable()
	{
		trigger = true;
	}
	
	void OnDisable()
	{
		trigger = false;
	}
	
	void Update ()
	{
		if (!trigger)
			return;
		
		if (!GlobalUtil.GetCheckWorldmap()){
			return;
		}
		// A destroyed or never-assigned target ends the flight instead of leaving the projectile
		// idle.
		if (targetTransform == null){
			trigger = false;
			Deactivate();
			return;
		}
		// The aim point is lifted 0.5 on y; a target at (4,0,0) is steered toward (4,0.5,0).
		Vector3 hero_pos = new Vector3(0,0.5f,0);
		Vector3 dir = targetTransform.position + hero_pos - myTransform.position;
		
		// Normalizing makes the step independent of distance: moveSpeed units per second along
		// world axes.
		myTransform.Translate(dir.normalized*moveSpeed*Time.deltaTime, Space.World);
	}
	
	void OnTriggerEnter( Collider col )
	{
		if (!GlobalUtil.GetCheckWorldmap()){
			return;
		}
		// The hit test compares GameObject names, not references or tags, so any collider with the
		// same name as the target counts.
		if( col.gameObject.name == targetTransform.name )
		{	
			WorldMap_FieldManager.instance.PlayerArrowAttackHits(_hitPacket);
			trigger = false;
			Deactivate();
		}
	}
	
	public virtual void Activate_Network ( MMO.Receive_Archer_NormalAttack _packet, Vector3 dir, Transform _destpos )
	{
		if (!GlobalUtil.GetCheckWorldmap()){
			return;
		}

		// The object is switched on before the packet and target are stored, so the first Update
		// reads whatever the later lines assign in this call.
		if( isAnimationMoveProjectile ){
			transform.parent.gameObject.SetActive (true);
		}else{
			gameObject.SetActive (true);
		}	
		_hitPacket = _packet;
		
		targetTransform = _destpos;
		
	}
	
	public virtual void Deactivate()
	{
		if (!GlobalUtil.GetCheckWorldmap()){
			return;
		}
		if( isAnimationMoveProjectile ){
			transform.parent.gameObject.SetActive (false);
		}else{
			gameObject.SetActive(false);
		}
	}

}
