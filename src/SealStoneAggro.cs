/*
 * When a collider enters this trigger, looks for a MonsterController on the collider, then its
 * parents, then its children, and sets that monster's aggro toward this object's parent.
 */
using UnityEngine;

public class SealStoneAggro : MonoBehaviour
{
	private void OnTriggerEnter(Collider col)
	{
		MonsterController monster = col.GetComponent<MonsterController>();
			
		// 자식쪽에서 해줬을때 못찾는 경우가 있는지
		if (monster == null)
		{
			monster = col.GetComponentInParent<MonsterController>();
			if (monster == null)
			{
				monster = col.GetComponentInChildren<MonsterController>();
			}
		}

		if (monster != null)
		{	
			monster.aggro_controller.SetAggro(AggroSystem.GetAggro(eAggroType.Time, transform.parent, 1f));
		}
	}
}
