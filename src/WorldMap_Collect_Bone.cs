/*
 * A collectible gadget that pairs with the local player through its trigger collider. On entry it
 * links the player's controller to this object's gadget controller, tells the field manager, and
 * shows the interaction button. Exit undoes this unless the player is mid-activation. Activate
 * shows the object and attaches an effect picked by gimmick ID, and Release hands that effect back
 * to EffectManager. GadgetReady records the user and starts the hold timer for a local user.
 * GadgetComplete schedules Finish one second later, which asks the field manager to release this
 * gadget.
 */
using UnityEngine;

public class WorldMap_Collect_Bone : WorldMap_Gadget
{
	private bool localPlayer;
	private GameObject effect;
	/// <summary>
	/// Set in GadgetReady and read by GadgetCancel, so only a cancel for the local user reaches the
	/// base class.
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
			// A missing controller or one already in DIE means the gadget is spent, so no
			// interaction is offered.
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
					localPlayer = WorldMap_FieldManager.instance.CheckLocalPlayer(conPC.objectID);
					if(localPlayer == false)
						return;
					else
					{
						// Linking the player's controller to this gadget is what lets later ready,
						// run and cancel calls reach it.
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
				// While the player is in ACTIVATE_GADGET, leaving the trigger keeps the link, so a
				// running collection isn't torn down by a step outside the collider.
				if(conPC.pcState.curState == E_PC_State.ACTIVATE_GADGET)
				{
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

		// The null check keeps repeated Activate calls from fetching a second effect.
		if(effect == null)
		{
			string effectType = GetEffectType((int)_gimmickID);
			if(string.IsNullOrEmpty(effectType))
				return;

			effect = EffectManager.instance.Fetch(effectType, transform.position, Quaternion.identity, false);
			if(effect != null)
			{
				// Parenting with zero local position and unit scale keeps the effect centred on
				// and moving with the gadget.
				effect.transform.parent = transform;
				effect.transform.localPosition = Vector3.zero;
				effect.transform.localScale = Vector3.one;
			}
		}
	}
	
	public override void GadgetReady (GameObject _obj, float _holdTime, uint _userObjectID)
	{
		base.GadgetReady (_obj, _holdTime, _userObjectID);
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
		// Invoke looks Finish up by name after one second, so renaming Finish breaks the release.
		Invoke("Finish", 1f);
	}
	
	public override void GadgetCancel ()
	{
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
			// The effect type is looked up again from gimmickID because EffectManager needs the
			// same key to take it back. If the lookup is now empty, the effect stays attached and
			// the field stays set.
			string effectType = GetEffectType((int)gimmickID);
			if(string.IsNullOrEmpty(effectType))
				return;
			
			EffectManager.instance.Release(effectType, effect);
			effect = null;
		}
	}
	#endregion
}
