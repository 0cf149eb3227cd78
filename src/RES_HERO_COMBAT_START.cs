using System.Collections.Generic;
using System;

/// <summary>
/// Duel opening data for the chosen rival.
/// </summary>
[System.Serializable]
public class RES_HERO_COMBAT_START : RES_BASE
{
    /// <summary>
    /// 생성자
    /// </summary>
    public RES_HERO_COMBAT_START()
    {
        // The rival's mercenary list starts empty.
        CombatRialsInfo = new List<CharacterStatus>();
    }


    #region 프로퍼티
    /// <summary>
    /// 프로퍼티 - 대련 상대에 대한 컴뱃 타입
    /// </summary>
    public int CombatType { get; set; }

    /// <summary>
    /// 프로퍼티 - 대련 상대의 닉네임
    /// </summary>
    public string TargetNickname { get; set; }

    /// <summary>
    /// 프로퍼티 - 대련 상대의 본캐릭터 계급 포인트
    /// </summary>
    public int TargetRankPoint { get; set; }

    /// <summary>
    /// 프로퍼티 - 대련 상대의 용병
    /// </summary>
    public List<CharacterStatus> CombatRialsInfo { get; set; }

    /// <summary>
    /// 프로퍼티 - 시작 시간
    /// </summary>
    public DateTime StartTime { get; set; }

    /// <summary>
    /// 프로퍼티 - 스페셜던전 금일 전투 수
    /// </summary>
    public int PlayCount { get; set; }

    /// <summary>
    /// 프로퍼티 - 스페셜던전 입장 티켓 수
    /// </summary>
    public int TicketCount { get; set; }
    #endregion
}
