/*
 * Handles the lobby menu buttons that move the player to other scenes or modes. Most handlers
 * first call OnClick_Exception, which shows a denial tooltip and stops them while the party move
 * alarm is open. Most of them then stop pathfinding through ResetNavController before loading a
 * scene or handing off to the Lobby. Naigation_Stop stops the local player's navigation for a
 * scene change using the controller of whichever scene type is loaded.
 */
using UnityEngine;
using System.Text;

public class UI_LobbyGuildMenu : MonoBehaviour {


	void Start () {

	}
	
	// Update is called once per frame
	void Update () {

    }

    public void OnClickStory()
    {
        LogMgr.LogError(LogEnum.Default,"Not Use Web ============= OnClickStory" );
    }

	/// <summary>
	/// Loads the stage select scene unless blocked by the party move alarm.
	/// </summary>
	private void ReslutReqStageList( object result_ )
	{
		if( OnClick_Exception() )
			return;

		ResetNavController();

		CommonMethod.LoadLevel("StageSelectTemp4", false);
	}

    public void OnClickSealedMemory()
    {
        
    }

	public void ResultOnClickSealedMemory(object param_)
	{
		if( OnClick_Exception() )
			return;

		ResetNavController();

		// A result of another type returns after navigation has already been reset, so no scene
		// loads.
		RES_SEAL_STONE_STAGE_INFO param = param_ as RES_SEAL_STONE_STAGE_INFO;
		if( null == param)
			return ;

		SealedMemoryData.Init(param);


		CommonMethod.LoadLevel("SealedMemory", false);
    }

	/// <summary>
	/// A null lobby is ignored; the lobby type is recorded only after the lobby has handled the
	/// click.
	/// </summary>
	public void OnClickSingleLobby( Lobby _lobby = null )
	{
		if(null == _lobby)
			return ;

		if( OnClick_Exception() )
			return;

		ResetNavController();

        _lobby.OnClickSingleLobby();

        UI_Common.instance.curLobbyType = UI_LOBBY_TYPE.PRIVATE;
    }

    /// <summary>
    /// Unlike the single lobby, navigation is not reset before switching to the world map.
    /// </summary>
    public void OnClickWorldMap(Lobby _lobby = null)
    {
        if (null == _lobby)
            return;

		if (OnClick_Exception())
			return;

        _lobby.OnClickWorldMap();

        UI_Common.instance.curLobbyType = UI_LOBBY_TYPE.MMO;
    }

	public void OnClickWayOfTraning()
	{
		if (null != SupportManager.instance)
		{
			SupportManager.instance.OnClickWayOfTraning();
		}
	}


	public void OnClickProminenceHell()
	{

	}

	public void OnClickColosseum()
	{
        if(OnClick_Exception())
        {
            return;
        }
        ResetNavController();

		// The world map connection is closed before the PvE level loads.
		Disconnect_WorldMap();
		CommonMethod.LoadLevel("Level_Pve_01", false);
	}

	private void Disconnect_WorldMap()
	{
		CommonMethod.Disconnect_WorldMap();
	}

	/// <summary>
	/// Returning true means the caller must not proceed.
	/// </summary>
	public bool OnClick_Exception()
	{
		StringBuilder message = new StringBuilder();

		if(null != UI_PartyMove_Alarm.instance && 
			UI_PartyMove_Alarm.instance.gameObject.activeSelf)
		{
			message.Append(CommonMethod.GetLocalText("IDS_Party_Msg_Deny"));
			CommonMethod.CreateEventOpenTooltip(message.ToString());
			return true;
		}

		return false;
	}

	public void OnStory_Disconnect_WorldMap()
	{
		if (OnClick_Exception()) 
		{
			return;
		}

		Disconnect_WorldMap();
	}

	public void ResetNavController()
	{
		// 스토리 버튼 누를 시 길찾기중이던 것을 강제중지 합니다.
		CommonMethod.ResetNavController();
	}

	// 씬 변경되었을때 싱글로 수동 이동이라면 멈추는 로직
	public void Naigation_Stop()
	{
		// Scene types other than the private lobby, lobby, base and field do nothing; the field
		// controller is called with false as the second argument.
		E_SceneType playSection = GlobalUtil.GetApplicationLoaded_SceneType(null);

		switch(playSection)
		{
			case E_SceneType.PRIVATELOBBY:
				if(null != Lobby.instance)
				{
					var pcController = Lobby.instance.GetPCController();
					if (null != pcController && true == pcController.Navigation_Stop(eSTATUSPLAYER_AUTOPILOT.SCENE_CHANGE))
						return;
				}
				break;
			case E_SceneType.LOBBY:
            case E_SceneType.BASE:

                var wlController = WorldMapLobby.instance.GetLocalPlayerController();
				if (null != wlController && true == wlController.Navigation_Stop(eSTATUSPLAYER_AUTOPILOT.SCENE_CHANGE))
					return;
				break;
			case E_SceneType.FIELD:
				
                var wfController = WorldMap_FieldManager.instance.GetLocalPlayerController();
				if (null != wfController && true == wfController.Navigation_Stop(eSTATUSPLAYER_AUTOPILOT.SCENE_CHANGE, false))
					return;
				break;

			default:
				break;
		}
	}


}
