/*
 * Static store for the two-type asceticism mode, Annihilation and Defence. It turns server
 * progress into per-type maximum and selected difficulties, and indexes the day-dungeon stage
 * table by type, difficulty and stage id. It also answers which stage, table row and entry method
 * apply to the current selection. Init must run first: it picks the day-dungeon settings row,
 * applies the server response, builds the stage index, and calls SetStage, which fills the
 * per-difficulty reference ids and today's enabled types. SetData repeats the response and
 * SetStage steps after a finished game, and the UI components read the getters on their init
 * events.
 */
using MMO;
using System.Collections.Generic;

public static class WayOfAsceticismData
{
	public const int AsceticismTypeCount = 2;
	public const int AsceticismStageLastStageID = 7;

	/// <summary>
	/// Whether each type can be entered today. Only the parameterless SetSelectedType fills it, so
	/// lookups before SetStage throw KeyNotFoundException.
	/// </summary>
	static Dictionary<E_WayOfAsceticismType, bool> enable_type = new Dictionary<E_WayOfAsceticismType, bool>();
	/// <summary>
	/// The first single-dungeon row of type DAYDUNGEON found by Init; the entry checks dereference
	/// it, so they need Init to have found one.
	/// </summary>
	public static TableDataSingleDungeon table_data_single_dungeon = null;
	#region 시험구역 데이터
	static E_WayOfAsceticismType selected_type = E_WayOfAsceticismType.Annihilation;
	/// <summary>
	/// Highest unlocked difficulty per type, taken from the server grade in SetEntity.
	/// </summary>
	static Dictionary<E_WayOfAsceticismType, int> difficulty = new Dictionary<E_WayOfAsceticismType, int>();
	/// <summary>
	/// Difficulty the player is viewing per type, which SetStageDifficulty keeps between 1 and the
	/// unlocked maximum. SetEntity keeps an existing value and only seeds missing ones, so the
	/// value lasts across refreshes until Reset.
	/// </summary>
	static Dictionary<E_WayOfAsceticismType, int> selected_difficulty = new Dictionary<E_WayOfAsceticismType, int>();
	/// <summary>
	/// Per type, maps each difficulty to a stage reference id; SetStage rebuilds it from scratch
	/// each time.
	/// </summary>
	static Dictionary<E_WayOfAsceticismType, Dictionary<int, int>> selected_stage_reference_id = new Dictionary<E_WayOfAsceticismType, Dictionary<int, int>>();
	/// <summary>
	/// Per type, the reference id stored for the top unlocked difficulty; GetLastStageID reads its
	/// last digit.
	/// </summary>
	public static Dictionary<E_WayOfAsceticismType, int> last_stage_reference_id = new Dictionary<E_WayOfAsceticismType, int>();

	/// <summary>
	/// Stage table indexed by type, then Difficulty, then StageID; it is null until Init builds it,
	/// and again after Reset.
	/// </summary>
	static Dictionary<E_WayOfAsceticismType,
		Dictionary<int,
		Dictionary<int, TableDataStageResultDayDungeon>>> dic_stage_result = null;
	#endregion

	#region 던전 게임 관련 데이터
	public static bool game_start = false;
	public static float play_total_time = 0.0f;
	public static float play_time = 0.0f;
	public static float remained_time = 0.0f;
	#endregion

	#region 서버 응답 데이터
	public static int annihilGrade = 0;
	public static int defenceGrade = 0;
	public static int annihilStage = 0;
	public static int defenceStage = 0;
	#endregion

	/// <summary>
	/// remained_time starts at the selected row's LimitTime, so the selected type, difficulty and
	/// stage must resolve to a table row.
	/// </summary>
	public static void InitGameStart()
	{
		game_start = false;
		play_total_time = 0.0f;
		play_time = 0.0f;
		remained_time = GetSelectedTableData().LimitTime;
	}

	public static void GameStart()
	{
		game_start = true;
	}

	/// <summary>
	/// Clears progress and the stage index, but not enable_type, selected_type or
	/// table_data_single_dungeon; the next Init rebuilds the index.
	/// </summary>
	public static void Reset()
	{
		dic_stage_result = null;
		difficulty.Clear();
		selected_difficulty.Clear();
		selected_stage_reference_id.Clear();
		last_stage_reference_id.Clear();
	}

