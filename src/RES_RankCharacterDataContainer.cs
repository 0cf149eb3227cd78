/*
 * Character battle power ranking response: characterBattlePowerList holds a single entry, not a
 * list, next to the list of top entries.
 */
using System.Collections.Generic;
using MMO;

public class RES_RankCharacterDataContainer : RES_BASEEntity
{
    public RES_CharacterBattlePowerEntity characterBattlePowerList = new RES_CharacterBattlePowerEntity();
    public List<RES_CharacterBattlePowerEntity> topCharacterBattlePowerList = new List<RES_CharacterBattlePowerEntity>();

    public RES_RankCharacterDataContainer() { }
}
