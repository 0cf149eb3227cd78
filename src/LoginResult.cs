/*
 * Login reply: result code, token, 64-bit account, status, data and nickname.
 */
using System;

public class LoginResult
{
    public ResultCode result;
    public string tokenID;
    public Int64 u64Account;
    public int status;
    public int data;
    public string nickName;
}
