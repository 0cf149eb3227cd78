/*
 * Holds a command, its result code, raw data and sub-parameters; the constructor sets nothing.
 */
using System.Collections.Generic;

public class CommandResult
{
    public WebCmd cmd;
    public string cmdString;
    public Ref_CmdResult cmdResult;
    public string data;
    public List<string> subParams;

    public CommandResult()
    {
    }
}
