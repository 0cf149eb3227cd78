/*
 * Common response base: a command, a raw data string and an Alarm list that starts null.
 */
using System.Collections.Generic;

public class RES_BASEEntity
{
    public WebCmd cmd;
    public string data;

    public List<int> Alarm { get; set; }

    public RES_BASEEntity() { }
}
