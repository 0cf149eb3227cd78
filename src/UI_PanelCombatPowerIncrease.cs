/*
 * Plays a combat-power gain popup in one of two layouts, normal or level-up, chosen per open
 * event. Awake caches both toggle targets, the normal frame's home position and an inventory
 * position, and registers EventOpen and EventClose for the combat-power appear and close ids.
 * EventOpen writes the new total, restarts the count-up coroutine and replays the chosen layout's
 * scale and alpha tweens. The coroutine raises the close event two seconds after counting ends,
 * and EventClose restores the frame's position and hides the panel.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

#region 전투력 상승 이펙트 UI
public class UI_PanelCombatPowerIncrease : MonoBehaviour
{
	/// <summary>
	/// Open-event payload: combat_power is shown as the total, creased_combatpower is what the
	/// count-up climbs to, isLevelup picks the layout and isInven moves the normal frame.
	/// </summary>
	public class EventParamCombatPowerIncrease : EventManager.EventParam
	{
		public int combat_power;
		public int creased_combatpower;
		public bool isInven;
		public bool isLevelup;
		public Vector3 vec_custom_pos;

		public void SetInfo(int combat_power_, int creased_combatpower_, bool isInven_, bool isLevelup_)
		{
			combat_power = combat_power_;
			creased_combatpower = creased_combatpower_;
			isInven = isInven_;
			isLevelup = isLevelup_;
		}
	}

	private NGUIContainer ui_container;
	private Transform Frame;
	private Transform Frame_LevelUP;

	private const string LB_COMBAT_POWER = "LabelCombatPower";
	private const string LB_INCREASED_COMBAT_POWER = "LabelIncreasedCombatPower";
	private const string TS_FRAME = "SpriteFrame";
	private const string TA_FRAME = "SpriteFrame/Label";
	private const string OBJ_INVEN_POS = "Obj_InvenPos";
	private const string LB_COMBAT_POWER_LEVELUP = "LabelCombatPower_LevelUP";
	private const string LB_INCREASED_COMBAT_POWER_LEVELUP = "LabelIncreasedCombatPower_LevelUP";
	private const string TS_FRAME_LEVELUP = "SpriteFrame_LevelUP";
	private const string TA_FRAME_LEVELUP = "SpriteFrame_LevelUP/Label_LevelUP";

	/// <summary>
	/// Handle to the running count-up, kept so a new open can stop it before starting another.
	/// </summary>
	private IEnumerator IncreaseCoroutine;
	private Vector3 vec_org_pos;
	private Vector3 vec_inven_pos;

	private void Awake()
	{
		ui_container = new NGUIContainer(transform);

		ui_container.GetNGUI<UILabel>(LB_COMBAT_POWER);
		ui_container.GetNGUI<UILabel>(LB_INCREASED_COMBAT_POWER);
		ui_container.GetNGUI<TweenScale>(TS_FRAME);
		ui_container.GetNGUI<TweenAlpha>(TA_FRAME);

		ui_container.GetNGUI<UILabel>(LB_COMBAT_POWER_LEVELUP);
		ui_container.GetNGUI<UILabel>(LB_INCREASED_COMBAT_POWER_LEVELUP);
		ui_container.GetNGUI<TweenScale>(TS_FRAME_LEVELUP);
		ui_container.GetNGUI<TweenAlpha>(TA_FRAME_LEVELUP);


		Frame = transform.Find("Frame/SpriteFrame").GetComponent<Transform>();
		// The level-up toggle target is the level-up label node, not its SpriteFrame_LevelUP
		// parent; EventOpen switches between this and Frame.
		Frame_LevelUP = transform.Find("Frame/SpriteFrame_LevelUP/Label_LevelUP").GetComponent<Transform>();

		EventManager.EventObject event_object = null;
		event_object = EventManager.instance.CreateEventObject((int)EventManager.eEventGroup.WINDOW, (int)EventManager.eEventID.WINDOW_COMBATPOWER_APPEAR, gameObject);
		event_object.SetEventFunc(typeof(UI_Common).GetHashCode(), 0, EventOpen, true);

		event_object = EventManager.instance.CreateEventObject((int)EventManager.eEventGroup.WINDOW, (int)EventManager.eEventID.WINDOW_COMBATPOWER_CLOSE, gameObject);
		event_object.SetEventFunc(typeof(UI_Common).GetHashCode(), 0, EventClose, true);

		vec_org_pos = new Vector3();
		// Home position of the normal frame, restored by EventClose so an inventory-placed popup
		// does not stay moved.
		vec_org_pos = ui_container.GetNGUI<TweenScale>(TS_FRAME).gameObject.transform.localPosition;

		vec_inven_pos = new Vector3();
		vec_inven_pos = ui_container.GetNGUI<Transform>(OBJ_INVEN_POS).localPosition;

		Frame.gameObject.SetActive(true);
		Frame_LevelUP.gameObject.SetActive(false);
	}

	private void EventOpen(EventManager.EventParam param_)
	{
		EventParamCombatPowerIncrease param = param_ as EventParamCombatPowerIncrease;
		if (param == null)
		{
			return;
		}

		gameObject.SetActive(true);

		if (param.isLevelup)
		{
			Frame.gameObject.SetActive(false);
			Frame_LevelUP.gameObject.SetActive(true);

			ui_container.GetNGUI<UILabel>(LB_COMBAT_POWER_LEVELUP).text = param.combat_power.ToString();
			// Without stopping the old coroutine it would keep writing the labels and raise its
			// own close two seconds later, cutting the new popup short.
			if (IncreaseCoroutine != null)
			{
				StopCoroutine(IncreaseCoroutine);
			}
			IncreaseCoroutine = CoroutineIncreaseCombatPower(param.creased_combatpower, param.isLevelup);
			StartCoroutine(IncreaseCoroutine);
			ui_container.GetNGUI<TweenScale>(TS_FRAME_LEVELUP).ResetToBeginning();
			ui_container.GetNGUI<TweenAlpha>(TA_FRAME_LEVELUP).ResetToBeginning();
			ui_container.GetNGUI<TweenScale>(TS_FRAME_LEVELUP).PlayForward();
			ui_container.GetNGUI<TweenAlpha>(TA_FRAME_LEVELUP).PlayForward();
		}
		else
		{
			Frame.gameObject.SetActive(true);
			Frame_LevelUP.gameObject.SetActive(false);

			// Only the normal layout is repositioned; the level-up layout stays where it is.
			if (param.isInven)
			{
				ui_container.GetNGUI<TweenScale>(TS_FRAME).gameObject.transform.localPosition = vec_inven_pos;
			}
			else
			{
				ui_container.GetNGUI<TweenScale>(TS_FRAME).gameObject.transform.localPosition = vec_org_pos;
			}

			ui_container.GetNGUI<UILabel>(LB_COMBAT_POWER).text = param.combat_power.ToString();
			if (IncreaseCoroutine != null)
			{
				StopCoroutine(IncreaseCoroutine);
			}
			IncreaseCoroutine = CoroutineIncreaseCombatPower(param.creased_combatpower);
			StartCoroutine(IncreaseCoroutine);
			ui_container.GetNGUI<TweenScale>(TS_FRAME).ResetToBeginning();
			ui_container.GetNGUI<TweenAlpha>(TA_FRAME).ResetToBeginning();
			ui_container.GetNGUI<TweenScale>(TS_FRAME).PlayForward();
			ui_container.GetNGUI<TweenAlpha>(TA_FRAME).PlayForward();
		}
	}

	private void EventClose(EventManager.EventParam param_)
	{
		ui_container.GetNGUI<TweenScale>(TS_FRAME).gameObject.transform.localPosition = vec_org_pos;
		gameObject.SetActive(false);
	}

	private void InvokeClosePanel()
	{
		EventManager.instance.CreateEventRegister((int)EventManager.eEventGroup.WINDOW, (int)EventManager.eEventID.WINDOW_COMBATPOWER_CLOSE, EventManager.eEventDisseminate.None);
	}

	/// <summary>
	/// Counts the gain label up digit by digit from the lowest, 0.05 seconds per step. For 123:
	/// ones digit 3 gives 1, 2, 3; tens digit 2 gives 13, 23; hundreds digit 1 gives 123, then the
	/// loop ends. A zero or negative gain skips counting and goes straight to the wait.
	/// </summary>
	private IEnumerator CoroutineIncreaseCombatPower(int increase_, bool _IsLevelUp = false)
	{
		int _value = 0;	//증가시킬 수치 점점 증가
		int _count = 0; // 증가 횟수
		int _a = 0;
		int _temp = 0;	// 차준 1, 10, 100, 1000
		WaitForSeconds delay = new WaitForSeconds(0.05f);
		// Ends once the processed digits add up to increase_; zero digits only advance _count, so
		// 100 takes a single visible step.
		while (_value < increase_)
		{
			_temp = (int)Mathf.Pow((float)10, _count);
			_a = (increase_ / _temp) % 10;
			for (int i = 0; i < _a; ++i)
			{
				_value += _temp;
				if (!_IsLevelUp)
				{
					ui_container.GetNGUI<UILabel>(LB_INCREASED_COMBAT_POWER).text = _value.ToString();
				}
				else
				{
					ui_container.GetNGUI<UILabel>(LB_INCREASED_COMBAT_POWER_LEVELUP).text = _value.ToString();
				}
				yield return delay;
			}
			_count++;
		}

		// Hold the final number for two seconds, then request the close event.
		WaitForSeconds WaitCloseUI = new WaitForSeconds(2f);
		yield return WaitCloseUI;
		InvokeClosePanel();
	}





}


#endregion
