using UnityEngine;

/// <summary>
/// Holds the member sort type this button stands for; it has no behaviour of its own.
/// </summary>
public class UI_GuildPanelMyGuildJoinedSortButton : MonoBehaviour {

	public UI_GuildManager.GuildMemberSortType sort_type;

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