	/// <summary>
	/// Starts from the server's grade and stage for each type, but when that stage's row has a next
	/// stage, it moves to the next row's Difficulty and StageID. For example, server stage 12 whose
	/// row has NextStageID 13 takes the grade and StageID of row 13. With a stage of 0 or less, it
	/// falls back to the first table row of that type and takes its reference_id as the stage.
	/// </summary>
	public static void SetEntity(Receive_Basic_Info_Week entity_)
	{
		annihilGrade = (int)entity_.sInfo.nAnnihilGrade;
		annihilStage = (int)entity_.sInfo.nAnnihilStage;
		if (entity_.sInfo.nAnnihilStage > 0)
		{
			TableDataStageResultDayDungeon resultDayDungeonData = TableManager.instance.tableDataStageResultDayDungeon.GetData((int)entity_.sInfo.nAnnihilStage);
			if (resultDayDungeonData != null)
			{
				if (resultDayDungeonData.NextStageID > 0)
				{
					TableDataStageResultDayDungeon nextStageData = TableManager.instance.tableDataStageResultDayDungeon.GetData(resultDayDungeonData.NextStageID);
					if (nextStageData != null)
					{
						annihilGrade = nextStageData.Difficulty;
						annihilStage = nextStageData.StageID;
					}
				}
			}
		}
		else
		{
			for (int i = 0, cnt = TableManager.instance.tableDataStageResultDayDungeon.GetCount(); i < cnt; ++i)
			{
				TableDataStageResultDayDungeon tblDt = TableManager.instance.tableDataStageResultDayDungeon.GetDataByIndex(i);
				if (tblDt == null)
					continue;
				if (tblDt.DayChallengeType == (int)E_WayOfAsceticismType.Annihilation)
				{
					annihilGrade = tblDt.Difficulty;
					annihilStage = tblDt.reference_id;
					break;
				}
			}
		}

		defenceGrade = (int)entity_.sInfo.nDefenceGrade;
		defenceStage = (int)entity_.sInfo.nDefenceStage;
		if (entity_.sInfo.nDefenceStage > 0)
		{
			TableDataStageResultDayDungeon resultDayDungeonData = TableManager.instance.tableDataStageResultDayDungeon.GetData((int)entity_.sInfo.nDefenceStage);
			if (resultDayDungeonData != null)
			{
				if (resultDayDungeonData.NextStageID > 0)
				{
					TableDataStageResultDayDungeon nextStageData = TableManager.instance.tableDataStageResultDayDungeon.GetData(resultDayDungeonData.NextStageID);
					if (nextStageData != null)
					{
						defenceGrade = nextStageData.Difficulty;
						defenceStage = nextStageData.StageID;
					}
				}
			}
		}
		else
		{
            for (int i = 0, cnt = TableManager.instance.tableDataStageResultDayDungeon.GetCount(); i < cnt; ++i)
			{
				TableDataStageResultDayDungeon tblDt = TableManager.instance.tableDataStageResultDayDungeon.GetDataByIndex(i);
				if (tblDt == null)
					continue;
				if (tblDt.DayChallengeType == (int)E_WayOfAsceticismType.Defence)
				{
					defenceGrade = tblDt.Difficulty;
					defenceStage = tblDt.reference_id;
					break;
				}
			}
		}

        // selected_type is reset to Annihilation here; SetSelectedType in SetStage may then switch
        // it to the type enabled today.
        selected_type = E_WayOfAsceticismType.Annihilation;
        difficulty[E_WayOfAsceticismType.Annihilation] = annihilGrade;
        difficulty[E_WayOfAsceticismType.Defence] = defenceGrade;
        // An existing selected difficulty is kept; only a missing entry is seeded with the server
        // grade.
        selected_difficulty[E_WayOfAsceticismType.Annihilation] = selected_difficulty.ContainsKey(E_WayOfAsceticismType.Annihilation) ? selected_difficulty[E_WayOfAsceticismType.Annihilation] : annihilGrade;
        selected_difficulty[E_WayOfAsceticismType.Defence] = selected_difficulty.ContainsKey(E_WayOfAsceticismType.Defence) ? selected_difficulty[E_WayOfAsceticismType.Defence] : defenceGrade;
	}

