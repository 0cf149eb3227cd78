/*
 * Declares a component type with no members, so it adds no behavior.
 */
using UnityEngine;

public class UI_WebView : MonoBehaviour
{
}
