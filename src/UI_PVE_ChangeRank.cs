/*
 * Shows the tier-change popup after a PVE result and then claims the combat reward. InitChangeRank
 * compares the old and new tier numbers and opens obj_info only when they differ. It fills a top
 * and a bottom tier card from the rank-tier table, and which card holds the new tier depends on
 * the direction of the change. Closing the popup through OnClick_Close sends the reward request
 * and registers PacketResultHeroCombatReward. That callback records the daily or season reward
 * flag in PVE_Data and opens the item-received display.
 */
using UnityEngine;

using MMO;
using System.Collections.Generic;

public class UI_PVE_ChangeRank : MonoBehaviour 
{
    public GameObject                   obj_info;                   // 전체 정보창

    public GameObject                   obj_win;                    // 승리시에 표현(연출)
    public GameObject                   obj_lose;                   // 패배시에 표현(연출)

    public UILabel                      lb_rankUp_info;             // 랭크업
    public UILabel                      lb_rankDown_info;           // 랭크다운

    // 승리
    public UISprite                     icon_tier_top;              // 승리시에 팀에 제공되는 아이콘
    public UILabel                      lb_tierName_top;
    public UILabel                      lb_option_desc_top;

    // 패배
    public UISprite                     icon_tier_bottom;
    public UILabel                      lb_tierName_bottom;
    public UILabel                      lb_option_desc_bottom;

	void Awake()
    {
        // The popup stays hidden until InitChangeRank finds a tier change.
        if (obj_info != null) {
            obj_info.SetActive(false);
        }
    }

