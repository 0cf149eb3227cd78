/*
 * Fills one row of a ranking board and handles clicks on it. Awake caches the row's child widgets
 * by path. initUI or updateUI then stores the RankBoardInfo and passes its rankEntity through
 * SetLeft, SetCenter and SetRight in that order; each one switches on the stored board type and
 * casts the entity to the matching response type. The left column shows a rank icon or number
 * through ChangeSpriteRank, the center shows name, level and an icon, and the right shows the
 * ranked value. A click on the Frame button calls Request_UserInfo, which either asks chat for a
 * character's info or requests guild details, which PacketResultClickedGuild then opens.
 */
using UnityEngine;

public class UI_Rank_Slot : MonoBehaviour
{
	#region Enum
	/// <summary>
	/// Rank_1 starts at 1, so each member cast to int equals the rank it names: Rank_3 is 3,
	/// Rank_10 is 10 and MAX is 11. ChangeSpriteRank uses them as inclusive bounds.
	/// </summary>
	public enum eRankNumber
	{
		Rank_1 = 1,
		Rank_2,
		Rank_3,
		Rank_4,
		Rank_5,
		Rank_6,
		Rank_7,
		Rank_8,
		Rank_9,
		Rank_10,
		MAX,
	};

	/// <summary>
	/// Selects how ChangeSpriteRank treats a PVP value. GRADE maps 1 to 10 onto inverted PVP icons,
	/// RANK uses the top-three icons, and NONE hides both the sprite and the left rank label.
	/// </summary>
	public enum eRankPVP_Type
	{
		NONE = 0,
		GRADE,
		RANK,
	};
	#endregion

	#region variable
	/// <summary>
	/// Captured in Awake and written back to Contents by SetCenter for every non-raid board.
	/// </summary>
	Vector3 pos_center_ori = Vector3.zero;
	/// <summary>
	/// Local position of the tran_raid marker; SetCenter moves Contents there for raid rows, which
	/// show no icon.
	/// </summary>
	Vector3 pos_center_raid = Vector3.zero;

	UISprite spt_icon_left;
	UILabel lbl_text_rank;
	Transform tran_icon_center;
	Transform tran_iconpvp_center;
	Transform tran_contents_center;
	Transform tran_center_raid;

	UISprite spt_icon_character;
	UISprite spt_icon_guild;
	UISprite spt_icon_pvp;
	UILabel lbl_text_pvprank;
	UILabel lbl_text_level;
	UILabel lbl_text_playername;
	UILabel lbl_text_guildmastername;
	/// <summary>
	/// Written only by the GUILD branch of SetCenter and read by Request_UserInfo; while it is
	/// zero, a click sends no guild request.
	/// </summary>
	long guildid;

	UILabel lbl_text_totalpower;
	UILabel lbl_text_totalpower_count;

	/// <summary>
	/// The row's current data. SetLeft, SetCenter, SetRight and the click handler all read its
	/// board type and depth from here, so it must be assigned before they run.
	/// </summary>
	RankBoardInfo selectInfo_parent;

	// Icon_Atk_Rank1, Icon_Atk_Rank2 ...
	const string RANKICON_ATTACKPOWER = "Icon_Atk_Rank"; // 전투력
	// Icon_PVPRank1, Icon_PVPRank2 ...
	const string RANKICON_PVP = "Icon_PVPRank"; // 3vs3

	private GameObject GuildWarObj; //길드전 
	private UILabel WarWinTitle;
	private UILabel WarLoseTitle;
	private UILabel WarDrawTitle;
	private UILabel WarWinValue;
	private UILabel WarLoseValue;
	private UILabel WarDwawValue;
	#endregion