	/// <summary>
	/// Same steps as the basic-info overload, applied to the game-finish response.
	/// </summary>
	public static void SetEntity(Receive_Game_Finish_Week entity_)
	{
		annihilGrade = (int)entity_.sInfo.nAnnihilGrade;
		annihilStage = (int)entity_.sInfo.nAnnihilStage;
		if (entity_.sInfo.nAnnihilStage > 0)
		{
			TableDataStageResultDayDungeon resultDayDungeonData = TableManager.instance.tableDataStageResultDayDungeon.GetData((int)entity_.sInfo.nAnnihilStage);
			if (resultDayDungeonData != null)
			{
				if (resultDayDungeonData.NextStageID > 0)
				{
					TableDataStageResultDayDungeon nextStageData = TableManager.instance.tableDataStageResultDayDungeon.GetData(resultDayDungeonData.NextStageID);
					if (nextStageData != null)
					{
						annihilGrade = nextStageData.Difficulty;
						annihilStage = nextStageData.StageID;
					}
				}
			}
		}
		else
		{
			for (int i = 0, cnt = TableManager.instance.tableDataStageResultDayDungeon.GetCount(); i < cnt; ++i)
			{
				TableDataStageResultDayDungeon tblDt = TableManager.instance.tableDataStageResultDayDungeon.GetDataByIndex(i);
				if (tblDt == null)
					continue;
				if (tblDt.DayChallengeType == (int)E_WayOfAsceticismType.Annihilation)
				{
					annihilGrade = tblDt.Difficulty;
					annihilStage = tblDt.reference_id;
					break;
				}
			}
		}
		
		defenceGrade = (int)entity_.sInfo.nDefenceGrade;
		defenceStage = (int)entity_.sInfo.nDefenceStage;
		if (entity_.sInfo.nDefenceStage > 0)
		{
			TableDataStageResultDayDungeon resultDayDungeonData = TableManager.instance.tableDataStageResultDayDungeon.GetData((int)entity_.sInfo.nDefenceStage);
			if (resultDayDungeonData != null)
			{
				if (resultDayDungeonData.NextStageID > 0)
				{
					TableDataStageResultDayDungeon nextStageData = TableManager.instance.tableDataStageResultDayDungeon.GetData(resultDayDungeonData.NextStageID);
					if (nextStageData != null)
					{
						defenceGrade = nextStageData.Difficulty;
						defenceStage = nextStageData.StageID;
					}
				}
			}
		}
		else
		{
            for (int i = 0, cnt = TableManager.instance.tableDataStageResultDayDungeon.GetCount(); i < cnt; ++i)
			{
				TableDataStageResultDayDungeon tblDt = TableManager.instance.tableDataStageResultDayDungeon.GetDataByIndex(i);
				if (tblDt == null)
					continue;
				if (tblDt.DayChallengeType == (int)E_WayOfAsceticismType.Defence)
				{
					defenceGrade = tblDt.Difficulty;
					defenceStage = tblDt.reference_id;
					break;
				}
			}
		}

		selected_type = E_WayOfAsceticismType.Annihilation;
		difficulty[E_WayOfAsceticismType.Annihilation] = annihilGrade;
		difficulty[E_WayOfAsceticismType.Defence] = defenceGrade;
		selected_difficulty[E_WayOfAsceticismType.Annihilation] = selected_difficulty.ContainsKey(E_WayOfAsceticismType.Annihilation) ? selected_difficulty[E_WayOfAsceticismType.Annihilation] : annihilGrade;
		selected_difficulty[E_WayOfAsceticismType.Defence] = selected_difficulty.ContainsKey(E_WayOfAsceticismType.Defence) ? selected_difficulty[E_WayOfAsceticismType.Defence] : defenceGrade;
	}

