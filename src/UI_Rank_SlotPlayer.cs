/*
 * Fills one row of a ranking board with a single character's or guild's entry, split into a top
 * title, a left rank badge, a center identity block, a right score panel and an empty-state
 * overlay. Awake caches every child widget by hierarchy path. initUI or updateUI store the board
 * selection, and updateUI then runs SetTop, SetLeft, SetCenter, SetRight and SetNone in that
 * order. Each of those casts the untyped server entity to the class that matches the stored board
 * type, while a null entity only turns on the overlay. Clicking the row frame sends the displayed
 * name to the chat manager as a character info request.
 */
using UnityEngine;

public class UI_Rank_SlotPlayer : MonoBehaviour
{
    /// <summary>
    /// Rank values one through ten; MAX has no explicit value, so it becomes 11, one past Rank_10.
    /// </summary>
    public enum eRankNumber
    {
        Rank_1	= 1,
        Rank_2	= 2,
        Rank_3	= 3,
        Rank_4	= 4,
        Rank_5	= 5,
        Rank_6	= 6,
        Rank_7	= 7,
        Rank_8	= 8,
        Rank_9	= 9,
        Rank_10	= 10,
        MAX		
    }

    /// <summary>
    /// Selects the PVP branch of ChangeSpriteRank: GRADE maps a grade to a PVP badge, RANK shows a
    /// top-three badge on the center PVP icon, and NONE hides the left badge and rank label.
    /// </summary>
    public enum eRankPVP_Type
    {
        NONE	= 0,
        GRADE	= 1,
        RANK	= 2,
    }

    /// <summary>
    /// Sprite name prefixes; ChangeSpriteRank appends a number to them, so rank 2 becomes
    /// Icon_Atk_Rank2 and PVP grade 3 becomes Icon_PVPRank8.
    /// </summary>
    const string RANKICON_ATTACKPOWER	= "Icon_Atk_Rank";
    const string RANKICON_PVP			= "Icon_PVPRank";

    UILabel			lbl_title_top		;

    UISprite		spt_icon_left		;
    UILabel			lbl_text_rank		;

    Transform		tran_icon_center	;
    Transform		tran_iconpvp_center	;
    Transform		tran_contents_center;
    Transform       tran_center_raid    ;

    UISprite        spt_icon_character  ;
    UISprite        spt_icon_guild      ;

    UISprite        spt_icon_pvp        ;
    UILabel         lbl_text_pvprank    ;

    UILabel			lbl_text_level		;
    UILabel			lbl_text_playername	;
    UILabel			lbl_text_guildmastername;

    UILabel			lbl_text_totalpower	;
    UILabel			lbl_text_totalpower_count;

    Transform		tran_none			;
    UILabel			lbl_title_none		;

    /// <summary>
    /// Board selection whose type and depth fields steer every switch below; Awake gives it a
    /// default instance so those switches have an object to read before initUI or updateUI supplies
    /// one.
    /// </summary>
    RankBoardInfo	selectInfo_parent	;

    /// <summary>
    /// Local positions of the Contents and tran_raid nodes as laid out in the prefab, captured in
    /// Awake; SetCenter puts Contents at the first for character, guild and PVP rows and at the
    /// second for raid rows.
    /// </summary>
    Vector3			pos_center_ori = Vector3.zero;
    Vector3			pos_center_raid = Vector3.zero;

    /// <summary>
    /// Guild war win, loss and draw block on the right panel; SetRight shows it only for the
    /// GUILDWAR guild board.
    /// </summary>
    GameObject GuildWarObj;
    UILabel WarWinTitle;
    UILabel WarLoseTitle;
    UILabel WarDrawTitle;

    UILabel WarWinValue;
    UILabel WarLoseValue;
    UILabel WarDwawValue;
    
