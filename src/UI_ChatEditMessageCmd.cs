/*
 * Edits a set of saved quick chat messages, each paired by index with an input field and a button.
 * InitEditCommend loads messages into the fields and buttons. On submit, SaveMessageCmd escapes
 * brackets and checks the text through ChattingManager. If the check fails it reverts the field to
 * its last saved text; otherwise it masks banned words and pushes the result to the field, its
 * default text, the simple chat view and the button. Clicking an entry copies that field's current
 * text into the chat input.
 */
using UnityEngine;
using System.Collections.Generic;

public class UI_ChatEditMessageCmd : MonoBehaviour {
	
	// Prohibited words [[##] --> filtering
	public List<UI_ChatMessageCmdButton> listBtns	= new List<UI_ChatMessageCmdButton>(); //∏ﬁΩ√¡ˆ πˆ∆∞ 
	public List<UIInput> listInputs					= new List<UIInput>();				   //∏ﬁΩ√¡ˆ ¿‘∑¬«—¿⁄ ø°µ™√¢				

	//  Method
	//---------------------
	public void InitEditCommend(Dictionary<int, string> _dicEditMessage)
	{
		// Messages are read by keys 0 to Count-1, so the dictionary needs consecutive keys from 0;
		// slots beyond either list's length are skipped.
		for (int i = 0; i < _dicEditMessage.Count; i++) 
		{
			if( listBtns.Count > i && listBtns[i] != null)
				listBtns [i].InitCommendBtn(_dicEditMessage[i], false);

			if (listInputs.Count > i && listInputs [i] != null) {
				UIInput inputFiled = listInputs [i];
				string message = _dicEditMessage [i];

				// defaultText holds the last accepted text, which SaveMessageCmd restores when a
				// later edit fails the check.
				listInputs [i].defaultText = message;
				inputFiled.value = message;
			}
		}
	}

	private void SaveMessageCmd(int _index)
	{
		if (listInputs.Count <= _index)
			return;

		if (listInputs[_index] == null)
			return;

		string message = listInputs [_index].value;

		// Collapses existing "[[##]" back to "[", then expands every "[" to "[[##]", so each
		// bracket ends up escaped once; "a[b" and "a[[##]b" both become "a[[##]b".
		message = message.Replace ("[[##]", "[").Replace ("[", "[[##]");

		bool isRes = true;
		// length OR ban check
		if (!ChattingManager.instance.CheckPossibleMessage(message))
		{
			CommonMethod.CreateEventOpenTooltip(CommonMethod.GetLocalText("IDS_System_Chat_Notice_011"));
			isRes = false;
		}

		// back to original message
		if (!isRes) {
			listInputs [_index].value = listInputs [_index].defaultText;
			return;

		} else { // save messge
			bool isFilteringWord = ChattingManager.instance.CheckProhibitedWords (message);

			// Prohibited words
			if (isFilteringWord) 
			{
				CommonMethod.CreateEventOpenTooltip(CommonMethod.GetLocalText("IDS_Slang_Word"));
				message = UI_Chatting.instance.chat_manager.ApplyProhibitedWords(message);
				listInputs [_index].value = message;
			}

			// The masked text becomes the new fallback for later failed edits.
			listInputs [_index].defaultText = message;

			if(UI_Chatting.instance != null && UI_Chatting.instance.obj_Chat_simple != null)
				UI_Chatting.instance.obj_Chat_simple.SaveMessageCmd(_index, message);

			if (listBtns.Count > _index && listBtns [_index] != null)
				listBtns [_index].InitCommendBtn (message, false);
		}

	}

	// ∏ﬁΩ√¡ˆ Commend πˆ∆∞ ≥ı«Æ ¿Œ«—¿⁄ ∫Œ∫– ∏Ú °⁄ ª©¡ÿ¥Ÿ. 
	private void ShowBtnMessage(int _index)
	{
		if (listInputs.Count <= _index)
			return;

		if (listInputs[_index] == null)
			return;

		// √§∆√ ¿‘∑¬ƒ≠ø° ¥ﬁæ∆¡‹
		if (UI_Chatting.instance != null) 
		{
			string message = listInputs [_index].value;

			UI_Chatting.instance.SetMyChat (message);
		}
	}

	//#### INPUT ####
	public void OnClick_Message_1 () {
		ShowBtnMessage (0);
	}

	public void OnClick_Message_2 () {
		ShowBtnMessage (1);
	}

	public void OnClick_Message_3 () {
		ShowBtnMessage (2);
	}

	public void OnClick_Message_4 () {
		ShowBtnMessage (3);
	}

	public void OnClick_Message_5 () {
		ShowBtnMessage (4);
	}
		
	public void OnSubmit_Input_1 () {
		SaveMessageCmd (0);

	}

	public void OnSubmit_Input_2 () {
		SaveMessageCmd (1);
	}
	public void OnSubmit_Input_3 () {
		SaveMessageCmd (2);
	}

	public void OnSubmit_Input_4 () {
		SaveMessageCmd (3);
	}
	public void OnSubmit_Input_5 () {
		SaveMessageCmd (4);
	}
}
