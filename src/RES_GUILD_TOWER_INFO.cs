/*
 * Response with the same unit, tower, target and cost layout as RES_GUILD_TOWER_IMPROVE_CMD, plus
 * a GuildWarState, guardian entries and material items. The constructor creates Mercenary,
 * MercBoss, Towers and MaterialItem as empty lists, while BaseTower and Guardians stay null until
 * they are filled.
 */
using System.Collections.Generic;
using System;

[System.Serializable]
public class RES_GUILD_TOWER_INFO : RES_BASE
{
    public GuildWarState State;
    public RES_GUILD_TOWER_INFO()
    {
        Mercenary = new List<BaseWarUnit>();
        MercBoss = new List<BaseWarUnit>();
        Towers = new List<GWTowerInfo>();
        MaterialItem = new List<VInfo>();
    }

    public List<BaseWarUnit> Mercenary { get; set; }
    public List<BaseWarUnit> MercBoss { get; set; }
    public List<BaseWarUnit> BaseTower { get; set; }
    public List<GWTowerInfo> Towers { get; set; }
    public int TargetMerc { get; set; }
    public int TargetMBoss { get; set; }
    public int TargetTower { get; set; }
    public List<VInfo> Guardians { get; set; }
    public List<VInfo> MaterialItem { get; set; }


    public int MercenaryCost { get; set; }
    public int MBossCost { get; set; }
    public int TowerCost { get; set; }
}
