/*
 * Scroll row with level, nickname and entry widgets and a stored nick_name string.
 */
using UnityEngine;

public class UI_ScrollItemSelectGuildMemberParticipated : MonoBehaviour {

	public UILabel label_level;
	public UILabel label_nickname;
	public UISprite sprite_entry;

	public string nick_name;

	public void OnClickCheck()
	{

	}

	public void OnClickUnCheck()
	{

	}
}
