/*
 * Holds the state of one rank board tab: its main tab type and title, the selections for each
 * depth-1 sub-category with a shared depth-1 title, the rank data received from the network, and
 * active and click flags. The overloaded SetRankBoardInfo methods each write one group of
 * selection fields together with its title. The SelectDepth1 and UpdateDepth1 methods change only
 * selections and leave the titles as they are. The two copy methods take selections from another
 * instance but keep this instance's own rank data and IsActive flag.
 */
using UnityEngine;

/// <summary>
/// 순위표 UI 구현 단위 인포 
/// </summary>
public class RankBoardInfo
{
    //==============================================
    // 0. 메인 텝 타입 초기화
    public eRankBoard_Type _eRankBoard_Type = eRankBoard_Type.NONE;
    /// <summary>
    /// Written only together with the main tab type, by the full constructor, SetRankBoardInfo and
    /// Clear.
    /// </summary>
    public string _label_title = string.Empty;

    //==============================================
    // 1. 하위 서브 카테고리 타입 초기화
    public eRankDepth1_Char _eRankDepth1_Char = eRankDepth1_Char.NONE;                  // Depth1 나의 캐릭터 중 보기
    /// <summary>
    /// The default is a concrete character name rather than NONE, and Clear restores that same
    /// value, so this field never reads as unselected.
    /// </summary>
    [HideInInspector]
    public eRankDepth1_CharName _eSelectDepth1_CharName = eRankDepth1_CharName.CHAR_10101001;   // Depth1 - 캐릭명 선택
    public eRankDepth1_Guild _eRankDepth1_Guild = eRankDepth1_Guild.NONE;               // Depth1 - 길드 개별 보기
    public eRankDepth1_PVP _eRankDepth1_PVP = eRankDepth1_PVP.NONE;                     // Depth1 - 중복처리
    public eRankDepth1_Raid _eRankDepth1_Raid = eRankDepth1_Raid.NONE;                  // Depth1 - 중복처리
    /// <summary>
    /// One title shared by all depth-1 categories, so whichever depth-1 SetRankBoardInfo overload
    /// runs last sets it.
    /// </summary>
    public string _label_title_depth1 = string.Empty;

    //==============================================
    // 2. 네트웍 데이터 정보 (리스트)
    public object rankEntity = null;

    //==============================================
    // 3. 스탯 정보
    [HideInInspector]
    public bool IsActive = false;
    /// <summary>
    /// IsClick is copied by both copy methods, while IsActive is copied by neither and changes only
    /// through Clear.
    /// </summary>
    [HideInInspector]
    public bool IsClick = false;

    /// <summary>
    /// 생성자 - 디폴트 형태는 NONE
    /// </summary>
    public RankBoardInfo()
    {
        // Gives the same state as the field initializers.
        this.Clear();
    }

    /// <summary>
    /// Init
    /// </summary>
    /// <param name="_eType"></param>
    public RankBoardInfo(eRankBoard_Type _eType, eRankDepth1_Char _eType_Char, eRankDepth1_CharName _eType_CharName, eRankDepth1_Guild _eType_Guild, eRankDepth1_PVP _eType_PVP, eRankDepth1_Raid _eType_Raid, string _title, string _title_depth1)
    {
        // Sets every type and both titles, but rankEntity, IsActive and IsClick keep their
        // initializer values of null, false and false.
        this._eRankBoard_Type = _eType;
        this._eRankDepth1_Char = _eType_Char;
        this._eSelectDepth1_CharName = _eType_CharName;
        this._eRankDepth1_Guild = _eType_Guild;
        this._eRankDepth1_PVP = _eType_PVP;
        this._eRankDepth1_Raid = _eType_Raid;

        this._label_title = _title;
        this._label_title_depth1 = _title_depth1;
    }

    /// <summary>
    /// Changes only the main tab, so an earlier depth-1 selection remains unless Clear runs first.
    /// </summary>
    public void SetRankBoardInfo(eRankBoard_Type _eType, string _title)
    {
        this._eRankBoard_Type = _eType;
        this._label_title = _title;
    }

    /// <summary>
    /// Sets the character category and the chosen character name as a pair, plus the depth-1 title.
    /// </summary>
    public void SetRankBoardInfo(eRankDepth1_Char _eType_Master, eRankDepth1_CharName _eType_Slave, string _title_depth1)
    {
        this._eRankDepth1_Char = _eType_Master;
        this._eSelectDepth1_CharName = _eType_Slave;
        this._label_title_depth1 = _title_depth1;
    }

    public void SetRankBoardInfo(eRankDepth1_Guild _eType_Master, string _title_depth1)
    {
        this._eRankDepth1_Guild = _eType_Master;
        this._label_title_depth1 = _title_depth1;
    }

