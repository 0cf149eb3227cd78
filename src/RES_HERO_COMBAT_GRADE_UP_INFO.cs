using System.Collections.Generic;
using System;

/// <summary>
/// Grade-up challenge rivals keyed by nickname, with their mercenaries and levels.
/// </summary>
[System.Serializable]
public class RES_HERO_COMBAT_GRADE_UP_INFO : RES_BASE
{
    /// <summary>
    /// 생성자
    /// </summary>
    public RES_HERO_COMBAT_GRADE_UP_INFO()
    {
        // All four dictionaries start empty so a reply with no rivals can still be read.
        GradeUpRivals = new Dictionary<string, int[]>();
        GradeUpRialsInfo = new Dictionary<string, CharacterStatus>();
        CombatRivalMemInfo = new Dictionary<string, Dictionary<int, KeyValuePair<int, int[]>>>();
        CombatRivalMemLvInfo = new Dictionary<string, Dictionary<int, int>>();
    }


    #region 프로퍼티
    /// <summary>
    /// 프로퍼티 - 등급업 상대 라이벌 정보, Key 는 닉네임, Value 는 [계급번호, 계급점수, 전투력]
    /// </summary>
    public Dictionary<string, int[]> GradeUpRivals { get; set; }

    /// <summary>
    /// 프로퍼티 - 등급업 상대 라이벌의 용병 정보
    /// </summary>
    public Dictionary<string, CharacterStatus> GradeUpRialsInfo { get; set; }

    /// <summary>
    /// 프로퍼티 - 라이벌 용병카드 정보, Key 는 라이벌 닉네임,
    /// Value 는 [Key 착용장소, Value(캐릭터 아이디, [계급번호, 용병번호, 전투력])]
    /// 파티별 전투력 기준 정렬 되어서 옴
    /// </summary>
    public Dictionary<string, Dictionary<int, KeyValuePair<int, int[]>>> CombatRivalMemInfo { get; set; }

    /// <summary>
    /// 프로퍼티 - 라이벌의 용병 카드 레벨정보, Key 는 라이벌 닉네임, Value 는 [라이벌의 용병 캐릭터 ID, 용병 레벨]
    /// </summary>
    public Dictionary<string, Dictionary<int, int>> CombatRivalMemLvInfo { get; set; }
    #endregion
}
