/*
 * While a tutorial is running, tells TutorialManager whether a collider tagged "Player" inside
 * this trigger is closer than 1.2 units. It also reports out of range when this component is
 * disabled.
 */
using UnityEngine;

public class ThrowHitArea_Tutorial : ThrowHitArea
{
	void OnDisable()
	{
		if (TutorialManager.instance != null && TutorialManager.instance.IsTutorial() == true)
		{
			TutorialManager.instance.GrabRangeOut();
		}
	}
	
	void OnTriggerStay(Collider col)
	{
		if (TutorialManager.instance != null && TutorialManager.instance.IsTutorial() == true)
		{
			if (col.tag == "Player")
			{
				float dist = Vector3.Distance(transform.position, col.transform.position);
				
				if (dist < 1.2f)
				{
					TutorialManager.instance.GrabRangeIn();
				}
				else
				{
					TutorialManager.instance.GrabRangeOut();
				}
			}
		}
	}
}
