using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Unity saves enum fields by number, so order matters.
/// </summary>
public enum AI_TYPE
{
	SINGLE,		//一人用
	PVE,		//対人用
}