    private void Awake()
    {
        // Every lookup assumes these exact hierarchy paths; a missing child makes Find return null
        // and the chained GetComponent throws, so renaming a node in the prefab breaks Awake.
        lbl_title_top		= transform.Find("Frame/Top/lbl_text")							.GetComponent<UILabel>	();				

        spt_icon_left		= transform.Find("Frame/Left/spt_icon")							.GetComponent<UISprite>	();				
        lbl_text_rank		= transform.Find("Frame/Left/lbl_rank")							.GetComponent<UILabel>	();				

        tran_icon_center	= transform.Find("Frame/Center/Icon")							.GetComponent<Transform>();				
        tran_iconpvp_center = transform.Find("Frame/Center/Icon_PVP")						.GetComponent<Transform>();				
        tran_contents_center= transform.Find("Frame/Center/Contents")						.GetComponent<Transform>();				
        tran_center_raid    = transform.Find("Frame/Center/tran_raid")						.GetComponent<Transform>();				

        spt_icon_character  = transform.Find("Frame/Center/Icon/spt_icon_char")				.GetComponent<UISprite>	();
        spt_icon_guild      = transform.Find("Frame/Center/Icon/spt_icon_guild")				.GetComponent<UISprite>	();
        
        spt_icon_pvp        = transform.Find("Frame/Center/Icon_PVP/spt_icon")				.GetComponent<UISprite>	();
        lbl_text_pvprank    = transform.Find("Frame/Center/Icon_PVP/lbl_rank")				.GetComponent<UILabel>	();

        lbl_text_level		= transform.Find("Frame/Center/Contents/lbl_level")				.GetComponent<UILabel>	();				
        lbl_text_playername = transform.Find("Frame/Center/Contents/lbl_PlayerName")		.GetComponent<UILabel>	();		
        lbl_text_guildmastername=transform.Find("Frame/Center/Contents/lbl_GuildName")		.GetComponent<UILabel>	();		


        lbl_text_totalpower	= transform.Find("Frame/Right/lbl_text")						.GetComponent<UILabel>	();				
        lbl_text_totalpower_count=transform.Find("Frame/Right/lbl_power")					.GetComponent<UILabel>	();				

        tran_none			= transform.Find("Frame/NONE")									.GetComponent<Transform>();				
        lbl_title_none		= transform.Find("Frame/NONE/lbl_text")							.GetComponent<UILabel>	();				

        // 길드 연맹전
        GuildWarObj = transform.Find("Frame/Right/GuildWar").gameObject;
        WarWinTitle = GuildWarObj.transform.Find("lbl_WarWin").GetComponent<UILabel>();
        WarLoseTitle = GuildWarObj.transform.Find("lbl_WarLose").GetComponent<UILabel>();
        WarDrawTitle = GuildWarObj.transform.Find("lbl_WarDraw").GetComponent<UILabel>();

        WarWinValue = GuildWarObj.transform.Find("lbl_WarWinValue").GetComponent<UILabel>();
        WarLoseValue = GuildWarObj.transform.Find("lbl_WarLoseValue").GetComponent<UILabel>();
        WarDwawValue = GuildWarObj.transform.Find("lbl_WarDrawValue").GetComponent<UILabel>();

		// The empty-state overlay starts hidden; either SetNone overload turns it on per entry.
		tran_none.gameObject.SetActive(false);

		// Read before anything moves Contents, so pos_center_ori keeps the prefab layout that
		// SetCenter restores for non-raid boards.
		pos_center_ori	= tran_contents_center.localPosition;
		pos_center_raid = tran_center_raid.localPosition;

        // No entity is held yet, so a click before updateUI skips the charType lookup and sends
        // type 0.
        server_param = null;

        selectInfo_parent = new RankBoardInfo();
    }

    void Start()
	{
        // Registers the click delegate once per instance; calling CreateEventState again would add
        // a second delegate and send the request twice per click.
        CreateEventState();
    }

    void CreateEventState()
    {
        // The whole Frame node must carry a UIButton; a click anywhere on the row calls
        // Request_UserInfo.
        transform.Find("Frame").GetComponent<UIButton>().onClick.Add(new EventDelegate(() => {
            Request_UserInfo();
        }));
    }

    /// <summary>
    /// Stores the selection and drops the previous entity, so a later click does not take a
    /// charType from an entity shown under an earlier selection.
    /// </summary>
    public void initUI(RankBoardInfo _selectInfo)
	{
		selectInfo_parent = _selectInfo;
        server_param = null;
	}

	public void updateUI(RankBoardInfo _selectInfo, object param_ = null)
	{
		// A null entity takes the RankBoardInfo overload of SetNone, which only shows the overlay;
		// selectInfo_parent and server_param keep their previous values and the other panels keep
		// whatever they last displayed.
		if(null == param_)
		{
			SetNone(_selectInfo);
			return;
		}
		
		// Stored before the Set calls because each of them switches on selectInfo_parent, not on a
		// parameter.
		selectInfo_parent = _selectInfo;
        server_param = param_;

        SetTop	(param_);
		SetLeft	(param_);
		SetCenter(param_);
		SetRight(param_);
		// Runs last and is passed an object, so overload resolution picks SetNone(object), which
		// decides from the entity's fields whether the overlay covers the panels just filled.
		SetNone	(param_);
	}

