/*
 * Lobby component whose empty Awake holds no state or behavior.
 */
using UnityEngine;
public class UI_WorldMap_Lobby : MonoBehaviour {
	private void Awake () {
	}
}
