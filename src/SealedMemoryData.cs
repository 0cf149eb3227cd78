/*
 * Holds the client-side state for the sealed-memory stage screens in static fields. The state is a
 * dictionary of themes keyed by theme ID, each holding its stages, plus the selected theme and
 * stage and three stage markers that drive the result effects. One of the two Init overloads must
 * run before Update or GetSelectedTheme, because both read dic_theme. Each Init overload builds
 * the themes from the stage table for the current leader character, then applies grades and unlock
 * flags from a server response. The Update overloads apply a stage-finish result, and the scroll
 * helpers map the selected theme ID to and from a scroll index through its hundreds digit.
 */
using System.Collections.Generic;
using System;

public static class SealedMemoryData {
    public static Dictionary<int, SealedMemoryTheme> dic_theme = null;                      // 각인의 방의 구성 데이터
    public static int selected_theme_id = 0;                                                // 선택된 THEME의 ID
    public static int selected_stage_id = 0;                                                // 선택된 STAGE의 ID
    /// <summary>
    /// Both Update overloads reset stage_reward, stage_clear and stage_open to null, then set them
    /// only for a stage that was first cleared or opened by the latest result.
    /// </summary>
    public static SealedMemoryStage stage_reward = null;                                    // 보상을 반을 STAGE
    public static SealedMemoryStage stage_clear = null;                                     // 클리어한 STAGE
    public static SealedMemoryStage stage_open = null;                                      // 오픈한 STAGE
    /// <summary>
    /// Both Init overloads compare this with the user's current leader character; a mismatch, like
    /// a null dic_theme, forces the theme dictionary to be rebuilt from the table.
    /// </summary>
    private static int curr_leader_character = 0;                                           // 사전 리더 캐릭터의 ID (카유, 필리호, 판, 지티)
    public static int directingame_index = 0;                                               // 연출 스테이지 INDEX

    #region SealedMemoryStage SealedMemoryTheme
    /// <summary>
    /// One stage in a theme. enable becomes true once a server response lists the stage or a finish
    /// result names it as the next stage. clear_grade is the grade taken from the server, and an
    /// auto-added unlock entry brings grade 0.
    /// </summary>
    public class SealedMemoryStage
    {
        public int stage_id = 0;                    // STAGE ID
        public bool enable = false;                 // 활성화 여부
        public int clear_grade = 0;                 // 클리어 등급
        public TableDataStageResultSeal table;      // TABLE 데이터
    }

    /// <summary>
    /// Groups the stages whose table rows share a theme_id for the current leader. Its display
    /// fields are copied from the first stage's table row by SetThemeInfo, so they stay unset until
    /// that runs on a non-empty list.
    /// </summary>
    public class SealedMemoryTheme
    {
        public int theme_id = 0;                                 // THEME ID
        public int clear_count = 0;                              // THEME에 포함된 STAGE의 총 클리어 등급을 계산합니다.
        public int clear_max_count = 0;                          // THEME에 포함된 STAGE의 총 구간을 계산합니다.
        public string title;                                     // 제목
        public string main_desc;                                 // 메인 스토리
        public string sub_desc;                                  // 펼쳐보면 나올 설명
        public string path_sprite;                               // 스프라이트 경로
        public List<SealedMemoryStage> lst_stage_result_seal = new List<SealedMemoryStage>();       // 포함된 STAGE LIST
        public bool theme_reward = false;                                                           // 보상을 받았는지 여부

