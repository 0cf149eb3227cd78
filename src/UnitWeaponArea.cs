using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The trigger area of a unit's weapon: collects the objects with the target tag inside it, as
/// UnitDetectArea does, and answers which of them an attack reaches. The area sits under its unit,
/// so angles are measured from the unit's forward. Tags are compared in lower case.
/// </summary>
public class UnitWeaponArea : MonoBehaviour
{
	public E_TagDefine targetTag;
	[SerializeField]
	public List<GameObject> lst_target = new List<GameObject>();

	private string targetTagString;
	protected List<GameObject> lst_destroy = new List<GameObject>();
	private Transform excludedTarget;

	protected virtual void Awake()
	{
		targetTagString = targetTag.ToString().ToLower();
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

	public void SetTargetTag(E_TagDefine _targetTag)
	{
		targetTag = _targetTag;
		targetTagString = targetTag.ToString().ToLower();
	}

	public void RemoveTarget(GameObject obj)
	{
		lst_target.Remove(obj);
	}

	public void ClearTargets()
	{
		lst_target.Clear();
	}

	/// <summary>Drops the targets that are farther from the unit than the area reaches.</summary>
	public void ClearTargets_OutOfRange()
	{
		float radius = GetTargetDetectAreaRadius();
		lst_target.RemoveAll(x => x == null || Vector3.Distance(Unit().position, x.transform.position) > radius);
	}

	public bool FindTarget(Transform _target)
	{
		return _target != null && (lst_target.Contains(_target.gameObject) || (_target.parent != null && lst_target.Contains(_target.parent.gameObject)));
	}

	public void SetExcludedTarget(Transform _target)
	{
		excludedTarget = _target;
	}

	public void TargetsTriggerOn()
	{
		SetTrigger(true);
	}

	public void TargetTriggerOff()
	{
		SetTrigger(false);
	}

	public void SetTriggerRadius(float _radius)
	{
		SphereCollider sphere = GetComponent<SphereCollider>();
		if (sphere != null)
		{
			sphere.radius = _radius;
		}
	}

	/// <summary>The reach of the area's sphere trigger, in world units.</summary>
	public float GetTargetDetectAreaRadius()
	{
		SphereCollider sphere = GetComponent<SphereCollider>();
		if (sphere == null)
		{
			return 0f;
		}
		return sphere.radius * transform.lossyScale.x;
	}

	/// <summary>Drops inactive targets and monsters in the DIE state.</summary>
	public virtual void UpdateTargets()
	{
		for (int i = 0; i < lst_target.Count; ++i)
		{
			if (lst_target[i] == null || !lst_target[i].activeInHierarchy)
			{
				lst_destroy.Add(lst_target[i]);
				continue;
			}
			MonsterStateManager m = lst_target[i].GetComponentInParent<MonsterStateManager>();
			if (m != null && m.curState == E_MonsterState.DIE)
			{
				lst_destroy.Add(lst_target[i]);
			}
		}

		for (int i = 0; i < lst_destroy.Count; ++i)
		{
			lst_target.Remove(lst_destroy[i]);
		}
		lst_destroy.Clear();
	}

	/// <summary>The world map's pruning; the world map's areas replace it.</summary>
	public virtual void UpdateTargets_World()
	{
		lst_target.RemoveAll(x => x == null || !x.activeInHierarchy);
	}

	/// <summary>The nearest target within angle (the whole cone) of t's forward, or null.</summary>
	public Transform GetShortDistanceTargetTransform(Transform t, float angle = 360f)
	{
		UpdateTargets();

		Transform shortTransform = null;
		float dist = float.MaxValue;
		for (int i = 0; i < lst_target.Count; ++i)
		{
			Transform tt = lst_target[i].transform;
			if (!InAngle(t, tt.position, angle))
			{
				continue;
			}
			float d = Vector3.Distance(t.position, tt.position);
			if (dist >= d)
			{
				dist = d;
				shortTransform = tt;
			}
		}
		return shortTransform;
	}

	/// <summary>The world map's pick among the targets, by the auto-hunting rule; the excluded target is skipped.</summary>
	public Transform GetShortDistanceTargetTransform_World(Transform t, WorldMap_PC_AutoHunting.AutoHuntingFindTarget _findType)
	{
		UpdateTargets_World();

		Transform found = null;
		float best = 0f;
		for (int i = 0; i < lst_target.Count; ++i)
		{
			Transform tt = lst_target[i].transform;
			if (tt == excludedTarget)
			{
				continue;
			}
			float value;
			if (_findType == WorldMap_PC_AutoHunting.AutoHuntingFindTarget.HP_LESS || _findType == WorldMap_PC_AutoHunting.AutoHuntingFindTarget.HP_MORE)
			{
				UnitData data = tt.GetComponentInParent<UnitData>();
				value = data != null ? data.hp : 0f;
			}
			else
			{
				value = Vector3.Distance(t.position, tt.position);
			}
			bool wantsMore = _findType == WorldMap_PC_AutoHunting.AutoHuntingFindTarget.FAR || _findType == WorldMap_PC_AutoHunting.AutoHuntingFindTarget.HP_MORE;
			if (found == null || (wantsMore ? value > best : value < best))
			{
				best = value;
				found = tt;
			}
		}
		return found;
	}

	/// <summary>The targets within angle (the whole cone) of the unit's forward.</summary>
	public GameObject[] GetTargets(float angle = 360f)
	{
		UpdateTargets();
		return lst_target.FindAll(x => InAngle(Unit(), x.transform.position, angle)).ToArray();
	}

	/// <summary>The targets within angle of the unit's forward, seen from center, between the two distances.</summary>
	public GameObject[] GetTargets(float angle, Vector3 center, float minDistance, float maxDistance)
	{
		UpdateTargets();
		return lst_target.FindAll(x =>
		{
			float d = Vector3.Distance(center, x.transform.position);
			return d >= minDistance && d <= maxDistance && InAngle(Unit(), x.transform.position, angle);
		}).ToArray();
	}

	private Transform Unit()
	{
		return transform.parent != null ? transform.parent : transform;
	}

	// Heights are flattened, so a target above or below does not widen its angle.
	private static bool InAngle(Transform unit, Vector3 targetPos, float angle)
	{
		Vector3 unitPos = unit.position;
		targetPos.y = 0f;
		unitPos.y = 0f;
		return Vector3.Angle(targetPos - unitPos, unit.forward) <= angle * 0.5f;
	}

	private void SetTrigger(bool _enable)
	{
		Collider col = GetComponent<Collider>();
		if (col != null)
		{
			col.enabled = _enable;
		}
	}
}
