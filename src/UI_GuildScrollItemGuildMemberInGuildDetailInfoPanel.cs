/*
 * A component whose Start, SetInfo and Update bodies are all empty.
 */
using UnityEngine;

public class UI_GuildScrollItemGuildMemberInGuildDetailInfoPanel : MonoBehaviour
{
    void Start()
    {
    }

    public void SetInfo()
    {

    }

    void Update()
    {
    }
}