        /// <summary>
        /// Recomputes the grade totals and copies the header fields from the first stage's row;
        /// with an empty list it returns at once and leaves every field as it was. Example: three
        /// stages graded 3, 2 and 0 with a per-stage maximum of 3 give clear_count 5 and
        /// clear_max_count 9.
        /// </summary>
        public void SetThemeInfo()
        {
            if (lst_stage_result_seal.Count <= 0)
                return;

            clear_count = 0;
            clear_max_count = 0;

            for (int i = 0; i < lst_stage_result_seal.Count; i++)
            {
                clear_count += lst_stage_result_seal[i].clear_grade;
                // The same per-stage constant is added for each stage, so the maximum is stage
                // count times that constant whatever the grades are.
                clear_max_count += CommonData.Sealedmemory_stage_clear_grade_count;
            }

            // Header values come only from the first listed stage, which is the first matching row
            // met in table ID-list order while Init built the list.
            theme_id = lst_stage_result_seal[0].table.theme_id;
            title = lst_stage_result_seal[0].table.stage_main_title;
            main_desc = lst_stage_result_seal[0].table.stage_story;
            sub_desc = lst_stage_result_seal[0].table.stage_category;
            path_sprite = lst_stage_result_seal[0].table.stage_image;
        }
    }
    #endregion

    /// <summary>
    /// 각인의 방 데이터를 모두 초기값으로 되돌립니다.
    /// </summary>
    public static void Init()
    {
        // With dic_theme null, the next Init rebuilds the themes from the table even if the leader
        // character has not changed.
        dic_theme = null;
        selected_theme_id = 0;
        selected_stage_id = 0;
        stage_reward = null;
        stage_clear = null;
        stage_open = null;
        curr_leader_character = 0;
        directingame_index = 0;
    }