	/// <summary>
	/// Switches on the stored selectInfo_parent, not on the argument, so the message follows the
	/// board set by the last initUI or non-null updateUI call. Free battle PVP gets its own text
	/// key, and a PVP depth not listed leaves the previous text.
	/// </summary>
	void SetNone(RankBoardInfo _selectInfo)
	{
		tran_none.gameObject.SetActive(true);

		switch(selectInfo_parent._eRankBoard_Type)
		{
		case eRankBoard_Type.CHARACTER	: lbl_title_none.text = CommonMethod.GetLocalText("IDS_Rank_PlayerSlot_Character_None");	break;
		case eRankBoard_Type.GUILD		: lbl_title_none.text = CommonMethod.GetLocalText("IDS_Rank_PlayerSlot_Guild_None");		break;
		case eRankBoard_Type.PVP		: 
			switch(selectInfo_parent._eRankDepth1_PVP)
			{
			case eRankDepth1_PVP.MUTU			: lbl_title_none.text = CommonMethod.GetLocalText("IDS_Rank_PlayerSlot_PVP_None");	break;
			case eRankDepth1_PVP.FREEBATTLE		: lbl_title_none.text = CommonMethod.GetLocalText("IDS_Battle_Notic_Big");	break;
			}
			break;
		case eRankBoard_Type.RAID		: lbl_title_none.text = CommonMethod.GetLocalText("IDS_Rank_PlayerSlot_Raid_None");			break;
		}
	}

	/// <summary>
	/// Each branch casts with as, so an entity whose class does not match the board type leaves the
	/// title unchanged instead of throwing.
	/// </summary>
	void SetTop	(object param_)
	{
		if(null == param_)
		{
			return;
		}

		// A depth value not listed in a nested switch also leaves the title from the previous
		// entry.
		switch(selectInfo_parent._eRankBoard_Type)
		{
		case eRankBoard_Type.CHARACTER	: 
			RES_CharacterBattlePowerEntity data_character = param_ as RES_CharacterBattlePowerEntity;
			if(null != data_character)
			{
				switch(selectInfo_parent._eRankDepth1_Char)
				{
				case eRankDepth1_Char.TOTALPOWER	: lbl_title_top.text = CommonMethod.GetLocalText("IDS_Rank_Slot_Character_Title");break;
				case eRankDepth1_Char.EXPERIENCE	: lbl_title_top.text = CommonMethod.GetLocalText("IDS_Rank_Slot_Character_LevelTitle");break;
				}
			}
			break;
		case eRankBoard_Type.GUILD		: 
			RES_GuildLevelRankEntity data_guild = param_ as RES_GuildLevelRankEntity;
			if(null != data_guild)
			{
				switch(selectInfo_parent._eRankDepth1_Guild)
				{
				case eRankDepth1_Guild.LEVEL		: lbl_title_top.text = CommonMethod.GetLocalText("IDS_Rank_Slot_Guild_Title");break;
				case eRankDepth1_Guild.HONOR		: lbl_title_top.text = CommonMethod.GetLocalText("IDS_Rank_Slot_Guild_HonorTitle");break;
                case eRankDepth1_Guild.GUILDWAR     : lbl_title_top.text = CommonMethod.GetLocalText("IDS_Ranking_Menu_GuildWar");break;
                }
            }
			break;
		case eRankBoard_Type.PVP		: 
			RES_CombatRankEntity data_pvp = param_ as RES_CombatRankEntity;
			if(null != data_pvp)
			{
				switch(selectInfo_parent._eRankDepth1_PVP)
				{
				case eRankDepth1_PVP.MUTU		: lbl_title_top.text = CommonMethod.GetLocalText("IDS_Rank_Slot_PVP_Title");break;
				case eRankDepth1_PVP.FREEBATTLE	: lbl_title_top.text = CommonMethod.GetLocalText("IDS_GreatBattle_Title");break;
				}
			}
			break;
		case eRankBoard_Type.RAID		: 
			RES_RaidRankEntity data_raid = param_ as RES_RaidRankEntity;
			if(null != data_raid)
			{
				lbl_title_top.text = CommonMethod.GetLocalText("IDS_Rank_Slot_Raid_Title");
			}
			break;
		}
	}

