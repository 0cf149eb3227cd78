/*
 * Client-side error report: time, message, stack trace, sender details, command and JSON payload.
 */
using MMO;
using System;

public class ClientError
{
    public DateTime errorTime;
    public string message;
    public string stackTrace;
    public string ip;
    public string account;
    public string nickName;
    public string cmd;
    public string jsonData;
}
