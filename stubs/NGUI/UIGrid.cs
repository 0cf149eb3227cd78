// Stand-in for NGUI's UIGrid: places its active children in rows of cells when repositioned.
using System.Collections.Generic;
using UnityEngine;

public class UIGrid : MonoBehaviour
{
	public float cellWidth = 200f;
	public float cellHeight = 200f;
	// Cells in one row; 0 puts all in one row.
	public int maxPerLine;
	public bool repositionNow;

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

	// The active children, in order.
	public BetterList<Transform> GetChildList()
	{
		Transform t = transform;
		BetterList<Transform> list = new BetterList<Transform>();
		for (int i = 0; i < t.childCount; i++)
		{
			Transform child = t.GetChild(i);
			if (child.gameObject.activeSelf)
				list.Add(child);
		}
		return list;
	}

	// The active child at the index, or null past the last.
	public Transform GetChild(int index)
	{
		BetterList<Transform> list = GetChildList();
		return index >= 0 && index < list.size ? list[index] : null;
	}

	public void Reposition()
	{
		repositionNow = false;
		BetterList<Transform> list = GetChildList();
		for (int i = 0; i < list.size; i++)
		{
			int x = maxPerLine > 0 ? i % maxPerLine : i;
			int y = maxPerLine > 0 ? i / maxPerLine : 0;
			Transform t = list[i];
			t.localPosition = new Vector3(cellWidth * x, y == 0 ? 0f : -cellHeight * y, t.localPosition.z);
		}
	}
}
