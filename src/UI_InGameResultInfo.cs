/*
 * Shows a result screen for a guild war enemy attack: on the RESULT state or a finished popup open
 * it activates, wraps the RES_GUILDWAR_ENEMY_ATTACK_RESULT payload in a new StageResultInfo and
 * hands it to the UI_SequenceManager, which this component steps from its own Update.
 */
using UnityEngine;

public class UI_InGameResultInfo : MonoBehaviour
{
	UI_SequenceManager	sequence_manager;
	NGUIContainer		ui_container;

	const string		BT_EXIT				= "btn_exit";

	void Awake()
	{
		sequence_manager = GetComponent<UI_SequenceManager>();
		ui_container = new NGUIContainer(transform);

		ui_container.GetNGUI<UIButton>(BT_EXIT).onClick.Add(new EventDelegate(() =>
		{
			EventManager.instance.CreateEventRegister((int)eHashStringTableCategory.COMMON, (int)eHashStringCommon.EVENT_STAGE_SELECT_SCENE_GO, EventManager.eEventDisseminate.None);
		}));

		RegisterEvent();
	}

	/// <summary>
	/// Calls the sequence manager's Update once per frame, and only while this component is active
	/// and enabled.
	/// </summary>
	void Update()
	{
		if (sequence_manager != null)
		{
			sequence_manager.Update();
		}
	}

	void RegisterEvent()
	{
		EventManager.EventObject			EventCallback = EventManager.instance.CreateEventObject((int)eHashStringTableCategory.COMMON, (int)eHashStringCommon.EVENT_IN_GAME_STATE_CHANGED, gameObject);

		EventCallback.SetEventFunc(typeof(InGameManager).GetHashCode(), (int)InGameManager.eState.RESULT, EventActivate, true);
		EventCallback.SetEventFunc(typeof(InGameManager).GetHashCode(), (int)InGameManager.eState.RESULT, EventInActivate, false);

		EventCallback = EventManager.instance.CreateEventObject((int)eHashStringTableCategory.COMMON, (int)eHashStringCommon.EVENT_POPUP_OPEN_FINISHED, gameObject);

		EventCallback.SetEventFunc(typeof(InGameManager).GetHashCode(), (int)InGameManager.eState.BASE, EventActivate, true);

		EventCallback = EventManager.instance.CreateEventObject((int)eHashStringTableCategory.COMMON, (int)eHashStringCommon.EVENT_POPUP_CLOSE_FINISHED, gameObject);

		EventCallback.SetEventFunc(typeof(InGameManager).GetHashCode(), (int)InGameManager.eState.BASE, EventInActivate, true);


	}

	void EventActivate(EventManager.EventParam param_)
	{
		gameObject.SetActive(true);

		if (sequence_manager != null)
		{
            // A payload of another type becomes null here and is handed to StageResultInfo.SetData
            // as is.
            RES_GUILDWAR_ENEMY_ATTACK_RESULT result = param_.param as RES_GUILDWAR_ENEMY_ATTACK_RESULT;

            // A fresh StageResultInfo is built on every activation.
            CommonClass.StageResultInfo resultInfo = new CommonClass.StageResultInfo();
            resultInfo.SetData(result);

            sequence_manager.SetData(resultInfo, true);
			sequence_manager.Activate();
		}
	}

	void EventInActivate(EventManager.EventParam param_)
	{
		gameObject.SetActive(false);
	}
}