	#region function
	/// <summary>
	/// Each Find path must exist in the slot prefab; a missing child makes Find return null and the
	/// GetComponent call after it throws.
	/// </summary>
	void Awake()
	{
		spt_icon_left = transform.Find("Frame/Left/spt_icon").GetComponent<UISprite>();
		lbl_text_rank = transform.Find("Frame/Left/lbl_rank").GetComponent<UILabel>();
		tran_icon_center = transform.Find("Frame/Center/Icon").GetComponent<Transform>();
		tran_iconpvp_center = transform.Find("Frame/Center/Icon_PVP").GetComponent<Transform>();
		tran_contents_center = transform.Find("Frame/Center/Contents").GetComponent<Transform>();
		tran_center_raid = transform.Find("Frame/Center/tran_raid").GetComponent<Transform>();
		spt_icon_character = transform.Find("Frame/Center/Icon/spt_icon_char").GetComponent<UISprite>();
		spt_icon_guild = transform.Find("Frame/Center/Icon/spt_icon_guild").GetComponent<UISprite>();
		spt_icon_pvp = transform.Find("Frame/Center/Icon_PVP/spt_icon").GetComponent<UISprite>();
		lbl_text_pvprank = transform.Find("Frame/Center/Icon_PVP/lbl_rank").GetComponent<UILabel>();
		lbl_text_level = transform.Find("Frame/Center/Contents/lbl_level").GetComponent<UILabel>();
		lbl_text_playername = transform.Find("Frame/Center/Contents/lbl_PlayerName").GetComponent<UILabel>();
		lbl_text_guildmastername = transform.Find("Frame/Center/Contents/lbl_GuildName").GetComponent<UILabel>();
		lbl_text_totalpower = transform.Find("Frame/Right/lbl_text").GetComponent<UILabel>();
		lbl_text_totalpower_count = transform.Find("Frame/Right/lbl_power").GetComponent<UILabel>();
		GuildWarObj = transform.Find ("Frame/Right/GuildWar").gameObject;
		WarWinTitle = GuildWarObj.transform.Find ("lbl_WarWin").GetComponent<UILabel> ();
		WarLoseTitle = GuildWarObj.transform.Find ("lbl_WarLose").GetComponent<UILabel> ();
		WarDrawTitle = GuildWarObj.transform.Find ("lbl_WarDraw").GetComponent<UILabel> ();
		WarWinValue = GuildWarObj.transform.Find ("lbl_WarWinValue").GetComponent<UILabel> ();
		WarLoseValue = GuildWarObj.transform.Find ("lbl_WarLoseValue").GetComponent<UILabel> ();
		WarDwawValue = GuildWarObj.transform.Find ("lbl_WarDrawValue").GetComponent<UILabel> ();

		// Both positions are read before anything moves Contents, so they hold the prefab's
		// layout.
		pos_center_ori = tran_contents_center.localPosition;
		pos_center_raid = tran_center_raid.localPosition;
		// Gives a click that arrives before initUI an object to read.
		selectInfo_parent = new RankBoardInfo();
	}

	void Start()
	{
		// The click handler is added in Start, after Awake has cached the widgets it reads.
		CreateEventState();
	}

	void CreateEventState()
	{
		transform.Find("Frame").GetComponent<UIButton>().onClick.Add(new EventDelegate(delegate()
		{
			Request_UserInfo();
		}));
	}

	/// <summary>
	/// Unlike updateUI, this expects _selectInfo to be non-null. With a null rankEntity it stores
	/// the info but leaves the widgets as they were.
	/// </summary>
	public void initUI(RankBoardInfo _selectInfo)
	{
		selectInfo_parent = _selectInfo;
		if(_selectInfo.rankEntity != null)
		{
			SetLeft(_selectInfo.rankEntity);
			SetCenter(_selectInfo.rankEntity);
			SetRight(_selectInfo.rankEntity);
		}

	}

	// UI Update
	public void updateUI(RankBoardInfo _rankInfo)
	{
		// A null info leaves both the stored info and the widgets untouched. A null rankEntity is
		// passed on to the Set methods, which each return early.
		if(_rankInfo == null)
		{
			return;
		}
		
		selectInfo_parent = _rankInfo;
		SetLeft(_rankInfo.rankEntity);
		SetCenter(_rankInfo.rankEntity);
		SetRight(_rankInfo.rankEntity);
	}
		
