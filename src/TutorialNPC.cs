/*
 * Shows the tutorial talk box while a player-tagged collider is inside this trigger and hides it
 * on exit, doing nothing when no TutorialManager instance exists.
 */
using UnityEngine;

public class TutorialNPC : MonoBehaviour {
	
	private string playerTag = "Player";
	
	public void OnTriggerEnter(Collider col){
		if (!PlayerCheck(col)) return;
		if (TutorialManager.instance != null)	TutorialManager.instance.NPC_TalkBoxActive(true);
	}//..

	
	public void OnTriggerExit(Collider col){
		if (!PlayerCheck(col)) return;
		if (TutorialManager.instance != null)	TutorialManager.instance.NPC_TalkBoxActive(false);
	}//..
	
	
	
	private bool PlayerCheck(Collider col){
		if (!col.gameObject.CompareTag(playerTag)) return false;
		// In FIELD and LOBBY scenes the collider must also carry the matching controller
		// component; any other scene type passes on the tag alone.
		switch(GlobalUtil.GetApplicationLoaded_SceneType(null)){
			case E_SceneType.FIELD: if (col.gameObject.GetComponent<WorldMap_PC_Controller>() == null) return false; break;
			case E_SceneType.LOBBY: if (col.GetComponent<WorldMap_PC_LobbyController>() == null) return false; break;
		}//..
		return true;
	}//..

	
}//Class..
