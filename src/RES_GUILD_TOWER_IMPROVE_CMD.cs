/*
 * Response listing mercenary, mercenary boss, base tower and tower data, each with a target and
 * cost value. The constructor creates Mercenary, MercBoss and Towers as empty lists, while
 * BaseTower stays null until it is assigned.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class RES_GUILD_TOWER_IMPROVE_CMD : RES_BASE
{
    public RES_GUILD_TOWER_IMPROVE_CMD()
    {
        Mercenary = new List<BaseWarUnit>();
        MercBoss = new List<BaseWarUnit>();
        Towers = new List<GWTowerInfo>();
    }

    public List<BaseWarUnit> Mercenary { get; set; }
    public List<BaseWarUnit> MercBoss { get; set; }
    public List<BaseWarUnit> BaseTower { get; set; }
    public List<GWTowerInfo> Towers { get; set; }
    public int TargetMerc { get; set; }
    public int TargetMBoss { get; set; }
    public int TargetTower { get; set; }


    public int MercenaryCost { get; set; }
    public int MBossCost { get; set; }
    public int TowerCost { get; set; }
}
