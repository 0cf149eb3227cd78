/*
 * Holds the player's state for a single-dungeon combat mode in static members: tier, rank, score,
 * win counts, reward and reset counters, team power and the rival list. Init() clears these to
 * defaults. Init(result) fills them from a server response by storing the rivals, updating the
 * free play count, adding the ticket item to the inventory, copying the packet fields through
 * SetPVE_Data and summing team power. GetRivalData turns one rival's character entries from
 * listRivals into CharacterStatus objects.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Declares no members.
/// </summary>
public class PveRivalData
{
}

public static class PVE_Data
{
    public static bool isPlayingSeason { get; set; }

    public static int curTierId { get; set; }
    public static long curRankPoint { get; set; }

    public static int curCharId = 0;
    public static long curRank = 0;
    public static int curGroupRank = 0;
    public static int curWinCount = 0;
    public static int curWinStreakCount = 0;

    public static int curBattleRewardCnt = 0;
    public static int curSeasonRewardCnt = 0;
    public static bool isGetDailyReward = false;
    public static bool isGetSeasonReward = false;

    public static int curBattleResetCnt = 0;
    public static int curChallengeResetCnt = 0;

    public static float curTeamPower = 0;
    public static bool isChallenge = false;
    public static int CombatSeasonRank = 0;

    public static List<MMO.CSPACKET_SINGLE_DUNGEON_COMBAT_RIVAL_INFO> listRivals = null;

    public static int controll_char_type = 0;

    public static long pve_enemy_user_idx;
    public static string pve_enemy_nick_name = "TestTest";


    public static PVE_READY_STATE pve_battleType = PVE_READY_STATE.READY;

    /// <summary>
    /// Holds four entries, all zero at start.
    /// </summary>
    public static int[] player_start_position = new int[4];

    public static int pve_startTierId = 0;

    /// <summary>
    /// Leaves CombatSeasonRank, the enemy fields, pve_battleType, player_start_position and
    /// pve_startTierId unchanged.
    /// </summary>
    public static void Init()
    {
        isPlayingSeason = false;
        curTierId = 0;
        curRankPoint = 0;
        curCharId = 0;
        curRank = 0;
        curGroupRank = 0;
        curWinCount = 0;
        curWinStreakCount = 0;
        curBattleRewardCnt = 0;
        curSeasonRewardCnt = 0;
        isGetDailyReward = false;
        isGetSeasonReward = false;
        curBattleResetCnt = 0;
        curChallengeResetCnt = 0;
        curTeamPower = 0;
        isChallenge = false;
        listRivals = null;
        // The controlled character is taken from the user's leader character.
        controll_char_type = NetworkData.UserInfo.instance.data.LeaderCharater;
    }

    public static void Init(MMO.Receive_Basic_Info_Combat _result)
    {
        // A null response leaves every value as it was.
        if (_result == null)
            return;

        curCharId = NetworkData.UserInfo.instance.data.LeaderCharater;
        controll_char_type = NetworkData.UserInfo.instance.data.LeaderCharater;
        listRivals = _result.listRival;

		NetworkData.UserInfo.instance.SetDungeonPlayCount(SingleDungeonType.HEROCOMBAT, _result.sInfo.nFreePlayCount, _result.sInfo.nFreePlayReset);
		// Builds an inventory entry from the packet's ticket item ID and quantity, and adds it to
		// the inventory below.
		CommonClass.ItemInfo ticketItem = new CommonClass.ItemInfo((int)GameItem.instance.GetItemType_ProductType((int)_result.sInfo.nDungeonTicketItemID)
    , (long)(int)_result.sInfo.nDungeonTicketItemID, (int)_result.sInfo.nDungeonTicketItemID
    , (int)_result.sInfo.nDungeonTicketItemQty);

        if (ticketItem != null)
			GameItem.instance.AddInventoryItemData(ticketItem, false);

		SetPVE_Data(_result.sInfo);
        SingleDungeonData.instance.SetCharacterStatus(_result.sInfo.sCharacterInfo);
        // Reset before summing, so repeated calls do not accumulate. For example, two characters
        // with 1200 and 800 battle power give 2000.
        curTeamPower = 0;
        for (int i = 0; i < _result.sInfo.sCharacterInfo.Length; i++)
        {
            curTeamPower += _result.sInfo.sCharacterInfo[i].nBattlePower;
        }
    }

    public static void SetPVE_Data(MMO.CSPACKET_SINGLE_DUNGEON_COMBAT_INFO _data)
    {
        curTierId = (int)_data.nCombatGrade;
        curRank = (long)_data.nCombatRank;
        curRankPoint = (long)_data.nCombatScore;

        curWinCount = (int)_data.nCombatWinCount;
        curWinStreakCount = (int)_data.nCombatSucc;

        curBattleRewardCnt = _data.nCombatDailyWinCnt;
        curSeasonRewardCnt = _data.nCombatSeasonWinCnt;
        // Any nonzero flag counts as true; 0 gives false and 2 gives true.
        isGetDailyReward = _data.nCombatDailyReward == 0 ? false : true;
        isGetSeasonReward = _data.nCombatSeasonReward == 0 ? false : true;

        curBattleResetCnt = (int)_data.nCombatResetCount;
        curChallengeResetCnt = (int)_data.nCombatGradeUpResetCount;

        isChallenge = _data.nCombatCanUpgrade == 0 ? false : true;

        CombatSeasonRank = (int)_data.nCombatSeasonRank;
    }

    /// <summary>
    /// Returns statuses for the first rival whose nUserIdx matches, or an empty list if none
    /// matches. listRivals must already be set by Init(result).
    /// </summary>
    public static List<CharacterStatus> GetRivalData(ulong _user_idx)
    {
        List<CharacterStatus> data = new List<CharacterStatus>();

        for (int i = 0; i < listRivals.Count; i++)
        {
            if (listRivals[i].nUserIdx == _user_idx)
            {
                for (int j = 0; j < listRivals[i].sCharacterInfo.Length; j++)
                {
                    data.Add(new CharacterStatus(listRivals[i].sCharacterInfo[j]));
                }
                break;
            }
        }

        return data;
    }
}
