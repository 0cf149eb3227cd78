/*
 * Holds data types shared across the client: asset-bundle version and manifest records, the stage
 * result model shown after a dungeon, combat or guild-war fight, and the ItemInfo wrapper used for
 * every kind of item. StageResultInfo is filled either by a constructor from a server finish
 * packet or by a SetData overload from a local result object. The constructors also push the new
 * gold, play counts and dungeon tickets into NetworkData.UserInfo and GameItem. ItemInfo normally
 * holds one payload (equipment, plain item or skill book) and routes its public properties to
 * whichever payload is present. Most ItemInfo constructors fill that payload first and then call
 * MakeItemData, which reads the matching table for grade, category, kind and flags; equipment
 * stats are then rebuilt from the base, level-up and enchant tables.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class CommonClass
{
    // Quick slot numbers of the hero (E_BUTTONS.ITEM_QUICK_SLOT1 + number).
    public enum QuickSlot { potion_slot = 0, talisman_slot = 1 }
    // Dungeon_Addcondition's type and method columns.
    public enum eBossRaidCondition_Type { CHARACTERID = 1, STATUSID = 2 }
    public enum eBossRaidCondition_Method { TimerCountPercent = 1 }

    /// <summary>
    /// Describes one downloadable file in the version list: its bundle name and path, url, the
    /// bundles it depends on, the scenes it holds, a CRC, a size and a version number, plus the
    /// DownCheck flag. Unlike ManifestFileInfo, its two lists are not initialized and start out
    /// null.
    /// </summary>
    [System.Serializable]
    public class VersionFileInfo
    {
        public string file_name;
        public string bundle_name;
        public string bundle_name_path;
        public string url;
        public List<string> lst_dependencies;
        public List<string> lst_scene;
        public uint crc;
        public int version;
        public uint file_size;
        public bool DownCheck;
    }

    /// <summary>
    /// Manifest counterpart of VersionFileInfo, without url, bundle path or version; its dependency
    /// and scene lists start empty, so a freshly constructed entry never has null lists.
    /// </summary>
    [System.Serializable]
    public class ManifestFileInfo
    {
        public string file_name;
        public List<string> lst_dependencies = new List<string>();
        public List<string> lst_scene = new List<string>();
        public uint crc;
        public uint file_size;
    }

    /// <summary>
    /// Serializable wrapper so the whole version list can be stored and read as one object.
    /// </summary>
    [System.Serializable]
    public class VersionFile
    {
        public List<VersionFileInfo> lst_version = new List<VersionFileInfo>();
    }

    /// <summary>
    /// Serializable wrapper holding every manifest entry as one object.
    /// </summary>
    [System.Serializable]
    public class ManifestFile
    {
        public List<ManifestFileInfo> lst_manifest = new List<ManifestFileInfo>();
    }

    #region 로컬에서만 쓰는 클래스
    /// <summary>
    /// Result screen model for one finished fight. Only the fields the chosen source fills carry
    /// meaning: the story, daily, trial-tower and seal-stone paths fill gold, exp, level-ups and
    /// rewards, the hero-combat path fills the grade and score block, and the guild-war path fills
    /// attacker, defender, destroyed rate and stars. Fields a path does not touch keep their
    /// defaults, so null lists are possible, for example LevelUpChar after the guild-war
    /// constructor.
    /// </summary>
    public class StageResultInfo
    {
        public string Infos { get; set; }
        public long Gold { get; set; }
        public long Exp { get; set; }
        public int NextExp { get; set; }
        public int IsLevelUp { get; set; }
        public int ClearGrade { get; set; }
        public int Stamina { get; set; }
        public System.DateTime UseStamina { get; set; }
        public int ClearTime { get; set; }
        public int NextStage { get; set; }
        public int PlayStage { get; set; }

        public StageInfo CurrentStage { get; set; }

        public Dictionary<string, int> PlayStageDic { get; set; }

        public List<VInfo> LevelUpChar { get; set; } //누구 몇 레벨 업했는지
        public List<CharacterStatus> LevelUpInfos { get; set; } //레벨 업 한 놈들 능력치
        /// <summary>
        /// Rewards shown on the result screen; every path creates the list fresh, and the server
        /// paths put gold and exp rewards in first as Goods-style entries when they are above zero.
        /// </summary>
        public List<ItemInfo> lst_reward_item;

        /// <summary>
        /// Result gold minus the gold the user held when the result was built. On the constructor
        /// paths it is computed before SetGoods replaces the held gold with the final amount, so
        /// 1,500 final against 1,000 held gives 500.
        /// </summary>
        public long beforeHaveGold;

        /// <summary>
        /// Statuses of the leader and sub character (constructors) or every entry of
        /// SingleDungeonData.listMyStatusData (SetData overloads) as SingleDungeonData holds them
        /// when the result is built; constructor entries are added unchecked, so a failed lookup
        /// leaves a null entry.
        /// </summary>
        public List<CharacterStatus> listCharOriginStat = new List<CharacterStatus>(); //시작전 얘네 상태

        //영웅조합 //
        public int GradeID { get; set; }
        public long GradeScore { get; set; }
            
        /// <summary>
        /// Score change against the rank point held before the fight; computed by the combat
        /// constructor or copied from the local combat result.
        /// </summary>
        public int AddScore { get; set; }
        public int WinCount { get; set; }
            
        public int SuccScore { get; set; }
        public int DailyScore { get; set; }
        public int SeasonScore { get; set; }
        public bool DailyCombatReward { get; set; }
        public bool SeasonCombatReward { get; set; }
        public bool IsGradeUp { get; set; }
        public int ClearType { get; set; }
        public int CombatType { get; set; }

        /// <summary>
        /// Kill counts kept by reference from the four-argument hero-combat SetData; keys and lists
        /// are used exactly as the caller passed them.
        /// </summary>
        public Dictionary<int, List<int>> dicKillCount;
        public string attacker;
        public string defender;
        /// <summary>
        /// Destroy value divided by 100 with integer division, so 7,550 becomes 75 and anything
        /// below 100 becomes 0.
        /// </summary>
        public int destroyed_rate;
        /////////////

        public EventParamInGamePlayCount singleDungeonPlayData;

        /// <summary>
        /// Leaves every field at its default so one of the SetData overloads can fill only the
        /// fields its result type carries.
        /// </summary>
        public StageResultInfo()
        {
        }

        //서버 영웅 옵셋 받아서 정보 초기화하는거
        //서버에서 값을 받아와서 이렇게
        //스토리 던전
        public StageResultInfo(MMO.Receive_Game_Finish_Grow stage_result_)
        {
            // Story dungeon result: Gold is the character's final gold total from the server,
            // while Exp is only the exp reward of this run.
            ClearGrade = stage_result_.sInfo.nIsStageClearGrade;
            Gold = (long)stage_result_.sInfo.nCharacterFinalGold;
            Exp = (long)stage_result_.sInfo.nCharacterRewardExp;
            ClearTime = stage_result_.sInfo.nStageClearTime;

            // Both lists are created here so the leader's entries go in first and the sub
            // character's second.
            LevelUpChar = new List<VInfo>();
            LevelUpInfos = new List<CharacterStatus>();

            // Leader status as the client currently holds it; its Level is the level before this
            // run and is compared against the level derived from the server's final exp.
            CharacterStatus tmp_char = SingleDungeonData.instance.GetCharacterStatus(NetworkData.UserInfo.instance.data.LeaderCharater);
            if (tmp_char != null)
            {
                // Converts the server's final exp into a level through the exp table; with a
                // current level of 10 and final exp reaching level 12, the entry below records the
                // leader's ID with Value 2.
                int level = TableManager.instance.GetExpToLevel(stage_result_.sInfo.nCharacterFinalExp);

                // Only a positive difference counts as a level-up; an equal or lower level adds
                // nothing to LevelUpChar.
                if (level - tmp_char.Level > 0)
                {
                    VInfo info = new VInfo();
                    info.ID = tmp_char.ID;
                    info.Value = level - tmp_char.Level;
                    LevelUpChar.Add(info);
                }

                // A new CharacterStatus is built from the current one and given the new level and
                // exp, so the displayed status shows post-run values while the status held by
                // SingleDungeonData is not assigned to here.
                CharacterStatus tmp_char_first = new CharacterStatus(tmp_char);
                tmp_char_first.Level = level;
                tmp_char_first.SetCharacterExpInfo(stage_result_.sInfo.nCharacterFinalExp);

                LevelUpInfos.Add(tmp_char_first);
            }

            // The sub character index is cast to int for the lookup; when no sub status is found,
            // both lists keep only the leader's entries.
            CharacterStatus tmp_sub_char = SingleDungeonData.instance.GetCharacterStatus((int)SingleDungeonData.instance.subCharacter_idx);
            if (tmp_sub_char != null)
            {
                int level = TableManager.instance.GetExpToLevel(stage_result_.sInfo.nSubCharacterFinalExp);
                if (level - tmp_sub_char.Level > 0)
                {
                    VInfo info = new VInfo();
                    info.ID = tmp_sub_char.ID;
                    info.Value = level - tmp_sub_char.Level;
                    LevelUpChar.Add(info);
                }

                CharacterStatus tmp_char_second = new CharacterStatus(tmp_sub_char);
                tmp_char_second.Level = level;
                tmp_char_second.SetCharacterExpInfo(stage_result_.sInfo.nSubCharacterFinalExp);

                LevelUpInfos.Add(tmp_char_second);
            }

            // Creates the reward list before gold, exp and item rewards are appended in that
            // order.
            if (lst_reward_item == null)
            {
                lst_reward_item = new List<ItemInfo>();
            }

            // Gold and exp rewards go through the long-amount ItemInfo overload, which builds an
            // item only when the product type passed equals ProductType.Goods; a zero reward adds
            // no entry.
            if (stage_result_.sInfo.nCharacterRewardGold > 0)
            {
                lst_reward_item.Add(new ItemInfo(0, 50000001, 50000001, (long)stage_result_.sInfo.nCharacterRewardGold));
            }

            if (stage_result_.sInfo.nCharacterRewardExp > 0)
            {
                lst_reward_item.Add(new ItemInfo(0, 50000006, 50000006, (long)stage_result_.sInfo.nCharacterRewardExp));
            }
            
            // Equipment, cost items and skill books from the packet are converted through the
            // matching ItemInfo packet constructors, keeping the server order within each group.
            for (int i = 0; i < stage_result_.listEquip.Count; i++)
            {
                lst_reward_item.Add(new ItemInfo(stage_result_.listEquip[i]));
            }
            for (int i = 0; i < stage_result_.listCost.Count; i++)
            {
                lst_reward_item.Add(new ItemInfo(stage_result_.listCost[i]));
            }
            for (int i = 0; i < stage_result_.listBooks.Count; i++)
            {
                lst_reward_item.Add(new ItemInfo(stage_result_.listBooks[i]));
            }

            // Must run before SetGoods below: it subtracts the gold held before the update from
            // the final gold, so 1,500 final against 1,000 held gives a gain of 500.
            beforeHaveGold = Gold - NetworkData.UserInfo.instance.GetGoods(WealthType.Gold);
            // Replaces the held gold with the server's final total instead of adding the reward,
            // so handling the same packet twice leaves the same value.
            NetworkData.UserInfo.instance.SetGoods(WealthType.Gold, (long)stage_result_.sInfo.nCharacterFinalGold);

            // Cleared and refilled with the leader and sub statuses as SingleDungeonData holds
            // them; a missing sub character adds a null entry.
            listCharOriginStat.Clear();
            listCharOriginStat.Add(SingleDungeonData.instance.GetCharacterStatus(NetworkData.UserInfo.instance.data.LeaderCharater));
            listCharOriginStat.Add(SingleDungeonData.instance.GetCharacterStatus((int)SingleDungeonData.instance.subCharacter_idx));

            // Stores the remaining free plays and the reset value under the story dungeon type.
            NetworkData.UserInfo.instance.SetDungeonPlayCount(SingleDungeonType.STORY,stage_result_.sInfo.nFreePlayCount, stage_result_.sInfo.nFreePlayReset);
            // Builds the dungeon ticket through the all-int ItemInfo overload, with the product
            // type looked up from the ticket ID and the server quantity as amount, then hands it
            // to the inventory; product types that overload does not handle give an item with no
            // payload.
            ItemInfo tmp_info = new ItemInfo((int)GameItem.instance.GetItemType_ProductType((int)stage_result_.sInfo.nDungeonTicketItemID), (int)stage_result_.sInfo.nDungeonTicketItemID, (int)stage_result_.sInfo.nDungeonTicketItemID, (int)stage_result_.sInfo.nDungeonTicketItemQty);
            if (tmp_info != null)
                GameItem.instance.AddInventoryItemData(tmp_info, false);

            // Play-count data kept for the caller: dungeon type, remaining free plays, and ticket
            // ID and quantity, all cast from the packet.
            singleDungeonPlayData = new EventParamInGamePlayCount();
            singleDungeonPlayData.dungeonType = (int)SingleDungeonType.STORY;
            singleDungeonPlayData.playCount = (int)stage_result_.sInfo.nFreePlayCount;
            singleDungeonPlayData.ticketID = (int)stage_result_.sInfo.nDungeonTicketItemID;
            singleDungeonPlayData.ticketCount = (int)stage_result_.sInfo.nDungeonTicketItemQty;
        }

        //일일 던전
        public StageResultInfo(MMO.Receive_Game_Finish_Week stage_result_)
        {
            // Daily dungeon result; the leader status must exist, since its Level is read below
            // without a null check.
            CharacterStatus tmp_char = SingleDungeonData.instance.GetCharacterStatus(NetworkData.UserInfo.instance.data.LeaderCharater);

            // Here Gold is the total gold after the run and Exp the exp added, matching the
            // final/reward split of the story path.
            Gold = (long)stage_result_.sInfo.nTotalGold;
            Exp = (long)stage_result_.sInfo.nAddExp;
            ClearTime = stage_result_.sInfo.nStageClearTime;

            List<VInfo> levelUpChar = new List<VInfo>();
            // The level is computed from the total exp, and only the leader is considered on this
            // path.
            int levelUpCharacterLvl = TableManager.instance.GetExpToLevel(stage_result_.sInfo.nTotalExp);
            if (levelUpCharacterLvl - tmp_char.Level > 0)
            {
                VInfo info = new VInfo();
                info.ID = tmp_char.ID;
                info.Value = levelUpCharacterLvl - tmp_char.Level;
                levelUpChar.Add(info);
            }

            this.LevelUpChar = levelUpChar;

            LevelUpInfos = new List<CharacterStatus>();

            // Fetches the leader again for the displayed copy, which gets the new level and the
            // total exp.
            CharacterStatus tmp_leader_char = SingleDungeonData.instance.GetCharacterStatus(NetworkData.UserInfo.instance.data.LeaderCharater);
            if (tmp_leader_char != null)
            {
                CharacterStatus tmp_char_first = new CharacterStatus(tmp_leader_char);
                tmp_char_first.Level = levelUpCharacterLvl;
                tmp_char_first.SetCharacterExpInfo(stage_result_.sInfo.nTotalExp);

                LevelUpInfos.Add(tmp_char_first);
            }

            if (lst_reward_item == null)
            {
                lst_reward_item = new List<ItemInfo>();
            }

            // Reward entries use nAddGold and nAddExp, the amounts gained, not the totals.
            if (stage_result_.sInfo.nAddGold > 0)
            {
                lst_reward_item.Add(new ItemInfo(0, 50000001, 50000001, (long)stage_result_.sInfo.nAddGold));
            }

            if (stage_result_.sInfo.nAddExp > 0)
            {
                lst_reward_item.Add(new ItemInfo(0, 50000006, 50000006, (long)stage_result_.sInfo.nAddExp));
            }
            for (int i = 0; i < stage_result_.listEquip.Count; i++)
            {
                lst_reward_item.Add(new ItemInfo(stage_result_.listEquip[i]));
            }
            for (int i = 0; i < stage_result_.listCost.Count; i++)
            {
                lst_reward_item.Add(new ItemInfo(stage_result_.listCost[i]));
            }
            for (int i = 0; i < stage_result_.listBooks.Count; i++)
            {
                lst_reward_item.Add(new ItemInfo(stage_result_.listBooks[i]));
            }

            // Computed before SetGoods as on the story path, so it holds total gold minus the gold
            // held before.
            beforeHaveGold = Gold - NetworkData.UserInfo.instance.GetGoods(WealthType.Gold);
            NetworkData.UserInfo.instance.SetGoods(WealthType.Gold, (long)stage_result_.sInfo.nTotalGold);

            // The sub character's status is still recorded even though this path reports only the
            // leader's level-up.
            listCharOriginStat.Clear();
            listCharOriginStat.Add(SingleDungeonData.instance.GetCharacterStatus(NetworkData.UserInfo.instance.data.LeaderCharater));
            listCharOriginStat.Add(SingleDungeonData.instance.GetCharacterStatus((int)SingleDungeonData.instance.subCharacter_idx));

            // Play counts, ticket and event data are stored under DAYDUNGEON; the rest matches the
            // story path.
            NetworkData.UserInfo.instance.SetDungeonPlayCount(SingleDungeonType.DAYDUNGEON, stage_result_.sInfo.nFreePlayCount, stage_result_.sInfo.nFreePlayReset );
            ItemInfo tmp_info = new ItemInfo((int)GameItem.instance.GetItemType_ProductType((int)stage_result_.sInfo.nDungeonTicketItemID), (int)stage_result_.sInfo.nDungeonTicketItemID, (int)stage_result_.sInfo.nDungeonTicketItemID, (int)stage_result_.sInfo.nDungeonTicketItemQty);
            if ( tmp_info != null )
                GameItem.instance.AddInventoryItemData(tmp_info, false);

            singleDungeonPlayData = new EventParamInGamePlayCount();
            singleDungeonPlayData.dungeonType = (int)SingleDungeonType.DAYDUNGEON;
            singleDungeonPlayData.playCount = (int)stage_result_.sInfo.nFreePlayCount;
            singleDungeonPlayData.ticketID = (int)stage_result_.sInfo.nDungeonTicketItemID;
            singleDungeonPlayData.ticketCount = (int)stage_result_.sInfo.nDungeonTicketItemQty;
        }

        //제한 던전
        public StageResultInfo(MMO.Receive_Game_Finish_Endless stage_result_)
        {
            // Limited dungeon result follows the daily path field for field, differing only in the
            // packet type and the TRIALTOWER type used for play counts and event data; the leader
            // status must exist here too.
            CharacterStatus tmp_char = SingleDungeonData.instance.GetCharacterStatus(NetworkData.UserInfo.instance.data.LeaderCharater);

            Gold = (long)stage_result_.sInfo.nTotalGold;
            Exp = (long)stage_result_.sInfo.nAddExp;
            ClearTime = stage_result_.sInfo.nStageClearTime;

            List<VInfo> levelUpChar = new List<VInfo>();
            // Level comes from the total exp and is compared with the leader's current level.
            int levelUpCharacterLvl = TableManager.instance.GetExpToLevel(stage_result_.sInfo.nTotalExp);
            if (levelUpCharacterLvl - tmp_char.Level > 0)
            {
                VInfo info = new VInfo();
                info.ID = tmp_char.ID;
                info.Value = levelUpCharacterLvl - tmp_char.Level;
                levelUpChar.Add(info);
            }

            this.LevelUpChar = levelUpChar;

            LevelUpInfos = new List<CharacterStatus>();

            CharacterStatus tmp_leader_char = SingleDungeonData.instance.GetCharacterStatus(NetworkData.UserInfo.instance.data.LeaderCharater);
            if (tmp_leader_char != null)
            {
                CharacterStatus tmp_char_first = new CharacterStatus(tmp_leader_char);
                tmp_char_first.Level = levelUpCharacterLvl;
                tmp_char_first.SetCharacterExpInfo(stage_result_.sInfo.nTotalExp);

                LevelUpInfos.Add(tmp_char_first);
            }

            if (lst_reward_item == null)
            {
                lst_reward_item = new List<ItemInfo>();
            }

            if (stage_result_.sInfo.nAddGold > 0)
            {
                lst_reward_item.Add(new ItemInfo(0, 50000001, 50000001, (long)stage_result_.sInfo.nAddGold));
            }

            if (stage_result_.sInfo.nAddExp > 0)
            {
                lst_reward_item.Add(new ItemInfo(0, 50000006, 50000006, (long)stage_result_.sInfo.nAddExp));
            }

            for (int i = 0; i < stage_result_.listEquip.Count; i++)
            {
                lst_reward_item.Add(new ItemInfo(stage_result_.listEquip[i]));
            }
            for (int i = 0; i < stage_result_.listCost.Count; i++)
            {
                lst_reward_item.Add(new ItemInfo(stage_result_.listCost[i]));
            }
            for (int i = 0; i < stage_result_.listBooks.Count; i++)
            {
                lst_reward_item.Add(new ItemInfo(stage_result_.listBooks[i]));
            }

            beforeHaveGold = Gold - NetworkData.UserInfo.instance.GetGoods(WealthType.Gold);
            NetworkData.UserInfo.instance.SetGoods(WealthType.Gold, (long)stage_result_.sInfo.nTotalGold);

            listCharOriginStat.Clear();
            listCharOriginStat.Add(SingleDungeonData.instance.GetCharacterStatus(NetworkData.UserInfo.instance.data.LeaderCharater));
            listCharOriginStat.Add(SingleDungeonData.instance.GetCharacterStatus((int)SingleDungeonData.instance.subCharacter_idx));

            // Play counts and the ticket go under TRIALTOWER.
            NetworkData.UserInfo.instance.SetDungeonPlayCount(SingleDungeonType.TRIALTOWER, stage_result_.sInfo.nFreePlayCount, stage_result_.sInfo.nFreePlayReset);
            ItemInfo tmp_info = new ItemInfo((int)GameItem.instance.GetItemType_ProductType((int)stage_result_.sInfo.nDungeonTicketItemID), (int)stage_result_.sInfo.nDungeonTicketItemID, (int)stage_result_.sInfo.nDungeonTicketItemID, (int)stage_result_.sInfo.nDungeonTicketItemQty);
            if ( tmp_info != null )
                GameItem.instance.AddInventoryItemData(tmp_info, false);

            singleDungeonPlayData = new EventParamInGamePlayCount();
            singleDungeonPlayData.dungeonType = (int)SingleDungeonType.TRIALTOWER;
            singleDungeonPlayData.playCount = (int)stage_result_.sInfo.nFreePlayCount;
            singleDungeonPlayData.ticketID = (int)stage_result_.sInfo.nDungeonTicketItemID;
            singleDungeonPlayData.ticketCount = (int)stage_result_.sInfo.nDungeonTicketItemQty;
        }

        //비전의 봉인석
        public StageResultInfo(MMO.Receive_Game_Finish_Memory stage_result_)
        {
            // Seal-stone result uses the story path's fields (clear grade, final gold, reward exp,
            // final exp) but reports only the leader's level-up; the leader status must exist
            // because its Level is read unchecked.
            CharacterStatus tmp_char = SingleDungeonData.instance.GetCharacterStatus(NetworkData.UserInfo.instance.data.LeaderCharater);

            ClearGrade = stage_result_.sInfo.nStageClearGrade;
            Gold = (long)stage_result_.sInfo.nCharacterFinalGold;
            Exp = (long)stage_result_.sInfo.nCharacterRewardExp;
            ClearTime = stage_result_.sInfo.nStageClearTime;

            List<VInfo> levelUpChar = new List<VInfo>();
            // Level comes from the final exp, as on the story path.
            int levelUpCharacterLvl = TableManager.instance.GetExpToLevel(stage_result_.sInfo.nCharacterFinalExp);
            if (levelUpCharacterLvl - tmp_char.Level > 0)
            {
                VInfo info = new VInfo();
                info.ID = tmp_char.ID;
                info.Value = levelUpCharacterLvl - tmp_char.Level;
                levelUpChar.Add(info);
            }

            this.LevelUpChar = levelUpChar;

            LevelUpInfos = new List<CharacterStatus>();

            CharacterStatus tmp_leader_char = SingleDungeonData.instance.GetCharacterStatus(NetworkData.UserInfo.instance.data.LeaderCharater);
            if (tmp_leader_char != null)
            {
                CharacterStatus tmp_char_first = new CharacterStatus(tmp_leader_char);
                tmp_char_first.Level = levelUpCharacterLvl;
                tmp_char_first.SetCharacterExpInfo(stage_result_.sInfo.nCharacterFinalExp);

                LevelUpInfos.Add(tmp_char_first);
            }
            
            if (lst_reward_item == null)
            {
                lst_reward_item = new List<ItemInfo>();
            }

            if (stage_result_.sInfo.nCharacterRewardGold > 0)
            {
                lst_reward_item.Add(new ItemInfo(0, 50000001, 50000001, (long)stage_result_.sInfo.nCharacterRewardGold));
            }

            if (stage_result_.sInfo.nCharacterRewardExp > 0)
            {
                lst_reward_item.Add(new ItemInfo(0, 50000006, 50000006, (long)stage_result_.sInfo.nCharacterRewardExp));
            }
            for (int i = 0; i < stage_result_.listEquip.Count; i++)
            {
                lst_reward_item.Add(new ItemInfo(stage_result_.listEquip[i]));
            }
            for (int i = 0; i < stage_result_.listCost.Count; i++)
            {
                lst_reward_item.Add(new ItemInfo(stage_result_.listCost[i]));
            }
            for (int i = 0; i < stage_result_.listBooks.Count; i++)
            {
                lst_reward_item.Add(new ItemInfo(stage_result_.listBooks[i]));
            }

            beforeHaveGold = Gold - NetworkData.UserInfo.instance.GetGoods(WealthType.Gold);
            NetworkData.UserInfo.instance.SetGoods(WealthType.Gold, (long)stage_result_.sInfo.nCharacterFinalGold);

            listCharOriginStat.Clear();
            listCharOriginStat.Add(SingleDungeonData.instance.GetCharacterStatus(NetworkData.UserInfo.instance.data.LeaderCharater));
            listCharOriginStat.Add(SingleDungeonData.instance.GetCharacterStatus((int)SingleDungeonData.instance.subCharacter_idx));

            // Play counts, ticket and event data are stored under SEALSTONE.
            NetworkData.UserInfo.instance.SetDungeonPlayCount(SingleDungeonType.SEALSTONE, stage_result_.sInfo.nFreePlayCount, stage_result_.sInfo.nFreePlayReset);
            ItemInfo tmp_info = new ItemInfo((int)GameItem.instance.GetItemType_ProductType((int)stage_result_.sInfo.nDungeonTicketItemID), (int)stage_result_.sInfo.nDungeonTicketItemID, (int)stage_result_.sInfo.nDungeonTicketItemID, (int)stage_result_.sInfo.nDungeonTicketItemQty);
            if ( tmp_info != null )
                GameItem.instance.AddInventoryItemData(tmp_info, false);

            singleDungeonPlayData = new EventParamInGamePlayCount();
            singleDungeonPlayData.dungeonType = (int)SingleDungeonType.SEALSTONE;
            singleDungeonPlayData.playCount = (int)stage_result_.sInfo.nFreePlayCount;
            singleDungeonPlayData.ticketID = (int)stage_result_.sInfo.nDungeonTicketItemID;
            singleDungeonPlayData.ticketCount = (int)stage_result_.sInfo.nDungeonTicketItemQty;
        }

        //영웅의 조합
        public StageResultInfo(MMO.Receive_Game_Finish_Combat stage_result_)
        {
            // Hero-combat result carries no gold, exp or items; it fills only the grade, score and
            // win-count block and the play count.
            GradeID = (int)stage_result_.nCombatGrade;
            // The score is cast to int before it is stored in the long GradeScore.
            GradeScore = (int)stage_result_.nCombatScore;

            // Score change is the new score minus PVE_Data.curRankPoint, so 1,200 after the fight
            // against 1,150 before gives 50; losing points gives a negative value.
            AddScore = (int)((long)stage_result_.nCombatScore - PVE_Data.curRankPoint);
            WinCount = (int)stage_result_.nCombatWinCount;

            SuccScore = (int)stage_result_.nCombatSucc;
            DailyScore = stage_result_.nCombatDailyWinCnt;
            SeasonScore = stage_result_.nCombatSeasonWinCnt;

            // Reward-claimed flags come from the client's PVE_Data, not from the packet.
            DailyCombatReward = PVE_Data.isGetDailyReward;
            SeasonCombatReward = PVE_Data.isGetSeasonReward;
            
            ClearType = stage_result_.nCombatResult;
            // Battle type also comes from PVE_Data, while the result comes from the packet.
            CombatType = (int)PVE_Data.pve_battleType;

           
            // Only the free play count comes from the packet; the ticket part is filled below from
            // the table and the inventory.
            NetworkData.UserInfo.instance.SetDungeonPlayCount(SingleDungeonType.HEROCOMBAT, stage_result_.nFreePlayCount, stage_result_.nFreePlayReset);

            singleDungeonPlayData = new EventParamInGamePlayCount();
            singleDungeonPlayData.dungeonType = (int)SingleDungeonType.HEROCOMBAT;
            singleDungeonPlayData.playCount = (int)stage_result_.nFreePlayCount;

            // Scans the single-dungeon table in index order and takes the first row whose type is
            // 4; its ticket ID and the count of that ticket in the inventory fill the event data,
            // and when no row matches both stay at their defaults.
            int tableCount = TableManager.instance.tableDataSingleDungeon.GetCount();

            for (int i = 0; i < tableCount; i++)
            {
                TableDataSingleDungeon table = TableManager.instance.tableDataSingleDungeon.GetDataByIndex(i);

                if (table != null)
                {
                    if (table.type == 4)
                    {
                        singleDungeonPlayData.ticketID = table.ticket_id;
                        singleDungeonPlayData.ticketCount = GameItem.instance.GetItemCount(ProductType.MaterialItem, table.ticket_id, false, true);
                        break;
                    }
                }
            }
        }

        // 길드전 결과
        public StageResultInfo(MMO.Receive_Guild_War_Battle_Result container_)
        {
            // Guild-war result from the server: stars become ClearGrade, the attacker is the local
            // nickname and the defender the member clicked in the guild-war UI.
            ClearGrade = (int)container_.m_nStar;
            attacker = NetworkData.UserInfo.instance.data.NickName;
            defender = UI_GuildWarData.GetClickedMember().nick_name;
            // Integer division by 100 truncates, so 7,550 gives 75.
            destroyed_rate = (int)container_.m_nDestroy / 100;
            // Clear time is the local play time from InGameManager, cast to int.
            ClearTime = (int)InGameManager.instance.GetPlayTime();
            // The list is created first because the converter fills it through a ref argument.
            lst_reward_item = new List<ItemInfo>();
            GameItem.instance.Converter_GetItemInfo(container_.m_rewardInfo, ref lst_reward_item);
        }

        public void SetData(RES_STORY_STAGE_RESULT story_stage_result_)
        {
            // Local story result: copies each field, taking the level-up lists, current stage and
            // stage dictionary by reference from the source object.
            Infos = story_stage_result_.Infos.Substring(0);
            Gold = story_stage_result_.Gold;
            Exp = story_stage_result_.Exp;
            NextExp = story_stage_result_.NextExp;
            IsLevelUp = story_stage_result_.IsLevelUp;
            ClearGrade = story_stage_result_.ClearGrade;
            Stamina = story_stage_result_.Stamina;
            UseStamina = story_stage_result_.UseStamina;
            ClearTime = story_stage_result_.ClearTime;
            NextStage = story_stage_result_.NextStage;
            PlayStage = story_stage_result_.PlayStage;
            CurrentStage = story_stage_result_.CurrentStage;
            PlayStageDic = story_stage_result_.PlayStageDic;
            LevelUpChar = story_stage_result_.LevelUpChar;
            LevelUpInfos = story_stage_result_.LevelUpInfos;

            // Rewards are rebuilt as ItemInfo objects from the source's BaseItem list.
            lst_reward_item = new List<ItemInfo>();
            for (int i = 0; i < story_stage_result_.RewardItem.Count; i++)
            {
                lst_reward_item.Add(new ItemInfo(story_stage_result_.RewardItem[i]));
            }

            // Unlike the constructors, this reads data.Gold and leaves the held gold unchanged.
            beforeHaveGold = Gold - NetworkData.UserInfo.instance.data.Gold;

            // Original stats are every status in listMyStatusData, not just the leader and sub
            // character.
            listCharOriginStat.Clear();
            for (int i = 0; i < SingleDungeonData.instance.listMyStatusData.Count; i++)
            {
                listCharOriginStat.Add(SingleDungeonData.instance.listMyStatusData[i]);
            }
        }

        public void SetData(RES_TRIAL_TOWER_STAGE_RESULT trial_tower_stage_result_)
        {
            // Trial-tower local result carries gold but no exp.
            Gold = trial_tower_stage_result_.Gold;

            // Exp and NextExp are reset to 0 only when the leader status exists; otherwise they
            // keep their current values.
            CharacterStatus tmp_char = SingleDungeonData.instance.GetCharacterStatus(NetworkData.UserInfo.instance.data.LeaderCharater);
            if (tmp_char != null)
            {
                Exp = 0;
                NextExp = 0;
            }

            ClearGrade = trial_tower_stage_result_.ClearGrade;
            Stamina = trial_tower_stage_result_.Stamina;
            UseStamina = trial_tower_stage_result_.UseStamina;
            ClearTime = trial_tower_stage_result_.ClearTime;
            NextStage = trial_tower_stage_result_.NextStage;

            // No level-up entries on this path; the displayed status is the leader's current
            // status object itself, added even when the lookup returns null.
            LevelUpChar = new List<VInfo>();
            LevelUpInfos = new List<CharacterStatus>();
            LevelUpInfos.Add(SingleDungeonData.instance.GetCharacterStatus(NetworkData.UserInfo.instance.data.LeaderCharater));

            lst_reward_item = new List<ItemInfo>();
            for (int i = 0; i < trial_tower_stage_result_.RewardItem.Count; i++)
            {
                lst_reward_item.Add(new ItemInfo(trial_tower_stage_result_.RewardItem[i]));
            }

            beforeHaveGold = Gold - NetworkData.UserInfo.instance.data.Gold;

            listCharOriginStat.Clear();
            for (int i = 0; i < SingleDungeonData.instance.listMyStatusData.Count; i++)
            {
                listCharOriginStat.Add(SingleDungeonData.instance.listMyStatusData[i]);
            }
        }

        /// <summary>
        /// Fills the shared combat fields through the three-argument overload, then keeps the
        /// kill-count dictionary by reference.
        /// </summary>
        public void SetData(RES_HERO_COMBAT_RESULT pve_result_, int clear_type, int combat_type, Dictionary<int, List<int>> dicKillCount_)
        {
            SetData(pve_result_, clear_type, combat_type);
            dicKillCount = dicKillCount_;
        }

        /// <summary>
        /// Copies the combat block from the local result; clear type and combat type come from the
        /// caller instead.
        /// </summary>
        public void SetData(RES_HERO_COMBAT_RESULT pve_result_, int clear_type, int combat_type)
        {
            GradeID = pve_result_.GradeID;
            GradeScore = pve_result_.GradeScore;
            AddScore = pve_result_.AddScore;
            WinCount = pve_result_.WinCount;
            SuccScore = pve_result_.SuccScore;
            DailyScore = pve_result_.DailyScore;
            SeasonScore = pve_result_.SeasonScore;
            DailyCombatReward = pve_result_.DailyCombatReward;
            SeasonCombatReward = pve_result_.SeasonCombatReward;
            IsGradeUp = pve_result_.IsGradeUp;
            ClearType = clear_type;
            CombatType = combat_type;
        }

        /// <summary>
        /// Local daily-dungeon result; the leader status must exist because its Level is read
        /// without a null check.
        /// </summary>
        public void SetData(RES_DAILY_DUNGEON_RESULT result_)
        {
            CharacterStatus tmp_char = SingleDungeonData.instance.GetCharacterStatus(NetworkData.UserInfo.instance.data.LeaderCharater);

            Gold = result_.Gold;

            // Exp is the value of the Goods reward with ID 50000006, or 0 when the list is null or
            // holds no such entry.
            BaseItem exp_item = null;
            if (result_.RewardItem != null)
            {
                exp_item = result_.RewardItem.Find(x => x.Type == (int)ProductType.Goods && x.ID == 50000006);
            }
            Exp = exp_item != null ? exp_item.Value : 0;
            // Clear time comes from InGameManager rather than from the result.
            ClearTime = (int)InGameManager.instance.GetPlayTime();

            List<VInfo> levelUpChar = new List<VInfo>();
            // Level-up is the result character's level minus the locally held level, recorded only
            // when positive.
            if (result_.Character.Level - tmp_char.Level > 0)
            {
                VInfo info = new VInfo();
                info.ID = tmp_char.ID;
                info.Value = result_.Character.Level - tmp_char.Level;
                levelUpChar.Add(info);
            }

            this.LevelUpChar = levelUpChar;

            LevelUpInfos = new List<CharacterStatus>();
            // The displayed status is the result's character object itself.
            LevelUpInfos.Add(result_.Character);

            lst_reward_item = new List<ItemInfo>();
            for (int i = 0; i < result_.RewardItem.Count; i++)
            {
                lst_reward_item.Add(new ItemInfo(result_.RewardItem[i]));
            }

            beforeHaveGold = Gold - NetworkData.UserInfo.instance.data.Gold;

            listCharOriginStat.Clear();
            for (int i = 0; i < SingleDungeonData.instance.listMyStatusData.Count; i++)
            {
                listCharOriginStat.Add(SingleDungeonData.instance.listMyStatusData[i]);
            }
        }

        /// <summary>
        /// Local seal-stone result for the leader and an optional sub character; clear time comes
        /// from InGameManager.
        /// </summary>
        public void SetData(RES_SEAL_STONE_STAGE_RESULT stage_result_)
        {
            Gold = stage_result_.Gold;
            Exp = stage_result_.Exp;
            ClearGrade = stage_result_.ClearGrade;
            ClearTime = (int)InGameManager.instance.GetPlayTime();
            NextStage = stage_result_.NextStage;

            LevelUpInfos = new List<CharacterStatus>();
            LevelUpChar = new List<VInfo>();

            int leader_id = NetworkData.UserInfo.instance.data.LeaderCharater;
            // sub_id falls back to 0 when the result has no sub character, and the null check
            // below then skips the sub entry.
            int sub_id = stage_result_.SubCharacter != null ? stage_result_.SubCharacter.ID : 0;

            CharacterStatus tmp_leader_char = SingleDungeonData.instance.GetCharacterStatus(leader_id);
            CharacterStatus tmp_sub_char = SingleDungeonData.instance.GetCharacterStatus(sub_id);

            // Each character gets a displayed status only when both the result and the local
            // status exist; a level-up entry is added when the result level is higher, so 15
            // against 13 records Value 2. level_diff is reused for the sub character.
            int level_diff = 0;
            if (stage_result_.Leader != null && tmp_leader_char != null)
            {
                LevelUpInfos.Add(stage_result_.Leader);
                level_diff = stage_result_.Leader.Level - tmp_leader_char.Level;
                if (level_diff > 0)
                {
                    VInfo info = new VInfo();
                    info.ID = leader_id;
                    info.Value = level_diff;
                    LevelUpChar.Add(info);
                }
            }

            if (stage_result_.SubCharacter != null && tmp_sub_char != null)
            {
                LevelUpInfos.Add(stage_result_.SubCharacter);
                level_diff = stage_result_.SubCharacter.Level - tmp_sub_char.Level;
                if (level_diff > 0)
                {
                    VInfo info = new VInfo();
                    info.ID = sub_id;
                    info.Value = level_diff;
                    LevelUpChar.Add(info);
                }
            }

            lst_reward_item = new List<ItemInfo>();
            for (int i = 0; i < stage_result_.RewardItem.Count; i++)
            {
                lst_reward_item.Add(new ItemInfo(stage_result_.RewardItem[i]));
            }

            beforeHaveGold = Gold - NetworkData.UserInfo.instance.data.Gold;

            listCharOriginStat.Clear();
            for (int i = 0; i < SingleDungeonData.instance.listMyStatusData.Count; i++)
            {
                listCharOriginStat.Add(SingleDungeonData.instance.listMyStatusData[i]);
            }
        }

        /// <summary>
        /// Local guild-war result: ClearGrade is the in-game score rather than a server star count,
        /// and rewards are converted from the result's BaseItem list.
        /// </summary>
        public void SetData(RES_GUILDWAR_ENEMY_ATTACK_RESULT guild_war_result_)
        {
            ClearGrade = InGameManager.instance.GetScore();
            attacker = NetworkData.UserInfo.instance.data.NickName;
            defender = UI_GuildWarData.GetClickedMember().nick_name;
            destroyed_rate = guild_war_result_.Destroy / 100;
            ClearTime = (int)InGameManager.instance.GetPlayTime();

            lst_reward_item = new List<ItemInfo>();
            for (int i = 0; i < guild_war_result_.RewardItem.Count; i++)
            {
                lst_reward_item.Add(new ItemInfo(guild_war_result_.RewardItem[i]));
            }
        }
    }
    #endregion


    #region 아이템 정보 인포
    /// <summary>
    /// Wraps one item for the UI and inventory: an equipment, plain item or skill-book payload plus
    /// classification read from the tables. Payloads are assigned only inside the class; the
    /// wrapper properties route each read and write to the payload present and fall back to
    /// defaults when the payload holding that value is absent.
    /// </summary>
    public class ItemInfo
    {
        /// <summary>
        /// Empty item with no payload; item_type then reads ProductType.MAX and item_amount reads
        /// 1.
        /// </summary>
        public ItemInfo()
        {

        }

        /// <summary>
        /// Copies another item: each present payload is rebuilt through its own copy constructor,
        /// and the classification fields are copied instead of being read again from the tables. A
        /// null source leaves an empty item.
        /// </summary>
        public ItemInfo(ItemInfo item_)
        {
            if (item_ == null)
                return;

            if (item_.equip_item != null)
                equip_item = new BaseEquipItem(item_.equip_item);

            if (item_.base_item != null)
                base_item = new BaseItem(item_.base_item);

            if (item_.skill_book != null)
                skill_book = new SecretBook(item_.skill_book);

            equip_job = item_.equip_job;
            item_category = item_.item_category;
            item_kind = item_.item_kind;
            grade = item_.grade;

            wealth_add_value = item_.wealth_add_value;
            wealth_final_value = item_.wealth_final_value;

            // isTrade is assigned after the payloads exist because its setter stores the value as
            // belong on them; with no payload the value is dropped and isTrade reads false.
            isEquip = item_.isEquip;
            isTrade = item_.isTrade;
            item_variety = item_.item_variety;
            isUseWarehouse = item_.isUseWarehouse;
            set_item_id = item_.set_item_id;
            linkIdx = item_.linkIdx;
            limit_lv = item_.limit_lv;
            isCostume = item_.isCostume;
            questID = item_.questID;
        }

        /// <summary>
        /// Keeps the given equipment object by reference and reads classification from the
        /// equipment table; stats are not recomputed here.
        /// </summary>
        public ItemInfo(BaseEquipItem item_)
        {
            equip_item = item_;
            if (base_item != null)
                base_item = null;
            if (skill_book != null)
                skill_book = null;

            MakeItemData(item_.ItemID, (int)ProductType.Equip);
        }

        /// <summary>
        /// Plain item constructor; for Goods the item's Value is also recorded as wealth_add_value.
        /// </summary>
        public ItemInfo(BaseItem item_)
        {
            base_item = item_;
            if (skill_book != null)
                skill_book = null;
            if (equip_item != null)
                equip_item = null;

            MakeItemData(item_.ID, item_.Type);

            // item_type is read back from base_item.Type, so this check relies on MakeItemData
            // having run first.
            if (item_type == ProductType.Goods)
                wealth_add_value = base_item.Value;
        }

        /// <summary>
        /// Keeps the given skill book by reference and reads classification from the skill-book
        /// table.
        /// </summary>
        public ItemInfo(SecretBook item_)
        {
            skill_book = item_;
            if (base_item != null)
                base_item = null;
            if (equip_item != null)
                equip_item = null;

            MakeItemData(item_.ID, (int)ProductType.SecretBook);
        }

        /// <summary>
        /// Builds equipment from an inventory packet: fields are cast into a new BaseEquipItem,
        /// then classification, stats and lock are derived.
        /// </summary>
        public ItemInfo(MMO.CSPACKET_EQUIPITEMINFO _item)
        {
            BaseEquipItem be = new BaseEquipItem();
            be.ID = (long)_item.uniqueID;
            be.ItemID = (int)_item.itemID;
            be.QualityGrade = (int)_item.quality_grade;
            be.ItemLevel = (int)_item.level;
            be.ItemExp = (int)_item.exp;
            be.EquipType = (int)_item.equipType;
            be.Attribute = new StatV((int)_item.attribute.id, (float)_item.attribute.value);

            be.RandomAbility = new List<RStatV>();
            if (_item.list_random_option != null)
            {
                for (int i = 0; i < _item.list_random_option.Length; i++)
                {
                    // Options with a status ID of 0 or less are skipped, but kept options store
                    // their array index i, so a gap in the array stays visible in the stored
                    // index.
                    if (_item.list_random_option[i].statusID <= 0)
                        continue;
                    be.RandomAbility.Add(new RStatV((int)_item.list_random_option[i].statusID, (float)_item.list_random_option[i].value, i));
                }
            }

            be.Jewels = new List<VInfoInt>();
            if (_item.list_jewel != null)
            {
                for (int i = 0; i < _item.list_jewel.Length; i++)
                {
                    // Empty jewel entries (0) are skipped; kept jewels get value 1 and a 1-based
                    // slot, so a jewel in the second array entry is stored with slot 2, the slot
                    // number EquipItem_SetGem and EquipItem_RemoveGem match on.
                    if (_item.list_jewel[i].Equals(0u))
                        continue;
                    be.Jewels.Add(new VInfoInt((int)_item.list_jewel[i], 1, i + 1));
                }
            }
            be.belong = _item.belong;

            // Job type comes from the base item table when a row exists.
            TableDataBaseItem bitem = TableManager.instance.tableBaseItemInfo.GetData(be.ItemID);
            if(bitem != null)
                be.JobType = bitem.job;

            equip_item = be;
            if (base_item != null)
                base_item = null;
            if (skill_book != null)
                skill_book = null;

            // MakeItemData must run before the enchant update, which reads item_kind to tell
            // weapons from other equipment.
            MakeItemData(be.ItemID, (int)ProductType.Equip);

            // Rebuilds main, sub and max damage stats from the tables for the packet's item level
            // and enchant level.
            UpdateEnchantEquipItemAbillity(_item.enchant_level);

            // A lock value of 0 means unlocked and anything else locked; SetLock stores it as
            // RemoveLock.
            if (_item.itemLock == 0) SetLock(false);
            else SetLock(true);
        }

        /// <summary>
        /// Auction equipment: same steps as the inventory packet but with no unique ID and no lock,
        /// and belong is fixed at 0, so isTrade reads true.
        /// </summary>
        public ItemInfo(MMO.CSPACKET_AUCTION_EQUIPITEMINFO _item)
        {
            BaseEquipItem be = new BaseEquipItem();
            be.ItemID = (int)_item.nItemId;
            be.QualityGrade = (int)_item.nQualityGrade;
            be.ItemLevel = (int)_item.nItemLevel;
            be.ItemExp = (int)_item.nItemExp;
            be.EquipType = (int)_item.nEquipType;
            be.Attribute = new StatV((int)_item.sAttribute.id, (float)_item.sAttribute.value);

            be.RandomAbility = new List<RStatV>();
            if (_item.sRandomOption != null)
            {
                for (int i = 0; i < _item.sRandomOption.Length; i++)
                {
                    if (_item.sRandomOption[i].statusID <= 0)
                        continue;
                    be.RandomAbility.Add(new RStatV((int)_item.sRandomOption[i].statusID, (float)_item.sRandomOption[i].value, i));
                }
            }

            be.Jewels = new List<VInfoInt>();
            if (_item.nJewels != null)
            {
                for (int i = 0; i < _item.nJewels.Length; i++)
                {
                    if (_item.nJewels[i].Equals(0u))
                        continue;
                    be.Jewels.Add(new VInfoInt((int)_item.nJewels[i], 1, i + 1));
                }
            }
            be.belong = 0;

            TableDataBaseItem bitem = TableManager.instance.tableBaseItemInfo.GetData(be.ItemID);
            if (bitem != null)
                be.JobType = bitem.job;

            equip_item = be;
            if (base_item != null)
                base_item = null;
            if (skill_book != null)
                skill_book = null;

            MakeItemData(be.ItemID, (int)ProductType.Equip);

            UpdateEnchantEquipItemAbillity(_item.enchant_level);
        }

        /// <summary>
        /// Stackable inventory entry: the product type is looked up from the item ID and the
        /// quantity becomes Value.
        /// </summary>
        public ItemInfo(MMO.CSPACKET_INVEN_COUNT_INFO _item)
        {
            BaseItem bi = new BaseItem();
            bi.ID = (int)_item.item_id;
            bi.Type = (int)GameItem.instance.GetItemType_ProductType((int)_item.item_id);
            bi.Value = _item.item_qty;
            base_item = bi;

            if (skill_book != null)
                skill_book = null;
            if (equip_item != null)
                equip_item = null;

            MakeItemData(bi.ID, bi.Type);
        }

        /// <summary>
        /// Wealth entry: Value holds the added amount cast to int, while wealth_add_value and
        /// wealth_final_value keep the added and total amounts as long.
        /// </summary>
        public ItemInfo(MMO.CSPACKET_WEALTHINFO _item)
        {
            BaseItem bi = new BaseItem();
            bi.ID = (int)_item.wealth_id;
            bi.Type = (int)ProductType.Goods;
            bi.Value = (int)_item.add_value;

            wealth_add_value = (long)_item.add_value;
            wealth_final_value = (long)_item.total_value;

            base_item = bi;

            if (skill_book != null)
                skill_book = null;
            if (equip_item != null)
                equip_item = null;

            MakeItemData(bi.ID, bi.Type);
        }

        /// <summary>
        /// Skill book from a packet, casting each field; this constructor does not assign belong.
        /// </summary>
        public ItemInfo(MMO.CSPACKET_SKILLBOOK _item)
        {
            SecretBook sk = new SecretBook();
            sk.Type = (int)ProductType.SecretBook;
            sk.Value = (int)_item.nValue;

            sk.ID = (int)_item.nID;
            sk.UniqueID = (long)_item.nSkillBookIdx;
            sk.Percent = (int)_item.nPercent;
            sk.LifeTime = (int)_item.nLifeTime;
            skill_book = sk;

            if (base_item != null)
                base_item = null;
            if (equip_item != null)
                equip_item = null;

            MakeItemData(sk.ID, (int)ProductType.SecretBook);
        }

        /// <summary>
        /// Same steps as the previous skill-book constructor, also copying belong.
        /// </summary>
        public ItemInfo(MMO.CSPACKET_SKILLBOOKITEMINFO _item)
        {
            SecretBook sk = new SecretBook();
            sk.Type = (int)ProductType.SecretBook;
            sk.Value = _item.nValue;

            sk.ID = (int)_item.nID;
            sk.UniqueID = (long)_item.nSkillBookIdx;
            sk.Percent = _item.nPercent;
            sk.LifeTime = _item.nLifeTime;
            sk.belong = _item.belong;
            skill_book = sk;

            if (base_item != null)
                base_item = null;
            if (equip_item != null)
                equip_item = null;

            MakeItemData(sk.ID, (int)ProductType.SecretBook);
        }

        /// <summary>
        /// Auction skill book: no unique ID, and belong fixed at 1, so isTrade reads false.
        /// </summary>
        public ItemInfo(MMO.CSPACKET_AUCTION_SKILLBOOKITEMINFO _item)
        {
            SecretBook sk = new SecretBook();
            sk.Type = (int)ProductType.SecretBook;
            sk.Value = _item.nValue;

            sk.ID = (int)_item.nItemId;
            sk.Percent = _item.nPercent;
            sk.LifeTime = _item.nLifeTime;
            sk.belong = 1;
            skill_book = sk;

            if (base_item != null)
                base_item = null;
            if (equip_item != null)
                equip_item = null;

            MakeItemData(sk.ID, (int)ProductType.SecretBook);
        }

        /// <summary>
        /// Reward entry that picks the payload by itemType. Equipment and skill books take the DB
        /// index as unique ID; the count argument becomes the amount for skill books and plain
        /// items and is not used for equipment.
        /// </summary>
        public ItemInfo(MMO.CSPACKET_REWARDITEMINFO _item, int _item_cnt)
        {
            if (skill_book != null)
                skill_book = null;
            if (base_item != null)
                base_item = null;
            if (equip_item != null)
                equip_item = null;

            if (_item.itemType == (int)ProductType.Equip)
            {
                BaseEquipItem be = new BaseEquipItem();
                be.ID = (long)_item.itemDBIndex;
                be.ItemID = (int)_item.itemID;

                // With a table row, equipment gets job, equip type, max damage and empty stat
                // containers; without one those fields stay as BaseEquipItem's constructor leaves
                // them.
                TableDataBaseItem bitem = TableManager.instance.tableBaseItemInfo.GetData((int)_item.itemID);
                if (bitem != null)
                {
                    be.JobType = bitem.job;
                    be.EquipType = bitem.item_type;
                    be.MainAbility = new StatV();
                    be.Maxdamage = bitem.atkDmg_max;

                    be.Abilitys = new List<StatV>();
                    be.RandomAbility = new List<RStatV>();
                    be.Attribute = new StatV();
                    be.Jewels = new List<VInfoInt>();
                }

                equip_item = be;
                MakeItemData(be.ItemID, (int)ProductType.Equip);
            }
            else if (_item.itemType == (int)ProductType.SecretBook)
            {
                SecretBook sk = new SecretBook();
                sk.UniqueID = (long)_item.itemDBIndex;
                sk.ID = (int)_item.itemID;
                sk.Value = _item_cnt;
                sk.Type = (int)ProductType.SecretBook;
                skill_book = sk;
                MakeItemData(sk.ID, (int)ProductType.SecretBook);
            }
            else
            {
                BaseItem bi = new BaseItem();
                bi.ID = (int)_item.itemID;
                bi.Value = _item_cnt;
                bi.Type = (int)_item.itemType;
                base_item = bi;
                MakeItemData(bi.ID, bi.Type);
            }
        }

        /// <summary>
        /// Builds an item from a product type, DB index, table ID and amount. Equipment gets belong
        /// 1, so it reads as not tradable, and level 1; product types other than the five handled
        /// leave the item with no payload, so item_type reads ProductType.MAX.
        /// </summary>
        public ItemInfo(int _product_type, long _db_index, int _item_id, int _amount)
        {
            if (equip_item != null)
                equip_item = null;
            if (base_item != null)
                base_item = null;
            if (skill_book != null)
                skill_book = null;

            if (_product_type == (int)ProductType.Equip)
            {
                BaseEquipItem be = new BaseEquipItem();
                be.ID = _db_index;
                be.ItemID = _item_id;

                be.belong = 1;

                TableDataBaseItem bitem = TableManager.instance.tableBaseItemInfo.GetData(_item_id);
                if (bitem != null)
                {
                    be.JobType = bitem.job;
                    be.EquipType = bitem.item_type;
                    be.MainAbility = new StatV();
                    be.Maxdamage = bitem.atkDmg_max;

                    be.Abilitys = new List<StatV>();
                    be.RandomAbility = new List<RStatV>();
                    be.Attribute = new StatV();
                    be.Jewels = new List<VInfoInt>();
                }

                equip_item = be;
                MakeItemData(be.ItemID, (int)ProductType.Equip);

                // Setting level goes through SetLevel, which rebuilds stats for the current
                // enchant level only when the level actually changes.
                level = 1;
            }
            else if (_product_type == (int)ProductType.UpgradeItem)
            {
                BaseItem bi = new BaseItem();
                bi.ID = _item_id;
                bi.Value = _amount;
                bi.Type = (int)ProductType.UpgradeItem;
                base_item = bi;
                MakeItemData(bi.ID, bi.Type);
            }
            else if (_product_type == (int)ProductType.MaterialItem)
            {
                BaseItem bi = new BaseItem();
                bi.ID = _item_id;
                bi.Value = _amount;
                bi.Type = (int)ProductType.MaterialItem;
                base_item = bi;
                MakeItemData(bi.ID, bi.Type);
            }
            else if (_product_type == (int)ProductType.SecretBook)
            {
                SecretBook sk = new SecretBook();
                sk.UniqueID = _db_index;
                sk.ID = _item_id;
                sk.Value = _amount;
                skill_book = sk;
                MakeItemData(sk.ID, (int)ProductType.SecretBook);
            }
            else if (_product_type == (int)ProductType.Goods)
            {
                BaseItem bi = new BaseItem();
                bi.ID = _item_id;
                bi.Value = _amount;
                bi.Type = (int)ProductType.Goods;
                base_item = bi;

                // For Goods the amount is also kept in wealth_add_value.
                wealth_add_value = _amount;

                MakeItemData(bi.ID, bi.Type);
            }
        }

        /// <summary>
        /// Long-amount overload used for gold and exp rewards: it handles only Goods, and any other
        /// product type leaves an item with no payload.
        /// </summary>
        public ItemInfo(int _product_type, long _db_index, int _item_id, long _amount)
        {
            if (equip_item != null)
                equip_item = null;
            if (base_item != null)
                base_item = null;
            if (skill_book != null)
                skill_book = null;

            if (_product_type == (int)ProductType.Goods)
            {
                BaseItem bi = new BaseItem();
                bi.ID = _item_id;
                // The amount is cast to int for Value, so amounts too large for int do not fit
                // there, while wealth_add_value below keeps the full long.
                bi.Value = (int)_amount;
                bi.Type = (int)ProductType.Goods;
                base_item = bi;

                wealth_add_value = _amount;

                MakeItemData(bi.ID, bi.Type);
            }
        }

        /// <summary>
        /// Builds one unit of an item from its table ID alone, resolving the product type through
        /// GameItem; equipment and skill books also use the table ID as their unique ID.
        /// </summary>
        public ItemInfo(int _item_id)
        {
            if (equip_item != null)
                equip_item = null;
            if (base_item != null)
                base_item = null;
            if (skill_book != null)
                skill_book = null;

            ProductType _product_type = GameItem.instance.GetItemType_ProductType(_item_id);
            item_type = _product_type;

            if (_product_type == ProductType.Equip)
            {
                BaseEquipItem be = new BaseEquipItem();
                be.ID = _item_id;
                be.ItemID = _item_id;

                TableDataBaseItem bitem = TableManager.instance.tableBaseItemInfo.GetData(_item_id);
                if (bitem != null)
                {
                    be.JobType = bitem.job;
                    be.EquipType = bitem.item_type;
                    be.MainAbility = new StatV();
                    be.Maxdamage = bitem.atkDmg_max;

                    be.Abilitys = new List<StatV>();
                    be.RandomAbility = new List<RStatV>();
                    be.Attribute = new StatV();
                    be.Jewels = new List<VInfoInt>();
                }

                equip_item = be;
                MakeItemData(be.ItemID, (int)ProductType.Equip);

                level = 1;
            }
            else if (_product_type == ProductType.UpgradeItem)
            {
                BaseItem bi = new BaseItem();
                bi.ID = _item_id;
                bi.Value = 1;
                bi.Type = (int)ProductType.UpgradeItem;
                base_item = bi;
                MakeItemData(bi.ID, bi.Type);
            }
            else if (_product_type == ProductType.MaterialItem)
            {
                BaseItem bi = new BaseItem();
                bi.ID = _item_id;
                bi.Value = 1;
                bi.Type = (int)ProductType.MaterialItem;
                base_item = bi;
                MakeItemData(bi.ID, bi.Type);
            }
            else if (_product_type == ProductType.SecretBook)
            {
                SecretBook sk = new SecretBook();
                sk.UniqueID = _item_id;
                sk.ID = _item_id;
                sk.Value = 1;
                skill_book = sk;

                MakeItemData(sk.ID, (int)ProductType.SecretBook);
            }
            else if (_product_type == ProductType.Goods)
            {
                BaseItem bi = new BaseItem();
                bi.ID = _item_id;
                bi.Value = 1;
                bi.Type = (int)ProductType.Goods;
                base_item = bi;

                wealth_add_value = 1;

                MakeItemData(bi.ID, bi.Type);
            }
        }

        /// <summary>
        /// Payload references; only the constructors assign them, and the wrapper properties below
        /// use whichever is non-null.
        /// </summary>
        public BaseItem base_item { get; private set; }
        public SecretBook skill_book { get; private set; }
        public BaseEquipItem equip_item { get; private set; }

        /// <summary>
        /// Classification filled by MakeItemData or copied; public setters let other code overwrite
        /// it afterwards.
        /// </summary>
        public ItemCategory item_category { get; set; }
        public ItemKind item_kind { get; set; }
        public int grade { get; set; }

        /// <summary>
        /// Equipment and skill books return their unique DB index, plain items their table ID, and
        /// an empty item 0; the setter changes only equipment or skill books.
        /// </summary>
        public long unique_id
        {
            get { return GetUniqueID();}
            set { SetUniqueID(value);}
        }
        /// <summary>
        /// Table ID from whichever payload exists; the setter writes it to every present payload.
        /// </summary>
        public int table_id
        {
            get { return GetTableID();}
            set { SetTableID(value);}
        }
        /// <summary>
        /// Reads Equip whenever an equipment payload exists, otherwise base_item.Type, then
        /// SecretBook, or MAX with no payload; the setter writes only to base_item and skill_book.
        /// </summary>
        public ProductType item_type
        {
            get { return GetProductType();}
            set { SetProductType(value);}
        }
        /// <summary>
        /// Plain items return their Value; equipment and skill books report 1 and ignore writes.
        /// </summary>
        public int item_amount
        {
            get{ return GetAmount();}
            set{ SetAmount(value);}
        }

        /// <summary>
        /// Job from the equipment table, reset to 0 by MakeItemData for other items.
        /// </summary>
        public int equip_job { get; private set; }

        /// <summary>
        /// Level, exp, quality grade and lock exist only on equipment; other items read 0 or false
        /// and ignore writes.
        /// </summary>
        public int level
        {
            get { return GetLevel();}
            set { SetLevel(value);}
        }
        public int item_exp
        {
            get { return GetExp();}
            set { SetExp(value);}
        }
        public int quality_grade
        {
            get { return GetQualityGrade();}
            set { SetQualityGrade(value);}
        }
        public bool isLock
        {
            get { return GetLock();}
            set { SetLock(value);}
        }

        /// <summary>
        /// Percent and life time exist only on skill books; other items read 0.
        /// </summary>
        public int percent
        {
            get { return GetPercent();}
            set { SetPercent(value);}
        }

        public int life_time
        {
            get { return GetLifeTime();}
            set { SetLifeTime(value);}
        }

        /// <summary>
        /// Set only for Goods and wealth entries, or by copying; other items leave it 0.
        /// </summary>
        public long wealth_add_value { get; set; }

        /// <summary>
        /// Set only by the wealth packet constructor and the copy constructor.
        /// </summary>
        public long wealth_final_value { get; set; }

        public bool isEquip { get; set; }

        /// <summary>
        /// Tradable means belong equals 0; writing true stores 0 and false stores 1 on every
        /// present payload.
        /// </summary>
        public bool isTrade { get { return GetTrade(); } set { SetTrade(value); } }

        public ItemVariety item_variety { get; set; }

        public bool isUseWarehouse { get; set; }

        public int set_item_id { get; set; }

        public int linkIdx { get; set; } //직업

        public int limit_lv { get; set; }

        public bool isCostume { get; set; }

        public int questID { get; set; }

        public enum IconProperty
        {
            Icon,
            Background,
            ItemName,
            GradeBGPath,
            GradeName,
            GradeRankPath,
            Deco
        }

        public enum IconSize
        {
            Small,
            Big,
        }

        /// <summary>
        /// Removes the first jewel whose Extra matches the 1-based slot; null entries are skipped
        /// and an unmatched slot changes nothing.
        /// </summary>
        public void EquipItem_RemoveGem(int _gem_slot)
        {
            if (equip_item == null)
                return;
            if (equip_item.Jewels == null)
                return;

            int removeIdx = -1;
            for (int i = 0; i < equip_item.Jewels.Count; ++i)
            {
                if (equip_item.Jewels[i] == null)
                    continue;

                if (equip_item.Jewels[i].Extra == _gem_slot) 
                {
                    removeIdx = i;
                    break;
                }
            }

            if (removeIdx >= 0)
                equip_item.Jewels.RemoveAt(removeIdx);
        }

        /// <summary>
        /// Places a gem in a slot: its value is option_value from the upgrade item table, or 0
        /// without a row. An existing entry for the slot is updated in place, otherwise a new one
        /// is appended, so gems set through here keep one entry per slot.
        /// </summary>
        public void EquipItem_SetGem(int _id, int _gem_slot)
        {
            if (equip_item == null)
                return;
            if (equip_item.Jewels == null)
                equip_item.Jewels = new List<VInfoInt>();

            int gem_value = 0;
            TableDataUpgradeItem gem_table = TableManager.instance.tableDataUpgradeItem.GetData(_id);
            if (gem_table != null)
            {
                gem_value = gem_table.option_value;
            }

            VInfoInt find_item = equip_item.Jewels.Find(x => x.Extra == _gem_slot);
            if (find_item != null)
            {
                find_item.ID = _id;
                find_item.Value = gem_value;
            }
            else
            {
                find_item = new VInfoInt(_id, gem_value, _gem_slot);
                equip_item.Jewels.Add(find_item);
            }
        }

        private void SetUniqueID(long _db_index)
        {
            if (equip_item != null)
                equip_item.ID = _db_index;
            if (skill_book != null)
                skill_book.UniqueID = _db_index;
        }

        /// <summary>
        /// Checks equipment, then skill book, then plain item, returning 0 when none exists.
        /// </summary>
        private long GetUniqueID()
        {
            if (equip_item != null)
                return equip_item.ID;
            if (skill_book != null)
                return skill_book.UniqueID;
            if (base_item != null)
                return base_item.ID;
            return 0;
        }

        private void SetTableID(int _id)
        {
            if (equip_item != null)
                equip_item.ItemID = _id;
            if (base_item != null)
                base_item.ID = _id;
            if (skill_book != null)
                skill_book.ID = _id;
        }

        /// <summary>
        /// Same priority as GetUniqueID, while the setter above writes to all present payloads.
        /// </summary>
        private int GetTableID()
        {
            if (equip_item != null)
                return equip_item.ItemID;
            if (skill_book != null)
                return skill_book.ID;
            if (base_item != null)
                return base_item.ID;
            return 0;
        }

        private void SetProductType(ProductType _type)
        {
            if (base_item != null)
                base_item.Type = (int)_type;
            if (skill_book != null)
                skill_book.Type = (int)_type;
        }

        /// <summary>
        /// Equipment is identified by the payload's presence alone, so no type is stored on
        /// equip_item.
        /// </summary>
        private ProductType GetProductType()
        {
            if (equip_item != null)
                return ProductType.Equip;
            else if (base_item != null)
                return (ProductType)base_item.Type;
            else if (skill_book != null)
                return ProductType.SecretBook;
            else
                return ProductType.MAX;
        }

        /// <summary>
        /// Only a changed level triggers the stat rebuild, so setting the same level keeps the
        /// stats as they are.
        /// </summary>
        private void SetLevel(int _lv)
        {
            if (equip_item != null)
            {
                if (equip_item.ItemLevel != _lv)
                {
                    equip_item.ItemLevel = _lv;
                    UpdateEnchantEquipItemAbillity(equip_item.enchant_level);
                }
            }
        }

        private int GetLevel()
        {
            if (equip_item != null)
                return equip_item.ItemLevel;
            else
                return 0;
        }

        private void SetExp(int _exp)
        {
            if (equip_item != null)
                equip_item.ItemExp = _exp;
        }

        private int GetExp()
        {
            if (equip_item != null)
                return equip_item.ItemExp;
            else
                return 0;
        }


        private void SetAmount(int _amount)
        {
            if (base_item != null)
                base_item.Value = _amount;
        }

        /// <summary>
        /// Defaults to 1 so equipment and skill books count as a single unit.
        /// </summary>
        private int GetAmount()
        {
            if (base_item != null)
                return base_item.Value;
            else
                return 1;
        }

        private void SetPercent(int _percent)
        {
            if (skill_book != null)
                skill_book.Percent = _percent;
        }

        private int GetPercent()
        {
            if (skill_book != null)
                return skill_book.Percent;
            else
                return 0;
        }

        private void SetLifeTime(int _time)
        {
            if (skill_book != null)
                skill_book.LifeTime = _time;
        }

        private int GetLifeTime()
        {
            if (skill_book != null)
                return skill_book.LifeTime;
            else
                return 0;
        }

        private void SetQualityGrade(int _quality_grade)
        {
            if (equip_item != null)
                equip_item.QualityGrade = _quality_grade;
        }

        private int GetQualityGrade()
        {
            if (equip_item != null)
                return equip_item.QualityGrade;
            else
                return 0;
        }

        /// <summary>
        /// The lock lives on the equipment as RemoveLock; other items have none.
        /// </summary>
        private void SetLock(bool _lock)
        {
            if (equip_item != null)
                equip_item.RemoveLock = _lock;
        }

        private bool GetLock()
        {
            if (equip_item != null)
                return equip_item.RemoveLock;
            else
                return false;
        }

        /// <summary>
        /// Bool form: true means tradable and writes belong 0, false writes 1.
        /// </summary>
        private void SetTrade(bool _belong)
        {
            if (equip_item != null)
            {
                equip_item.belong = (short)((_belong == true) ? 0 : 1);
            }
            if (base_item != null)
            {
                base_item.belong = (short)((_belong == true) ? 0 : 1);
            }
            if (skill_book != null)
            {
                skill_book.belong = (short)((_belong == true) ? 0 : 1);
            }
        }

        /// <summary>
        /// Int form: 0 stays 0 and any other value becomes 1.
        /// </summary>
        private void SetTrade(int _belong)
        {
            if (equip_item != null)
            {
                equip_item.belong = (short)((_belong == 0) ? 0 : 1);
            }
            if (base_item != null)
            {
                base_item.belong = (short)((_belong == 0) ? 0 : 1);
            }
            if (skill_book != null)
            {
                skill_book.belong = (short)((_belong == 0) ? 0 : 1);
            }
        }

        /// <summary>
        /// Short form stores the value unchanged on every present payload.
        /// </summary>
        private void SetTrade(short _belong)
        {
            if (equip_item != null)
            {
                equip_item.belong = _belong;
            }
            if (base_item != null)
            {
                base_item.belong = _belong;
            }
            if (skill_book != null)
            {
                skill_book.belong = _belong;
            }
        }

        /// <summary>
        /// Reads belong from the first present payload in equipment, plain item, skill book order;
        /// with no payload it reads false.
        /// </summary>
        private bool GetTrade()
        {
            if (equip_item != null)
                return equip_item.belong == 0 ? true : false;
            else if (base_item != null)
                return base_item.belong == 0 ? true : false;
            else if (skill_book != null)
                return skill_book.belong == 0 ? true : false;
            else
                return false;
        }

        /// <summary>
        /// Resets equipment stats from the base item and level-up tables: each stat is its base
        /// value plus the per-level value times ItemLevel. Both rows must exist; otherwise an error
        /// is logged and the stats stay unchanged.
        /// </summary>
        private void UpdateEquipItemAbillity()
        {
            if (equip_item == null)
                return;

            //장비 업그레이드 데이터
            TableDataBaseItem tableBaseItem = TableManager.instance.tableBaseItemInfo.GetData(equip_item.ItemID);
            if (tableBaseItem != null)
            {
                TableDataItemLevelUpInfo tableLevelUpInfo = TableManager.instance.tableDataItemLevelUpInfo.GetData(equip_item.ItemID);
                if (tableLevelUpInfo != null)
                {
                    //기본공격력
                    float  main_value_temp = 0f;
                    // Item types 3 and 103 take their main value from atkDmg_min, the others from
                    // option_main_value; base 100 plus 5 per level at level 3 gives 115.
                    if(tableBaseItem.item_type == 3 || tableBaseItem.item_type == 103)
                    {
                        main_value_temp = tableBaseItem.atkDmg_min + (tableLevelUpInfo.atkDmg_min * equip_item.ItemLevel);
                    }
                    else
                    {
                        main_value_temp = tableBaseItem.option_main_value + (tableLevelUpInfo.option_main_value * equip_item.ItemLevel);
                    }

                    if (equip_item.MainAbility != null)
                        equip_item.MainAbility = null;
                    equip_item.MainAbility = new StatV(tableBaseItem.option_main_type, main_value_temp);

                    if (equip_item.Abilitys != null)
                        equip_item.Abilitys.Clear();
                    // Sub stats are rebuilt from scratch, pairing option_sub_type[i] with the base
                    // and level-up option_sub_value[i]; both value lists must be at least as long
                    // as the type list.
                    equip_item.Abilitys = new List<StatV>();
                    for (int i = 0; i < tableBaseItem.option_sub_type.Count; i++)
                    {
                        float sub_value_temp = tableBaseItem.option_sub_value[i] + (tableLevelUpInfo.option_sub_value[i] * equip_item.ItemLevel);                        
                        equip_item.Abilitys.Add(new StatV(tableBaseItem.option_sub_type[i], sub_value_temp));
                    }                    

                    //최대공격력
                    equip_item.Maxdamage = tableBaseItem.atkDmg_max + (tableLevelUpInfo.atkDmg_max * equip_item.ItemLevel);
                }
                else
                {
                    LogMgr.LogError(LogEnum.Default,"NOT SETTING LevelUpINfo Item ID = " + equip_item.ItemID);
                }
            }
            else
            {
                LogMgr.LogError(LogEnum.Default,"NOT SETTING BaseItem Item ID = " + equip_item.ItemID);
            }
        }

        /// <summary>
        /// Applies an enchant level on top of freshly rebuilt stats, so calling it again never
        /// stacks bonuses. The enchant row is looked up by the item's enchant index and the level;
        /// without a row only enchant_level is updated.
        /// </summary>
        public void UpdateEnchantEquipItemAbillity(int _enchant_level)
        {
            if (equip_item == null)
                return;              

            //강화 데이터
            int enchant_index = GameItem.instance.GetItemEnchantIndex(table_id);

            // 아이템 레벨이 변했을 수도 있으니 원본을 다시 셋팅해준다.
            UpdateEquipItemAbillity();

            // 이제 강화한 수치를 이어서해주자.
            // 영웅관련 아이템인지 아닌지 확인
            int correntIndex = GameItem.instance.GetItemEnchantType(_enchant_level);

            // 증가해야되는 수치
            float correntValue = GameItem.instance.GetItemEnchantCorrentValue(_enchant_level);
           

            // Weapons and costume weapons add atkDmg_min to the main stat and atkDmg_max to max
            // damage; other kinds add option_main_value. MainAbility must already exist, as the
            // rebuild above creates it.
            TableDataEnchantItem tableEnchant = TableDataEnchantItemBuilder.GetData(enchant_index, _enchant_level);
            if (tableEnchant != null)
            {
                if (item_kind == ItemKind.WEAPON || item_kind == ItemKind.COSTUME_WEAPON)
                {
                    equip_item.MainAbility.Value += tableEnchant.atkDmg_min;
                    equip_item.Maxdamage += tableEnchant.atkDmg_max;
                }
                else
                {
                    equip_item.MainAbility.Value += tableEnchant.option_main_value;
                }

                // Each sub stat gets the enchant value at the same index; stats past the end of
                // the enchant list are left unchanged.
                for (int i = 0; i < equip_item.Abilitys.Count; ++i)
                {
                    if (i >= tableEnchant.list_option_sub_value.Count)
                        continue;

                    if (equip_item.Abilitys[i] != null)
                    {
                        equip_item.Abilitys[i].Value += tableEnchant.list_option_sub_value[i];
                    }
                }
            }

            // Recorded after the bonuses so SetLevel can reapply the same enchant level later.
            equip_item.enchant_level = _enchant_level;
        }

        /// <summary>
        /// Sets classification from the table matching the product type. Assigning item_type first
        /// writes the type into base_item or skill_book, so the payload must already be set; the
        /// flags are reset to defaults before the lookup, and a missing row leaves those defaults.
        /// </summary>
        private void MakeItemData(int _item_id, int _item_type)
        {
            item_type = (ProductType)_item_type;
            item_variety = ItemVariety.NORMAL;
            equip_job = 0;
            isUseWarehouse = false;
            set_item_id = 0;
            limit_lv = 0;
            isCostume = false;

            if (_item_type == (int)ProductType.Equip)
            {
                TableDataBaseItem equip_table = TableManager.instance.tableBaseItemInfo.GetData(_item_id);
                if (equip_table != null)
                {
                    grade = equip_table.grade;
                    item_category = (ItemCategory)equip_table.item_category;
                    item_kind = (ItemKind)equip_table.item_type;
                    item_variety = (ItemVariety)equip_table.item_variety;

                    equip_job = equip_table.job;
                    isUseWarehouse = equip_table.warehouse_use == 0 ? false : true;
                    set_item_id = equip_table.setGroup;

                    // Equipment table IDs from 100,000 up to but not including 1,000,000 are
                    // marked as costumes, so 250000 is a costume while 1000000 is not.
                    if(100000 <= _item_id && _item_id < 1000000)
                    {
                        isCostume = true;
                    }
                }
            }
            else if (_item_type == (int)ProductType.UpgradeItem)
            {
                TableDataUpgradeItem upgrade_table = TableManager.instance.tableDataUpgradeItem.GetData(_item_id);
                if (upgrade_table != null)
                {
                    grade = upgrade_table.grade;
                    item_category = (ItemCategory)upgrade_table.item_category;
                    item_kind = (ItemKind)upgrade_table.type;
                    // Upgrade items are tradable when attribution_prob is 0.
                    isTrade = upgrade_table.attribution_prob == 0 ? true : false;
                    isUseWarehouse = upgrade_table.warehouse_use == 0 ? false : true;
                }
            }
            else if (_item_type == (int)ProductType.MaterialItem)
            {
                // Material items default to grade 1 and take the table level as grade when a row
                // exists; linkIdx, limit_lv and questID also come from that row.
                grade = 1;
                TableDataMaterialItem rebirth_table = TableManager.instance.tableMaterialItem.GetData(_item_id);
                if (rebirth_table != null)
                {
                    grade = rebirth_table.level;
                    item_category = (ItemCategory)rebirth_table.item_category;
                    item_kind = (ItemKind)rebirth_table.type;
                    isTrade = rebirth_table.attribution_prob == 0 ? true : false;
                    isUseWarehouse = rebirth_table.warehouse_use == 0 ? false : true;

                    linkIdx = rebirth_table.JopId1;
                    limit_lv = rebirth_table.limit_lv;
                    questID = rebirth_table.questID;
                }
            }
            else if (_item_type == (int)ProductType.SecretBook)
            {
                TableDataSkillSecretBook secretbook_table = TableManager.instance.tableDataSkillSecretBook.GetData(_item_id);
                if (secretbook_table != null)
                {
                    grade = secretbook_table.grade;
                    item_category = (ItemCategory)secretbook_table.item_category;
                    item_kind = (ItemKind)secretbook_table.type;
                    isUseWarehouse = secretbook_table.warehouse_use == 0 ? false : true;
                }
            }
            else if (_item_type == (int)ProductType.Goods)
            {
                // Goods have no table lookup: grade 1, ETC category and GOODS kind.
                grade = 1;
                item_category = ItemCategory.ETC;
                item_kind = ItemKind.GOODS;
            }
        }
    }
    #endregion

    #region 유아이에 뿌려주기위한 구조체
    /// <summary>
    /// Name and count pair for UI display.
    /// </summary>
    public class PK_ItemInfo
    {
        public PK_ItemInfo(string _itemName, int _itemCount)
        {
            this.itemName = _itemName;
            this.itemCount = _itemCount;
        }

        public string itemName;
        public int itemCount;
    }

    #endregion


}