	/// <summary>
	/// Passes the rank to ChangeSpriteRank with spt_icon_left; character, guild and raid use
	/// rankNum, while PVP uses combatGradeId.
	/// </summary>
	void SetLeft(object param_)
	{
		if(null == param_)
		{
			return;
		}

		switch(selectInfo_parent._eRankBoard_Type)
		{
		case eRankBoard_Type.CHARACTER	: 
			RES_CharacterBattlePowerEntity data_character = param_ as RES_CharacterBattlePowerEntity;
			if(null != data_character)
			{
				ChangeSpriteRank((int)data_character.rankNum, eRankBoard_Type.CHARACTER, spt_icon_left, eRankPVP_Type.NONE);
			}
			break;
		case eRankBoard_Type.GUILD		: 
			RES_GuildLevelRankEntity data_guild = param_ as RES_GuildLevelRankEntity;
			if(null != data_guild)
			{
				ChangeSpriteRank((int)data_guild.rankNum, eRankBoard_Type.GUILD, spt_icon_left, eRankPVP_Type.NONE);
			}
			break;
		case eRankBoard_Type.PVP		: 
			RES_CombatRankEntity data_pvp = param_ as RES_CombatRankEntity;
			if(null != data_pvp)
			{
				// Free battle entries pass NONE, which hides both the badge sprite and the rank
				// label; other PVP entries pass GRADE so the grade maps to a PVP badge.
				if(data_pvp.freeBattleCheck)
				{
					ChangeSpriteRank(data_pvp.combatGradeId, eRankBoard_Type.PVP, spt_icon_left, eRankPVP_Type.NONE);
				}
				else
				{
					ChangeSpriteRank(data_pvp.combatGradeId, eRankBoard_Type.PVP, spt_icon_left, eRankPVP_Type.GRADE);
				}
			}
			break;
		case eRankBoard_Type.RAID		:
			RES_RaidRankEntity data_raid = param_ as RES_RaidRankEntity;
			if(null != data_raid)
			{
				ChangeSpriteRank((int)data_raid.rankNum, eRankBoard_Type.RAID, spt_icon_left, eRankPVP_Type.NONE);
			}
			break;
		}
	}

	/// <summary>
	/// The sprite is a parameter, but the text fallback is always lbl_text_rank, or
	/// lbl_text_pvprank for the RANK case, so the given sprite and that label are toggled as a pair
	/// with only one visible.
	/// </summary>
	void ChangeSpriteRank(int _rank, eRankBoard_Type _boardType, UISprite _refSprite, eRankPVP_Type _pvpType = eRankPVP_Type.NONE)
	{
		if(null == _refSprite)
		{
			return;
		}

		switch(_boardType)
		{
		case eRankBoard_Type.CHARACTER	:
		case eRankBoard_Type.GUILD		:
		case eRankBoard_Type.RAID		:
			// Top three get a badge, so rank 2 sets Icon_Atk_Rank2. Any other value is printed: 0
			// is shown as '-', and negative values print as numbers.
			if(_rank >= 1 && _rank <= 3)
			{
				_refSprite.spriteName = string.Format("{0}{1}", RANKICON_ATTACKPOWER, _rank);
				_refSprite.gameObject.SetActive(true);
				lbl_text_rank.gameObject.SetActive(false);
			}
			else{
 				lbl_text_rank.text = 0 != _rank ? _rank.ToString() : "-";
				_refSprite.gameObject.SetActive(false);
				lbl_text_rank.gameObject.SetActive(true);
			}
			break;
		case eRankBoard_Type.PVP		:
			switch(_pvpType)
			{
			case eRankPVP_Type.GRADE	:
				if(_rank >= 1 && _rank <= 10)
				{
					// Grades run inverted against the sprite numbers: grade 1 uses Icon_PVPRank10
					// and grade 10 uses Icon_PVPRank1. Outside 1 to 10 the grade is printed as
					// text, including 0.
					_refSprite.spriteName = string.Format("{0}{1}", RANKICON_PVP, (11 - _rank));
					_refSprite.gameObject.SetActive(true);
					lbl_text_rank.gameObject.SetActive(false);
				}
				else{
 					lbl_text_rank.text = _rank.ToString();
					_refSprite.gameObject.SetActive(false);
					lbl_text_rank.gameObject.SetActive(true);
				}
				break;
			case eRankPVP_Type.RANK		:
				// Same top-three badge as the other boards, but on the center PVP icon with
				// lbl_text_pvprank as the fallback; here 0 prints as 0, not '-'.
				if(_rank >= 1 && _rank <= 3)
				{
					_refSprite.spriteName = string.Format("{0}{1}", RANKICON_ATTACKPOWER, _rank);
					_refSprite.gameObject.SetActive(true);
					lbl_text_pvprank.gameObject.SetActive(false);
				}
				else{
 					lbl_text_pvprank.text = _rank.ToString();
					_refSprite.gameObject.SetActive(false);
					lbl_text_pvprank.gameObject.SetActive(true);
				}
				break;
			case eRankPVP_Type.NONE		:
				// Hides both the label and the sprite, so nothing is drawn for the rank.
				lbl_text_rank.gameObject.SetActive(false);
				_refSprite.gameObject.SetActive(false);
				break;
			}
			break;
		}
	}