	// Use this for initialization
	void Start () {
        
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    // Init
    public void InitChangeRank(int _beforeTier, int _curTier)
    {
        // 이전 티어의 승강 체크
        bool bIsWin = false;
        // A larger tier number counts as a rank up. Before 3 and current 5 gives bIsWin true;
        // before 5 and current 3 gives false; equal tiers return with the popup still hidden.
        if (_beforeTier > _curTier)
            bIsWin = false;
        else if (_beforeTier < _curTier)
            bIsWin = true;
        else
            return;

        // Without obj_info nothing is shown and no sound is played.
        if (obj_info == null)
            return;

        obj_info.SetActive(true);

        // 승리시의 연출 활성화
        if (obj_win != null)
            obj_win.SetActive(bIsWin);

        // 패배시의 연출 활성화
        if (obj_lose != null)
            obj_lose.SetActive(!bIsWin);

        
        // The panel is already active at this point, so a missing table row for either tier leaves
        // it visible with its previous texts and plays no sound.
        TableDataRankTier beforeTable = TableManager.instance.tableDataRankTier.GetData(_beforeTier);
        if (beforeTable == null)
            return;

        string strBefore = CommonMethod.GetLocalText(beforeTable.name_kor);
        string strBefore_desc = CommonMethod.GetLocalText(beforeTable.rank_desc);

        TableDataRankTier curTable = TableManager.instance.tableDataRankTier.GetData(_curTier);
        if (curTable == null)
            return;
        
        string strCur = CommonMethod.GetLocalText(curTable.name_kor);
        string strCur_desc = CommonMethod.GetLocalText(curTable.rank_desc);

        // On rank up the new tier goes on the top card and the old tier on the bottom. The message
        // reads: old name, IDS_Battle_Message_1, a space, new name, IDS_Battle_Message_2.
        if (bIsWin == true)
        {
            // Sound
            SoundManager.instance.PlaySFX (SoundManager.instance.Load (SoundDefine.FX.PVE_RANK_UP, false), 0);

            string message = strBefore + CommonMethod.GetLocalText ("IDS_Battle_Message_1")  + " " + CommonMethod.GetLocalText(curTable.name_kor)  + CommonMethod.GetLocalText ("IDS_Battle_Message_2");
            if (lb_rankUp_info != null)
                lb_rankUp_info.text = message;

            if (lb_tierName_bottom != null)
                lb_tierName_bottom.text = strBefore;

            if (icon_tier_bottom != null)
                CommonMethod.SetSprite(icon_tier_bottom, beforeTable.rank_tier_icon);

            if (lb_option_desc_bottom != null)
                lb_option_desc_bottom.text = strBefore_desc;

            if (lb_tierName_top != null)
                lb_tierName_top.text = strCur;

            if (icon_tier_top != null)
                CommonMethod.SetSprite(icon_tier_top, curTable.rank_tier_icon);

            if (lb_option_desc_top != null)
                lb_option_desc_top.text = strCur_desc;
        }
        else
        {
            // Sound
            SoundManager.instance.PlaySFX (SoundManager.instance.Load (SoundDefine.FX.PVE_RANK_DOWN, false), 0);

            // Demotion flips the cards so the old tier sits on top.
            string message = strBefore + CommonMethod.GetLocalText ("IDS_Battle_Message_1") + " " + strCur + CommonMethod.GetLocalText ("IDS_Battle_Message_3");
            // The rank-down message is built the same way but ends with IDS_Battle_Message_3, and
            // it goes to lb_rankDown_info instead.
            if (lb_rankDown_info != null)
                lb_rankDown_info.text = message;

            if (lb_tierName_top != null)
                lb_tierName_top.text = strBefore;

            if (icon_tier_top != null)
                CommonMethod.SetSprite(icon_tier_top, beforeTable.rank_tier_icon);

            if (lb_option_desc_top != null)
                lb_option_desc_top.text = strBefore_desc;

            if (lb_tierName_bottom != null)
                lb_tierName_bottom.text = strCur;

            if (icon_tier_bottom != null)
                CommonMethod.SetSprite(icon_tier_bottom, curTable.rank_tier_icon);

            if (lb_option_desc_bottom != null)
                lb_option_desc_bottom.text = strCur_desc;
        }
    }

    #region Button Event Method
    public void OnClick_Close()
    {
        // Without obj_info the reward request is not sent either.
        if (obj_info == null)
            return;

        // The handler for the SM_GAME_REWARD_COMBAT response is registered right after the request
        // is sent. PacketResultHeroCombatReward then receives the response object.
        WorldMap_PacketManager.instance.SendPacket(new Request_Game_Reward_Combat(WorldMap_CM_Protocol.CM_GAME_REWARD_COMBAT, 0));
        PacketProcessResult.RegisterCallBack(MMO.WorldMap_SM_Protocol.SM_GAME_REWARD_COMBAT.ToString(), PacketResultHeroCombatReward, null);            

        // 자신의 오브젝트 비활성화
        obj_info.SetActive (false);
    }

    /// <summary>
    /// Sets PVE_Data.isGetDailyReward or isGetSeasonReward according to nRewardType; any other type
    /// sets neither flag.
    /// </summary>
    private void PacketResultHeroCombatReward(object resultPacket)
    {
        Receive_Game_Reward_Combat resultData = resultPacket as Receive_Game_Reward_Combat;

        if (resultData.nRewardType == (byte)e_ComBat_Reward_Facility.FACILITY_DAILY_REWARD) {
            PVE_Data.isGetDailyReward = true;
        } else if (resultData.nRewardType == (byte)e_ComBat_Reward_Facility.FACILITY_SEASON_REWARD) {
            PVE_Data.isGetSeasonReward = true;
        }

        // The gold, green and red amounts are added only when positive. Each becomes an item entry
        // with its own fixed id passed twice and the amount widened to long.
        List<CommonClass.ItemInfo> itemInfo = new List<CommonClass.ItemInfo>();

        if (resultData.nRewardGold > 0)
            itemInfo.Add(new CommonClass.ItemInfo(0, 50000001, 50000001, (long)resultData.nRewardGold));

        if (resultData.nRewardCashGreen > 0)
            itemInfo.Add(new CommonClass.ItemInfo(0, 50000002, 50000002, (long)resultData.nRewardCashGreen));

        if (resultData.nRewardCashRed > 0)
            itemInfo.Add(new CommonClass.ItemInfo(0, 50000010, 50000010, (long)resultData.nRewardCashRed));

        // The equipment, cost and book lists each receive this same list by reference before it is
        // handed to CreateEventOpenDirectGetItem.
        GameItem.instance.AddInventoryItemData(resultData.listEquip, ref itemInfo);
        GameItem.instance.AddInventoryItemData(resultData.listCost, ref itemInfo);
        GameItem.instance.AddInventoryItemData(resultData.listBooks, ref itemInfo);

        CommonMethod.CreateEventOpenDirectGetItem (itemInfo);
    }
    #endregion
}
