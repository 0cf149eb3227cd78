/*
 * Request carrying a token string, tagged with the INIT command.
 */
using UnityEngine;

[System.Serializable]
public class REQ_INIT : REQ_BASE
{
    public string Token;
    public REQ_INIT()
    {
        cmd = WebCmd.INIT;
    }
}
