/*
 * Hooks the pause button so each click raises the common open-confirm-popup event through
 * EventManager, with no dissemination.
 */
using UnityEngine;

public class UI_InGamePause : MonoBehaviour
{
	NGUIContainer	    ui_container;
	
	const string		BT_PAUSE	    = "PauseButton";
	
	void Awake()
	{
		ui_container = new NGUIContainer(transform);

		// BT_PAUSE : 일시중지 버튼. 클릭 시 일시중지 팝업
		ui_container.GetNGUI<UIButton>(BT_PAUSE).onClick.Add(new EventDelegate(() =>
		{
			EventManager.instance.CreateEventRegister((int)eHashStringTableCategory.COMMON, (int)eHashStringCommon.EVENT_OPEN_POPUP_CONFIRM, EventManager.eEventDisseminate.None);
		}));
	}
}
