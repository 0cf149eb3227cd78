using UnityEngine;
using System.Collections.Generic;

public class UI_ChatMessageCommend : MonoBehaviour {
	// Commend Message
	public List<UI_ChatMessageCmdButton> listBtns	= new List<UI_ChatMessageCmdButton>(); //∏ﬁΩ√¡ˆ πˆ∆∞ 

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Indices of listBtns are looked up directly as dictionary keys, so keys must run from 0
	/// upward without gaps.
	/// </summary>
	public void InitCommend(Dictionary<int, string> _dicEditMessage)
	{
		for (int i = 0; i < listBtns.Count; i++) 
		{
			if (_dicEditMessage.Count <= i)
				continue;

			if( listBtns[i] != null)
				listBtns [i].InitCommendBtn (_dicEditMessage[i], true);
		}
	}
}
