/*
 * An empty component whose Start and Update do nothing.
 */
using UnityEngine;

public class UI_SmithyFXSuccess : MonoBehaviour
{
	void Start ()
	{
	
	}
	
	void Update ()
	{
	
	}
}
