/*
 * On a click, posts guild-war event id 9 with a null payload, built and registered in two explicit
 * steps.
 */
using UnityEngine;

/// <summary>
/// ギルド戦 的選択入力背景パネル.
/// 背景を触ると +_* なイベントが呼ばれてしまうので、パネルにコンポーネントをつけてガードしてあげる.
/// </summary>
public class UI_GuildWarBackPanelInput : MonoBehaviour
{
	public void CreateEventOnClick()
	{
		EventManager.Event e = EventManager.instance.CreateEvent(
			8/*GuildWar*/,
			9,
			EventManager.eEventDisseminate.None );
		e.event_param = EventManager.instance.CreateEventParam<EventManager.EventParam>();
		e.event_param.param = null;
		EventManager.instance.RegisterEvent( e );
	}
}