	void SetCenter(object param_)
	{
		if(null == param_)
		{
			return;
		}

		switch(selectInfo_parent._eRankBoard_Type)
		{
		case eRankBoard_Type.CHARACTER	: 
			RES_CharacterBattlePowerEntity data_character = param_ as RES_CharacterBattlePowerEntity;
			if(null != data_character)
			{
				// Reset on every call because a raid entry shown earlier in this slot may have
				// moved Contents to the raid position.
				tran_contents_center.localPosition = pos_center_ori;

				tran_icon_center	.gameObject.SetActive(true);
				tran_iconpvp_center			.gameObject.SetActive(false);
				tran_contents_center.gameObject.SetActive(true);

				spt_icon_character.gameObject.SetActive(true);
				spt_icon_guild.gameObject.SetActive(false);

				// A charType with no resources row leaves the previous sprite name in place, so a
				// reused slot can keep an older icon.
				ITableDataResources data = TableManager.instance.tableResources.GetData(data_character.charType);
				if(null != data)
				{
					spt_icon_character.spriteName = data.spriteName;
				}

				lbl_text_level.text			= data_character.charLevel.ToString();
				lbl_text_playername.text	= data_character.nick;
				lbl_text_guildmastername.text=data_character.guildNick;
			}
			break;
		case eRankBoard_Type.GUILD		: 
			RES_GuildLevelRankEntity data_guild = param_ as RES_GuildLevelRankEntity;
			if(null != data_guild)
			{
				tran_contents_center.localPosition = pos_center_ori;

				tran_icon_center	.gameObject.SetActive(true);
				tran_iconpvp_center			.gameObject.SetActive(false);
				tran_contents_center.gameObject.SetActive(true);

				spt_icon_character.gameObject.SetActive(false);
				spt_icon_guild.gameObject.SetActive(true);

				// Same for guild flags: an unknown markId keeps whatever flag sprite was set
				// before.
				TableDataGuildFlag data = TableManager.instance.tableDataGuildFlag.GetData(data_guild.markId);
				if(null != data)
				{
					spt_icon_guild.spriteName = data.sprite_name;
				}

				lbl_text_level.text			= data_guild.guildLevel.ToString();
				lbl_text_playername.text	= data_guild.nick;
				lbl_text_guildmastername.text=data_guild.masterNick;
						
			}
			break;
		case eRankBoard_Type.PVP		: 
			RES_CombatRankEntity data_pvp = param_ as RES_CombatRankEntity;
			if(null != data_pvp)
			{
				tran_contents_center.localPosition = pos_center_ori;

				tran_icon_center	.gameObject.SetActive(false);
				tran_iconpvp_center			.gameObject.SetActive(true);
				tran_contents_center.gameObject.SetActive(true);

				lbl_text_level.text			= data_pvp.charLevel.ToString();
				lbl_text_playername.text	= data_pvp.nick;
				lbl_text_guildmastername.text=data_pvp.guildNick;

				// The center PVP icon shows rankNum, while the left side shows combatGradeId.
				// ChangeSpriteRank then either hides this label behind a top-three badge or
				// rewrites it with the same number.
				lbl_text_pvprank.text = data_pvp.rankNum.ToString();

				ChangeSpriteRank((int)data_pvp.rankNum, eRankBoard_Type.PVP, spt_icon_pvp, eRankPVP_Type.RANK);
			}
			break;
		case eRankBoard_Type.RAID		:
			RES_RaidRankEntity data_raid = param_ as RES_RaidRankEntity;
			if(null != data_raid)
			{
				// Raid rows hide both icon nodes and place Contents at the position captured from
				// the tran_raid node.
				tran_contents_center.localPosition = pos_center_raid;

				tran_icon_center	.gameObject.SetActive(false);
				tran_iconpvp_center			.gameObject.SetActive(false);
				tran_contents_center.gameObject.SetActive(true);

				spt_icon_character.gameObject.SetActive(false);
				spt_icon_guild.gameObject.SetActive(false);

				lbl_text_level.text			= data_raid.charLevel.ToString();
				lbl_text_playername.text	= data_raid.nick;
				lbl_text_guildmastername.text=data_raid.guildNick;
			}
			break;
		}
	}

