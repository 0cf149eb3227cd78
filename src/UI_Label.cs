/*
 * An empty component: Start and Update do nothing.
 */
using UnityEngine;

public class UI_Label : MonoBehaviour
{
	void Start ()
	{
	}
	
	void Update ()
	{
	}
}
