// Stand-in for NGUI's UIWidgetContainer: the base of interactive controls.
using UnityEngine;

public abstract class UIWidgetContainer : MonoBehaviour
{
}