	void SetRight(object param_)
	{
		if(null == param_)
		{
			return;
		}

        // Hidden first so the guild war block appears only when the GUILDWAR branch turns it back
        // on; a slot reused from that board would otherwise keep showing it.
        GuildWarObj.SetActive(false);

		switch(selectInfo_parent._eRankBoard_Type)
		{
		case eRankBoard_Type.CHARACTER	: 
			RES_CharacterBattlePowerEntity data_character = param_ as RES_CharacterBattlePowerEntity;
			if(null != data_character)
			{
				switch(selectInfo_parent._eRankDepth1_Char)
				{
				case eRankDepth1_Char.TOTALPOWER	: 
					lbl_text_totalpower.text			= CommonMethod.GetLocalText("IDS_Status_Power");
					lbl_text_totalpower_count.text		= data_character.battlePower.ToString();
					SetVisible_TotalPower(true);
					break;
				case eRankDepth1_Char.EXPERIENCE	: 
					lbl_text_totalpower.text			= CommonMethod.GetLocalText("IDS_Rank_Btn_Character_Experience");
					// The experience board still writes battlePower into the count label but hides
					// both labels, so the right panel shows no score.
					lbl_text_totalpower_count.text		= data_character.battlePower.ToString();
					SetVisible_TotalPower(false);
					break;
				}
			}
			break;
		case eRankBoard_Type.GUILD		: 
			RES_GuildLevelRankEntity data_guild = param_ as RES_GuildLevelRankEntity;
			if(null != data_guild)
			{
				switch (selectInfo_parent._eRankDepth1_Guild)
				{
				case eRankDepth1_Guild.LEVEL:
					lbl_text_totalpower.text = CommonMethod.GetLocalText("IDS_Rank_Slot_People");
					// Shows members over capacity, for example 12/30.
					lbl_text_totalpower_count.text = string.Format("{0}/{1}", data_guild.memberCnt, data_guild.memberMaxCnt);
					SetVisible_TotalPower(true);
					break;
				case eRankDepth1_Guild.HONOR:
					lbl_text_totalpower.text = CommonMethod.GetLocalText("IDS_Rank_Btn_Character_Honor");
					lbl_text_totalpower_count.text = data_guild.guildPoint.ToString();
					SetVisible_TotalPower(true);
					break;
                case eRankDepth1_Guild.GUILDWAR:
                    lbl_text_totalpower.text = CommonMethod.GetLocalText("IDS_GuildWar_ResultRate");
                    // Format 0.#0 always prints two decimals: a Score of 57.5 gives 57.50% and 3
                    // gives 3.00%.
                    lbl_text_totalpower_count.text = string.Format("{0:0.#0}%", data_guild.Score);
                    SetVisible_TotalPower(true);
                    GuildWarObj.SetActive(true);
                    WarWinTitle.text = CommonMethod.GetLocalText("IDS_GuildWar_Term_Win");
                    WarLoseTitle.text = CommonMethod.GetLocalText("IDS_GuildWar_Term_Lose");
                    WarDrawTitle.text = CommonMethod.GetLocalText("IDS_Battle_Draw");

                    WarWinValue.text = data_guild.warWinCnt.ToString();
                    WarLoseValue.text = data_guild.warLoseCnt.ToString();
                    // Draws are the remainder of the war count: 10 wars with 6 wins and 3 losses
                    // give 1.
                    WarDwawValue.text = (data_guild.warCnt - data_guild.warWinCnt - data_guild.warLoseCnt).ToString();
                    break;
				}
			}
			break;
		case eRankBoard_Type.PVP		: 
			RES_CombatRankEntity data_pvp = param_ as RES_CombatRankEntity;
			if(null != data_pvp)
			{
				lbl_text_totalpower.text			= CommonMethod.GetLocalText("IDS_Battle_Point_5");
				lbl_text_totalpower_count.text		= string.Format("{0}", data_pvp.combatScore);
				SetVisible_TotalPower(true);
			}
			break;
		case eRankBoard_Type.RAID		: 
			RES_RaidRankEntity data_raid = param_ as RES_RaidRankEntity;
			if(null != data_raid)
			{
                    // Raid rows reuse the PVP score caption key but show charRaidExp as the value.
                    lbl_text_totalpower.text			= CommonMethod.GetLocalText("IDS_Battle_Point_5");
                    lbl_text_totalpower_count.text = data_raid.charRaidExp.ToString();
                SetVisible_TotalPower(true);
			}
			break;
		}
	}

