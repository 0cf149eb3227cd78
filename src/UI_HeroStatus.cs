using UnityEngine;

/// <summary>
/// Empty subclass. All of its behaviour comes from UI_Status.
/// </summary>
public class UI_HeroStatus : UI_Status {


	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {

	}

}
