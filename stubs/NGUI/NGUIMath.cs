// Stand-in for NGUI's NGUIMath: the bounds of the widgets under a transform, and spring steps.
using UnityEngine;

public static class NGUIMath
{
	// The bounds of all widgets under trans, in trans's own space.
	public static Bounds CalculateRelativeWidgetBounds(Transform trans, bool considerInactive)
	{
		return CalculateRelativeWidgetBounds(trans, trans, considerInactive);
	}

	// The bounds of all widgets under content, in relativeTo's space.
	internal static Bounds CalculateRelativeWidgetBounds(Transform relativeTo, Transform content, bool considerInactive)
	{
		if ((object)content == null || (object)relativeTo == null)
			return new Bounds(Vector3.zero, Vector3.zero);
		UIWidget[] widgets = content.GetComponentsInChildren<UIWidget>(considerInactive);
		bool any = false;
		Vector3 min = Vector3.zero;
		Vector3 max = Vector3.zero;
		for (int i = 0; i < widgets.Length; i++)
		{
			UIWidget w = widgets[i];
			if (!considerInactive && !w.enabled)
				continue;
			Vector3[] corners = w.localCorners;
			for (int j = 0; j < 4; j++)
			{
				Vector3 v = relativeTo.InverseTransformPoint(w.transform.TransformPoint(corners[j]));
				if (!any)
				{
					min = v;
					max = v;
					any = true;
				}
				else
				{
					min = new Vector3(Mathf.Min(min.x, v.x), Mathf.Min(min.y, v.y), Mathf.Min(min.z, v.z));
					max = new Vector3(Mathf.Max(max.x, v.x), Mathf.Max(max.y, v.y), Mathf.Max(max.z, v.z));
				}
			}
		}
		if (!any)
			return new Bounds(Vector3.zero, Vector3.zero);
		Bounds b = new Bounds(min, Vector3.zero);
		b.Encapsulate(max);
		return b;
	}

	// The part of the way a spring of that strength covers in deltaTime.
	internal static float SpringLerp(float strength, float deltaTime)
	{
		return 1f - (float)System.Math.Exp(-strength * deltaTime);
	}
}