	public static void Init(Receive_Basic_Info_Week result_)
	{
		// Only the first DAYDUNGEON row is used; if none exists, the field keeps its previous
		// value.
		foreach (var pair in TableManager.instance.tableDataSingleDungeon)
		{
			if (pair.Value.type == (int)SingleDungeonType.DAYDUNGEON)
			{
				table_data_single_dungeon = pair.Value;
				break;
			}
		}

		// SetEntity must run before SetStage, which reads difficulty and the stage fields set
		// here.
		SetEntity(result_);

		// The index is built once and reused across Init calls until Reset sets it back to null.
		if (dic_stage_result == null)
		{
			dic_stage_result = new Dictionary<E_WayOfAsceticismType,
				Dictionary<int,
				Dictionary<int, TableDataStageResultDayDungeon>>>();
			List<int> stageResultIdList = TableManager.instance.tableDataStageResultDayDungeon.GetIDList();
			TableDataStageResultDayDungeon dayDungeonData = null;
			Dictionary<int, Dictionary<int, TableDataStageResultDayDungeon>> dicChallengeType = null;
			Dictionary<int, TableDataStageResultDayDungeon> dicStage = null;
			for (int i = 0; i < stageResultIdList.Count; ++i)
			{
				dayDungeonData = TableManager.instance.tableDataStageResultDayDungeon.GetData(stageResultIdList[i]);
				if (dayDungeonData != null)
				{
					if (!dic_stage_result.ContainsKey((E_WayOfAsceticismType)dayDungeonData.DayChallengeType))
					{
						dicChallengeType = new Dictionary<int, Dictionary<int, TableDataStageResultDayDungeon>>();
						dic_stage_result.Add((E_WayOfAsceticismType)dayDungeonData.DayChallengeType, dicChallengeType);
					}
					else
					{
						dicChallengeType = dic_stage_result[(E_WayOfAsceticismType)dayDungeonData.DayChallengeType];
					}
					if (dicChallengeType != null)
					{
						if (!dicChallengeType.ContainsKey(dayDungeonData.Difficulty))
						{
							dicStage = new Dictionary<int, TableDataStageResultDayDungeon>();
							dicChallengeType.Add(dayDungeonData.Difficulty, dicStage);
						}
						else
						{
							dicStage = dicChallengeType[dayDungeonData.Difficulty];
						}

						if (dicStage != null)
						{
							// Dictionary.Add throws if two rows share the same type, Difficulty
							// and StageID.
							dicStage.Add(dayDungeonData.StageID, dayDungeonData);
						}
					}
				}
			}
		}
		SetStage();
	}

	private static void PrintLog()
	{
		LogMgr.Log(LogEnum.Default, "AsceticismTypeCount : {0}", AsceticismTypeCount);
		LogMgr.Log(LogEnum.Default, "AsceticismStageLastStageID : {0}", AsceticismStageLastStageID);
		LogMgr.Log(LogEnum.Default, "enable_type<E_WayOfAsceticismType.Annihilation> : {0}", enable_type[E_WayOfAsceticismType.Annihilation]);
		LogMgr.Log(LogEnum.Default, "enable_type<E_WayOfAsceticismType.Defence> : {0}", enable_type[E_WayOfAsceticismType.Defence]);
		LogMgr.Log(LogEnum.Default, "selected_type : {0}", selected_type);
		LogMgr.Log(LogEnum.Default, "difficulty<E_WayOfAsceticismType.Annihilation> : {0}", difficulty[E_WayOfAsceticismType.Annihilation]);
		LogMgr.Log(LogEnum.Default, "difficulty<E_WayOfAsceticismType.Defence> : {0}", difficulty[E_WayOfAsceticismType.Defence]);
		LogMgr.Log(LogEnum.Default, "selected_difficulty<E_WayOfAsceticismType.Annihilation> : {0}", selected_difficulty[E_WayOfAsceticismType.Annihilation]);
		LogMgr.Log(LogEnum.Default, "selected_difficulty<E_WayOfAsceticismType.Defence> : {0}", selected_difficulty[E_WayOfAsceticismType.Defence]);
		foreach (var pair in selected_stage_reference_id[E_WayOfAsceticismType.Annihilation])
		{
			LogMgr.Log(LogEnum.Default, "selected_stage_reference_id[E_WayOfAsceticismType.Annihilation][{0}] : {1}", pair.Key, pair.Value);
		}
		foreach (var pair in selected_stage_reference_id[E_WayOfAsceticismType.Defence])
		{
			LogMgr.Log(LogEnum.Default, "selected_stage_reference_id[E_WayOfAsceticismType.Defence][{0}] : {1}", pair.Key, pair.Value);
		}
		LogMgr.Log(LogEnum.Default, "last_stage_reference_id<E_WayOfAsceticismType.Annihilation> : {0}", last_stage_reference_id[E_WayOfAsceticismType.Annihilation]);
		LogMgr.Log(LogEnum.Default, "last_stage_reference_id<E_WayOfAsceticismType.Defence> : {0}", last_stage_reference_id[E_WayOfAsceticismType.Defence]);
	}

