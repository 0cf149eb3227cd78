/*
 * Mirrors a press on this button onto a child UIButton. Awake keeps the last UIButton found under
 * this object that isn't on the object itself, and OnPressListener sets that child to Pressed or
 * Normal.
 */
using UnityEngine;

public class UI_ButtonLinkChildUIButton : MonoBehaviour
{
	private UIButton child;


	public bool RequestParticipation = false;

	private void Awake()
	{
		UIButton[] _buttonArr = this.GetComponentsInChildren<UIButton>();
		for (int i = 0, j = _buttonArr.Length; i < j; ++i)
		{
			if (gameObject != _buttonArr[i].gameObject)
				child = _buttonArr[i];
		}
	}

	//Event
	void OnPressListener(GameObject btn, bool isPressed)
	{
		//부모의 버튼 모양을 차일드Normal  , 차일드Pressed 모양으로
		if (isPressed)
		{
			child.SetState(UIButtonColor.State.Pressed,true);
		}
		else
		{
			child.SetState(UIButtonColor.State.Normal,true);
		}

	}


	void OnClickTeamManagement(GameObject btn)
	{
	}
	public void OnClickGuild()
	{

	}
}
