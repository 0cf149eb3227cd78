// Stand-in for NGUI's UICenterOnChild: springs the scroll view above it so that a child sits in the view's centre.
using UnityEngine;

public class UICenterOnChild : MonoBehaviour
{
	public delegate void OnCenterCallback(GameObject centeredObject);

	public float springStrength = 8f;
	public OnCenterCallback onCenter;

	[System.NonSerialized] GameObject mCenteredObject;

	UIScrollView scrollView
	{
		get { return NGUITools.FindInParents<UIScrollView>(transform); }
	}

	// Centres on the active child nearest the view's centre.
	public void Recenter()
	{
		// Runs only when called; NGUI's version also recenters on enable and when dragging ends.
		UIScrollView sv = scrollView;
		if ((object)sv == null || (object)sv.panel == null)
			return;
		UIPanel panel = sv.panel;
		Vector4 clip = panel.finalClipRegion;
		Vector3 center = panel.transform.TransformPoint(new Vector3(clip.x, clip.y, 0f));
		Transform closest = null;
		float min = float.MaxValue;
		Transform t = transform;
		for (int i = 0; i < t.childCount; i++)
		{
			Transform child = t.GetChild(i);
			if (!child.gameObject.activeInHierarchy)
				continue;
			float sqr = (child.position - center).sqrMagnitude;
			if (sqr < min)
			{
				min = sqr;
				closest = child;
			}
		}
		if ((object)closest != null)
			CenterOn(closest);
	}

	public void CenterOn(Transform target)
	{
		UIScrollView sv = scrollView;
		if ((object)target == null || (object)sv == null || (object)sv.panel == null)
			return;
		UIPanel panel = sv.panel;
		Transform pt = panel.transform;
		Vector4 clip = panel.finalClipRegion;
		Vector3 offset = pt.InverseTransformPoint(target.position) - new Vector3(clip.x, clip.y, 0f);
		if (sv.movement == UIScrollView.Movement.Horizontal)
			offset.y = 0f;
		if (sv.movement == UIScrollView.Movement.Vertical)
			offset.x = 0f;
		offset.z = 0f;
		mCenteredObject = target.gameObject;
		// NGUI also passes its onFinished callback to the spring; this stub has none.
		SpringPanel.Begin(panel.gameObject, pt.localPosition - offset, springStrength);
		if (onCenter != null)
			onCenter(mCenteredObject);
	}
}
