using UnityEngine;

/// <summary>
/// Empty panel; it holds no state and does nothing.
/// </summary>
public class UI_GuildStrengthPanelMyMaterial : MonoBehaviour {

	// Use this for initialization
	void Start () {
	}
    
	// Update is called once per frame
	void Update () {
	}
}
