/*
 * Carries a guild's three growth targets, either zeroed by the parameterless constructor or copied
 * as ints from a CSPACKET_Guild_Grow_Target packet.
 */
using System;
using Newtonsoft.Json;



[Serializable]
public class RES_GuildGrowTargetEntity : RES_BASEEntity
{
    public RES_GuildGrowTargetEntity()
    {
        guildIdx = 0;
        growTargetMerc = 0;
        growTargetMercBoss = 0;
        growTargetTower = 0;
    }

    /// <summary>
    /// guildIdx is not assigned here and stays 0, so set it afterwards when the owning guild is
    /// needed.
    /// </summary>
    public RES_GuildGrowTargetEntity(MMO.CSPACKET_Guild_Grow_Target grow_target_)
    {
        growTargetMerc = (int)grow_target_.growTargetMerc;
        growTargetMercBoss = (int)grow_target_.growTargetMercBoss;
        growTargetTower = (int)grow_target_.growTargetTower;
    }

    ~RES_GuildGrowTargetEntity()
    {
        guildIdx = 0;
        growTargetMerc = 0;
        growTargetMercBoss = 0;
        growTargetTower = 0;
    }

    public long guildIdx { get; set; }                                      // 길드 고유 번호
    public int growTargetMerc { get; set; }                                 // 길드 성장 목표일반 몬스터
    public int growTargetMercBoss { get; set; }                             // 길드 성장 목표보스 몬스터
    public int growTargetTower { get; set; }                                // 길드 성장 목표탐색 몬스터
}
