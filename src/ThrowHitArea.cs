/*
 * Trigger volume that collects enemies for a knockdown. Awake picks one handler set: GameObjects
 * when GlobalUtil.GetCheckWorldmap is false, and network object ids from
 * WorldMap_Monster_Controller otherwise. While isThrow is false, entering enemies are only
 * recorded, and CheckAreaAttack later processes and clears them. While isThrow is true, an
 * entering enemy is hit at once. A parent Animator "State" of 8 stops hits. SetUnitData must
 * supply a Hit_Data with a non-null obj, or no knockdown is sent.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class ThrowHitArea : MonoBehaviour
{
	public bool isThrow = false;

	protected List<GameObject> lst_targets = new List<GameObject>();
    protected List<uint> lst_networkTarget = new List<uint>();

	/// <summary>
	/// This is a struct copy taken in SetUnitData. isKnock is set to 2 on it before each send.
	/// </summary>
	Hit_Data HitunitData;

	delegate void TriggerDelegate(Collider col);
	TriggerDelegate triggerEnter;
	TriggerDelegate triggerExit;
	
	delegate void VoidDelegate();
	VoidDelegate checkAreaAttack;

	/// <summary>
	/// The handlers are fixed here, so a later change in the world map check does not switch them.
	/// </summary>
	void Awake()
	{
		if (GlobalUtil.GetCheckWorldmap() == false)
		{
			triggerEnter = SingleTriggerEnter;
			triggerExit = SingleTriggerExit;
			checkAreaAttack = SingleCheckAreaAttack;
		}
		else
		{
			triggerEnter = MMOTriggerEnter;
			triggerExit = MMOTriggerExit;
			checkAreaAttack = MMOCheckAreaAttack;
		}
	}

	public void TargetClear()
	{
		lst_targets.Clear();
		lst_networkTarget.Clear();
	}

	public void SetUnitData(Hit_Data data)
	{ 
		HitunitData = data;
	}

    void OnTriggerEnter(Collider col)
	{
		// Only colliders tagged "Enemy" reach the enter handlers. Exit handlers do their own tag
		// check.
		if (col.tag == "Enemy")
		{
			triggerEnter(col);
		}
	}

	void OnTriggerExit(Collider col)
	{
		triggerExit(col);
	}
	
	public void CheckAreaAttack()
	{
		checkAreaAttack();
	}

	void SingleTriggerEnter(Collider col)
	{
		if (false == isThrow)
        {
            // The Contains check keeps each GameObject in the list at most once.
            if (lst_targets.Contains(col.gameObject) == false)
            {
                lst_targets.Add(col.gameObject);
            }
            return;
        }
        
        // The parent must have an Animator, or the GetInteger call throws.
        Animator tempAnimator = transform.parent.GetComponent<Animator>();
        int stateNum = tempAnimator.GetInteger("State");
        if (stateNum == 8)
        {
            return;
        }

        if(HitunitData.obj != null)
        {
            HitunitData.isKnock = 2;
            // The message goes to the collider's parent. DontRequireReceiver means a parent with
            // no KnockDownHit method is skipped without error.
            col.transform.parent.SendMessage("KnockDownHit",HitunitData, SendMessageOptions.DontRequireReceiver);
        }
	}

	void SingleTriggerExit(Collider col)
	{
		if (col.tag == "Enemy")
		{
			if(lst_targets.Contains(col.gameObject) == true)
			{
				lst_targets.Remove(col.gameObject);
			}
		}
	}

	void SingleCheckAreaAttack()
	{
		for(int i = 0; i < lst_targets.Count; ++i)
		{
            Animator tempAnimator = transform.parent.GetComponent<Animator>();
            int stateNum = tempAnimator.GetInteger("State");
            // This return leaves the whole method, so on this path the list is not cleared and any
            // remaining targets keep their entries.
            if (stateNum == 8)
            {
                return;
            }

			if (HitunitData.obj != null)
			{
				HitunitData.isKnock = 2;
                lst_targets[i].transform.parent.SendMessage("KnockDownHit",HitunitData, SendMessageOptions.DontRequireReceiver);
			}
		}
		// After every target has been sent the knockdown, the list is emptied so the next
		// CheckAreaAttack starts fresh.
		lst_targets.Clear();
	}

	void MMOTriggerEnter(Collider col)
	{
		// Colliders with no WorldMap_Monster_Controller in their parents are ignored.
		WorldMap_Monster_Controller target = col.GetComponentInParent<WorldMap_Monster_Controller>();

		if (null == target)
			return;

		if (false == isThrow)
		{
			// Ids are stored once each, so one monster with several colliders counts once.
			if (lst_networkTarget.Contains(target.objectID) == false)
			{
				lst_networkTarget.Add(target.objectID);
			}
			return;
		}

		Animator tempAnimator = transform.parent.GetComponent<Animator>();
		int stateNum = tempAnimator.GetInteger("State");
		if (stateNum == 8)
		{
			return;
		}
	}

	void MMOTriggerExit(Collider col)
	{
		if (col.tag == "Enemy")
		{
			WorldMap_Monster_Controller target = col.GetComponentInParent<WorldMap_Monster_Controller>();

			if (null == target)
				return;

			if (lst_networkTarget.Contains(target.objectID) == true)
			{
				lst_networkTarget.Remove(target.objectID);
			}
		}
	}

	void MMOCheckAreaAttack()
	{
		for (int i = 0; i < lst_networkTarget.Count; i++ )
		{
			Animator tempAnimator = transform.parent.GetComponent<Animator>();
			int stateNum = tempAnimator.GetInteger("State");
			if (stateNum == 8)
			{
				return;
			}
		}

		lst_networkTarget.Clear();
	}
}
