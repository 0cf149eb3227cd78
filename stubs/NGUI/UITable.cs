// Stand-in for NGUI's UITable: places its active children, each as big as its widgets, in rows of `columns` when repositioned.
using System.Collections.Generic;
using UnityEngine;

public class UITable : MonoBehaviour
{
	// Children in one row; 0 puts all in one row.
	public int columns;
	public Vector2 padding = Vector2.zero;
	public bool repositionNow;

	// The active children, in order.
	public List<Transform> children
	{
		get
		{
			List<Transform> list = new List<Transform>();
			Transform t = transform;
			for (int i = 0; i < t.childCount; i++)
			{
				Transform child = t.GetChild(i);
				if (child.gameObject.activeSelf)
					list.Add(child);
			}
			return list;
		}
	}

	void Start()
	{
		Reposition();
	}

	void Update()
	{
		if (repositionNow)
		{
			repositionNow = false;
			Reposition();
		}
	}

	// Left to right, top to bottom: each child's widgets start at the cursor; a row is as tall as its tallest child.
	public void Reposition()
	{
		repositionNow = false;
		List<Transform> list = children;
		float x = 0f;
		float y = 0f;
		float rowHeight = 0f;
		for (int i = 0; i < list.Count; i++)
		{
			if (columns > 0 && i > 0 && i % columns == 0)
			{
				x = 0f;
				y -= rowHeight + padding.y * 2f;
				rowHeight = 0f;
			}
			Transform t = list[i];
			Bounds b = NGUIMath.CalculateRelativeWidgetBounds(t, true);
			Vector3 scale = t.localScale;
			Vector3 min = Vector3.Scale(b.min, scale);
			Vector3 max = Vector3.Scale(b.max, scale);
			t.localPosition = new Vector3(x + padding.x - min.x, y - padding.y - max.y, t.localPosition.z);
			x += (max.x - min.x) + padding.x * 2f;
			rowHeight = Mathf.Max(rowHeight, max.y - min.y);
		}
	}
}