	/// <summary>
	/// Shows or hides the score caption and its value together.
	/// </summary>
	void SetVisible_TotalPower(bool _visible)
	{
		lbl_text_totalpower			.gameObject.SetActive(_visible);
		lbl_text_totalpower_count	.gameObject.SetActive(_visible);
	}

	/// <summary>
	/// An entity counts as empty only when the five fields checked for its board type are all zero.
	/// A null entity, a class that does not match the board, or any nonzero field returns false.
	/// The fields differ per board: guild checks member counts, and PVP checks combatScore.
	/// </summary>
	bool IsEntityEmpty(object param_)
	{
		if(null == param_)
		{
			return false;
		}

		switch(selectInfo_parent._eRankBoard_Type)
		{
		case eRankBoard_Type.CHARACTER	: 
			RES_CharacterBattlePowerEntity data_character = param_ as RES_CharacterBattlePowerEntity;
			if(null != data_character)
			{
				// 어떤 값도 없음. 이럴 경우는 데이터가 없다고 간주.
				if( 
					0 == data_character.battlePower	&& 
					0 == data_character.charIdx			&& 
					0 == data_character.charLevel		&& 
					0 == data_character.charType		&& 
					0 == data_character.rankNum)
				{
					return true;
				}
			}
			break;
		case eRankBoard_Type.GUILD		: 
			RES_GuildLevelRankEntity data_guild = param_ as RES_GuildLevelRankEntity;
			if(null != data_guild)
			{
				// 어떤 값도 없음. 이럴 경우는 데이터가 없다고 간주.
				if( 
					0 == data_guild		.guildLevel		 && 
					0 == data_guild		.markId			 && 
					0 == data_guild		.rankNum		 && 
					0 == data_guild		.memberCnt		 && 
					0 == data_guild		.memberMaxCnt)
				{
					return true;
				}
			}
			break;
		case eRankBoard_Type.PVP		: 
			RES_CombatRankEntity data_pvp = param_ as RES_CombatRankEntity;
			if(null != data_pvp)
			{
				// 어떤 값도 없음. 이럴 경우는 데이터가 없다고 간주.
				if( 
					0 == data_pvp		.battlePower	 && 
					0 == data_pvp		.charIdx		 && 
					0 == data_pvp		.rankNum		 && 
					0 == data_pvp		.charLevel		 && 
					0 == data_pvp		.combatScore)
				{
					return true;
				}
			}
			break;
		case eRankBoard_Type.RAID		: 
			RES_RaidRankEntity data_raid = param_ as RES_RaidRankEntity;
			if(null != data_raid)
			{
				// 어떤 값도 없음. 이럴 경우는 데이터가 없다고 간주.
				if( 
					0 == data_raid		.battlePower	&& 
					0 == data_raid		.charIdx		&& 
					0 == data_raid		.charLevel		&& 
					0 == data_raid		.charType		&& 
					0 == data_raid		.rankNum )
				{
					return true;
				}
			}
			break;
		}

		return false;
	}

