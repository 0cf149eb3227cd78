/*
 * Makes a drag marker follow the mouse while active and report which tower it passes over. Event
 * id 7 shows it and starts a follow coroutine, the "!7" key hides it, and trigger enter and exit
 * post the tower's index.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// ギルド戦のドラッグ時のドラッグ ゲームオブジェクト.
/// </summary>
public class UI_GuildWarDraggingItem : MonoBehaviour
{
	private Camera myCamera;

	//-------------------------------------------------
	// Common

	private void Awake()
	{
		RegisterEvent();

		// Requires an object at "UI Root/Camera" with a Camera; the follow loop converts mouse
		// positions through it.
		myCamera = GameObject.Find("UI Root/Camera").GetComponent<Camera>();
	}

	private void Update ()
	{

	}

    /// <summary>
    /// OnTriggerEnterBattleFieldLocator.
    /// ・ドラッグ中のコライダーが対象を通過します
    /// </summary>
    /// <param name="other">Other.</param>
    void OnTriggerEnter(Collider other)
	{
		// コライダーの接触判定
		LogMgr.Log(LogEnum.Default, "OnTriggerEnter : {0}", other.name);

		// Only colliders carrying a tower component count; anything else is ignored without an
		// event.
		var location = other.GetComponent<UI_GuildWarAllocatedTower>();
		if (location == null)
		{
			return;
		}
		// Enter posts id 32 and exit posts id 33, both with the tower's index, so a listener can
		// track the tower currently under the marker.
		var e = EventManager.instance.CreateEventRegister(8/*GuildWar*/, 32, EventManager.eEventDisseminate.None);
		e.event_param.param = location.index;
	}

    /// <summary>
    /// OnTriggerExitBattleFieldLocator.
    /// ・ドラッグ中のコライダーが対象から離れたタイミング
    /// </summary>
    /// <param name="other">Other.</param>
    void OnTriggerExit(Collider other)
	{
		// コライダーの接触判定
		LogMgr.Log(LogEnum.Default, "OnTriggerExit : {0}", other.name);

		var location = other.GetComponent<UI_GuildWarAllocatedTower>();
		if (location == null)
		{
			return;
		}
		var e = EventManager.instance.CreateEventRegister(8/*GuildWar*/, 33, EventManager.eEventDisseminate.None);
		e.event_param.param = location.index;
	}
	private void RegisterEvent()
	{
		EventManager.EventObject e;
		e = EventManager.instance.CreateEventObject( EventManager.eEventPerformer.GUILDWAR_MANAGER, EventManager.eEventPerformer.UI_GUILD_WAR_PANEL, gameObject );
		e.SetEventFunc( typeof( UI_GuildWarManager ).GetHashCode(), 7, EventActivate, true );

		e = EventManager.instance.CreateEventObject( EventManager.eEventPerformer.GUILDWAR_MANAGER, EventManager.eEventPerformer.UI_GUILD_WAR_PANEL, gameObject );
			// EventInActivate is bound under the string key "!7", not the numeric id 7 used for
			// EventActivate.
			e.SetEventFunc( typeof( UI_GuildWarManager ).GetHashCode(), "!" + 7.ToString(), EventInActivate );
	}
	private void EventActivate( EventManager.EventParam event_param_ )
	{
		gameObject.SetActive( true );
		// The object must be active before StartCoroutine, as Unity refuses to start coroutines on
		// an inactive object.
		StartCoroutine (CoroutineMovingObject());
	}

	private void EventInActivate( EventManager.EventParam event_param_ )
	{
		// Deactivating the object stops every coroutine running on this behaviour in Unity, so the
		// follow loop ends here.
		gameObject.SetActive( false );
		StopCoroutine ("CoroutineMovingObject");
	}

	private IEnumerator CoroutineMovingObject()
	{
		for (;;)
		{
			if (myCamera != null)
			{
				// Runs once per frame; the screen point uses z = 0, so the world position lies at
				// the camera's near position along its view.
				transform.position = myCamera.ScreenToWorldPoint(new Vector3(
					Input.mousePosition.x,
					Input.mousePosition.y,
					0f
				));
			}

			yield return null;
		}
	}
}
