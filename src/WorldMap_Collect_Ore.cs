/*
 * A collectible gadget that claims the local player through its trigger. When that player enters,
 * the player controller gets this object's gadget controller, the field manager is told, and the
 * interaction button appears. Leaving reverses this, except during ACTIVATE_GADGET. Activate
 * enables the object and parents an effect chosen from the gimmick ID, and Release returns it to
 * EffectManager. The using object is stored in GadgetReady, and completion reaches the field
 * manager's release through a one-second delayed Finish.
 */
using UnityEngine;

public class WorldMap_Collect_Ore : WorldMap_Gadget
{
	private bool localPlayer;
	private GameObject effect;
	/// <summary>
	/// Filled by GadgetReady and later compared against the local player by GadgetCancel.
	/// </summary>
	private uint userObjectID;
	#region Unity Function
	public override void Awake()
	{
		base.Awake ();
	}
	
	public override void Update ()
	{
		base.Update ();
	}
	#endregion
	#region Collider
	public override void OnTriggerEnter(Collider col)
	{
		if(col.CompareTag(TargetName) == true)
		{
			WorldMap_Gaget_Controller gadgetCon = GetComponent<WorldMap_Gaget_Controller>();
			// A gadget without a controller, or whose state is DIE, ignores entries.
			if(gadgetCon == null || gadgetCon.stateMgr.curState == e_StateWorldGadget.DIE)
			{
				return;
			}
			else
			{
				WorldMap_PC_Controller conPC = col.GetComponent<WorldMap_PC_Controller>();
				if(conPC == null)
					return;
				else
				{
					// The field is overwritten by every tagged entry, and only a local player
					// continues past this point.
					localPlayer = WorldMap_FieldManager.instance.CheckLocalPlayer(conPC.objectID);
					if(localPlayer == false)
						return;
					else
					{
						conPC.gadgetController = gadgetCon;
						WorldMap_FieldManager.instance.GadgetTriggerOn(this.objectID, conPC.objectID);
						CreateInteractionButton();
					}
				}
			}
		}
	}
	
	public override void OnTriggerExit(Collider col)
	{
		if(col.CompareTag(TargetName) == true)
		{
			WorldMap_PC_Controller conPC = col.GetComponent<WorldMap_PC_Controller>();
			if(conPC == null)
				return;
			else
			{
				// Leaving mid-collection only logs a warning and keeps the link and button, so the
				// running activation carries on.
				if(conPC.pcState.curState == E_PC_State.ACTIVATE_GADGET)
				{
					Debug.LogWarning("Collecting");
					return;
				}
				localPlayer = WorldMap_FieldManager.instance.CheckLocalPlayer(conPC.objectID);
				if(localPlayer == false)
					return;
				localPlayer = false;
				conPC.gadgetController = null;
				WorldMap_FieldManager.instance.GadgetTriggerOff(this.objectID, conPC.objectID);
				RemoveInteractionButton();
			}
		}
	}
	#endregion
	#region Gadget Function
	public override void Activate (uint _gimmickID, uint _objectID, int _count)
	{
		base.Activate (_gimmickID, _objectID, _count);
		
		gameObject.SetActive(true);
		
		// The effect is fetched once; later Activate calls reuse the existing one.
		if(effect == null)
		{
			string effectType = GetEffectType((int)_gimmickID);
			if(string.IsNullOrEmpty(effectType))
				return;
			
			// Fetching at the gadget's position and then parenting it means the effect follows the
			// gadget and sits at its origin.
			effect = EffectManager.instance.Fetch(effectType, transform.position, Quaternion.identity, false);
			if(effect != null)
			{
				effect.transform.parent = transform;
				effect.transform.localPosition = Vector3.zero;
				effect.transform.localScale = Vector3.one;
			}
		}
	}
	
	public override void GadgetReady (GameObject _obj, float _holdTime, uint _userObjectID)
	{
		base.GadgetReady (_obj, _holdTime, _userObjectID);
		// Resetting isComplete before a new interaction lets a gadget that already completed be
		// used again.
		isComplete = false;
		userObjectID = _userObjectID;
		//Interaction Button
		if(WorldMap_FieldManager.instance.CheckLocalPlayer(userObjectID))
			UI_Gadget_ActionButton.instance.GadgetInteractionStart(_holdTime);
	}
	
	public override void GadgetRun (Transform _target)
	{
		base.GadgetRun (_target);
	}
	
	public override void GadgetComplete ()
	{
		base.GadgetComplete ();
		
		// Finish is invoked by name one second after completion, and it releases the gadget
		// through the field manager.
		Invoke("Finish", 1f);
	}
	
	public override void GadgetCancel ()
	{
		// Cancels for a user other than the local player are dropped.
		if(!WorldMap_FieldManager.instance.CheckLocalPlayer(userObjectID))
			return;
		
		base.GadgetCancel ();
	}
	
	private void Finish()
	{
		WorldMap_FieldManager.instance.Release_Gaget(objectID);
	}
	
	public override void Release ()
	{
		if(effect != null)
		{
			// The same gimmick-derived type string is required to hand the effect back, and an
			// empty type leaves the effect in place.
			string effectType = GetEffectType((int)gimmickID);
			if(string.IsNullOrEmpty(effectType))
				return;
			
			EffectManager.instance.Release(effectType, effect);
			effect = null;
		}
	}
	#endregion
}
