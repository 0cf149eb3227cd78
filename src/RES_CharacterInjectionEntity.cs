/*
 * Per-character injection counts for merc, merc boss and tower, plus a last date. The entity is
 * built either empty or from a CSPACKET_Guild_Char_Unit_Injection packet.
 */
using System;
using MMO;

public class RES_CharacterInjectionEntity
{
    public long charIdx { get; set; }
    public int mercValue { get; set; }
    public int mercBossValue { get; set; }
    public int towerValue { get; set; }
    public DateTime lastDate { get; set; }

    public RES_CharacterInjectionEntity()
    {
        charIdx = 0;
        mercValue = 0;
        mercBossValue = 0;
        towerValue = 0;
        lastDate = DateTime.MinValue;
    }

    public RES_CharacterInjectionEntity(CSPACKET_Guild_Char_Unit_Injection injection_)
    {
        // The packet counts are cast to int; charIdx is not taken from the packet, so it stays 0
        // here.
        mercValue = (int)injection_.mercValue;
        mercBossValue = (int)injection_.mercBossValue;
        towerValue = (int)injection_.towerValue;

        // lastDate counts seconds from the start of 1970, so 86400 yields midnight one day later,
        // with Kind left Unspecified and no time zone applied.
        lastDate = new DateTime(1970, 1, 1).AddSeconds((long)injection_.lastDate);
    }

    ~RES_CharacterInjectionEntity()
    {
        charIdx = 0;
        mercValue = 0;
        mercBossValue = 0;
        towerValue = 0;
        lastDate = DateTime.MinValue;
    }
}
