/*
 * Holds one droppable orb. Initialize stores the id and drop chance as given, then copies power
 * and orb type from that orb's table row, which must exist.
 */
using UnityEngine;

public class DropOrbInfo
{
    public int id;
    public int orbType;
    public int power;
    public float chance;

    public DropOrbInfo(int orbID, float orbChance)
    {
        Initialize(orbID, orbChance);
    }

    public void Initialize(int orbID, float orbChance)
    {
        id = orbID;
        chance = orbChance;

        TableDataOrbInfo tableOrbData = TableManager.instance.tableDataOrbInfo.GetData(orbID);
        power = tableOrbData.mount;
        orbType = tableOrbData.type;
    }
}
