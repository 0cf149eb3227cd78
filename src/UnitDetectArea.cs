/*
 * Keeps a list of the objects inside this trigger whose tag matches targetTag, compared in lower
 * case. Entries join on trigger enter and leave on exit, through RemoveTarget, or when
 * UpdateTargets prunes inactive or dead ones; queries return the nearest, the first or a random
 * entry.
 */
using UnityEngine;
using System.Collections.Generic;

public class UnitDetectArea : MonoBehaviour
{
	public E_TagDefine targetTag;
	[SerializeField]
	public List<GameObject> lst_target;

	private string targetTagString;
	protected List<GameObject> lst_destroy;

	protected virtual void Awake()
	{
		lst_target = new List<GameObject>();
		lst_destroy = new List<GameObject>();

		// Lowercased tag cache; change targetTag through SetTargetTag so this stays in step.
		targetTagString = targetTag.ToString().ToLower();
	}

	private void OnEnable()
	{
		lst_target.Clear();
	}
	/// <summary>
	/// Prunes first, then returns the closest target within 100 units; targets farther away are
	/// never chosen, and with &gt;= a later entry at equal distance wins.
	/// </summary>
	public Transform GetShortDistanceTargetTransform(Transform t)
	{
		UpdateTargets();

		if(lst_target.Count == 0)
		{
			return null;
		}

		Transform shortTransform = null;

		float dist = 100;
		for (int i = 0; i < lst_target.Count; ++i)
		{
			Transform tt = lst_target[i].transform;
			float d = Vector3.Distance(t.position, tt.position);
			if (dist >= d)
			{
				dist = d;
				shortTransform = tt;
			}
		}
		return shortTransform;
	}

	public GameObject GetFirstTarget()
	{		
		if (lst_target.Count > 0)
		{
			return lst_target[0];
		}
		return null;
	}

	public GameObject GetRandomTarget()
	{
		int len = lst_target.Count;

		if (len <= 0)
		{
			return null;
		}

		return lst_target[Random.Range(0, len)];
	}

	public virtual void UpdateTargets()
	{
		int len = lst_target.Count;

		// Removal is deferred to a second pass through lst_destroy so indices stay valid during
		// the scan; a target goes if it is inactive or its parent MonsterStateManager is in DIE.
		for (int i = 0; i < len; ++i)
		{
			if (lst_target[i].activeInHierarchy)
			{
				MonsterStateManager m = lst_target[i].GetComponentInParent<MonsterStateManager>();
				if (m != null && m.curState == E_MonsterState.DIE)
				{
					lst_destroy.Add(lst_target[i]);
				}
			}
			else
			{
				lst_destroy.Add(lst_target[i]);
			}
		}

		len = lst_destroy.Count;
		for (int i = 0; i < len; ++i)
		{
			lst_target.Remove(lst_destroy[i]);
		}
		lst_destroy.Clear();
	}

	protected virtual void OnTriggerEnter(Collider col)
	{
		if (col.tag.ToLower() != targetTagString)
		{
			return;
		}

		if (!lst_target.Contains(col.gameObject))
		{
			lst_target.Add(col.gameObject);
		}
	}
	protected virtual void OnTriggerExit(Collider col)
	{
		if (col.tag.ToLower() != targetTagString)
		{
			return;
		}
		lst_target.Remove(col.gameObject);
	}

	public void RemoveTarget(GameObject obj)
	{
		lst_target.Remove(obj);
	}

	public void ClearTargets()
	{
		lst_target.Clear();
	}

	public void SetTargetTag(E_TagDefine _targetTag)
	{		
		targetTag = _targetTag;
		targetTagString = targetTag.ToString().ToLower();
	}
}