	public static void SetData(Receive_Game_Finish_Week result_)
	{
		SetEntity(result_);
		SetStage();
	}

	public static void SetStage()
	{
		// Each unlocked difficulty gets stage 1's reference id, or the raw 1 when the table has no
		// such row, and then the top difficulty gets the server stage. For example, Annihilation
		// difficulty 3 with stage 5 maps difficulties 1 and 2 to stage 1 and difficulty 3 to stage
		// 5.
		selected_stage_reference_id[E_WayOfAsceticismType.Annihilation] = new Dictionary<int, int>();
		selected_stage_reference_id[E_WayOfAsceticismType.Defence] = new Dictionary<int, int>();
		for (int i = 1; i <= difficulty[E_WayOfAsceticismType.Annihilation]; ++i)
		{
			SetSelectedStageReferenceID(E_WayOfAsceticismType.Annihilation, i, 1);
		}
		for (int i = 1; i <= difficulty[E_WayOfAsceticismType.Defence]; ++i)
		{
			SetSelectedStageReferenceID(E_WayOfAsceticismType.Defence, i, 1);
		}

		// Overwrites the top difficulty's stage-1 entry; when difficulty is 0, the loops are
		// skipped and this adds key 0.
		SetSelectedStageReferenceID(E_WayOfAsceticismType.Annihilation, difficulty[E_WayOfAsceticismType.Annihilation], annihilStage);
		SetSelectedStageReferenceID(E_WayOfAsceticismType.Defence, difficulty[E_WayOfAsceticismType.Defence], defenceStage);
		// This top entry becomes the last reached stage that GetLastStageID and the stage nodes
		// compare against.
		last_stage_reference_id[E_WayOfAsceticismType.Annihilation] = selected_stage_reference_id[E_WayOfAsceticismType.Annihilation][difficulty[E_WayOfAsceticismType.Annihilation]];
		last_stage_reference_id[E_WayOfAsceticismType.Defence] = selected_stage_reference_id[E_WayOfAsceticismType.Defence][difficulty[E_WayOfAsceticismType.Defence]];

		// Must come before PrintLog, which reads enable_type for both types.
		SetSelectedType();

		PrintLog();
	}

	/// <summary>
	/// Uses the device's local clock, where DayOfWeek counts Sunday as 0. Sunday opens both types
	/// and keeps selected_type. Even days (Tuesday 2, Thursday 4, Saturday 6) open only
	/// Annihilation, odd days (Monday, Wednesday, Friday) open only Defence, and the open type
	/// becomes selected.
	/// </summary>
	private static void SetSelectedType()
	{
		if (System.DateTime.Now.DayOfWeek == System.DayOfWeek.Sunday)
		{
			enable_type[E_WayOfAsceticismType.Annihilation] = true;
			enable_type[E_WayOfAsceticismType.Defence] = true;
		}
		else
		{
			if ((int)System.DateTime.Now.DayOfWeek % 2 == 0)
			{
				enable_type[E_WayOfAsceticismType.Annihilation] = true;
				enable_type[E_WayOfAsceticismType.Defence] = false;
				selected_type = E_WayOfAsceticismType.Annihilation;
			}
			else
			{
				enable_type[E_WayOfAsceticismType.Annihilation] = false;
				enable_type[E_WayOfAsceticismType.Defence] = true;
				selected_type = E_WayOfAsceticismType.Defence;
			}
		}
	}

