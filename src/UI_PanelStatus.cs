using UnityEngine;

/// <summary>
/// This component has no behaviour. Its Start and Update are empty.
/// </summary>
public class UI_PanelStatus : MonoBehaviour {
    // Use this for initialization
    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
