// Stand-in for NGUI's UIEventTrigger: runs its lists on click, press, release and drag-over.
using System.Collections.Generic;
using UnityEngine;

public class UIEventTrigger : MonoBehaviour
{
	public List<EventDelegate> onClick = new List<EventDelegate>();
	public List<EventDelegate> onPress = new List<EventDelegate>();
	public List<EventDelegate> onRelease = new List<EventDelegate>();
	public List<EventDelegate> onDragOver = new List<EventDelegate>();

	void Run(List<EventDelegate> list)
	{
		if (!enabled)
			return;
		// NGUI sets UIEventTrigger.current while the list runs; this stub has none.
		EventDelegate.Execute(list);
	}

	void OnClick()
	{
		Run(onClick);
	}

	void OnPress(bool pressed)
	{
		Run(pressed ? onPress : onRelease);
	}

	void OnDragOver(GameObject go)
	{
		Run(onDragOver);
	}
}
