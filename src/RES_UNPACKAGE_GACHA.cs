/*
 * Response with a character status, reward, equipment and book lists, and gold and crystal
 * balances. The constructor is empty, so every list stays null until it is filled.
 */
using System.Collections.Generic;
using System;

[System.Serializable]
public class RES_UNPACKAGE_GACHA : RES_BASE
{
    public CharacterStatus Characters;
    public List<BaseItem> RewardItems;
    public List<BaseEquipItem> EquipItems;
    public List<SecretBook> BookItems;

    public RES_UNPACKAGE_GACHA()
    {
    }

    public long Gold { get; set; }
    public long Crystal { get; set; }
}