	/// <summary>
	/// Steps the selected type's viewed difficulty by one within 1 to difficulty. For example, at 1
	/// Prev leaves it at 1, and at 3 of 3 Next leaves it at 3.
	/// </summary>
	public static void SetStageDifficulty(UI_WayOfAsceticismManager.ThemeDifficultyButtonType type_)
	{
		int temp_selected_difficulty = selected_difficulty[selected_type];
		switch (type_)
		{
			case UI_WayOfAsceticismManager.ThemeDifficultyButtonType.Prev:
				if (temp_selected_difficulty > 1)
				{
					selected_difficulty[selected_type] = temp_selected_difficulty - 1;
				}
				break;
			case UI_WayOfAsceticismManager.ThemeDifficultyButtonType.Next:
				if (temp_selected_difficulty < difficulty[selected_type])
				{
					selected_difficulty[selected_type] = temp_selected_difficulty + 1;
				}
				break;
		}
	}

	/// <summary>
	/// True when the row for stageId at the selected difficulty has a nonzero NextStageID; a
	/// missing row gives false.
	/// </summary>
	public static bool CheckIsNextStage(int stageId)
	{
		TableDataStageResultDayDungeon stageData = GetSelectedTableData(stageId);
		if (stageData != null)
		{
			return stageData.NextStageID != 0;
		}
		return false;
	}

	/// <summary>
	/// Returns true while free charges remain, that is while charge_day_max minus today's reset
	/// count is above 0. Once they run out, it returns false only when the ticket count is below
	/// ticket_entercount and the play count is 0 or less, so either a ticket or a play count is
	/// enough.
	/// </summary>
	public static bool CheckIsRemainEnterCount()
	{
		int enterCount = table_data_single_dungeon.charge_day_max - NetworkData.UserInfo.instance.GetDungeonResetCount(SingleDungeonType.DAYDUNGEON);
		if (enterCount <= 0)
		{
			// 무료 입장이 없으면
			// 일반대륙 티켓 체크
			bool hasTicket = true;
			int currAmount = GameItem.instance.GetItemAmount_UniqueID(CommonMethod.GetItemId_SingleTicket(SingleDungeonType.DAYDUNGEON));
			if (currAmount < table_data_single_dungeon.ticket_entercount)
			{
				hasTicket = false;
			}

			bool hasPlayCount = true;
			if (NetworkData.UserInfo.instance.GetDungeonPlayCount(SingleDungeonType.DAYDUNGEON) <= 0)
			{
				hasPlayCount = false;
			}

			// 입장권이 없으면
			if (!hasTicket && hasPlayCount == false)
				return false;
		}
		return true;
	}

	/// <summary>
	/// Follows the row's NextStageID, moves the selected difficulty to that row's Difficulty, then
	/// reruns SetStage. Nothing changes when either row is missing or NextStageID is 0.
	/// </summary>
	public static void SetNextState(int stageId)
	{
		TableDataStageResultDayDungeon stageData = GetSelectedTableData(stageId);
		if (stageData != null)
		{
			if (stageData.NextStageID != 0)
			{
				TableDataStageResultDayDungeon nextStageData = TableManager.instance.tableDataStageResultDayDungeon.GetData(stageData.NextStageID);
				if (nextStageData != null)
				{
					selected_difficulty[selected_type] = nextStageData.Difficulty;
                    SetStage();
				}
			}
		}
	}

	public static TableDataStageResultDayDungeon GetSelectedTableData()
	{
		return GetSelectedTableData(selected_type, GetSelectedStageID());
	}

	public static TableDataStageResultDayDungeon GetSelectedTableData(int stage_id_)
	{
		return GetSelectedTableData(selected_type, stage_id_);
	}

	/// <summary>
	/// Looks up the row at the type's selected difficulty, not at one passed in, and returns null
	/// if any level is missing. It needs Init to have built the index and selected_difficulty to
	/// hold type_.
	/// </summary>
	public static TableDataStageResultDayDungeon GetSelectedTableData(E_WayOfAsceticismType type_, int stage_id_)
	{
		if (dic_stage_result.ContainsKey(type_))
		{
			if (dic_stage_result[type_].ContainsKey(selected_difficulty[type_]))
			{
				if (dic_stage_result[type_][selected_difficulty[type_]].ContainsKey(stage_id_))
				{
					return dic_stage_result[type_][selected_difficulty[type_]][stage_id_];
				}
			}
		}
		return null;
	}

