using System.Collections.Generic;

/// <summary>
/// Reward payout, returning the new gold and crystal totals rather than the amounts gained.
/// </summary>
[System.Serializable]
public class RES_HERO_COMBAT_REQUEST_REWARD : RES_BASE
{

    /// <summary>
    /// 생성자
    /// </summary>
    public RES_HERO_COMBAT_REQUEST_REWARD()
    {
        // Both reward lists start empty so a payout without items or equipment is safe to read.
        RewardItemList = new List<BaseItem>();
        RewardEquipList = new List<BaseEquipItem>();
    }


    #region 프로퍼티
    /// <summary>
    /// 프로퍼티 - 보상을 요청하신 콤뱃 보상 구분 타입
    /// </summary>
    public PeriodType RewardType { get; set; }

    /// <summary>
    /// 프로퍼티 - 현재 보유 골드
    /// </summary>
    public long Gold { get; set; }

    /// <summary>
    /// 프로퍼티 - 현재 보유 크리스탈
    /// </summary>
    public long Crystal { get; set; }

    /// <summary>
    /// 프로퍼티 - 보상에 들어있는 소모 아이템 리스트
    /// </summary>
    public List<BaseItem> RewardItemList { get; set; }

    /// <summary>
    /// 프로퍼티 - 보상에 들어있는 장착 아이템 리스트
    /// </summary>
    public List<BaseEquipItem> RewardEquipList { get; set; }
    #endregion
}