	/// <summary>
	/// SetLeft must run before SetCenter, because the PVP branch of SetCenter saves and restores
	/// the left rank label state that this method leaves.
	/// </summary>
	void SetLeft(object param_)
	{
		if(param_ == null)
		{
			return;
		}

		switch(selectInfo_parent._eRankBoard_Type)
		{
		case eRankBoard_Type.CHARACTER:
			RES_CharacterBattlePowerEntity tmpChar = param_ as RES_CharacterBattlePowerEntity;
			if(tmpChar != null)
			{
				ChangeSpriteRank((int)tmpChar.rankNum, eRankBoard_Type.CHARACTER, spt_icon_left);
			}
			break;
			
		case eRankBoard_Type.GUILD:
			RES_GuildLevelRankEntity tmpGuild = param_ as RES_GuildLevelRankEntity;
			if(tmpGuild != null)
			{
				ChangeSpriteRank((int)tmpGuild.rankNum, eRankBoard_Type.GUILD, spt_icon_left);
			}
			break;
			
		case eRankBoard_Type.PVP:
			RES_CombatRankEntity tmpCombat = param_ as RES_CombatRankEntity;
			if(tmpCombat != null)
			{
				// With freeBattleCheck true, the call takes the default pvpType NONE, so
				// ChangeSpriteRank hides both the left icon and lbl_text_rank.
				if(tmpCombat.freeBattleCheck)		//  3:3 Rank
				{
					ChangeSpriteRank(tmpCombat.combatGradeId, eRankBoard_Type.PVP, spt_icon_left);
				}
				else	// 3:3 Grade (일반 Rank표시)
				{
					ChangeSpriteRank(tmpCombat.combatGradeId, eRankBoard_Type.PVP, spt_icon_left, eRankPVP_Type.GRADE);
				}
			}
			break;

		case eRankBoard_Type.RAID:
			RES_RaidRankEntity tmpRaid = param_ as RES_RaidRankEntity;
			if(tmpRaid != null)
			{
				ChangeSpriteRank((int)tmpRaid.rankNum, eRankBoard_Type.RAID, spt_icon_left);
			}
			break;
		}
	}

	/// <summary>
	/// Shows either a sprite on _refSprite or the number in lbl_text_rank, not both. The number
	/// label is always lbl_text_rank, whatever sprite is passed in, which is why SetCenter guards
	/// it around its PVP call.
	/// </summary>
	void ChangeSpriteRank(int _rank, eRankBoard_Type _boardType, UISprite _refSprite, eRankPVP_Type _pvpType = eRankPVP_Type.NONE)
	{
		if(_refSprite == null)
		{
			return;
		}

		switch(_boardType)
		{
		case eRankBoard_Type.CHARACTER:
		case eRankBoard_Type.GUILD:
		case eRankBoard_Type.RAID:
			// Ranks 1 to 3 get a numbered icon; for example, rank 2 gives Icon_Atk_Rank2. A rank
			// of 0, a negative rank or any rank from 4 up falls to the label; for example, rank 7
			// shows "7".
			if(_rank >= (int)eRankNumber.Rank_1 && _rank <= (int)eRankNumber.Rank_3)
			{
				_refSprite.spriteName = string.Format("{0}{1}", RANKICON_ATTACKPOWER, _rank);
				_refSprite.gameObject.SetActive(true);
				lbl_text_rank.gameObject.SetActive(false);
			}
			else
			{
				lbl_text_rank.text = _rank.ToString();
				_refSprite.gameObject.SetActive(false);
				lbl_text_rank.gameObject.SetActive(true);
			}
			break;

		case eRankBoard_Type.PVP:
		{
			switch(_pvpType)
			{
			case eRankPVP_Type.GRADE:
				// Grades 1 to 10 are inverted into the icon index: grade 1 gives Icon_PVPRank10
				// and grade 10 gives Icon_PVPRank1. Any other grade, such as 0 or 11, is shown as
				// a number.
				if(_rank >= (int)eRankNumber.Rank_1 && _rank <= (int)eRankNumber.Rank_10)
				{
					_refSprite.spriteName = string.Format("{0}{1}", RANKICON_PVP, (11-_rank));
					_refSprite.gameObject.SetActive(true);
					lbl_text_rank.gameObject.SetActive(false);
				}
				else
				{
					lbl_text_rank.text = _rank.ToString();
					_refSprite.gameObject.SetActive(false);
					lbl_text_rank.gameObject.SetActive(true);
				}
				break;

			case eRankPVP_Type.RANK:
				if(_rank >= (int)eRankNumber.Rank_1 && _rank <= (int)eRankNumber.Rank_3)
				{
					_refSprite.spriteName = string.Format("{0}{1}", RANKICON_ATTACKPOWER, _rank);
					_refSprite.gameObject.SetActive(true);
					lbl_text_rank.gameObject.SetActive(false);
				}
				else
				{
					lbl_text_rank.text = _rank.ToString();
					_refSprite.gameObject.SetActive(false);
					lbl_text_rank.gameObject.SetActive(true);
				}
				break;

			case eRankPVP_Type.NONE:
				// Both the given sprite and the left rank label are hidden, so this value shows
				// nothing.
				_refSprite.gameObject.SetActive(false);
				lbl_text_rank.gameObject.SetActive(false);
				break;
			}
		}
			break;
		}
	}

