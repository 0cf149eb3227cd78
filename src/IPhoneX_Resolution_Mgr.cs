/*
 * Holds an inspector-chosen component type and pivot direction, with a relative pivot of 0.05 and
 * an absolute pivot of 72.
 */
using UnityEngine;

public class IPhoneX_Resolution_Mgr : MonoBehaviour
{
	public enum ComponentType
	{
		NONE = 0,
		ANCHOR,
		WIDGET,
		SPRITE,
	}
	public enum PivotDirection
	{
		NONE = 0,
		LEFT,
		RIGHT,
		CENTER,
	}

	public ComponentType type;
	public PivotDirection dir;

	private float RELATIVE_PIVOT = 0.05f;
	private int ABSOLUTE_PIVOT = 72;

	void Start()
	{
	}
}