    /// <summary>
    /// 각인의 방 패킷 데이터를 기반으로 데이터를 초기화합니다.
    /// </summary>
    public static void Init(MMO.Receive_Basic_Info_Memory info_)
    {
        // The table rows are filtered by leader, so the themes are rebuilt only when nothing is
        // built yet or the leader changed; otherwise the existing stage objects are kept and only
        // refreshed further down.
        if (dic_theme == null || curr_leader_character != NetworkData.UserInfo.instance.data.LeaderCharater)
        {
            dic_theme = new Dictionary<int, SealedMemoryTheme>();
            dic_theme.Clear();

            curr_leader_character = NetworkData.UserInfo.instance.data.LeaderCharater;

            // Walks every stage-table ID and skips rows whose stage_type is not the leader
            // character, so each leader sees only its own themes.
            List<int> temp = TableManager.instance.tableDataStageResultSeal.GetIDList();

            int theme_id = 0;
            TableDataStageResultSeal _table = null;
            SealedMemoryTheme _theme = null;
            SealedMemoryStage _stage = null;

            for (int i = 0; i < temp.Count; i++)
            {
                _table = TableManager.instance.tableDataStageResultSeal.GetData(temp[i]);

                if (_table == null)
                    continue;

                if (_table.stage_type != NetworkData.UserInfo.instance.data.LeaderCharater)
                    continue;

                theme_id = _table.theme_id;

                // A theme is created the first time its theme_id is met, so the dictionary holds
                // only themes with at least one matching row.
                if (dic_theme.ContainsKey(theme_id) == false)
                    dic_theme.Add(theme_id, new SealedMemoryTheme());

                _theme = dic_theme[theme_id];

                if (_theme == null)
                    continue;

                // A reference_id already present in the theme is skipped, so duplicate rows add a
                // stage only once; new stages start locked with grade 0.
                if (_theme.lst_stage_result_seal.Find(x => x.stage_id == _table.reference_id) == null)
                {
                    _stage = new SealedMemoryStage();
                    _stage.stage_id = _table.reference_id;
                    _stage.enable = false;
                    _stage.clear_grade = 0;
                    _stage.table = _table;
                    _theme.lst_stage_result_seal.Add(_stage);
                }
            }
        }

        // 해금된 스테이지가 존재하면 마지막 스테이지의 다음 스테이지를 해금 정보로 추가한다.
        if (info_.listStage.Count > 0)
        {
            // The caller's packet list itself is extended here. The last listed stage's table row
            // supplies next_stage; a value of 0 there means no further stage, and nothing is
            // added.
            TableDataStageResultSeal t_unlock_stage = TableManager.instance.tableDataStageResultSeal.GetData((int)info_.listStage[info_.listStage.Count - 1].nStageID);

            if (t_unlock_stage != null && t_unlock_stage.next_stage != 0)
            {
                MMO.CSPACKET_SINGLE_DUNGEON_MEMORY_STAGE_INFO tStage = new MMO.CSPACKET_SINGLE_DUNGEON_MEMORY_STAGE_INFO();
                tStage.nStageID = (uint)t_unlock_stage.next_stage;
                tStage.nGrade = 0;
                info_.listStage.Add(tStage);
            }
        }
        // 해금 정보가 존재하지 않는다.
        else if (info_.listStage.Count <= 0)
        {
            MMO.CSPACKET_SINGLE_DUNGEON_MEMORY_STAGE_INFO tStage = new MMO.CSPACKET_SINGLE_DUNGEON_MEMORY_STAGE_INFO();
            int leader_character_id = NetworkData.UserInfo.instance.data.LeaderCharater;

            // With no unlock entries, the first table entry the enumerator yields whose stage_type
            // equals the leader's ID is added with grade 0. If none matches, the list stays empty
            // and every stage stays locked.
            var enumerator = TableManager.instance.tableDataStageResultSeal.GetEnumerator();
            while (enumerator.MoveNext())
            {
                if(enumerator.Current.Value.stage_type.Equals(leader_character_id))
                {
                    tStage.nStageID = (uint)enumerator.Current.Value.reference_id;
                    tStage.nGrade = 0;
                    info_.listStage.Add(tStage);        // info에 1스테이지를 해금된 정보로서 추가
                    break;
                }
            }
        }

        {
            MMO.CSPACKET_SINGLE_DUNGEON_MEMORY_STAGE_INFO tStage = new MMO.CSPACKET_SINGLE_DUNGEON_MEMORY_STAGE_INFO();
            int curr_theme_id = 0;

            // Applies the possibly extended unlock list. curr_theme_id is declared outside the
            // theme loop and only grows, so after the loop the selected theme is the highest
            // theme_id holding an unlocked stage, or 0 when there is none. Example: unlocked
            // stages in themes 1100 and 1200 leave 1200 selected.
            foreach (var item_theme in dic_theme)
            {
                for (int i = 0; i < item_theme.Value.lst_stage_result_seal.Count; i++)
                {
                    tStage = info_.listStage.Find(x => x.nStageID == item_theme.Value.lst_stage_result_seal[i].stage_id);

                    // A lookup result whose stage ID is 0 counts as not listed and leaves the
                    // stage locked with its old grade.
                    if (tStage.nStageID == 0)
                        continue;

                    item_theme.Value.lst_stage_result_seal[i].clear_grade = tStage.nGrade;
                    item_theme.Value.lst_stage_result_seal[i].enable = true;

                    if (item_theme.Value.lst_stage_result_seal[i].table.theme_id > curr_theme_id)
                        curr_theme_id = item_theme.Value.lst_stage_result_seal[i].table.theme_id;
                }

                SetSelectedThemeID(curr_theme_id);

                // SetThemeInfo runs after the grades are applied so its totals include them.
                // theme_reward is true when the response's theme list contains this theme's ID.
                item_theme.Value.SetThemeInfo();
                item_theme.Value.theme_reward = info_.listTheme.Exists(x => x.nThemeID == item_theme.Value.theme_id);
            }
        }
    }

