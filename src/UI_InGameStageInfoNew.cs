/*
 * Stage-name label that appears when UI_SET_STAGE_INFO arrives and shows the string sent with it.
 * The label is looked up in Awake, and the event is registered in Start.
 */
using UnityEngine;

public class UI_InGameStageInfoNew : MonoBehaviour
{
	private NGUIContainer	ui_container;

	// >> UI Name
	private const	string	LB_STAGE_NAME = "LabelStageName";
	

	//=============================================================================
	void	Awake()
	{
		ui_container = new NGUIContainer(this.transform);
		ui_container.GetNGUI<UILabel>(LB_STAGE_NAME);
	}

	//=============================================================================
	//	Use this for initialization
	void Start () 
	{
		// Registration waits until Start, after Awake has built ui_container, so EventSetInfo
		// always finds the container.
		RegisterEvent();
	}
	
	//=============================================================================
	private void	RegisterEvent()
	{
		EventManager.EventObject		event_object = EventManager.instance.CreateEventObject((int)EventManager.eGameEvent.GE_IN_GAME_UI, (int)InGameManager.InGameEvent.UI_SET_STAGE_INFO, gameObject);
		event_object.SetEventFunc(typeof(InGameManager).GetHashCode(), (int)InGameManager.InGameState.INIT, EventSetInfo, true);
	}

	//=============================================================================
	private void	EventActivate( EventManager.EventParam param_ )
	{
		gameObject.SetActive( true );
	}

	//=============================================================================
	private void	EventInActive( EventManager.EventParam param_ )
	{
		gameObject.SetActive( false );
	}

	//=============================================================================
	private void	EventSetInfo( EventManager.EventParam param_ )
	{
		// The raw param is concatenated into the log, so a null param appears as empty text.
		LogMgr.Log(LogEnum.Default, "UI_InGameStageInfoNew EventSetInfo Stage Name : " + param_.param);

		gameObject.SetActive(true);

		// A param that is not a string sets the label text to null.
		ui_container.GetNGUI<UILabel>(LB_STAGE_NAME).text = param_.param as string;
	}
}
