/*
 * Team screen holding a panel prefab, a grid and an initially empty panel list; its lobby button
 * loads the scene named Lobby through CommonMethod.LoadLevel.
 */
using UnityEngine;

using System.Collections.Generic;

public class UI_TeamManagement : MonoBehaviour
{
    public GameObject panelPrefab;
    public UIGrid grid;
    public List<UI_TeamManagement_Character_Panel> lst_panel 
        = new List<UI_TeamManagement_Character_Panel>();

    void Awake()
    {
    }

    public void OnClickCheatGold()
    {
    }

    public void OnClickCheatItem()
    {
    }

    public void OnClickGotoLobby()
    {
		CommonMethod.LoadLevel("Lobby");
    }
}