	/// <summary>
	/// Fills the center column. Each branch whose cast succeeds sets the Contents position and the
	/// visibility of the Icon, Icon_PVP and Contents groups itself, so the previous row's layout
	/// does not carry over.
	/// </summary>
	void SetCenter(object param_)
	{
		if(param_ == null)
		{
			return;
		}

		switch(selectInfo_parent._eRankBoard_Type)
		{
		case eRankBoard_Type.CHARACTER:
		{
			RES_CharacterBattlePowerEntity tmpChar = param_ as RES_CharacterBattlePowerEntity;
			if(tmpChar != null)
			{
				tran_contents_center.localPosition = pos_center_ori;
				tran_icon_center.gameObject.SetActive(true);
				tran_iconpvp_center.gameObject.SetActive(false);
				tran_contents_center.gameObject.SetActive(true);

				spt_icon_character.gameObject.SetActive(true);
				spt_icon_guild.gameObject.SetActive(false);

				// The character sprite comes from the resource table, keyed by charType; if no row
				// is found, the sprite keeps its previous name.
				ITableDataResources tmpResource = TableManager.instance.tableResources.GetData((int)tmpChar.charType);
				if(tmpResource != null)
				{
					spt_icon_character.spriteName = tmpResource.spriteName;
				}

				lbl_text_level.text = tmpChar.charLevel.ToString();
				lbl_text_playername.text = tmpChar.nick;
				lbl_text_guildmastername.text = tmpChar.guildNick;
			}
		}
			break;
			
		case eRankBoard_Type.GUILD:
		{
			RES_GuildLevelRankEntity tmpGuild = param_ as RES_GuildLevelRankEntity;
			if(tmpGuild != null)
			{
				tran_contents_center.localPosition = pos_center_ori;
				tran_icon_center.gameObject.SetActive(true);
				tran_iconpvp_center.gameObject.SetActive(false);
				tran_contents_center.gameObject.SetActive(true);
				
				spt_icon_character.gameObject.SetActive(false);
				spt_icon_guild.gameObject.SetActive(true);

				// The guild flag sprite is looked up by markId; a missing row leaves the earlier
				// sprite name in place.
				TableDataGuildFlag tmpChar = TableManager.instance.tableDataGuildFlag.GetData((int)tmpGuild.markId);
				if(tmpChar != null)
				{
					spt_icon_guild.spriteName = tmpChar.sprite_name;
				}
				
				lbl_text_level.text = tmpGuild.guildLevel.ToString();
				lbl_text_playername.text = tmpGuild.nick;
				lbl_text_guildmastername.text = tmpGuild.masterNick;
				// Stored for the click handler, which sends it as the guild id in the info
				// request.
				guildid = tmpGuild.guildIdx;
			}
		}
			break;
			
		case eRankBoard_Type.PVP:
		{
			RES_CombatRankEntity tmpCombat = param_ as RES_CombatRankEntity;
			if(tmpCombat != null)
			{
				// Contents may have been moved to the raid spot by an earlier raid row, so the
				// position is put back here. The CHARACTER and GUILD cases reset it as well.
				tran_contents_center.localPosition = pos_center_ori;
				tran_icon_center.gameObject.SetActive(false);
				tran_iconpvp_center.gameObject.SetActive(true);
				tran_contents_center.gameObject.SetActive(true);
				
				lbl_text_level.text = tmpCombat.charLevel.ToString();
				lbl_text_playername.text = tmpCombat.nick;
				lbl_text_guildmastername.text = tmpCombat.guildNick;
				// The PVP rank number is always written here; the call below only shows or hides
				// spt_icon_pvp. Rank 2 shows Icon_Atk_Rank2, while rank 5 hides the sprite so only
				// "5" remains in this label.
				lbl_text_pvprank.text = tmpCombat.rankNum.ToString();
				// The RANK path also writes lbl_text_rank, the left rank label, so its state from
				// SetLeft is kept and restored after the call.
				bool tmpLeftActive = lbl_text_rank.gameObject.activeSelf;
				string tmpLeftText = lbl_text_rank.text;
				ChangeSpriteRank((int)(tmpCombat.rankNum), eRankBoard_Type.PVP, spt_icon_pvp, eRankPVP_Type.RANK);
				lbl_text_rank.text = tmpLeftText;
				lbl_text_rank.gameObject.SetActive(tmpLeftActive);
			}
		}
			break;

		case eRankBoard_Type.RAID:
		{
			RES_RaidRankEntity tmpRaid = param_ as RES_RaidRankEntity;
			if(tmpRaid != null)
			{
				// Raid rows show no icon, so Contents moves to the tran_raid marker's position.
				tran_contents_center.localPosition = pos_center_raid;
				tran_icon_center.gameObject.SetActive(false);
				tran_iconpvp_center.gameObject.SetActive(false);
				tran_contents_center.gameObject.SetActive(true);
				
				spt_icon_character.gameObject.SetActive(false);
				spt_icon_guild.gameObject.SetActive(false);

				lbl_text_level.text = tmpRaid.charLevel.ToString();
				lbl_text_playername.text = tmpRaid.nick;
				lbl_text_guildmastername.text = tmpRaid.guildNick;
			}
		}
			break;
		}
	}

