/*
 * Stores one dungeon's ID, type, open flag and four condition slots; the constructor fills the
 * first three from arguments, and Reset returns every field to zero or false.
 */
using UnityEngine;


public class WorldMap_DungeonInfo
{
    public struct _Condition
    {
        public int zenID;
        public bool terminated;
    }

    /// <summary>
    /// Fixed at four slots; both loops below hard-code 4, so changing the size means updating them
    /// too.
    /// </summary>
    public _Condition[] Bonginseok = new _Condition[4];

    public int dungeonID;
    public int dungeonType;
    public bool isOpen;

    public WorldMap_DungeonInfo(int _dungeonid, int _dungeonType, bool _isopen)
    {
        dungeonID = _dungeonid;
        dungeonType = _dungeonType;
        isOpen = _isopen;

        for(int i = 0; i<4; ++i)
        {
            Bonginseok[i].zenID = 0;
            Bonginseok[i].terminated = false;
        }
    }

    public void Reset()
    {
        dungeonID = 0;
        dungeonType = 0;
        isOpen = false;

        for (int i = 0; i < 4; ++i)
        {
            Bonginseok[i].zenID = 0;
            Bonginseok[i].terminated = false;
        }
    }


}
