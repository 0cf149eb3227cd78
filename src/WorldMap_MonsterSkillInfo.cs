/*
 * Holds one monster skill ID, set through the constructor.
 */
using UnityEngine;

public class WorldMap_MonsterSkillInfo {
    public int skill_id;


    public WorldMap_MonsterSkillInfo(int _id)
    {
        skill_id = _id;
    }	
}
