/*
 * Types the smith's dialogue into a speech bubble one character at a time. A DIALOGUE_PAUSE_SETUP
 * event shows the bubble, takes the lines from GetBubbleSpeech and restarts the typing coroutine,
 * which removes each line as it finishes, pauses 2 seconds between lines and hides the bubble 5
 * seconds after the last.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// 대장장이 대사 말풍성
/// </summary>
public class UI_SmithyPanelSpeechBubble : MonoBehaviour {

	//UI Container 변화 데이터
	private NGUIContainer ui_container;
	//UI Widget
	const string LB_VALUE				= "SpriteBubble/Label";


	private IEnumerator Update;
	private string value = string.Empty;
	private List<char[]> lst_value = new List<char[]> ();

	void Awake() {

		//변화 데이터 Setup.
		ui_container = new NGUIContainer(transform);
		ui_container.GetNGUI<UILabel> (LB_VALUE);

		//이벤트 setup
		EventManager.EventObject eo;
		eo = EventManager.instance.CreateEventObject ((int)UI_SmithyManager.E_EVENT.DEFINE, (int)UI_SmithyManager.E_EVENT.DIALOGUE_PAUSE_SETUP, gameObject);
		eo.SetEventFunc (typeof(UI_SmithyManager).GetHashCode ()
		                 , (int)UI_SmithyManager.E_PANEL.NONE
		                 , new EventManager.EventFunc (EventSetPanel), true);

		gameObject.SetActive (false);
	}

	private void EventSetPanel(EventManager.EventParam param_) {

		UI_SmithyData ui_smithy_data = param_.param as UI_SmithyData;
		if (ui_smithy_data == null) return;

		// Activated before StartCoroutine, since Unity cannot start a coroutine on an inactive
		// GameObject and Awake leaves this one inactive.
		gameObject.SetActive (true);

		lst_value = ui_smithy_data.GetBubbleSpeech();

		if (Update != null) StopCoroutine (Update);
		Update = CoroutineUpdate ();
		StartCoroutine (Update);
	}

	private IEnumerator CoroutineUpdate() {

		int _index = 0;
		value = string.Empty;

		var _delay1 = new WaitForSeconds (2.0f);
		var _delay2 = new WaitForSeconds (0.01f);

		while (0 < lst_value.Count) {

			char _char = lst_value[0][_index++];

			// A tag from '[' to ']' is added in one step so markup never shows half-typed: for
			// "[b]Hi" the first step adds "[b]", then H and i follow one step each.
			if (_char == '[') {

				do {
					value += _char;
					_char = lst_value[0][_index++];

				} while (_char != ']');
			}

			value += _char;
			ui_container.GetNGUI<UILabel> (LB_VALUE).text = value;

			if (lst_value[0].Length <= _index) {

				lst_value.RemoveAt (0);
				_index = 0;
				value = string.Empty;
				yield return _delay1;

			} else yield return _delay2;
		}

		yield return new WaitForSeconds (5.0f);
		gameObject.SetActive (false);
	}
}
