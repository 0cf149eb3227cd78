using UnityEngine;

/// <summary>
/// Weapon skill level-up screen with no behaviour.
/// </summary>
public class UI_WeaponSkillLevelUp : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
