/*
 * Serializable, empty response type for the account-link request.
 */
using System;
[Serializable]
public class RES_LINK_USER_ACCOUNT : RES_BASE
{
    public RES_LINK_USER_ACCOUNT()
    {

    }
}
