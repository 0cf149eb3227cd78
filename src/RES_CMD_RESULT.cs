/*
 * Pairs a command result with a list of extra string parameters, initialised empty.
 */
using System.Collections.Generic;
using UnityEngine;

public class RES_CMD_RESULT
{
    public Ref_CmdResult cmdResult;
    public List<string> subParams = new List<string>();
}
