/*
 * Shows the guild ranking of a castle occupation war, the entry count, a two-phase countdown and
 * the end-of-war result panel. InitializeData fills the guild data from the server list, and
 * UpdateGuildData changes one guild's points. Both then recompute every rank with UpdateGuildRank
 * before UpdateGuildRankUI orders the guilds by rank and fills up to three slots. dic_guildInfo
 * holds the guild data by guild index, and lst_guildIndex keeps the server's order; GetRankIndex
 * reads the dictionary with no key check, so the two must hold the same keys. Initialize must run
 * before FinishOccupation, because it looks up the reward panel.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using MMO;

public class UI_WorldMapCastleOccupation : MonoBehaviour
{
    /// <summary>
    /// A value type, so reading it from dic_guildInfo gives a copy; callers change the copy and
    /// then store it back.
    /// </summary>
    private struct GuildRank
    {
        public string guildName;
        public int guildRank;
        public ulong guildPoint;
    }
    /// <summary>
    /// The number of rank slots (GuildInfo_01 to GuildInfo_03), and the multiplier applied to the
    /// table value in maxUserCount.
    /// </summary>
    private const int MAX_GUILD_COUNT = 3;
    private Transform reward;

    private int maxUserCount;

    private Dictionary<ulong, GuildRank> dic_guildInfo = new Dictionary<ulong, GuildRank>();
    private List<ulong> lst_guildIndex = new List<ulong>();

    public void Initialize()
    {
        reward = transform.Find("Reward");
        // The result panel stays hidden until FinishOccupation shows it.
        reward.gameObject.SetActive(false);
        CommonMethod.UpdateUILabel(transform.Find("Rank/Frame"), "TapName/lbl_name", CommonMethod.GetLocalText("IDS_Guild_Occup_Rank"));
        // The own-guild point label starts at 0 and only changes when a ranked guild's name
        // matches the local player's guild.
        CommonMethod.UpdateUILabel(transform.Find("Rank/Frame"), "OccupationPoint/Label", CommonMethod.GetLocalText("IDS_Occup_Point", 0.ToString()));
        TableDataSystemVariable var = TableManager.instance.tableDataSystemVariable.GetData(2151);
        // For example, a table value of 30 gives a maximum of 90 shown beside the current entry
        // count.
        maxUserCount = var.value * MAX_GUILD_COUNT;
    }

    public void Close()
    {
    }

    void Update()
    {
        
    }

    private void UpdateGuildRankUI()
    {
        // Guild indexes ordered by rank, with one entry per guild once UpdateGuildRank has run.
        List<ulong> lst_rankIndex = GetRankIndex();
        for (int i = 0; i < MAX_GUILD_COUNT; i++)
        {
            // Slots past the number of known guilds are hidden; with two guilds, GuildInfo_03 is
            // switched off.
            if (i >= lst_guildIndex.Count) 
            {
                transform.Find(string.Format("Rank/Frame/RankInfo/GuildInfo_0{0}", i + 1)).gameObject.SetActive(false);
                continue;
            }

            if (!dic_guildInfo.ContainsKey(lst_rankIndex[i])) continue;
            // A guild with no name yet leaves its slot hidden rather than showing an empty row.
            if (string.IsNullOrEmpty(dic_guildInfo[lst_rankIndex[i]].guildName))
                transform.Find(string.Format("Rank/Frame/RankInfo/GuildInfo_0{0}", i + 1)).gameObject.SetActive(false);
            else
                UpdateGuildRankUI(dic_guildInfo[lst_rankIndex[i]], i + 1);
        }
    }

    private void UpdateGuildRankUI(GuildRank _rank, int _index)
    {
        // The "0{0}" format gives the slot names GuildInfo_01 to GuildInfo_03.
        Transform target = transform.Find(string.Format("Rank/Frame/RankInfo/GuildInfo_0{0}", _index));
        target.gameObject.SetActive(true);
        CommonMethod.UpdateUILabel(target, "txt_Rank", _rank.guildRank.ToString());
        CommonMethod.UpdateUILabel(target, "txt_Name", _rank.guildName);
        CommonMethod.UpdateUILabel(target, "txt_Point", _rank.guildPoint.ToString());
        // The guild is matched to the player by name, not by index.
        if (_rank.guildName == CommonMethod.GetLocalPlayerGuildName())
            CommonMethod.UpdateUILabel(transform, "Rank/Frame/OccupationPoint/Label", CommonMethod.GetLocalText("IDS_Occup_Point", _rank.guildPoint.ToString()));
    }

    public void FinishOccupation(Receive_CastleOccupyWarWinnerNotify _winner)
    {
        bool isSuccess = true;
        string guildName = string.Empty;
        // An unknown winner index shows the failure text instead of a guild name.
        if(!dic_guildInfo.ContainsKey((ulong)_winner.winnerIdx))
        {
            isSuccess = false;
            guildName = string.Empty;
        }
        else
        {
            isSuccess = true;
            guildName = dic_guildInfo[(ulong)_winner.winnerIdx].guildName;
        }

        Debug.LogWarning(string.Format("Winner IDX = {2}, Win Guild = {0}, Success = {1}", guildName, isSuccess, _winner.winnerIdx));
        FinishOccupation(isSuccess, guildName);
    }

    public void FinishOccupation(bool _success, string _guildName)
    {
        reward.gameObject.SetActive(true);
        // Resetting both tweeners makes the panel's animations replay from their start each time
        // it opens.
        reward.Find("Reward/Frame").GetComponent<UITweener>().ResetToBeginning();
        reward.Find("Bg_images").GetComponent<UITweener>().ResetToBeginning();
        CommonMethod.UpdateUILabel(reward, "Bg_images/lb_name", CommonMethod.GetLocalText("IDS_Guild_Occup_End"));		// 쟁탈전 종료
        CommonMethod.UpdateUILabel(reward, "Bg_images/bg_RewardFrame/lbl_reward", CommonMethod.GetLocalText("IDS_Occup_Reward_MailNotic"));
        string resultText = string.Empty;
        if(_success)
            resultText = CommonMethod.GetLocalText("IDS_Castle_Occup_Success", _guildName);
        else
            resultText = CommonMethod.GetLocalText("IDS_Castle_Occup_Fail");
        CommonMethod.UpdateUILabel(reward, "Bg_images/LabelReward", resultText);
        // The child named Reward inside the panel is hidden, while the panel itself stays visible.
        CommonMethod.UpdateGameObjectVisible(reward, "Reward", false);
    }

    public void UpdateUserCount(int _curUserCount)
    {
        // The label shows the current count next to maxUserCount, which Initialize must already
        // have set.
        CommonMethod.UpdateUILabel(transform, "PlayerCount/PlayerCount/UserCount/txt_MemberCount", CommonMethod.GetLocalText("IDS_Occup_Entry_Member", _curUserCount.ToString(), maxUserCount.ToString()));
    }

    public void InitializeData(Receive_CastleOccupyWarInfo _info)
    {
        // Initialize runs first, so the labels and maxUserCount are set before any guild data
        // arrives.
        Initialize();
        // 리스트로 전달 받는 길드 정보 순서대로 클라이언트에서 사용할 데이터를 생성.
        for (int i = 0; i < _info.lst_pointInfo.Count; i++)
        {
            GuildRank rank = new GuildRank();
            rank.guildName = _info.lst_pointInfo[i].guildName;
            rank.guildPoint = _info.lst_pointInfo[i].guildTotalPoint;
            rank.guildRank = 0;
            // A guildIdx that repeats in the list makes Dictionary.Add throw, and the rest of the
            // list is skipped.
            dic_guildInfo.Add(_info.lst_pointInfo[i].guildIdx, rank);
            lst_guildIndex.Add(_info.lst_pointInfo[i].guildIdx);
            Debug.LogWarning(string.Format("GuildName = {0}, Guild Point = {1}", rank.guildName, rank.guildPoint));
        }

        // Ranks must be computed before the UI, because GetRankIndex selects guilds by the stored
        // rank.
        UpdateGuildRank();
        UpdateGuildRankUI();
        UpdateOccupationTime(_info.startTime, _info.endTime);
    }

    public void UpdateOccupationTime(ulong _startTime, ulong _endTime)
    {
        CommonMethod.UpdateUILabel(transform, "PlayerCount/PlayerCount/UserCount/txt_Time", CommonMethod.GetLocalText("IDS_Result_UITitle_Time"));
        StartCoroutine(_UpdateOccupationTime(_startTime, _endTime));
    }

    private IEnumerator _UpdateOccupationTime(ulong _startTime, ulong _endTime)
    {
        // _startTime is taken as seconds from now until the war starts; the waiting text is
        // refreshed once a second until then.
        System.DateTime startTime = System.DateTime.Now.AddSeconds(_startTime);
        System.TimeSpan start = startTime - System.DateTime.Now;

        while (start.TotalSeconds > 0)
        {
            start = startTime - System.DateTime.Now;
            CommonMethod.UpdateUILabel(transform, "PlayerCount/PlayerCount/UserCount/txt_Time", CommonMethod.GetLocalText("IDS_Occup_Latency"));
            yield return new WaitForSeconds(1.0f);
        }

        // _endTime counts from the moment the start wait ends, not from the call.
        System.DateTime endTime = System.DateTime.Now.AddSeconds(_endTime);
        System.TimeSpan end = endTime - System.DateTime.Now;

        while (end.TotalSeconds > 0)
        {
            end = endTime - System.DateTime.Now;
            // TimeSpan.Minutes is only the minutes part, so 3725 seconds left shows 02:05.
            CommonMethod.UpdateUILabel(transform, "PlayerCount/PlayerCount/UserCount/txt_Time"
                , string.Format("{0} {1}:{2}", CommonMethod.GetLocalText("IDS_Result_UITitle_Time"), end.Minutes.ToString("00"), end.Seconds.ToString("00")));
            yield return new WaitForSeconds(1.0f);
        }
        
        CommonMethod.UpdateUILabel(transform, "PlayerCount/PlayerCount/UserCount/txt_Time", CommonMethod.GetLocalText("IDS_Guild_Occup_End"));
        yield return null;
    }

    public void UpdateGuildData(Receive_CastleOccupyWarPointChange _info)
    {
        // Points for a guild that was not in the initial list are ignored.
        if (!dic_guildInfo.ContainsKey(_info.pointInfo.guildIdx)) return;
        GuildRank rank = dic_guildInfo[_info.pointInfo.guildIdx];
        rank.guildPoint = _info.pointInfo.guildTotalPoint;
        // An empty name in the update keeps the name already stored.
        if(!string.IsNullOrEmpty(_info.pointInfo.guildName)) 
            rank.guildName = _info.pointInfo.guildName;
        dic_guildInfo[_info.pointInfo.guildIdx] = rank;
        UpdateGuildRank();
        UpdateGuildRankUI();
        Debug.LogWarning(string.Format("Guild Name = {0}, Guild Point = {1}", _info.pointInfo.guildName, _info.pointInfo.guildTotalPoint));
    }

    private void UpdateGuildRank()
    {
        for (int i = 0; i < lst_guildIndex.Count; i++)
        {
            if (!dic_guildInfo.ContainsKey(lst_guildIndex[i])) continue;

            GuildRank rank = dic_guildInfo[lst_guildIndex[i]];
            // GetCurrentRank takes this guild's entry out of dic_guildInfo to compare it only with
            // the others.
            rank.guildRank = GetCurrentRank(i, rank.guildPoint);
            // The indexer assignment puts back the entry that GetCurrentRank removed, now carrying
            // its new rank.
            dic_guildInfo[lst_guildIndex[i]] = rank;
        }
    }

    private int GetCurrentRank(int _myIndex, ulong _guildPoint)
    {
        Dictionary<ulong, GuildRank> guildRankInfo = dic_guildInfo;    // 각 길드 순위 체크용으로 임시로 아이템을 뺴온 아이
        // guildRankInfo refers to dic_guildInfo itself, so this removes the entry from the shared
        // dictionary.
        guildRankInfo.Remove(lst_guildIndex[_myIndex]);                 // 나를 뺴고 랭킹을 체크해줘야 하기 때문에 일단 뺴줌.

        // The rank is 1 plus the number of other guilds with at least as many points. With points
        // 300, 100 and 100, the ranks are 1, 3 and 3, so ties take the lower position and rank 2
        // is skipped.
        int preRank = 1;
        foreach (KeyValuePair<ulong, GuildRank> rank in guildRankInfo)
        {
            if (rank.Value.guildPoint >= _guildPoint)
                preRank++;
        }
        return preRank;
    }

    private List<ulong> GetRankIndex()
    {
        List<ulong> lst_rankIndex = new List<ulong>();

        // Ranks never exceed the guild count, so checking ranks 1 to Count finds every guild. With
        // ranks 1, 3, 3, rank 2 adds nothing and rank 3 adds both tied guilds in server order.
        int rank = 1;
        int rankedCount = 0;
        for (int i = 0; i < lst_guildIndex.Count; i++)
        {
            // Once every guild is placed, no further ranks are searched.
            if (rankedCount >= lst_guildIndex.Count) break;
            for (int j = 0; j < lst_guildIndex.Count; j++)
            {
                if (dic_guildInfo[lst_guildIndex[j]].guildRank == rank)
                {
                    lst_rankIndex.Add(lst_guildIndex[j]);
                    rankedCount++;
                }
            }
            rank++;
        }
        return lst_rankIndex;
    }
}
