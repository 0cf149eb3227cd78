using UnityEngine;

/// <summary>
/// Weapon management screen; Activate has no effect yet.
/// </summary>
public class UI_WeaponManagement : MonoBehaviour {

    // Use this for initialization
    void Start ()
    {
	
	}
	
	// Update is called once per frame
	void Update ()
    {
	
	}

    public void Activate()
    {
        
    }
}
