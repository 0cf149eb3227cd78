/*
 * An ore gadget claimed by the local player through its trigger. Entry sets localPlayer, links the
 * player's controller to this object's gadget controller, tells the field manager, and shows the
 * interaction button. Exit reverses this only while localPlayer is set and the leaving controller
 * is local. GadgetRun schedules GadgetComplete one second later. GadgetComplete hides the object
 * and asks the field manager to release it.
 */
using UnityEngine;

public class WorldMap_OreObject : WorldMap_Gadget
{
	/// <summary>
	/// True from a local player's entry until that player's exit.
	/// </summary>
	private bool localPlayer;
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
			// Entries are ignored when the gadget has no controller or is already in DIE.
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
					if(WorldMap_FieldManager.instance.CheckLocalPlayer(conPC.objectID) == false)
						return;
					else
					{
						localPlayer = true;
						conPC.gadgetController = gadgetCon;
						// The field manager is told which gadget and which player are paired.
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
				// Only the local player leaving ends the local claim.
				if(localPlayer == false || WorldMap_FieldManager.instance.CheckLocalPlayer(conPC.objectID) == false)
					return;
				// The flag is cleared before unlinking, so a second exit does nothing.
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
	}
	
	public override void GadgetReady (GameObject _obj, float _holdTime, uint _userObjectID)
	{
		// Unlike the collect gadgets, the hold timer starts here without checking that the user is
		// local.
		base.GadgetReady (_obj, _holdTime, _userObjectID);
		//Interaction Button
		UI_Gadget_ActionButton.instance.GadgetInteractionStart(_holdTime);
	}
	
	public override void GadgetRun (Transform _target)
	{
		base.GadgetRun (_target);
		// GadgetComplete is invoked by name one second after the run starts.
		Invoke("GadgetComplete", 1f);
	}

	public override void GadgetComplete ()
	{
		base.GadgetComplete ();
		// The object is hidden before the field manager releases it.
		gameObject.SetActive(false);
		WorldMap_FieldManager.instance.Release_Gaget(objectID);
	}
	
	public override void GadgetCancel ()
	{
		base.GadgetCancel ();
	}
	#endregion
}
