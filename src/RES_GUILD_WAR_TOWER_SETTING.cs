/*
 * Response returning a tower list and an int-keyed guardian map, both created empty by the
 * constructor.
 */
using System.Collections.Generic;
using System;
[System.Serializable]
public class RES_GUILD_WAR_TOWER_SETTING : RES_BASE
{
    public RES_GUILD_WAR_TOWER_SETTING()
    {
        Towers = new List<GWTowerInfo>();
        Guardians = new Dictionary<int, int>();
           
    }
    public List<GWTowerInfo> Towers { get; set; }
    public Dictionary<int, int> Guardians { get; set; }
}
