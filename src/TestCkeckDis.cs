/*
 * Each frame shows spawned monsters within _dis of the tagged player and hides those farther away.
 * Until a player exists, it looks up the player by tag again every frame.
 */
using UnityEngine;

public class TestCkeckDis : MonoBehaviour {

    GameObject _Player;
    public float _dis = 10;

	// Use this for initialization
	void Start () {
        _Player = GameObject.FindGameObjectWithTag("Player");
	}
	
	// Update is called once per frame
	void Update () {

        if (_Player != null)
        {
            GameObject[] activeMonster = SpawnManager.instance.GetActivateMonster();

            for (int i = 0; i < activeMonster.Length; i++)
            {
                // With _dis 10, a monster 12 units away is hidden and one exactly 10 away is
                // shown. The activeSelf checks skip SetActive when the state already matches.
                if (Vector3.Distance(_Player.transform.position, activeMonster[i].transform.position) > _dis)
                {
                    if (activeMonster[i].activeSelf)
                        activeMonster[i].SetActive(false);
                }
                else
                {
                    if (!activeMonster[i].activeSelf)
                        activeMonster[i].SetActive(true);
                }

            }
        }
        else
        {
            _Player = GameObject.FindGameObjectWithTag("Player");
        }

	}
}