	/// <summary>
	/// Re-evaluates the overlay on each call, so a slot that showed the empty state hides it again
	/// once real data arrives. Unlike the other overload, it uses the PVP_None key for every PVP
	/// depth, free battle included.
	/// </summary>
	void SetNone(object param_)
	{
		if(null == param_)
		{
			return;
		}

		switch(selectInfo_parent._eRankBoard_Type)
		{
		case eRankBoard_Type.CHARACTER	: 
			RES_CharacterBattlePowerEntity data_character = param_ as RES_CharacterBattlePowerEntity;
			if(null != data_character)
			{
				if(IsEntityEmpty(data_character))
				{
					tran_none.gameObject.SetActive(true);
				}
				else
				{
					tran_none.gameObject.SetActive(false);
				}

				lbl_title_none.text = CommonMethod.GetLocalText("IDS_Rank_PlayerSlot_Character_None");
			}
			break;
		case eRankBoard_Type.GUILD		: 
			RES_GuildLevelRankEntity data_guild = param_ as RES_GuildLevelRankEntity;
			if(null != data_guild)
			{
				if(IsEntityEmpty(data_guild))
				{
					tran_none.gameObject.SetActive(true);
				}
				else
				{
					tran_none.gameObject.SetActive(false);
				}

				lbl_title_none.text = CommonMethod.GetLocalText("IDS_Rank_PlayerSlot_Guild_None");
			}
			break;
		case eRankBoard_Type.PVP		: 
			RES_CombatRankEntity data_pvp = param_ as RES_CombatRankEntity;
			if(null != data_pvp)
			{
				if(IsEntityEmpty(data_pvp))
				{
					tran_none.gameObject.SetActive(true);
				}
				else
				{
					tran_none.gameObject.SetActive(false);
				}

				lbl_title_none.text = CommonMethod.GetLocalText("IDS_Rank_PlayerSlot_PVP_None");
			}
			break;
		case eRankBoard_Type.RAID		: 
			RES_RaidRankEntity data_raid = param_ as RES_RaidRankEntity;
			if(null != data_raid)
			{
				if(IsEntityEmpty(data_raid))
				{
					tran_none.gameObject.SetActive(true);
				}
				else
				{
					tran_none.gameObject.SetActive(false);
				}

				lbl_title_none.text = CommonMethod.GetLocalText("IDS_Rank_PlayerSlot_Raid_None");
			}
			break;
		}
	}

    /// <summary>
    /// Runs on a click of the row frame. It does nothing while SupportManager reports a character
    /// view or when no UI_Chatting instance exists. The name sent is read back from the center
    /// labels, so it reflects the last SetCenter call, and an empty label sends nothing.
    /// </summary>
    void Request_UserInfo()
    {
        if (null != SupportManager.instance)
            if (SupportManager.instance.IsCharacterView)
                return;
        if (null != UI_Chatting.instance)
        {
            // Stays 0 when no entity is held or the cast fails, and for guild rows, which never
            // look up a type.
            var type = 0;

            switch (selectInfo_parent._eRankBoard_Type)
            {
                case eRankBoard_Type.CHARACTER:
                    {
                        if (null != server_param)
                        {
                            // The character board reads charType from server_param, the entity
                            // last passed to updateUI.
                            var data_character = server_param as RES_CharacterBattlePowerEntity;
                            if (null != data_character)
                            {
                                type = data_character.charType;                                
                            }
                        }

                        if (lbl_text_playername.text.Length > 0)
                        {
                            UI_Chatting.instance.chat_manager.SendChatMessage_CharacterInfo(lbl_text_playername.text, type);
                        }
                    }

                    break;
                case eRankBoard_Type.PVP:
                    {
                        if (null != server_param)
                        {
                            // PVP and raid boards only check that server_param is set, then read
                            // charType from selectInfo_parent.rankEntity, so the type comes from
                            // the selection object rather than from the displayed entity.
                            var data_pvp = selectInfo_parent.rankEntity as RES_CombatRankEntity;
                            if (null != data_pvp)
                            {
                                type = data_pvp.charType;
                            }
                        }

                        if (lbl_text_playername.text.Length > 0)
                        {
                            UI_Chatting.instance.chat_manager.SendChatMessage_CharacterInfo(lbl_text_playername.text, type);
                        }
                    }
                    break;
                case eRankBoard_Type.RAID:
                    {
                        if (null != server_param)
                        {
                            var data_raid = selectInfo_parent.rankEntity as RES_RaidRankEntity;
                            if (null != data_raid)
                            {
                                type = data_raid.charType;
                            }
                        }

                        if (lbl_text_playername.text.Length > 0)
                        {
                            UI_Chatting.instance.chat_manager.SendChatMessage_CharacterInfo(lbl_text_playername.text, type);
                        }
                    }
                    break;
                case eRankBoard_Type.GUILD:
                    {
                        // Guild rows request info for the name in the master-name label, always
                        // with type 0.
                        if (lbl_text_guildmastername.text.Length > 0)
                        {
                            UI_Chatting.instance.chat_manager.SendChatMessage_CharacterInfo(lbl_text_guildmastername.text, type);
                        }
                    }
                    break;
            }
        }
    }

    /// <summary>
    /// Last non-null entity given to updateUI. Awake and initUI clear it, and only Request_UserInfo
    /// reads it.
    /// </summary>
    private object	server_param;
}
