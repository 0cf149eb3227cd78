/*
 * Opens the support manager's way point UI for WAY_POINT_INDEX when the local player enters the
 * trigger and closes it on exit. PlayerCheck filters by the Player tag and then, per scene type,
 * by the matching controller and a local-player check. In the field a player in battle gets the
 * blocked-move message instead. Scene types not listed pass on the tag alone.
 */
using UnityEngine;

public class WayPointObject : MonoBehaviour 
{

	public int WAY_POINT_INDEX = 0;

	private string playerTag = "Player";

	public void OnTriggerEnter(Collider col)
	{
		if(!PlayerCheck(col))
			return;

		if (SupportManager.instance != null)
		{
			SupportManager.instance.OpenWayPoint(WAY_POINT_INDEX);
		}
	}

	/// <summary>
	/// Exit runs the same check, so a player in battle gets the message again and the way point is
	/// not closed.
	/// </summary>
	public void OnTriggerExit(Collider col)
	{
		if(!PlayerCheck(col))
			return;
        
		if (SupportManager.instance != null)
		{
			SupportManager.instance.CloseWayPoint();
		}
	}

	private bool PlayerCheck(Collider col)
	{
		if (false == col.gameObject.CompareTag(playerTag))
			return false;

		switch (GlobalUtil.GetApplicationLoaded_SceneType())
		{
			case E_SceneType.FIELD:
				WorldMap_PC_Controller inFieldPlayer = col.gameObject.GetComponent<WorldMap_PC_Controller>();

				if (inFieldPlayer == null)
					return false;

				if (!WorldMap_FieldManager.instance.CheckLocalPlayer(inFieldPlayer.objectID))
					return false;

				if (inFieldPlayer.IsBattleState)
				{
					inFieldPlayer.BattleStateMessage((int)MMO.MoveResult.ResultCode.WARP_KEY_INVALID); // 이동 불가 메시지 재활용
					return false;
				}
				break;

			case E_SceneType.PRIVATELOBBY :
			case E_SceneType.LOBBY :
			case E_SceneType.GUILDLOBBY :
			case E_SceneType.BASE :
				// col.GetComponent searches the collider's own GameObject, as in the field branch.
				WorldMap_PC_LobbyController inLobbyPlayer = col.GetComponent<WorldMap_PC_LobbyController>();

				if (inLobbyPlayer == null)
					return false;

				if (!WorldMapLobby.instance.CheckLocalPlayer(inLobbyPlayer.objectID))
					return false;
				break;
		}

		return true;
	}
}