    public void SetRankBoardInfo(eRankDepth1_PVP _eType_Master, string _title_depth1)
    {
        this._eRankDepth1_PVP = _eType_Master;
        this._label_title_depth1 = _title_depth1;
    }

    public void SetRankBoardInfo(eRankDepth1_Raid _eType_Master, string _title_depth1)
    {
        this._eRankDepth1_Raid = _eType_Master;
        this._label_title_depth1 = _title_depth1;
    }

    /// <summary>
    /// Copies all types, both titles and IsClick, but not rankEntity or IsActive.
    /// </summary>
    public void SetRankBoardInfo(RankBoardInfo _rbInfo)
    {
        this._eRankBoard_Type = _rbInfo._eRankBoard_Type;
        this._eRankDepth1_Char = _rbInfo._eRankDepth1_Char;
        this._eSelectDepth1_CharName = _rbInfo._eSelectDepth1_CharName;
        this._eRankDepth1_Guild = _rbInfo._eRankDepth1_Guild;
        this._eRankDepth1_PVP = _rbInfo._eRankDepth1_PVP;
        this._eRankDepth1_Raid = _rbInfo._eRankDepth1_Raid;

        this._label_title = _rbInfo._label_title;
        this._label_title_depth1 = _rbInfo._label_title_depth1;
        this.IsClick = _rbInfo.IsClick;
    }

    public void Clear()
    {
        this._eRankBoard_Type = eRankBoard_Type.NONE;
        this._eRankDepth1_Char = eRankDepth1_Char.NONE;
        this._eRankDepth1_Guild = eRankDepth1_Guild.NONE;
        this._eRankDepth1_PVP = eRankDepth1_PVP.NONE;
        this._eRankDepth1_Raid = eRankDepth1_Raid.NONE;
        this._eSelectDepth1_CharName = eRankDepth1_CharName.CHAR_10101001;

        this._label_title = string.Empty;
        this._label_title_depth1 = string.Empty;

        this.rankEntity = null;
        this.IsActive = false;
        this.IsClick = false;
    }

    /// <summary>
    /// 업데이트 SaveData - 기존 셀렉트된 뎁스 정보 조회 기반의 동일 타입의 다른 Depth 정보로 변경 수행
    /// </summary>
    public void SelectDepth1(eRankDepth1_Char _eType_Depth1_Char, eRankDepth1_CharName _eType_Depth1_CharName)
    {
        // Unlike the depth-1 SetRankBoardInfo overloads, SelectDepth1 leaves _label_title_depth1
        // as it is.
        this._eRankDepth1_Char = _eType_Depth1_Char;
        this._eSelectDepth1_CharName = _eType_Depth1_CharName;
    }

    public void SelectDepth1(eRankDepth1_Guild _eType_Depth1_Guild)
    {
        this._eRankDepth1_Guild = _eType_Depth1_Guild;
    }

    public void SelectDepth1(eRankDepth1_PVP _eType_Depth1_PVP)
    {
        this._eRankDepth1_PVP = _eType_Depth1_PVP;
    }

    public void SelectDepth1(eRankDepth1_Raid _eType_Depth1_Raid)
    {
        this._eRankDepth1_Raid = _eType_Depth1_Raid;
    }

    /// <summary>
    /// Copies only the depth-1 selections and IsClick, and leaves the main tab type and both titles
    /// unchanged.
    /// </summary>
    public void SelectDepth1(RankBoardInfo _rbInfo)
    {
        this._eRankDepth1_Char = _rbInfo._eRankDepth1_Char;
        this._eSelectDepth1_CharName = _rbInfo._eSelectDepth1_CharName;
        this._eRankDepth1_Guild = _rbInfo._eRankDepth1_Guild;
        this._eRankDepth1_PVP = _rbInfo._eRankDepth1_PVP;
        this._eRankDepth1_Raid = _rbInfo._eRankDepth1_Raid;

        this.IsClick = _rbInfo.IsClick;
    }

    /// <summary>
    /// Changes only the character name and leaves _eRankDepth1_Char as it is.
    /// </summary>
    public void UpdateDepth1(eRankDepth1_CharName _eType_Depth1_CharName)
    {
        this._eSelectDepth1_CharName = _eType_Depth1_CharName;
    }

    /// <summary>
    /// 네트워크에서 받아온 순위 데이터 세팅
    /// </summary>
    /// <param name="_rankEntity"></param>
    public void SetNetwork_RankEntity(object _rankEntity)
    {
        // Stores the reference as given, with no type check, so any reader must cast it to the
        // expected type.
        this.rankEntity = _rankEntity;
    }


}