	/// <summary>
	/// Fills the right column with the ranked value. GuildWarObj is hidden first, so it is visible
	/// only while a guild war row is shown.
	/// </summary>
	void SetRight(object param_)
	{
		if(param_ == null)
		{
			return;
		}

		GuildWarObj.SetActive (false);
		switch(selectInfo_parent._eRankBoard_Type)
		{
		case eRankBoard_Type.CHARACTER:
		{
			RES_CharacterBattlePowerEntity tmpChar = param_ as RES_CharacterBattlePowerEntity;
			if(tmpChar != null)
			{
				// A depth outside these two cases leaves the labels' text and visibility from the
				// previous row.
				switch(selectInfo_parent._eRankDepth1_Char)
				{
			case eRankDepth1_Char.TOTALPOWER:
				lbl_text_totalpower.text = CommonMethod.GetLocalText("IDS_Status_Power");
				lbl_text_totalpower_count.text = tmpChar.battlePower.ToString();
				SetVisible_TotalPower(true);
				break;
			case eRankDepth1_Char.EXPERIENCE:
				lbl_text_totalpower.text = CommonMethod.GetLocalText("IDS_Rank_Btn_Character_Experience");
				lbl_text_totalpower_count.text = tmpChar.battlePower.ToString();
				// The experience title and value are written, but both labels are then hidden.
				SetVisible_TotalPower(false);
				break;
				}
			}
		}
			break;
			
		case eRankBoard_Type.GUILD:
		{
			RES_GuildLevelRankEntity tmpGuild = param_ as RES_GuildLevelRankEntity;
			if(tmpGuild != null)
			{
				switch(selectInfo_parent._eRankDepth1_Guild)
				{
			case eRankDepth1_Guild.LEVEL:
				lbl_text_totalpower.text = CommonMethod.GetLocalText("IDS_Rank_Slot_People");
				// Shown as members over capacity; for example, 12 and 30 give "12/30".
				lbl_text_totalpower_count.text = string.Format("{0}/{1}", tmpGuild.memberCnt, tmpGuild.memberMaxCnt);
				SetVisible_TotalPower(true);
				break;
			case eRankDepth1_Guild.HONOR:
				lbl_text_totalpower.text = CommonMethod.GetLocalText("IDS_Rank_Btn_Character_Honor");
				lbl_text_totalpower_count.text = tmpGuild.guildPoint.ToString();
				SetVisible_TotalPower(true);
				break;
			case eRankDepth1_Guild.GUILDWAR:
				lbl_text_totalpower.text = CommonMethod.GetLocalText("IDS_GuildWar_ResultRate");
				// The format always shows two decimals; for example, a Score of 57.5 shows
				// "57.50%".
				lbl_text_totalpower_count.text = string.Format("{0:0.#0}%", tmpGuild.Score);
				SetVisible_TotalPower(true);
				//guild war
                GuildWarObj.SetActive (true);
                WarWinTitle.text = CommonMethod.GetLocalText("IDS_GuildWar_Term_Win");
                WarLoseTitle.text = CommonMethod.GetLocalText("IDS_GuildWar_Term_Lose");
                WarDrawTitle.text = CommonMethod.GetLocalText("IDS_Battle_Draw");
                WarWinValue.text = tmpGuild.warWinCnt.ToString ();
                WarLoseValue.text = tmpGuild.warLoseCnt.ToString ();
                // Draws are derived rather than stored: 10 wars with 6 wins and 3 losses give 1.
                WarDwawValue.text = (tmpGuild.warCnt - tmpGuild.warWinCnt - tmpGuild.warLoseCnt).ToString ();
				break;
				}
			}
		}
			break;
			
		case eRankBoard_Type.PVP:
		{
			RES_CombatRankEntity tmpCombat = param_ as RES_CombatRankEntity;
			if(tmpCombat != null)
			{
				lbl_text_totalpower.text = CommonMethod.GetLocalText("IDS_Battle_Point_5");
				lbl_text_totalpower_count.text = string.Format("{0}", tmpCombat.combatScore);
				SetVisible_TotalPower(true);
			}
		}
			break;

		case eRankBoard_Type.RAID:
		{
			RES_RaidRankEntity tmpRaid = param_ as RES_RaidRankEntity;
			if(tmpRaid != null)
			{
				lbl_text_totalpower.text = CommonMethod.GetLocalText("IDS_Battle_Point_5");
				// Raid rows use the same localized title as PVP and show charRaidExp as the value.
				lbl_text_totalpower_count.text = tmpRaid.charRaidExp.ToString();
				SetVisible_TotalPower(true);
			}
		}
			break;
		}
	}
		
