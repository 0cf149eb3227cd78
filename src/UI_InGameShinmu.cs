using UnityEngine;

/// <summary>
/// Both methods have empty bodies.
/// </summary>
public class UI_InGameShinmu : MonoBehaviour
{	
	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
}
