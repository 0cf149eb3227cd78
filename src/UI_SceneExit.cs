/*
 * Runs the exit panel as a scene-wide singleton. Awake registers the instance and hides the panel.
 * OnClickedExit toggles the panel, but only in lobby, base and field scenes, and replays its
 * fade-in when opening it. The two switch handlers route by the loaded scene type. On the field
 * scene, the top button sends a return-to-town packet; the other supported cases call
 * OnClickGoToLobby, which only logs an error.
 */
using MMO;
using UnityEngine;

public class UI_SceneExit : MonoBehaviour
{
	private void Awake()
	{
		UI_SceneExit.instance = this;
		base.gameObject.SetActive(false);
		// The tween is optional; OnClickedExit checks for it before use.
		this.tween_alpha_lobby = base.gameObject.GetComponent<TweenAlpha>();
	}

	private void Start()
	{
	}

	private void Update()
	{
	}

	public void OnClickedExit()
	{
		switch (GlobalUtil.GetApplicationLoaded_SceneType(null))
		{
		case E_SceneType.LOBBY:
		case E_SceneType.BASE:
		case E_SceneType.FIELD:
			if (base.gameObject.activeSelf)
			{
				base.gameObject.SetActive(false);
			}
			else
			{
				base.gameObject.SetActive(true);
				if (this.tween_alpha_lobby)
				{
					// The tween is reset before each play so every opening fades in from the start
					// and does not continue from the last end state.
					this.tween_alpha_lobby.ResetToBeginning();
					this.tween_alpha_lobby.PlayForward();
				}
			}
			break;
		}
	}

	public void OnClicked_Switch_Top()
	{
		switch (GlobalUtil.GetApplicationLoaded_SceneType(null))
		{
		case E_SceneType.LOBBY:
		case E_SceneType.BASE:
			this.OnClickGoToLobby();
			break;
		case E_SceneType.FIELD:
			this.OnClickGoToWorldLobby();
			break;
		}
	}

	public void OnClicked_Switch_Bottom()
	{
		switch (GlobalUtil.GetApplicationLoaded_SceneType(null))
		{
		case E_SceneType.LOBBY:
		case E_SceneType.BASE:
			this.OnClickGoToLobby();
			break;
		case E_SceneType.FIELD:
			this.OnClickGoToLobby();
			break;
		}
	}

	public void OnClickGoToLobby()
	{
		LogMgr.LogError(LogEnum.Default, "Not Use Web ============= OnClickGoToLobby", new object[0]);
	}

	public void OnClickGoToGuildLobby()
	{
		LogMgr.LogError(LogEnum.Default, "Not Use Web ============= OnClickGoToGuildLobby", new object[0]);
	}

	public void OnClickGoToWorldLobby()
	{
		// Sends a return-to-town request through the world-map packet manager.
		Request_Portal_ReturnToTown protocol = new Request_Portal_ReturnToTown(WorldMap_CM_Protocol.FIELD_CM_PORTAL_RETURNTOTOWN);
		WorldMap_PacketManager.instance.SendPacket(protocol);
	}

	public static UI_SceneExit instance;

	private TweenAlpha tween_alpha_lobby;
}