	/// <summary>
	/// The title and value labels are toggled together, never one alone.
	/// </summary>
	void SetVisible_TotalPower(bool _visible)
	{
		lbl_text_totalpower.gameObject.SetActive(_visible);
		lbl_text_totalpower_count.gameObject.SetActive(_visible);
	}
	#endregion

	#region Network
	/// <summary>
	/// Runs when the row is clicked. Nothing happens while SupportManager reports a character view
	/// or when no UI_Chatting instance exists; that second check also gates the guild branch, even
	/// though that branch does not use chat.
	/// </summary>
	void Request_UserInfo()
	{
		//check
		if (SupportManager.instance != null)
		{
			if (SupportManager.instance.IsCharacterView)
				return;
		}

		if(UI_Chatting.instance != null)
		{
			int tmpCharType = 0;
			switch(selectInfo_parent._eRankBoard_Type)
			{
			case eRankBoard_Type.CHARACTER:
			{
				RES_CharacterBattlePowerEntity tmpChar = selectInfo_parent.rankEntity as RES_CharacterBattlePowerEntity;
				if(tmpChar != null)
				{
					tmpCharType = tmpChar.charType;
				}

				// The request uses the name shown in the label rather than the entity field, and
				// an empty name sends nothing. charType stays 0 when the cast fails.
				if(lbl_text_playername.text.Length > 0)
				{
					UI_Chatting.instance.chat_manager.SendChatMessage_CharacterInfo(lbl_text_playername.text, tmpCharType);
				}
			}
				break;

			case eRankBoard_Type.PVP:
			{
				RES_CombatRankEntity tmpChar = selectInfo_parent.rankEntity as RES_CombatRankEntity;
				if(tmpChar != null)
				{
					tmpCharType = tmpChar.charType;
				}

				if(lbl_text_playername.text.Length > 0)
				{
					UI_Chatting.instance.chat_manager.SendChatMessage_CharacterInfo(lbl_text_playername.text, tmpCharType);
				}
			}
				break;

			case eRankBoard_Type.RAID:
			{
				RES_RaidRankEntity tmpChar = selectInfo_parent.rankEntity as RES_RaidRankEntity;
				if(tmpChar != null)
				{
					tmpCharType = tmpChar.charType;
				}

				if(lbl_text_playername.text.Length > 0)
				{
					UI_Chatting.instance.chat_manager.SendChatMessage_CharacterInfo(lbl_text_playername.text, tmpCharType);
				}
			}
				break;
						
			case eRankBoard_Type.GUILD:
			{
				// guildid is set only by the GUILD branch of SetCenter, so a slot that has never
				// shown a guild sends nothing here.
				if(guildid != 0)
				{
					WorldMap_PacketManager.instance.SendPacket(new MMO.Request_Guild_Opponent_Info(MMO.WorldMap_CM_Protocol.CM_GUILD_OPPONENT_INFO, (ulong)guildid));
					// The callback is registered under the SM_GUILD_OPPONENT_INFO name, so
					// PacketResultClickedGuild handles the reply.
					PacketProcessResult.RegisterCallBack(MMO.WorldMap_SM_Protocol.SM_GUILD_OPPONENT_INFO.ToString(), new EventFunction(PacketResultClickedGuild), null);
				}
			}
				break;
			}
		}
	}

	/// <summary>
	/// Casts the response to Receive_Guild_Opponent_Info, wraps it in a RES_GuildInfoDataContainer
	/// and passes that to CommonMethod to open the guild info. A param of another type reaches the
	/// container as null.
	/// </summary>
	void PacketResultClickedGuild(object param)
	{
		CommonMethod.CreateEventOpenGuildInfo(new RES_GuildInfoDataContainer(param as MMO.Receive_Guild_Opponent_Info));
	}
	#endregion
}
