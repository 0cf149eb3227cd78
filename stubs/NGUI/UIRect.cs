// Stand-in for NGUI's UIRect: the base of widgets and panels, holding an alpha and knowing the one above.
using UnityEngine;

public abstract class UIRect : MonoBehaviour
{
	public abstract float alpha { get; set; }

	// The nearest widget or panel above this one.
	public UIRect parent
	{
		get
		{
			Transform p = transform.parent;
			return (object)p != null ? p.GetComponentInParent<UIRect>() : null;
		}
	}
}
