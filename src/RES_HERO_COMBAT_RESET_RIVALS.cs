using System.Collections.Generic;
using System;

/// <summary>
/// New rival set after a reset, with the currency totals remaining after it.
/// </summary>
[System.Serializable]
public class RES_HERO_COMBAT_RESET_RIVALS : RES_BASE
{
    /// <summary>
    /// 생성자
    /// </summary>
    public RES_HERO_COMBAT_RESET_RIVALS()
    {
        // Same four rival dictionaries as the duel info reply, each started empty.
        CombatRivals = new Dictionary<string, int[]>();
        CombatRialsInfo = new Dictionary<string, CharacterStatus>();
        CombatRivalMemInfo = new Dictionary<string, Dictionary<int, KeyValuePair<int, int[]>>>();
        CombatRivalMemLvInfo = new Dictionary<string, Dictionary<int, int>>();
    }


    #region 프로퍼티
    /// <summary>
    /// 프로퍼티 - 현재 보유 골드
    /// </summary>
    public long Gold { get; set; }

    /// <summary>
    /// 프로퍼티 - 현재 보유 크리스탈
    /// </summary>
    public long Crystal { get; set; }

    /// <summary>
    /// 프로퍼티 - 콤뱃 라이벌 정보, Key 는 닉네임, Value 는 [계급번호, 계급점수, 전투력]
    /// </summary>
    public Dictionary<string, int[]> CombatRivals { get; set; }

    /// <summary>
    /// 프로퍼티 - 각 콤뱃 라이벌의 대련용 용병 정보
    /// </summary>
    public Dictionary<string, CharacterStatus> CombatRialsInfo { get; set; }

    /// <summary>
    /// 프로퍼티 - 라이벌 용병카드 정보, Key 는 라이벌 닉네임, Value 는 [Key 착용장소, Value(캐릭터 아이디, [계급번호, 용병번호, 전투력])]
    /// 파티별 전투력 기준 정렬 되어서 옴
    /// </summary>
    public Dictionary<string, Dictionary<int, KeyValuePair<int, int[]>>> CombatRivalMemInfo { get; set; }

    /// <summary>
    /// 프로퍼티 - 라이벌의 용병 카드 레벨정보, Key 는 라이벌 닉네임, Value 는 [라이벌의 용병 캐릭터 ID, 용병 레벨]
    /// </summary>
    public Dictionary<string, Dictionary<int, int>> CombatRivalMemLvInfo { get; set; }

    /// <summary>
    /// 프로퍼티 - 일반 대련 리셋 횟수
    /// </summary>
    public int CombatResetCnt { get; set; }

    /// <summary>
    /// 프로퍼티 - 챌린지 대련 리셋 횟수
    /// </summary>
    public int GradeUpResetCnt { get; set; }
    #endregion
}
