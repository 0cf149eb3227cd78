using UnityEngine;
using System.Collections.Generic;

public class TowerManager : MonoBehaviour {

    public List<GameObject> lst_tower;

	// Use this for initialization
	void Start () {
        
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    /// <summary>
    /// Entries that are unassigned or destroyed are skipped through Unity's object null check.
    /// </summary>
    public void ActiveTower()
    {
        for (int i = 0; i < lst_tower.Count; i++)
        {
            if (lst_tower[i])
                lst_tower[i].SetActive(true);
        }
    }
}