    /// <summary>
    /// 각인의 방의 스테이지를 클리어 했을경우 업데이트 합니다.
    /// </summary>
    public static void Update(MMO.Receive_Game_Finish_Memory result_)
    {
        // Without a prior Init there are no stages to update, so a tooltip is shown and nothing
        // changes.
        if (dic_theme == null)
        {
            CommonMethod.CreateEventOpenTooltip("비정상적인 경로로 접근하였습니다.");
            return;
        }

        SealedMemoryStage temp = null;

        stage_reward = null;
        stage_clear = null;
        stage_open = null;

        foreach (var item in dic_theme)
        {
            for (int i = 0; i < item.Value.lst_stage_result_seal.Count; i++)
            {
                // The cleared stage is matched by Main.stageId rather than by an ID in the result
                // packet.
                temp = item.Value.lst_stage_result_seal.Find(x => x.stage_id == Main.stageId);

                if (temp != null)
                {
                    // Only a stage whose stored grade was 0 or less counts as a first clear and
                    // becomes the reward and clear marker; a replayed stage just takes the
                    // result's grade.
                    if (temp.clear_grade <= 0)
                    {
                        stage_reward = temp;
                        stage_clear = temp;
                    }

                    temp.clear_grade = result_.sInfo.nStageClearGrade;
                }

                // The result's next stage is enabled in whichever theme holds it, and the
                // selection follows it. stage_open is set only if stage_clear was already set
                // earlier in this pass, so the open effect follows a first clear only.
                temp = item.Value.lst_stage_result_seal.Find(x => x.stage_id == result_.sInfo.nNextStageID);

                if (temp != null)
                {
                    temp.enable = true;

                    if (stage_clear != null)
                        stage_open = temp;

                    SealedMemoryData.SetSelectedThemeID(temp.table.theme_id);
                }
            }

            // Totals are recomputed for every theme, not only the one holding the finished stage.
            item.Value.SetThemeInfo();
        }
    }

    /// <summary>
    /// 봉인석 스테이지 정보를 기반으로 데이터를 초기화합니다.
    /// </summary>
    public static void Init(RES_SEAL_STONE_STAGE_INFO info_)
    {
        // Applies the same rebuild rule, leader filtering and duplicate skipping as the packet
        // overload, comparing rows against the leader ID stored just below.
        if (dic_theme == null || curr_leader_character != NetworkData.UserInfo.instance.data.LeaderCharater)
        {
            dic_theme = new Dictionary<int, SealedMemoryTheme>();
            dic_theme.Clear();

            curr_leader_character = NetworkData.UserInfo.instance.data.LeaderCharater;

            foreach (int table_id in TableManager.instance.tableDataStageResultSeal.GetIDList())
            {
                TableDataStageResultSeal _table = TableManager.instance.tableDataStageResultSeal.GetData(table_id);

                if (_table == null || _table.stage_type != curr_leader_character)
                    continue;

                if (dic_theme.ContainsKey(_table.theme_id) == false)
                    dic_theme.Add(_table.theme_id, new SealedMemoryTheme());

                SealedMemoryTheme _theme = dic_theme[_table.theme_id];

                if (_theme == null)
                    continue;

                if (_theme.lst_stage_result_seal.Find(x => x.stage_id == _table.reference_id) != null)
                    continue;

                SealedMemoryStage _stage = new SealedMemoryStage();
                _stage.stage_id = _table.reference_id;
                _stage.enable = false;
                _stage.clear_grade = 0;
                _stage.table = _table;
                _theme.lst_stage_result_seal.Add(_stage);
            }
        }

        VInfo stage_info = null;
        int curr_theme_id = 0;

        // Unlike the packet overload, no next stage is added here. Only stages named in StageList
        // are enabled, taking Value as their grade, and curr_theme_id again only grows, so the
        // final selection is the highest theme_id with an enabled stage.
        foreach (var item_theme in dic_theme)
        {
            List<SealedMemoryStage> lst_stage = item_theme.Value.lst_stage_result_seal;

            for (int i = 0; i < lst_stage.Count; i++)
            {
                stage_info = info_.StageList.Find(x => x.ID == lst_stage[i].stage_id);

                if (stage_info == null)
                    continue;

                lst_stage[i].clear_grade = stage_info.Value;
                lst_stage[i].enable = true;

                if (lst_stage[i].table.theme_id > curr_theme_id)
                    curr_theme_id = lst_stage[i].table.theme_id;
            }

            SetSelectedThemeID(curr_theme_id);

            item_theme.Value.SetThemeInfo();
            // theme_reward is true when ThemeReward contains this theme's ID.
            item_theme.Value.theme_reward = info_.ThemeReward.Exists(x => x == item_theme.Value.theme_id);
        }
    }

