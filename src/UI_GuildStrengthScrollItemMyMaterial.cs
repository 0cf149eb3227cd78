/*
 * Plain class, not a component; its Start and Update bodies are empty.
 */
using UnityEngine;

public class UI_GuildStrengthScrollItemMyMaterial {

	void Start () {
	
	}

	void Update () {
	
	}
}