	public static void SetSelectedStageReferenceID(int stage_id_)
	{
		SetSelectedStageReferenceID(selected_type, selected_difficulty[selected_type], stage_id_);
	}

	/// <summary>
	/// Stores the matching table row's reference_id, or the raw stage_id_ when no row matches. The
	/// type's inner map must already exist, which SetStage ensures.
	/// </summary>
	public static void SetSelectedStageReferenceID(E_WayOfAsceticismType type_, int difficulty_, int stage_id_)
	{
		TableDataStageResultDayDungeon stageData = null;
		if (dic_stage_result.ContainsKey(type_) && dic_stage_result[type_].ContainsKey(difficulty_) && dic_stage_result[type_][difficulty_].ContainsKey(stage_id_))
		{
			stageData = dic_stage_result[type_][difficulty_][stage_id_];
		}
		selected_stage_reference_id[type_][difficulty_] = stageData != null ? stageData.reference_id : stage_id_;
	}

	public static int GetSelectedDifficulty()
	{
		return selected_difficulty[selected_type];
	}

	/// <summary>
	/// Keeps the last decimal digit of the reference id, so 1203 gives 3; stage nodes compare this
	/// with their stage_id.
	/// </summary>
	public static int GetLastStageID()
	{
		return last_stage_reference_id[selected_type] % 10;
	}

	public static int GetDifficulty()
	{
		return difficulty[selected_type];
	}

	public static E_WayOfAsceticismType GetSelectedType()
	{
		return selected_type;
	}

	public static int GetSelectedStageID()
	{
		// Same last-digit reduction as GetLastStageID, applied to the selected difficulty's
		// reference id, which needs SetStage to have run.
		return GetSelectedStageReferenceId() % 10;
	}

	public static int GetSelectedStageReferenceId()
	{
		return selected_stage_reference_id[selected_type][selected_difficulty[selected_type]];
	}

	public static bool GetEnableType(E_WayOfAsceticismType type_)
	{
		return enable_type[type_];
	}

	/// <summary>
	/// Switches only to a type enabled today and reports whether it did; it throws if enable_type
	/// has not been filled yet.
	/// </summary>
	public static bool SetSelectedType(E_WayOfAsceticismType type_)
	{
		if (enable_type[type_])
		{
			selected_type = type_;
			return true;
		}
		return false;
	}

	/// <summary>
	/// Picks the first affordable entry in the order free, ticket, first currency, second currency.
	/// The free test reduces to free_entercount &lt;= play count; for example, max 5, play count 3
	/// and free_entercount 1 give 5 - 3 + 1 = 3, which is at most 5, so the result is Free. When
	/// nothing is affordable, it still returns Cash2.
	/// </summary>
	public static UI_WayOfAsceticismManager.EnterTicketType CheckEnterType()
	{
		if (table_data_single_dungeon.free_maxentercount - NetworkData.UserInfo.instance.GetDungeonPlayCount(SingleDungeonType.DAYDUNGEON) + table_data_single_dungeon.free_entercount <= table_data_single_dungeon.free_maxentercount)
		{
			return UI_WayOfAsceticismManager.EnterTicketType.Free;
		}

		int currAmount = GameItem.instance.GetItemAmount_UniqueID(CommonMethod.GetItemId_SingleTicket(SingleDungeonType.DAYDUNGEON));
		if (currAmount >= table_data_single_dungeon.ticket_entercount)
		{
			return UI_WayOfAsceticismManager.EnterTicketType.Ticket;
		}

		if (NetworkData.UserInfo.instance.GetGoods((WealthType)table_data_single_dungeon.cash_id) >= table_data_single_dungeon.cash_entercount)
		{
			return UI_WayOfAsceticismManager.EnterTicketType.Cash1;
		}

		if (NetworkData.UserInfo.instance.GetGoods((WealthType)table_data_single_dungeon.cash_id2) >= table_data_single_dungeon.cash_entercount2)
		{
			return UI_WayOfAsceticismManager.EnterTicketType.Cash2;
		}
		return UI_WayOfAsceticismManager.EnterTicketType.Cash2;
	}
}