    /// <summary>
    /// 봉인석 스테이지를 클리어 했을경우 업데이트 합니다.
    /// </summary>
    public static void Update(RES_SEAL_STONE_STAGE_RESULT result_)
    {
        if (dic_theme == null)
        {
            CommonMethod.CreateEventOpenTooltip("비정상적인 경로로 접근하였습니다.");
            return;
        }

        SealedMemoryStage found = null;

        stage_reward = null;
        stage_clear = null;
        stage_open = null;

        foreach (var item in dic_theme)
        {
            List<SealedMemoryStage> lst_stage = item.Value.lst_stage_result_seal;

            for (int i = 0; i < lst_stage.Count; i++)
            {
                // Follows the same steps as the packet Update. A stage matching Main.stageId whose
                // grade was 0 or less becomes the reward and clear marker before ClearGrade
                // overwrites its grade, and NextStage is enabled and selected.
                found = lst_stage.Find(x => x.stage_id == Main.stageId);

                if (found != null)
                {
                    if (found.clear_grade <= 0)
                    {
                        stage_reward = found;
                        stage_clear = found;
                    }

                    found.clear_grade = result_.ClearGrade;
                }

                found = lst_stage.Find(x => x.stage_id == result_.NextStage);

                if (found != null)
                {
                    found.enable = true;

                    if (stage_clear != null)
                        stage_open = found;

                    SetSelectedThemeID(found.table.theme_id);
                }
            }

            item.Value.SetThemeInfo();
        }
    }

    #region SelectedTheme
    /// <summary>
    /// 각인의 방의 선택된 THEME ID를 변경합니다.
    /// </summary>
    public static void SetSelectedThemeID(int theme_id_)
    {
        selected_theme_id = theme_id_;
    }

    /// <summary>
    /// 각인의 방의 선택된 THEME ID를 반환합니다.
    /// </summary>
    public static int GetSelectedThemeID()
    {
        // A pending stage_clear takes precedence, so the cleared stage's theme is reported even if
        // selected_theme_id has changed since.
        if (stage_clear != null)
            return stage_clear.table.theme_id;

        return selected_theme_id;
    }

    /// <summary>
    /// 특정 스크롤 INDEX로 이동
    /// </summary>
    public static void SetSelectedThemeIDByScrollIndex(int scroll_index_)
    {
        // Keeps the thousands and higher digits, drops the rest, and sets the hundreds digit to
        // index plus one. Example: 12345 with index 2 becomes 12000 + 300 = 12300. An index of 9
        // or more carries into the thousands digit.
        selected_theme_id /= 1000;
        selected_theme_id *= 1000;
        selected_theme_id += ((scroll_index_ + 1)* 100);
    }

    /// <summary>
    /// SelecteThemeID를 SCROLL INDEX로 치환
    /// </summary>
    public static int GetSelecteThemeIDToScollIndex()
    {
        // Inverse of the setter: the hundreds digit minus one. Example: 12300 gives 123 % 10 - 1 =
        // 2, and a hundreds digit of 0 gives -1. It reads through GetSelectedThemeID, so a pending
        // stage_clear wins.
        return (GetSelectedThemeID() / 100) % 10 - 1;
    }

    /// <summary>
    /// 각인의 방의 선택된 SelectedTheme의 Data를 반환합니다.
    /// </summary>
    public static SealedMemoryTheme GetSelectedTheme()
    {
        // Returns null when no built theme has the selected ID, such as 0 before any stage is
        // unlocked; dic_theme must already be built by Init.
        if (dic_theme.ContainsKey(GetSelectedThemeID()) == false)
            return null;

        return dic_theme[GetSelectedThemeID()];
    }
    #endregion
}
