using UnityEngine;

/// <summary>
/// GameStart
/// WorldMapLobby 에서 필드로 나간다. (Scene 이동)
/// </summary>
public class GameStartListener : MonoBehaviour
{
    /// <summary>
    /// Entering this trigger as the Player switches to MMO mode and loads the common lobby.
    /// </summary>
    void OnTriggerEnter(Collider col)
    {
        if (col.tag != "Player")
        {
            return;
        }
        
        //! MMO 세팅으로 변경
        GameObject syncObj = NetworkManager.instance.gameObject;
        // The packet manager is added to the NetworkManager object so it outlives the scene
        // change.
        WorldMap_PacketManager packetManager = syncObj.AddComponent<WorldMap_PacketManager>();
        packetManager.ChangeWorldMapScene(true);
        UI_Common.instance.curLobbyType = UI_LOBBY_TYPE.MMO;
                
        CommonMethod.LoadLevel("Level_ComLobby_A", false);
    }
}
