/*
 * Describes one guild-war pairing: the battle key, the two guilds' keys and names, start and end
 * dates, and start and end times. The constructor only sets empty values. Initialize must then be
 * called with a CSPACKET_Guild_War_Matching_Info packet to fill the instance, and each further
 * call overwrites all nine properties.
 */
using System;
using Newtonsoft.Json;



[Serializable]
public class RES_GuildWarMatchingInfoEntity
{
    public RES_GuildWarMatchingInfoEntity()
    {
        battleIdx = 0;
        firstGuildIdx = 0;
        firstGuildName = string.Empty;
        secondGuildIdx = 0;
        secondGuildName = string.Empty;
        startDate = DateTime.MinValue;
        endDate = DateTime.MinValue;
        startTime = 0;
        endTime = 0;
    }
    
    public long battleIdx { get; set; }                 // 길드 배틀 정보 고유 번호
    public long firstGuildIdx { get; set; }             // 첫번째 길드 고유 번호
    public string firstGuildName { get; set; }          // 첫번째길드명(읽기전용)
    public long secondGuildIdx { get; set; }            // 두번째 길드 고유 번호
    public string secondGuildName { get; set; }         // 두번째길드명(읽기전용)
    public DateTime startDate { get; set; }                // 길드전 시작 일자
    public DateTime endDate { get; set; }                  // 길드전 종료 일자
    /// <summary>
    /// startTime and endTime stay as raw long values from the packet. Only startDate and endDate
    /// are converted to DateTime.
    /// </summary>
    public long startTime { get; set; }                 // 길드전 시작 시간
    public long endTime { get; set; }                   // 길드전 종료 시간

    public void Initialize(MMO.CSPACKET_Guild_War_Matching_Info info_)
    {
        battleIdx = (long)info_.battleIdx;
        firstGuildIdx = (long)info_.firstGuildIdx;
        firstGuildName = info_.firstGuildName;
        secondGuildIdx = (long)info_.secondGuildIdx;
        secondGuildName = info_.secondGuildName;
        // Seconds since the Unix epoch become a DateTime of unspecified Kind; for example, 3600
        // gives one hour past the epoch.
        startDate = new DateTime(1970, 1, 1).AddSeconds((long)info_.startDate);
        endDate = new DateTime(1970, 1, 1).AddSeconds((long)info_.endDate);
        startTime = (long)info_.startTime;
        endTime = (long)info_.endTime;
    }
    
    ~RES_GuildWarMatchingInfoEntity()
    {
        battleIdx = 0;
        firstGuildIdx = 0;
        firstGuildName = string.Empty;
        secondGuildIdx = 0;
        secondGuildName = string.Empty;
        startDate = DateTime.MinValue;
        endDate = DateTime.MinValue;
        startTime = 0;
        endTime = 0;
    }
}
