/*
 * Drives one quick chat message button. With bubble mode on, a short tap sends its message, and
 * holding it past pressTime shows a speech-bubble preview instead. OnPress records press and
 * release, and Update adds up hold time while pressed. On release, the hold time decides between
 * sending and closing the preview, then the timer is reset.
 */
using UnityEngine;

public class UI_ChatMessageCmdButton : MonoBehaviour {
	private UI_SpeechBubble speechBubble;
	private bool isInit;
	private string message;
	private bool isUseBubble;


	// bubble preview state
	private bool isShowPreviewMessage;

	// record button pressed time
	private bool isPress;
	private float pressTime;
	private float curTime;

	void Awake()
	{
		// Linking the speech bubble is left to the first InitCommendBtn call.
		ResetCommendBtn();
		isInit = false;
	}

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if (!isUseBubble)
			return;

		if (isPress) {
			// Once the preview is open and the timer is past pressTime, later frames leave here;
			// with pressTime 0.5 and about 0.016 s per frame, the bubble opens roughly 32 frames
			// into a hold.
			if (isShowPreviewMessage && curTime > pressTime)
				return;

			if (curTime < pressTime) {
				curTime += Time.deltaTime;
			} else {
				isShowPreviewMessage = true;
				OpenPriviewMessage ();
			}
		}
	}

	// ¿Ã∫•∆Æ∏¶ πﬁæ∆º≠ √ ±‚»≠ «ÿæﬂ«œ¥¬±Ó??
	public void InitCommendBtn(string _message, bool _isUseBubble)
	{
		if (!isInit)
			InitObjectLink ();

		isUseBubble = _isUseBubble;

		// With the bubble off, any open preview is hidden, and Update and OnPress ignore input.
		if (!isUseBubble) {
			ClosePriviewMessage ();
		}

		message = _message;
	}

	public void ResetCommendBtn()
	{
		pressTime	= 0.5f;
		curTime		= 0;
		isShowPreviewMessage		= false;
	}

	private void InitObjectLink()
	{
		Transform obj = gameObject.transform.Find("UI_SpeechBubble");
		if (obj != null) {
			speechBubble = obj.GetComponent<UI_SpeechBubble>();
		}

		ClosePriviewMessage ();

		isInit = true;
	}

	// show speech bubble for chat message
	private void OpenPriviewMessage()
	{
		Color txtColor = Color.white;
		if(UI_Chatting.instance != null)
			txtColor = CommonMethod.GetChatTextColor ((int)UI_Chatting.instance.curTab);

		if(speechBubble != null)
			speechBubble.InitSpeechBubble (message, txtColor); //±Ê¿Ã ¡ﬂø‰«‘. //º≠¿ÃπÆ∞®¿Œ¡‹ 
	}

	// close speech bubble
	private void ClosePriviewMessage()
	{
		if (speechBubble != null)
			speechBubble.ShowBubble (false);
	}

	// send chat message as normal
	private void SendPriviewChatMessage(string _message)
	{
		// While the player is under a chat punishment, only a tooltip with the remaining time is
		// shown and nothing is sent.
		if (UI_Chatting.instance.isPunishment == true) 
		{
			// remaining time display on chat forbidden message
			string mess = UI_Chatting.instance.remainPunishment.ToString() + CommonMethod.GetLocalText("IDS_System_Chat_Notice_013");
			CommonMethod.CreateEventOpenTooltip(mess);
			return;
		}

		bool isFilteringWord = ChattingManager.instance.CheckProhibitedWords (message);

		// Prohibited words
		if (isFilteringWord) 
		{
			CommonMethod.CreateEventOpenTooltip(CommonMethod.GetLocalText("IDS_Slang_Word"));
			// Banned words are masked, not blocked, and the masked text is stored back into
			// message.
			message = UI_Chatting.instance.chat_manager.ApplyProhibitedWords(message);
		}

		if (UI_Chatting.instance != null) 
		{
			UI_Chatting.instance.SetMyChat (message);
		}
			
	}

	public void OnPress(bool isDown)
	{
		if (!isUseBubble)
			return;

		isPress = isDown;

		if (!isPress) {
			if (isUseBubble) {
				// Released before pressTime counts as a tap and sends; a longer hold only closes
				// the preview.
				if (curTime < pressTime) {
					SendPriviewChatMessage (message);
					ResetCommendBtn ();
				} else {
					if (isShowPreviewMessage)
						ClosePriviewMessage ();

					ResetCommendBtn ();
				}
			} else {
				SendPriviewChatMessage (message);
			}
		}
	}
}
