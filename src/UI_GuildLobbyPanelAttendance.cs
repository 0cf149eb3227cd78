/*
 * Declares an attendance lobby panel component with no fields or behavior.
 */
using UnityEngine;

public class UI_GuildLobbyPanelAttendance : MonoBehaviour
{
    public UI_GuildLobbyPanelAttendance()
    {

    }

}
