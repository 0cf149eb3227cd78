/*
 * A trap gadget that tracks player controllers in its trigger using the inherited lsTriggerEnter
 * and lsTriggerExit lists. It accepts either a local controller or a network controller. Activate
 * looks up the gimmick row, fixes the sphere radius, and caches the state manager. GadgetRun then
 * switches that state manager to ATTACK. Cancel and complete are empty, and disabling the
 * component stops its coroutines.
 */
using UnityEngine;

public class WorldMap_IntervalTrap : WorldMap_Gadget
{
	private SphereCollider sphere;
	private WorldMap_Gaget_StateManager stateManager;
	public EffectType runEffectType;
	public EffectType intervalEffectType;
	
	#region Collider
	public override void OnTriggerEnter(Collider col)
	{
		if(col.CompareTag(TargetName) == true)
		{
			// Any tagged entry wipes the whole exit list, including exits recorded for other
			// players.
			lsTriggerExit.Clear();
			WorldMap_PC_Controller conPC = col.gameObject.GetComponent<WorldMap_PC_Controller>();
			if(conPC == null)
			{
				// A network controller is stored in a WorldMap_PC_Controller variable, so it
				// derives from that type and both can share the lists.
				WorldMap_PC_NetworkController conNetPC = col.gameObject.GetComponent<WorldMap_PC_NetworkController>();
				if(conNetPC != null)
					conPC = conNetPC;
			}
			
			// The Contains check keeps each controller in the enter list at most once.
			if(conPC != null && lsTriggerEnter.Contains(conPC) == false)
				lsTriggerEnter.Add(conPC);
		}
	}
	
	public override void OnTriggerExit(Collider col)
	{
		if(col.CompareTag(TargetName) == true)
		{
			WorldMap_PC_Controller conPC = col.gameObject.GetComponent<WorldMap_PC_Controller>();
			if(conPC == null)
			{
				WorldMap_PC_NetworkController conNetPC = col.gameObject.GetComponent<WorldMap_PC_NetworkController>();
				if(conNetPC != null)
					conPC = conNetPC;
			}
			
			if(conPC != null && lsTriggerEnter.Contains(conPC) == true)
			{
				// A leaving controller loses its gadget link and moves from the enter list to the
				// exit list.
				conPC.gadgetController = null;
				lsTriggerEnter.Remove(conPC);
			}
			if(conPC != null && lsTriggerExit.Contains(conPC) == false)
				lsTriggerExit.Add(conPC);
		}
	}

	private void OnDisable()
	{
		StopAllCoroutines();
	}
	#endregion

	#region Gadget Function
	public override void Activate (uint _gimmickID, uint _objectID, int _count)
	{
		base.Activate(_gimmickID, _objectID, _count);

		TableDataWorld_Gimmick tData = TableManager.instance.tableDataWorldGimmick.GetData((int)_gimmickID);
		// Without a gimmick table row, neither the collider radius nor stateManager is set up.
		if(tData == null)
			return;
		sphere = GetComponent<SphereCollider>();
		if(sphere != null)
		{
			// The trigger radius is always 2 and does not come from the table row.
			sphere.radius = 2.0f;
		}
		stateManager = GetComponent<WorldMap_Gaget_StateManager>();
	}
	
	public override void GadgetReady (GameObject _obj, float _holdTime, uint _userObjectID)
	{
		base.GadgetReady(_obj, _holdTime, _userObjectID);
	}
	
	public override void GadgetRun (Transform _target)
	{
		// This uses the stateManager cached in Activate. It ignores the target and does not call
		// the base run.
		stateManager.ChangeState(e_StateWorldGadget.ATTACK);
	}
	
	public override void GadgetCancel ()
	{
	}

	public override void GadgetComplete ()
	{
	}

	public override void Release ()
	{
		base.Release();
	}
	#endregion
}
