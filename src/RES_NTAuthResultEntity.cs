/*
 * Carries an authentication result: account, NID, nfCafeURL, a success flag, a message and
 * gnidStatus.
 */
using System;
using Newtonsoft.Json;



[Serializable]
public class RES_NTAuthResultEntity : RES_BASEEntity
{
    public RES_NTAuthResultEntity()
    {
        account = string.Empty;
        NID = string.Empty;
        nfCafeURL = string.Empty;
        success = false;
        msg = string.Empty;
    }
    
    /// <summary>
    /// Sets only success and msg from the arguments and empties the other strings. Neither
    /// constructor assigns gnidStatus, so it stays null.
    /// </summary>
    public RES_NTAuthResultEntity(bool success_, string msg_)
    {
        account = string.Empty;
        NID = string.Empty;
        nfCafeURL = string.Empty;
        success = success_;
        msg = msg_;
    }

    ~RES_NTAuthResultEntity()
    {
        account = string.Empty;
        NID = string.Empty;
        nfCafeURL = string.Empty;
        success = false;
        msg = string.Empty;
    }

    public string account {get;set;}
    public string NID { get; set; }
    public string nfCafeURL { get; set; }
    public bool success { get; set; }
    public string msg { get; set; }
    public string gnidStatus { get; set; }
}
