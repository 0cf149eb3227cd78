/*
 * Drives the shortcut button bar of the on-screen menu. The buttons show or hide by scene, badges
 * mark new content, button handlers open other screens or send requests, and a mail reminder
 * repeats on a timer. Awake caches every button, badge sprite and label from fixed child paths.
 * Start fills in localized titles. Enable_SceneChange then picks which buttons are visible for the
 * loaded scene and sub-scene and resets badges and notices. Other systems reach the bar through
 * the static instance to toggle badges, show the inventory fill level, or update the shop-event
 * icon and countdown. The mail reminder uses three fields shared by Update, OnEnable and a
 * coroutine.
 */
using MMO;
using RENNOTIA;
using System;
using System.Collections;
using System.Text;
using UnityEngine;

/// <summary>
/// A MonoBehaviour that must sit on an object whose child "Frame" holds the buttons at the paths
/// used in Awake. Awake looks each path up and calls GetComponent on the result without a null
/// check, except for the optional entries it tests first.
/// </summary>
public class UI_Shortcut_MMO : MonoBehaviour
{
	/// <summary>
	/// Set in Awake, so the last instance to wake is the one other code reaches. Nothing clears it.
	/// </summary>
	public static UI_Shortcut_MMO instance;

	private UISprite spt_extend_dirty;

	private UISprite spt_armor_dirty;

	private UISprite spt_armor_up_dirty;

	private UISprite spt_store_dirty;

	private UISprite spt_gohome_dirty;

	private UISprite spt_post_dirty;

	private UISprite spt_gagha_dirty;

	private UISprite spt_skill_dirty;

	private UISprite spt_product_notice_dirty;

	private UISprite spt_pvp_notice_dirty;

	private UISprite spt_dirty_dailybook;

	private UISprite spt_dirty_board;

	private UISprite spt_dirty_event;

	private UISprite spt_dirty_package;

	private UISprite spt_dirty_community;

	private UISprite spt_armor_icon;

	private UILabel lbl_extend;

	private UILabel lbl_gradeguide;

	private UILabel lbl_costumestore;

	private UILabel lbl_armor;

	private UILabel lbl_store;

	private UILabel lbl_gohome;

	private UILabel lbl_post;

	private UILabel lbl_gacha;

	private UILabel lbl_skill;

	private UILabel lbl_guild_attendance;

	private UILabel lbl_GuildDonation;

	private UILabel lbl_MyGuild;

	private UILabel lbl_GuildWar;

	private UILabel lbl_GuildWarParticipation;

	private UILabel lbl_GuildUnitManager;

	private UILabel lbl_GuildRaid;

	private UILabel lbl_Gold;

	private UILabel lbl_Seal;

	private UILabel lbl_dailybook;

	private UILabel lbl_board;

	private UILabel lbl_event;

	private UILabel lbl_community;

	private UILabel lbl_package;

	private UILabel lbl_inven_size;

	private UILabel lbl_shopEvent;

	private Transform tran_extend;

	private Transform tran_armor;

	private Transform tran_store;

	private Transform tran_gohome;

	private Transform tran_post;

	private Transform tran_gagha;

	private Transform tran_skill;

	private Transform tran_tutorial;

	private Transform tran_guild_attendance;

	private Transform tran_guild_donation;

	private Transform tran_myGuild;

	private Transform tran_guildWar;

	private Transform tran_guildWarParticipation;

	private Transform tran_guildUnitManager;

	private Transform tran_guildRaid;

	private Transform tran_costume_store;

	private Transform tran_grade_guide;

	private Transform tran_daily_book;

	private Transform tran_board;

	private Transform tran_event;

	private Transform tran_community;

	private Transform tran_Survey_1;

	private Transform tran_Survey_2;

	private Transform tran_product_notice;

	private Transform tran_pvp_notice;

	private Transform tran_shopEvent;

	private Transform tran_Seal;

	private Transform tran_Gold;

	/// <summary>
	/// These path constants match the string literals that Awake passes to transform.Find, and they
	/// name the hierarchy this component expects.
	/// </summary>
	private const string SPRITE_EXTEND_DIRTY = "Frame/btn_Extend/spt_dirty";

	private const string SPRITE_ARMOR_DIRTY = "Frame/btn_Armor/spt_dirty";

	private const string SPRITE_ARMOR_UP = "Frame/btn_Armor/spt_up";

	private const string SPRITE_STORE_DIRTY = "Frame/btn_Store/spt_dirty";

	private const string SPRITE_GOHOME_DIRTY = "Frame/btn_GoHome/spt_dirty";

	private const string SPRITE_POST_DIRTY = "Frame/btn_Post/spt_dirty";

	private const string SPRITE_GACHA_DIRTY = "Frame/btn_Gacha/spt_dirty";

	private const string SPRITE_SKILL_DIRTY = "Frame/btn_Skill/spt_dirty";

	private const string SPRITE_DAILY_BOOK_DIRTY = "Frame/btn_dailybook/spt_dirty";

	private const string SPRITE_BOARD_DIRTY = "Frame/btn_board/spt_dirty";

	private const string SPRITE_EVENT_DIRTY = "Frame/btn_event/spt_dirty";

	private const string SPRITE_PACKAGE_DIRTY = "Frame/btn_package/spt_dirty";

	private const string SPRITE_COMMUNITY_DIRTY = "Frame/btn_Community/spt_dirty";

	private const string SPRITE_PRODUCT_NOTICE_DIRTY = "Frame/btn_ProductNotice/spt_dirty";

	private const string SPRITE_PVP_NOTICE_DIRTY = "Frame/btn_PvpNotice/spt_dirty";

	private const string SPRITE_ARMOR_ICON = "Frame/btn_Armor/spt_icon";

	private const string LABEL_EXTEND = "Frame/btn_Extend/lbl_title";

	private const string LABEL_GRADEGUIDE = "Frame/btn_GradeGuide/lbl_title";

	private const string LABEL_COSTUMESTORE = "Frame/btn_CostumeStore/lbl_title";

	private const string LABEL_ARMOR = "Frame/btn_Armor/lbl_title";

	private const string LABEL_STORE = "Frame/btn_Store/lbl_title";

	private const string LABEL_GOHOME = "Frame/btn_GoHome/lbl_title";

	private const string LABEL_POST = "Frame/btn_Post/lbl_title";

	private const string LABEL_GAGHA = "Frame/btn_Gacha/lbl_title";

	private const string LABEL_SKILL = "Frame/btn_Skill/lbl_title";

	private const string LABEL_GUILD_ATTENDANCE = "Frame/btn_GuildAttendance/txt_PvpExit";

	private const string LABEL_GUILD_DONATION = "Frame/btn_GuildDonation/lbl_title";

	private const string LABEL_MY_GUILD = "Frame/btn_MyGuild/lbl_title";

	private const string LABEL_GUILD_WAR = "Frame/btn_GuildWar/lbl_title";

	private const string LABEL_GUILD_WAR_PARTICIPATION = "Frame/btn_GuildWar_Participation/lbl_title";

	private const string LABEL_GUILD_UNIT_MANAGER = "Frame/btn_GuildUnitManager/lbl_title";

	private const string LABEL_GUILD_RAID = "Frame/btn_GuildRaid/lbl_title";

	private const string LABEL_DAILY_BOOK = "Frame/btn_dailybook/lbl_text";

	private const string LABEL_BOARD = "Frame/btn_board/lbl_text";

	private const string LABEL_EVENT = "Frame/btn_event/lbl_text";

	private const string LABEL_COMMUNITY = "Frame/btn_Community/lbl_text";

	private const string LABEL_PACKAGE = "Frame/btn_package/lbl_text";

	private const string LABEL_INVEN_SIZE = "Frame/btn_Armor/lbl_inven_size";

	private const string LABEL_GOLD = "Frame/Gold/txt_Gold";

	private const string LABEL_SEAL = "Frame/Seal/txt_Seal";

	private const string LABEL_SHOPEVENT = "Frame/btn_ShopEvent/lbl_text";

	/// <summary>
	/// Frame local positions that Enable_SceneChange restores per scene. Awake fills both from the
	/// same starting position.
	/// </summary>
	private Vector3 default_transform;

	private Vector3 guildlobby_transform;

	/// <summary>
	/// The "Frame" child that parents every button. Enable_SceneChange moves it for some scene
	/// types.
	/// </summary>
	private Transform frame_transform;

	/// <summary>
	/// True while the mail-reminder coroutine is running or should be resumed. Update only counts
	/// down the wait while this is set, and OnEnable uses it to restart the coroutine.
	/// </summary>
	private bool isStartCoroutinePostNotice;

	/// <summary>
	/// Number of mail reminders shown in the current run. The coroutine stops at 10 and OnEnable
	/// only resumes below 10.
	/// </summary>
	private int postNoticeCount;

	/// <summary>
	/// Seconds left before the next mail reminder. Update decreases it each frame, and the
	/// coroutine waits until it reaches zero.
	/// </summary>
	private float postNoticeWaitTime;

	/// <summary>
	/// Caches component references once so later calls do not search the hierarchy again. Awake
	/// runs before Start and Enable_SceneChange, so those methods depend on these fields being set
	/// here.
	/// </summary>
	private void Awake()
	{
		UI_Shortcut_MMO.instance = this;
		this.spt_extend_dirty = base.transform.Find("Frame/btn_Extend/spt_dirty").GetComponent<UISprite>();
		this.spt_armor_dirty = base.transform.Find("Frame/btn_Armor/spt_dirty").GetComponent<UISprite>();
		this.spt_armor_up_dirty = base.transform.Find("Frame/btn_Armor/spt_up").GetComponent<UISprite>();
		this.spt_store_dirty = base.transform.Find("Frame/btn_Store/spt_dirty").GetComponent<UISprite>();
		this.spt_gohome_dirty = base.transform.Find("Frame/btn_GoHome/spt_dirty").GetComponent<UISprite>();
		this.spt_post_dirty = base.transform.Find("Frame/btn_Post/spt_dirty").GetComponent<UISprite>();
		this.spt_gagha_dirty = base.transform.Find("Frame/btn_Gacha/spt_dirty").GetComponent<UISprite>();
		this.spt_skill_dirty = base.transform.Find("Frame/btn_Skill/spt_dirty").GetComponent<UISprite>();
		this.spt_dirty_dailybook = base.transform.Find("Frame/btn_dailybook/spt_dirty").GetComponent<UISprite>();
		this.spt_dirty_board = base.transform.Find("Frame/btn_board/spt_dirty").GetComponent<UISprite>();
		this.spt_dirty_event = base.transform.Find("Frame/btn_event/spt_dirty").GetComponent<UISprite>();
		this.spt_dirty_package = base.transform.Find("Frame/btn_package/spt_dirty").GetComponent<UISprite>();
		this.spt_dirty_community = base.transform.Find("Frame/btn_Community/spt_dirty").GetComponent<UISprite>();
		// The product-notice and PvP-notice badges are optional in the hierarchy. When they are
		// missing their fields stay null, and SetDirty_ProductNotice and SetDirty_PvpNotice check
		// for that.
		if (base.transform.Find("Frame/btn_ProductNotice/spt_dirty"))
		{
			this.spt_product_notice_dirty = base.transform.Find("Frame/btn_ProductNotice/spt_dirty").GetComponent<UISprite>();
		}
		else
		{
			this.spt_product_notice_dirty = null;
		}
		if (base.transform.Find("Frame/btn_PvpNotice/spt_dirty"))
		{
			this.spt_pvp_notice_dirty = base.transform.Find("Frame/btn_PvpNotice/spt_dirty").GetComponent<UISprite>();
		}
		else
		{
			this.spt_pvp_notice_dirty = null;
		}
		this.lbl_extend = base.transform.Find("Frame/btn_Extend/lbl_title").GetComponent<UILabel>();
		this.lbl_gradeguide = base.transform.Find("Frame/btn_GradeGuide/lbl_title").GetComponent<UILabel>();
		this.lbl_costumestore = base.transform.Find("Frame/btn_CostumeStore/lbl_title").GetComponent<UILabel>();
		this.lbl_armor = base.transform.Find("Frame/btn_Armor/lbl_title").GetComponent<UILabel>();
		this.lbl_store = base.transform.Find("Frame/btn_Store/lbl_title").GetComponent<UILabel>();
		this.lbl_gohome = base.transform.Find("Frame/btn_GoHome/lbl_title").GetComponent<UILabel>();
		this.lbl_post = base.transform.Find("Frame/btn_Post/lbl_title").GetComponent<UILabel>();
		this.lbl_gacha = base.transform.Find("Frame/btn_Gacha/lbl_title").GetComponent<UILabel>();
		this.lbl_skill = base.transform.Find("Frame/btn_Skill/lbl_title").GetComponent<UILabel>();
		this.lbl_guild_attendance = base.transform.Find("Frame/btn_GuildAttendance/txt_PvpExit").GetComponent<UILabel>();
		this.lbl_GuildDonation = base.transform.Find("Frame/btn_GuildDonation/lbl_title").GetComponent<UILabel>();
		this.lbl_MyGuild = base.transform.Find("Frame/btn_MyGuild/lbl_title").GetComponent<UILabel>();
		this.lbl_GuildWar = base.transform.Find("Frame/btn_GuildWar/lbl_title").GetComponent<UILabel>();
		this.lbl_GuildWarParticipation = base.transform.Find("Frame/btn_GuildWar_Participation/lbl_title").GetComponent<UILabel>();
		this.lbl_GuildUnitManager = base.transform.Find("Frame/btn_GuildUnitManager/lbl_title").GetComponent<UILabel>();
		this.lbl_GuildRaid = base.transform.Find("Frame/btn_GuildRaid/lbl_title").GetComponent<UILabel>();
		this.lbl_Gold = base.transform.Find("Frame/Gold/txt_Gold").GetComponent<UILabel>();
		this.lbl_Seal = base.transform.Find("Frame/Seal/txt_Seal").GetComponent<UILabel>();
		this.lbl_dailybook = base.transform.Find("Frame/btn_dailybook/lbl_text").GetComponent<UILabel>();
		this.lbl_board = base.transform.Find("Frame/btn_board/lbl_text").GetComponent<UILabel>();
		this.lbl_event = base.transform.Find("Frame/btn_event/lbl_text").GetComponent<UILabel>();
		this.lbl_community = base.transform.Find("Frame/btn_Community/lbl_text").GetComponent<UILabel>();
		this.lbl_package = base.transform.Find("Frame/btn_package/lbl_text").GetComponent<UILabel>();
		this.lbl_shopEvent = base.transform.Find("Frame/btn_ShopEvent/lbl_text").GetComponent<UILabel>();
		// The inventory-size label is also optional. SetInvenSize checks for null before writing
		// to it.
		Transform invenSizeTransform = base.transform.Find("Frame/btn_Armor/lbl_inven_size");
		if (invenSizeTransform != null)
		{
			this.lbl_inven_size = invenSizeTransform.GetComponent<UILabel>();
		}
		this.tran_extend = base.transform.Find("Frame/btn_Extend").GetComponent<Transform>();
		this.tran_armor = base.transform.Find("Frame/btn_Armor").GetComponent<Transform>();
		this.tran_store = base.transform.Find("Frame/btn_Store").GetComponent<Transform>();
		this.tran_gohome = base.transform.Find("Frame/btn_GoHome").GetComponent<Transform>();
		this.tran_post = base.transform.Find("Frame/btn_Post").GetComponent<Transform>();
		this.tran_gagha = base.transform.Find("Frame/btn_Gacha").GetComponent<Transform>();
		this.tran_skill = base.transform.Find("Frame/btn_Skill").GetComponent<Transform>();
		this.tran_tutorial = base.transform.Find("Frame/btn_Tutorial").GetComponent<Transform>();
		this.tran_guild_attendance = base.transform.Find("Frame/btn_GuildAttendance").GetComponent<Transform>();
		this.tran_costume_store = base.transform.Find("Frame/btn_CostumeStore").GetComponent<Transform>();
		this.tran_grade_guide = base.transform.Find("Frame/btn_GradeGuide").GetComponent<Transform>();
		this.tran_daily_book = base.transform.Find("Frame/btn_dailybook").GetComponent<Transform>();
		this.tran_board = base.transform.Find("Frame/btn_board").GetComponent<Transform>();
		this.tran_event = base.transform.Find("Frame/btn_event").GetComponent<Transform>();
		this.tran_community = base.transform.Find("Frame/btn_Community").GetComponent<Transform>();
		this.tran_Survey_1 = base.transform.Find("Frame/btn_Survey1").GetComponent<Transform>();
		this.tran_Survey_2 = base.transform.Find("Frame/btn_Survey2").GetComponent<Transform>();
		this.tran_product_notice = base.transform.Find("Frame/btn_ProductNotice");
		this.tran_pvp_notice = base.transform.Find("Frame/btn_PvpNotice");
		this.tran_shopEvent = base.transform.Find("Frame/btn_ShopEvent");
		// Guild buttons and the gold and seal panels are taken as the parents of their labels, so
		// each label path must stay a direct child of its button.
		this.tran_guild_donation = this.lbl_GuildDonation.transform.parent;
		this.tran_myGuild = this.lbl_MyGuild.transform.parent;
		this.tran_guildWar = this.lbl_GuildWar.transform.parent;
		this.tran_guildWarParticipation = this.lbl_GuildWarParticipation.transform.parent;
		this.tran_guildUnitManager = this.lbl_GuildUnitManager.transform.parent;
		this.tran_guildRaid = this.lbl_GuildRaid.transform.parent;
		this.tran_Gold = this.lbl_Gold.transform.parent;
		this.tran_Seal = this.lbl_Seal.transform.parent;
		// Both stored positions copy the frame's position at wake time. Scene switches therefore
		// return the frame to where it started.
		this.frame_transform = base.transform.Find("Frame").GetComponent<Transform>();
		this.default_transform = this.frame_transform.localPosition;
		this.guildlobby_transform = this.frame_transform.localPosition;
	}

	/// <summary>
	/// Fills in localized button titles once. SetShortCutButtonLabel then overrides some of them
	/// for one language only.
	/// </summary>
	private void Start()
	{
		this.lbl_armor.text = CommonMethod.GetLocalText("IDS_System_Button_Armor");
		this.lbl_store.text = CommonMethod.GetLocalText("IDS_System_Button_Store");
		this.lbl_gohome.text = CommonMethod.GetLocalText("IDS_System_Button_GoHome");
		this.lbl_post.text = CommonMethod.GetLocalText("IDS_System_Button_Post");
		this.lbl_gacha.text = CommonMethod.GetLocalText("IDS_System_Button_GaCha");
		this.lbl_skill.text = CommonMethod.GetLocalText("IDS_System_Menu_Skill");
		this.lbl_guild_attendance.text = CommonMethod.GetLocalText("IDS_Syetem_Menu_GuildAttend");
		this.lbl_GuildDonation.text = CommonMethod.GetLocalText("IDS_Guild_wealth_Donate");
		this.lbl_MyGuild.text = CommonMethod.GetLocalText("IDS_System_Menu_GuildInfo");
		this.lbl_GuildWar.text = CommonMethod.GetLocalText("IDS_System_Menu_War");
		this.lbl_GuildWarParticipation.text = CommonMethod.GetLocalText("IDS_Guild_Menu_Member");
		this.lbl_GuildUnitManager.text = CommonMethod.GetLocalText("IDS_System_Menu_ManageTroops");
		this.lbl_GuildRaid.text = CommonMethod.GetLocalText("IDS_Guild_Raid_Title");
		this.lbl_dailybook.text = CommonMethod.GetLocalText("IDS_System_Menu_Attend");
		this.lbl_board.text = CommonMethod.GetLocalText("IDS_System_Chat_Notice_000");
		this.lbl_event.text = CommonMethod.GetLocalText("IDS_QuestCategory_Tab_Event");
		this.lbl_community.text = CommonMethod.GetLocalText("IDS_HUD_Community");
		this.lbl_package.text = CommonMethod.GetLocalText("IDS_Shop_Category_Name_1");
		// Runs after the default titles so that its shorter titles replace them.
		this.SetShortCutButtonLabel();
		// Starts with the main badges hidden. Enable_SceneChange and the SetDirty methods show
		// them later.
		this.spt_extend_dirty.gameObject.SetActive(false);
		this.spt_armor_dirty.gameObject.SetActive(false);
		this.spt_armor_up_dirty.gameObject.SetActive(false);
		this.spt_store_dirty.gameObject.SetActive(false);
		this.spt_gohome_dirty.gameObject.SetActive(false);
		this.spt_post_dirty.gameObject.SetActive(false);
		this.spt_gagha_dirty.gameObject.SetActive(false);
		this.spt_skill_dirty.gameObject.SetActive(false);
	}

	/// <summary>
	/// Advances the mail-reminder timer only while a reminder run is active. If the flag is false
	/// the remaining time freezes, and ResetPostNoticeValue zeroes it.
	/// </summary>
	private void Update()
	{
		if (this.isStartCoroutinePostNotice && this.postNoticeWaitTime > 0f)
		{
			this.postNoticeWaitTime -= Time.deltaTime;
		}
	}

	/// <summary>
	/// Unity stops coroutines when their object is disabled. This restarts the reminder loop if it
	/// was mid-run (flag set, fewer than 10 shown) when the object was switched off.
	/// </summary>
	private void OnEnable()
	{
		if (this.postNoticeCount < 10 && this.isStartCoroutinePostNotice)
		{
			base.StartCoroutine("NoticeRecievedPostMessage");
		}
	}

	/// <summary>
	/// Shows or hides the guild tool buttons and the guild gold and seal panels together. The
	/// war-participation button is left to SetParticipation and Enable_SceneChange.
	/// </summary>
	private void GuildToolButtonActive(bool value)
	{
		this.tran_guild_donation.gameObject.SetActive(value);
		this.tran_myGuild.gameObject.SetActive(value);
		this.tran_guildWar.gameObject.SetActive(value);
		this.tran_guildUnitManager.gameObject.SetActive(value);
		this.tran_guildRaid.gameObject.SetActive(value);
		this.tran_Gold.gameObject.SetActive(value);
		this.tran_Seal.gameObject.SetActive(value);
	}

	/// <summary>
	/// Writes the guild gold and guild seal amounts from the user's goods, formatted with thousands
	/// separators by CommonMethod.GetCommaText. Each label is skipped if it is null.
	/// </summary>
	public void SetWealthUIValue()
	{
		if (this.lbl_Gold != null)
		{
			this.lbl_Gold.text = CommonMethod.GetCommaText(NetworkData.UserInfo.instance.GetGoods(WealthType.guild_gold));
		}
		if (this.lbl_Seal != null)
		{
			this.lbl_Seal.text = CommonMethod.GetCommaText(NetworkData.UserInfo.instance.GetGoods(WealthType.guild_seal));
		}
	}

	/// <summary>
	/// Sets button visibility for the currently loaded scene. It sets the leave button's exit text,
	/// applies a per-scene layout, adjusts the leave and daily-book buttons for some field
	/// sub-scenes, then clears badges and re-checks the notice buttons. It is meant to be called
	/// after a scene has loaded.
	/// </summary>
	public void Enable_SceneChange()
	{
		// The special-map leave button is looked up here on each call rather than cached in Awake.
		Transform leaveButton = base.transform.Find("Frame/btn_SpecialMapLeave").GetComponent<Transform>();
		if (leaveButton != null)
		{
			UILabel exitLabel = leaveButton.Find("txt_PvpExit").GetComponent<UILabel>();
			if (exitLabel != null)
			{
				exitLabel.text = CommonMethod.GetLocalText("IDS_Result_Btn_Exit");
			}
		}
		// Each case sets the full button layout for one scene type. The PRIVATELOBBY case leaves
		// the costume store, grade guide, daily book, board, event and community buttons and the
		// frame position as they were before.
		switch (GlobalUtil.GetApplicationLoaded_SceneType(null))
		{
		// Main lobby: personal menus are shown, guild tools and the leave button are hidden, and
		// the frame goes back to its default position.
		case E_SceneType.LOBBY:
			this.tran_extend.gameObject.SetActive(true);
			this.tran_armor.gameObject.SetActive(true);
			this.tran_store.gameObject.SetActive(true);
			this.tran_gohome.gameObject.SetActive(false);
			this.tran_post.gameObject.SetActive(true);
			this.tran_gagha.gameObject.SetActive(true);
			this.tran_skill.gameObject.SetActive(true);
			this.tran_tutorial.gameObject.SetActive(false);
			this.tran_guild_attendance.gameObject.SetActive(false);
			leaveButton.gameObject.SetActive(false);
			this.frame_transform.localPosition = this.default_transform;
			this.tran_costume_store.gameObject.SetActive(true);
			this.tran_grade_guide.gameObject.SetActive(true);
			this.tran_daily_book.gameObject.SetActive(false);
			this.tran_board.gameObject.SetActive(false);
			this.tran_event.gameObject.SetActive(false);
			this.tran_community.gameObject.SetActive(false);
			this.tran_guildWarParticipation.gameObject.SetActive(false);
			this.GuildToolButtonActive(false);
			break;
		// Dungeon: every shortcut button is hidden.
		case E_SceneType.DUNGEON:
			this.tran_extend.gameObject.SetActive(false);
			this.tran_armor.gameObject.SetActive(false);
			this.tran_store.gameObject.SetActive(false);
			this.tran_gohome.gameObject.SetActive(false);
			this.tran_post.gameObject.SetActive(false);
			this.tran_gagha.gameObject.SetActive(false);
			this.tran_skill.gameObject.SetActive(false);
			this.tran_tutorial.gameObject.SetActive(false);
			this.tran_guild_attendance.gameObject.SetActive(false);
			leaveButton.gameObject.SetActive(false);
			this.tran_costume_store.gameObject.SetActive(false);
			this.tran_grade_guide.gameObject.SetActive(false);
			this.tran_daily_book.gameObject.SetActive(false);
			this.tran_board.gameObject.SetActive(false);
			this.tran_event.gameObject.SetActive(false);
			this.tran_community.gameObject.SetActive(false);
			this.tran_guildWarParticipation.gameObject.SetActive(false);
			this.GuildToolButtonActive(false);
			break;
		// Private lobby: only the skill and tutorial buttons are shown among the buttons this case
		// sets.
		case E_SceneType.PRIVATELOBBY:
			this.tran_extend.gameObject.SetActive(false);
			this.tran_armor.gameObject.SetActive(false);
			this.tran_store.gameObject.SetActive(false);
			this.tran_gohome.gameObject.SetActive(false);
			this.tran_post.gameObject.SetActive(false);
			this.tran_gagha.gameObject.SetActive(false);
			this.tran_skill.gameObject.SetActive(true);
			this.tran_tutorial.gameObject.SetActive(true);
			this.tran_guild_attendance.gameObject.SetActive(false);
			leaveButton.gameObject.SetActive(false);
			this.tran_guildWarParticipation.gameObject.SetActive(false);
			this.GuildToolButtonActive(false);
			break;
		// Guild lobby: guild attendance, the guild tools and the leave button are shown. War
		// participation is not set here, so it keeps whatever SetParticipation last decided.
		case E_SceneType.GUILDLOBBY:
			this.tran_armor.gameObject.SetActive(true);
			this.tran_store.gameObject.SetActive(true);
			this.tran_gohome.gameObject.SetActive(false);
			this.tran_post.gameObject.SetActive(true);
			this.tran_gagha.gameObject.SetActive(true);
			this.tran_tutorial.gameObject.SetActive(false);
			this.tran_guild_attendance.gameObject.SetActive(true);
			this.tran_extend.gameObject.SetActive(true);
			this.tran_skill.gameObject.SetActive(true);
			leaveButton.gameObject.SetActive(true);
			this.frame_transform.localPosition = this.guildlobby_transform;
			this.tran_costume_store.gameObject.SetActive(true);
			this.tran_grade_guide.gameObject.SetActive(false);
			this.tran_daily_book.gameObject.SetActive(false);
			this.tran_board.gameObject.SetActive(false);
			this.tran_event.gameObject.SetActive(false);
			this.tran_community.gameObject.SetActive(false);
			this.GuildToolButtonActive(true);
			break;
		// Guild raid: keeps the personal menus and the leave button, but hides the guild tools and
		// guild attendance.
		case E_SceneType.GUILD_RAID:
			this.tran_armor.gameObject.SetActive(true);
			this.tran_store.gameObject.SetActive(true);
			this.tran_gohome.gameObject.SetActive(false);
			this.tran_post.gameObject.SetActive(true);
			this.tran_gagha.gameObject.SetActive(true);
			this.tran_tutorial.gameObject.SetActive(false);
			this.tran_guild_attendance.gameObject.SetActive(false);
			this.tran_extend.gameObject.SetActive(true);
			this.tran_skill.gameObject.SetActive(true);
			leaveButton.gameObject.SetActive(true);
			this.frame_transform.localPosition = this.default_transform;
			this.tran_costume_store.gameObject.SetActive(true);
			this.tran_grade_guide.gameObject.SetActive(false);
			this.tran_daily_book.gameObject.SetActive(false);
			this.tran_board.gameObject.SetActive(false);
			this.tran_event.gameObject.SetActive(false);
			this.tran_community.gameObject.SetActive(false);
			this.tran_guildWarParticipation.gameObject.SetActive(false);
			this.GuildToolButtonActive(false);
			break;
		// Any other scene type, including field and guild, gets the lobby-like layout with the
		// leave button hidden.
		default:
			this.tran_tutorial.gameObject.SetActive(false);
			this.tran_gohome.gameObject.SetActive(false);
			this.tran_guild_attendance.gameObject.SetActive(false);
			this.tran_extend.gameObject.SetActive(true);
			this.tran_armor.gameObject.SetActive(true);
			this.tran_store.gameObject.SetActive(true);
			this.tran_post.gameObject.SetActive(true);
			this.tran_gagha.gameObject.SetActive(true);
			this.tran_skill.gameObject.SetActive(true);
			leaveButton.gameObject.SetActive(false);
			this.frame_transform.localPosition = this.default_transform;
			this.tran_costume_store.gameObject.SetActive(true);
			this.tran_grade_guide.gameObject.SetActive(true);
			this.tran_daily_book.gameObject.SetActive(false);
			this.tran_board.gameObject.SetActive(false);
			this.tran_event.gameObject.SetActive(false);
			this.tran_community.gameObject.SetActive(false);
			this.tran_guildWarParticipation.gameObject.SetActive(false);
			this.GuildToolButtonActive(false);
			break;
		}
		// The sub-scene check runs after the scene layout, so it can override the leave button.
		// MINE, PVP and CASTLE sub-scenes always get the leave button and lose the daily book.
		switch (GlobalUtil.GetApplicationLoaded_SubSceneType(null))
		{
		case E_FIELDSCENE_SUBTYPE.MINE:
		case E_FIELDSCENE_SUBTYPE.PVP:
		case E_FIELDSCENE_SUBTYPE.CASTLE:
			leaveButton.gameObject.SetActive(true);
			this.tran_daily_book.gameObject.SetActive(false);
			break;
		default:
		{
			// For other sub-scenes, the leave button is forced off except in guild lobby, guild
			// and guild raid scenes, which keep the state set by the first switch.
			E_SceneType sceneType = GlobalUtil.GetApplicationLoaded_SceneType(null);
			if (sceneType != E_SceneType.GUILDLOBBY && sceneType != E_SceneType.GUILD)
			{
				if (sceneType != E_SceneType.GUILD_RAID)
				{
					leaveButton.gameObject.SetActive(false);
				}
			}
			break;
		}
		}
		// Every scene change starts with these badges and both survey buttons off. Other systems
		// turn them back on through the SetDirty and SetSurvey methods.
		this.SetDirty_DailyBook(false);
		this.SetDirty_Board(false);
		this.SetDirty_Event(false);
		this.SetDirty_Package(false);
		this.SetDirty_Community(false);
		this.SetDirty_Store(false);
		this.tran_Survey_1.gameObject.SetActive(false);
		this.tran_Survey_2.gameObject.SetActive(false);
		// Passing true lets each notice decide its own visibility from the new scene and the
		// current event state.
		this.ShowProductNotice(true);
		this.ShowPvpNotice(true);
		this.ShowShopEventNotice(true);
		// Ends any mail-reminder run. A coroutine still waiting sees the cleared flag once the
		// wait passes and exits.
		this.ResetPostNoticeValue();
	}

	/// <summary>
	/// Requires a world-map packet manager and a spawned local player. It clears the ITEM "up"
	/// notice before opening character management with no category or sort filter.
	/// </summary>
	public void OnClickEquipment()
	{
		if (WorldMap_PacketManager.instance == null || !GlobalUtil.IsCreateLocalPlayer())
		{
			return;
		}
		if (NoticeManager.instance != null)
		{
			NoticeManager.instance.ResetUpNotice(NoticeType.ITEM);
		}
		SupportManager.instance.OpenCharManagement(ItemCategory.NONE, ItemSortType.NONE);
	}

	/// <summary>
	/// Always hides the product-notice button and its badge first. It shows them again only when
	/// adjustVisible is true, the scene is LOBBY or FIELD, and showProductNoticeLevel is not -1.
	/// </summary>
	public void ShowProductNotice(bool adjustVisible)
	{
		if (null != this.tran_product_notice)
		{
			this.tran_product_notice.gameObject.SetActive(false);
		}
		this.SetDirty_ProductNotice(false);
		// With adjustVisible false this block is skipped, so the method just hides the button.
		// OnClickProductNotice relies on this.
		if (adjustVisible && (GlobalUtil.GetApplicationLoaded_SceneType(null) == E_SceneType.LOBBY || GlobalUtil.GetApplicationLoaded_SceneType(null) == E_SceneType.FIELD) && SupportManager.instance.showProductNoticeLevel != -1)
		{
			if (null != this.tran_product_notice)
			{
				this.tran_product_notice.gameObject.SetActive(true);
			}
			this.SetDirty_ProductNotice(true);
			// Table rows are fetched by id rowIndex + 1, so ids are treated as 1-based and dense.
			// With a count of 3 it checks ids 1, 2 and 3, and stops at the first row whose
			// noticeLevel matches the current level. It then applies that row's icon to the button
			// sprite.
			int rowIndex = 0;
			while (rowIndex < TableManager.instance.tableDataProductNotice.GetCount())
			{
				TableDataProductNotice data = TableManager.instance.tableDataProductNotice.GetData(rowIndex + 1);
				if (data != null && data.noticeLevel == SupportManager.instance.showProductNoticeLevel)
				{
					UISprite noticeSprite = base.transform.Find("Frame/btn_ProductNotice").GetComponent<UISprite>();
					if (noticeSprite != null)
					{
						CommonMethod.SetSprite(noticeSprite, data.noticeIcon);
					}
					break;
				}
				else
				{
					rowIndex++;
				}
			}
		}
	}

	/// <summary>
	/// Popup confirm callback. It opens the shop and then marks that the shop was opened from the
	/// product notice.
	/// </summary>
	private void ShowProduct()
	{
		SupportManager.instance.OpenShop();
		SupportManager.instance.showStoreFromProductNotice = true;
	}

	/// <summary>
	/// Finds the first table row matching the current notice level, using the same 1-based ids as
	/// ShowProductNotice. It opens a two-button popup whose confirm button calls ShowProduct.
	/// </summary>
	public void OnClickProductNotice()
	{
		for (int i = 0; i < TableManager.instance.tableDataProductNotice.GetCount(); i++)
		{
			TableDataProductNotice data = TableManager.instance.tableDataProductNotice.GetData(i + 1);
			if (data != null && data.noticeLevel == SupportManager.instance.showProductNoticeLevel)
			{
				// An itemOn of 0 gives a text-only popup. Any other value adds the row's item
				// name, description and icon to the popup.
				if (data.itemOn == 0)
				{
					CommonMethod.CreateEventOpenTitlePopup_TwoBtn(CommonMethod.GetLocalText("IDS_System_Chat_Notice_001"), CommonMethod.GetLocalText(data.noticeDesc), CommonMethod.GetLocalText("IDS_Store_menu_02"), CommonMethod.GetLocalText("IDS_System_Button_Close"), new UICommonEvent.OnClickConfirm(this.ShowProduct), null, eTitlePopupTwoBtn_Type.DEFAULT);
				}
				else
				{
					CommonMethod.CreateEventOpenTitlePopup_TwoBtnWithItem(CommonMethod.GetLocalText("IDS_System_Chat_Notice_001"), CommonMethod.GetLocalText(data.noticeDesc), CommonMethod.GetLocalText("IDS_Store_menu_02"), CommonMethod.GetLocalText("IDS_System_Button_Close"), CommonMethod.GetLocalText(data.itemName), CommonMethod.GetLocalText(data.itemDesc), data.itemIcon, new UICommonEvent.OnClickConfirm(this.ShowProduct), null, eTitlePopupTwoBtnWithItem_Type.DEFAULT);
				}
				break;
			}
		}
		// The notice button is hidden after a click whether or not a matching row was found.
		this.ShowProductNotice(false);
	}

	/// <summary>
	/// Opens PvP through SupportManager and clears the PvP badge. It does nothing if SupportManager
	/// has no instance.
	/// </summary>
	public void OnClickPvpNotice()
	{
		if (null != SupportManager.instance)
		{
			SupportManager.instance.PvpOpen();
			this.SetDirty_PvpNotice(false);
		}
	}

	/// <summary>
	/// Always hides the PvP notice first. It shows it only when adjustVisible is true, the scene is
	/// LOBBY or FIELD, the sub-scene is not PVP, SupportManager reports PvP event time, and the
	/// button exists.
	/// </summary>
	public void ShowPvpNotice(bool adjustVisible)
	{
		if (null != this.tran_pvp_notice)
		{
			this.tran_pvp_notice.gameObject.SetActive(false);
		}
		this.SetDirty_PvpNotice(false);
		// SupportManager.instance is read here without a null check, but the earlier conditions
		// short-circuit before it when adjustVisible is false or the scene does not match.
		if (adjustVisible && (GlobalUtil.GetApplicationLoaded_SceneType(null) == E_SceneType.LOBBY || GlobalUtil.GetApplicationLoaded_SceneType(null) == E_SceneType.FIELD) && GlobalUtil.GetApplicationLoaded_SubSceneType(null) != E_FIELDSCENE_SUBTYPE.PVP && SupportManager.instance.isPvpEventTime && null != this.tran_pvp_notice)
		{
			this.tran_pvp_notice.gameObject.SetActive(true);
			this.SetDirty_PvpNotice(true);
			UISprite noticeSprite = base.transform.Find("Frame/btn_PvpNotice").GetComponent<UISprite>();
			if (noticeSprite != null)
			{
				CommonMethod.SetSprite(noticeSprite, "UI/Prefab/Lobby_icon_01/lobby_icon_20");
			}
		}
	}

	/// <summary>
	/// A request to show is downgraded to hidden in dungeon, private lobby and guild raid scenes,
	/// and when the current event buff ID is neither 1 nor 2. A request to hide is applied without
	/// any checks. The label and the button are toggled together.
	/// </summary>
	public void ShowShopEventNotice(bool visible)
	{
		if (visible)
		{
			E_SceneType sceneType = GlobalUtil.GetApplicationLoaded_SceneType(null);
			if (sceneType == E_SceneType.DUNGEON || sceneType == E_SceneType.PRIVATELOBBY || sceneType == E_SceneType.GUILD_RAID)
			{
				visible = false;
			}
			else if (SupportManager.instance.currentEventBuffInfo.buffID != 1 && SupportManager.instance.currentEventBuffInfo.buffID != 2)
			{
				visible = false;
			}
		}
		this.lbl_shopEvent.gameObject.SetActive(visible);
		this.tran_shopEvent.gameObject.SetActive(visible);
	}

	/// <summary>
	/// Only runs while the shop-event button is active. The full path is passed to
	/// CommonMethod.SetSprite, and only the last '/' segment becomes the sprite name and the
	/// button's normal sprite. For example, "folder/name" gives "name".
	/// </summary>
	public void ShopEventIconSetting(string shopIconName)
	{
		if (this.tran_shopEvent.gameObject.activeSelf)
		{
			// A path with no '/' splits into one part, so the whole string is used as the sprite
			// name.
			string[] pathParts = shopIconName.Split(new char[]
			{
				'/'
			});
			if (this.tran_shopEvent.Find("spt_icon") != null)
			{
				UISprite iconSprite = this.tran_shopEvent.Find("spt_icon").GetComponent<UISprite>();
				if (iconSprite != null)
				{
					iconSprite.spriteName = pathParts[pathParts.Length - 1];
					CommonMethod.SetSprite(iconSprite, shopIconName);
				}
			}
			if (this.tran_shopEvent.GetComponent<UIButton>() != null)
			{
				this.tran_shopEvent.GetComponent<UIButton>().normalSprite = pathParts[pathParts.Length - 1];
			}
		}
	}

	/// <summary>
	/// Formats a countdown in seconds as the localized day text with "[n1]" replaced by whole days,
	/// followed by HH:MM:SS. It only updates while the label is active.
	/// </summary>
	public void ShopEventTimeSetting(int second)
	{
		if (this.lbl_shopEvent.gameObject.activeSelf)
		{
			// For example, 90061 seconds is 1 day, 1 hour, 1 minute and 1 second, which shows as
			// the day text for 1 followed by "01:01:01". Hours never exceed 23 because TimeSpan
			// moves them into Days.
			TimeSpan timeSpan = TimeSpan.FromSeconds((double)second);
			string dayText = CommonMethod.GetLocalText("IDS_Time_Day").Replace("[n1]", timeSpan.Days.ToString());
			this.lbl_shopEvent.text = string.Format("{0} {1:00}:{2:00}:{3:00}", new object[]
			{
				dayText,
				timeSpan.Hours,
				timeSpan.Minutes,
				timeSpan.Seconds
			});
		}
	}

	/// <summary>
	/// Blocked while the party-move alarm is open (OnClick_Exception shows the tooltip) or before
	/// the local player exists.
	/// </summary>
	public void OnClickStore()
	{
		if (this.OnClick_Exception() || !GlobalUtil.IsCreateLocalPlayer())
		{
			return;
		}
		if (SupportManager.instance != null)
		{
			SupportManager.instance.OpenShop();
		}
	}

	/// <summary>
	/// Uses the same guards as OnClickStore, then opens skill management on the Active tab.
	/// </summary>
	public void OnClickSkillManagement()
	{
		if (this.OnClick_Exception() || !GlobalUtil.IsCreateLocalPlayer())
		{
			return;
		}
		UI_SkillManagement.instance.OpenSkillManagement(SKILLTAB.Active);
	}

	/// <summary>
	/// Asks for confirmation before starting the tutorial.
	/// </summary>
	public void OnClickTutorialMap()
	{
		if (this.OnClick_Exception())
		{
			return;
		}
		// The first button slot carries the Cancel label and no callback. The second slot carries
		// the Accept label and StartTutorial, passed in the cancel-callback position, so pressing
		// Accept starts the tutorial.
		CommonMethod.CreateEventOpenTitlePopup_TwoBtn(string.Empty, CommonMethod.GetLocalText("IDS_Option_tutorial_start"), CommonMethod.GetLocalText("IDS_System_Button_Cancel"), CommonMethod.GetLocalText("IDS_System_Button_Accept"), null, new UICommonEvent.OnClickCancel(this.StartTutorial), eTitlePopupTwoBtn_Type.DEFAULT);
	}

	public void OnClickCostumeShop()
	{
		SupportManager.instance.OpenCostumeShop();
	}

	public void OnClickGradeGuide()
	{
		SupportManager.instance.OpenGradeGuide();
	}

	/// <summary>
	/// Switches the packet manager to single-player tutorial mode. It does nothing without a packet
	/// manager instance.
	/// </summary>
	public void StartTutorial()
	{
		if (WorldMap_PacketManager.instance != null)
		{
			WorldMap_PacketManager.instance.ChangeSingleMode(SingleDungeonType.TUTORIAL, true);
		}
	}

	public void Disconnect_WorldMap()
	{
		CommonMethod.Disconnect_WorldMap();
	}

	/// <summary>
	/// Survey buttons are always hidden in guild lobby, guild and guild raid scenes, whatever _st
	/// says. Index 0 maps to the first button, 1 to the second, and any other index is ignored.
	/// </summary>
	public void SetSurvey(int _index, bool _st)
	{
		E_SceneType sceneType = GlobalUtil.GetApplicationLoaded_SceneType(null);
		if (sceneType == E_SceneType.GUILDLOBBY || sceneType == E_SceneType.GUILD || sceneType == E_SceneType.GUILD_RAID)
		{
			_st = false;
		}
		if (_index == 0)
		{
			this.tran_Survey_1.gameObject.SetActive(_st);
		}
		else if (_index == 1)
		{
			this.tran_Survey_2.gameObject.SetActive(_st);
		}
	}

	/// <summary>
	/// Adds a new WorldMap_PacketManager component to the network manager's object and asks it to
	/// change to the world-map scene. It then records MMO as the current lobby type.
	/// </summary>
	public void OnClickWorldMap()
	{
		GameObject networkObject = NetworkManager.instance.gameObject;
		WorldMap_PacketManager packetManager = networkObject.AddComponent<WorldMap_PacketManager>();
		packetManager.ChangeWorldMapScene(true);
		UI_Common.instance.curLobbyType = UI_LOBBY_TYPE.MMO;
	}

	/// <summary>
	/// Builds a confirmation popup that names the place being left. In a guild raid the name is the
	/// raid table entry for the saved "RegionCode", or empty if there is no such row. Elsewhere it
	/// is the field area name for that region at the player's position. Confirming calls
	/// SpecialMapLeave. Nothing happens without a packet manager.
	/// </summary>
	public void OnClickSpecialMapLeave()
	{
		if (WorldMap_PacketManager.instance != null)
		{
			string empty = string.Empty;
			if (GlobalUtil.GetApplicationLoaded_SceneType(null) == E_SceneType.GUILD_RAID)
			{
				TableDataGuildRaid data = TableManager.instance.tableDataGuildRaid.GetData(PlayerPrefs.GetInt("RegionCode"));
				if (data == null)
				{
					empty = string.Empty;
				}
				else
				{
					empty = CommonMethod.GetLocalText(data.raidName);
				}
			}
			else
			{
				// If there is no field manager the area name is looked up at the origin.
				Vector3 position = Vector3.zero;
				if (WorldMap_FieldManager.instance != null)
				{
					position = WorldMap_FieldManager.instance.GetLocalPlayerPosition();
				}
				empty = WorldMap_Area.GetFieldAreaName(PlayerPrefs.GetInt("RegionCode"), position);
			}
			CommonMethod.CreateEventOpenTitlePopup_TwoBtn(CommonMethod.GetLocalText("IDS_System_Msg_ObserveExit"), CommonMethod.GetLocalText("IDS_Dungeon_Exit", new string[]
			{
				empty
			}), CommonMethod.GetLocalText("IDS_Party_Button_Label_Yes"), CommonMethod.GetLocalText("IDS_Party_Button_Label_No"), new UICommonEvent.OnClickConfirm(this.SpecialMapLeave), null, eTitlePopupTwoBtn_Type.DEFAULT);
		}
	}

	/// <summary>
	/// Only sends the guild attendance info request. The response is handled outside this class.
	/// </summary>
	public void OnClickGuildAttendance()
	{
		if (WorldMap_PacketManager.instance != null)
		{
			WorldMap_PacketManager.instance.SendPacket(new Request_Guild_Attendance_Info(WorldMap_CM_Protocol.CM_GUILD_ATTENDANCE_INFO));
		}
	}

	/// <summary>
	/// Sends the leave request that matches the scene: the instanced-dungeon leave in a guild raid,
	/// the dungeon-leave portal warp elsewhere. It then sets the lobby type to MMO.
	/// </summary>
	private void SpecialMapLeave()
	{
		MMO.RequestPacket data = null;
		if (GlobalUtil.GetApplicationLoaded_SceneType(null) == E_SceneType.GUILD_RAID)
		{
			data = new Request_Indun_Leave(WorldMap_CM_Protocol.FIELD_CM_INDUN_LEAVE);
		}
		else
		{
			data = new Request_DungeonLeavePortalWarp(WorldMap_CM_Protocol.CM_MAP_DUNGEON_LEAVE_PORTALWARP);
		}
		WorldMap_PacketManager.instance.SendPacket(data);
		UI_Common.instance.curLobbyType = UI_LOBBY_TYPE.MMO;
	}

	/// <summary>
	/// Members get a donation popup built from the asset bundle prefab. Non-members get a tooltip
	/// instead.
	/// </summary>
	public void OnClickGuildDonation()
	{
		if (GuildData.IsGuild())
		{
			// The popup is parented under SupportManager and placed at its local origin. Setting
			// transform.parent keeps world position, so the localPosition reset is needed to
			// center it.
			GameObject donationPopup = UnityEngine.Object.Instantiate(AssetBundleManager.instance.Load("Prefabs/OutGame/OutGameEtc/UI_GuildDonation", true, false)) as GameObject;
			donationPopup.transform.parent = SupportManager.instance.transform;
			donationPopup.transform.localPosition = Vector3.zero;
		}
		else
		{
			CommonMethod.CreateEventOpenTooltip(CommonMethod.GetLocalText("IDS_Guild_PopupMsg_NoGuild"));
		}
	}

	public void OnClickMyGuild()
	{
		UI_MainCategory.instance.OnGuildManager_MyGuild();
	}

	public void OnClickGuildWar()
	{
		UI_MainCategory.instance.OnGuildWar();
	}

	/// <summary>
	/// Sends the guild info request and registers the guild lobby manager's handler for the
	/// matching server message name, which opens the participation view when the reply arrives.
	/// </summary>
	public void OnClickGuildWarParticipation()
	{
		WorldMap_PacketManager.instance.SendPacket(new Request_Guild_Info(WorldMap_CM_Protocol.CM_GUILD_INFO));
		PacketProcessResult.RegisterCallBack(WorldMap_SM_Protocol.SM_GUILD_INFO.ToString(), new EventFunction(UI_GuildLobbyManager.instance.PacketResultClickedGuildWarParicipationButton), null);
	}

	public void OnClickGuildUnitMAnager()
	{
		UI_MainCategory.instance.OnGuildWar_Strength();
	}

	/// <summary>
	/// Only sends the guild raid info request.
	/// </summary>
	public void OnClickGuildRaid()
	{
		WorldMap_PacketManager.instance.SendPacket(new Request_GuildRaidInfo(WorldMap_CM_Protocol.CM_GUILD_RAID_INFO));
	}

	/// <summary>
	/// The daily book, event and package handlers below share a guard: they do nothing until the
	/// local player exists. They also skip the call if UI_MainCategory has no instance.
	/// </summary>
	public void OnClicked_DailyBook()
	{
		if (!GlobalUtil.IsCreateLocalPlayer())
		{
			return;
		}
		if (UI_MainCategory.instance != null)
		{
			UI_MainCategory.instance.OnDailyBook();
		}
	}

	/// <summary>
	/// Opens the fixed notice page in the in-game web view, titled with the localized notice text.
	/// </summary>
	public void OnClicked_Board()
	{
		if (!GlobalUtil.IsCreateLocalPlayer())
		{
			return;
		}
		CommonMethod.CreateEventOpenEvent("https://notice.example/notice/LS/ANDROID/inGame", CommonMethod.GetLocalText("IDS_HUD_Notice"), -1);
	}

	public void OnClicked_Event()
	{
		if (!GlobalUtil.IsCreateLocalPlayer())
		{
			return;
		}
		if (UI_MainCategory.instance != null)
		{
			UI_MainCategory.instance.OnEvent();
		}
	}

	/// <summary>
	/// Opens the fixed community page in the in-game web view once the local player exists.
	/// </summary>
	public void OnClicked_Communty()
	{
		if (!GlobalUtil.IsCreateLocalPlayer())
		{
			return;
		}
		CommonMethod.CreateEventOpenEvent("http://community.example/gamecafe", CommonMethod.GetLocalText("IDS_HUD_Community"), -1);
	}

	public void OnClicked_Package()
	{
		if (!GlobalUtil.IsCreateLocalPlayer())
		{
			return;
		}
		if (UI_MainCategory.instance != null)
		{
			UI_MainCategory.instance.OnStore();
		}
	}

	/// <summary>
	/// Survey buttons open the URL stored in CommonMethod.Survey_str at their index, but only when
	/// the matching Survey_bool entry is set.
	/// </summary>
	public void OnClicked_Survey1()
	{
		if (!GlobalUtil.IsCreateLocalPlayer())
		{
			return;
		}
		if (CommonMethod.Survey_bool[0])
		{
			CommonMethod.CreateEventOpenEvent(CommonMethod.Survey_str[0], CommonMethod.GetLocalText("IDS_HUD_Survey"), -1);
		}
	}

	public void OnClicked_Survey2()
	{
		if (!GlobalUtil.IsCreateLocalPlayer())
		{
			return;
		}
		if (CommonMethod.Survey_bool[1])
		{
			CommonMethod.CreateEventOpenEvent(CommonMethod.Survey_str[1], CommonMethod.GetLocalText("IDS_HUD_Survey"), -1);
		}
	}

	/// <summary>
	/// Shared guard for click handlers. While the party-move alarm is visible it shows the deny
	/// tooltip and returns true, and callers return without acting.
	/// </summary>
	public bool OnClick_Exception()
	{
		StringBuilder stringBuilder = new StringBuilder();
		if (UI_PartyMove_Alarm.instance != null && UI_PartyMove_Alarm.instance.gameObject.activeSelf)
		{
			stringBuilder.Append(CommonMethod.GetLocalText("IDS_Party_Msg_Deny"));
			CommonMethod.CreateEventOpenTooltip(stringBuilder.ToString());
			return true;
		}
		return false;
	}

	/// <summary>
	/// Disconnects from the world map unless the party-move guard blocks it.
	/// </summary>
	public void OnStory_Disconnect_WorldMap()
	{
		if (this.OnClick_Exception())
		{
			return;
		}
		this.Disconnect_WorldMap();
	}

	/// <summary>
	/// The story, colosseum, ordeal tower, training and sealed-memory handlers only pass on to
	/// SupportManager when it exists. The non-direct ordeal and sealed-memory handlers pass index
	/// 0.
	/// </summary>
	public void OnClickStory()
	{
		if (SupportManager.instance != null)
		{
			SupportManager.instance.OnClickStory();
		}
	}

	public void OnClickColosseum()
	{
		if (SupportManager.instance != null)
		{
			SupportManager.instance.OnClickColosseum();
		}
	}

	public void OnClickProminenceHell()
	{
		if (SupportManager.instance != null)
		{
			SupportManager.instance.OnClickTowerOfOrdeal(0);
		}
	}

	public void OnClickWayOfTraning()
	{
		if (SupportManager.instance != null)
		{
			SupportManager.instance.OnClickWayOfTraning();
		}
	}

	public void OnClickSealedMemory()
	{
		if (SupportManager.instance != null)
		{
			SupportManager.instance.OnClickSealedMemory(0);
		}
	}

	/// <summary>
	/// Same as OnClickProminenceHell but with a caller-chosen index.
	/// </summary>
	public void OnClickProminenceHell_Direct(int _index)
	{
		if (SupportManager.instance != null)
		{
			SupportManager.instance.OnClickTowerOfOrdeal(_index);
		}
	}

	/// <summary>
	/// Blocked by the party-move guard, then passes on to the lobby if one exists.
	/// </summary>
	public void OnClickSingleLobby()
	{
		if (this.OnClick_Exception())
		{
			return;
		}
		if (Lobby.instance != null)
		{
			Lobby.instance.OnClickSingleLobby();
		}
	}

	public void OnClickGachaInventory()
	{
		if (this.OnClick_Exception())
		{
			return;
		}
		if (UI_WorldMap.instance != null)
		{
			UI_WorldMap.instance.OpenGachaInventory();
		}
	}

	/// <summary>
	/// After the party-move guard it resets navigation. The only other visible effect is an
	/// access-denied tooltip when the player has no guild.
	/// </summary>
	public void OnClickGuildStrengthManagement()
	{
		if (this.OnClick_Exception())
		{
			return;
		}
		this.ResetNavController();
		if (!GuildData.IsGuild())
		{
			CommonMethod.CreateEventOpenTooltip(CommonMethod.GetLocalText("IDS_Guild_Msg_AccessDenied"));
		}
	}

	/// <summary>
	/// Sends a dungeon portal-warp request with the fixed destination value shown, when a packet
	/// manager exists.
	/// </summary>
	public void OnClickMine()
	{
		LogMgr.Log(LogEnum.Default, "Mine!!!!", new object[0]);
		if (WorldMap_PacketManager.instance != null)
		{
			Request_DungeonPortalWarp data = new Request_DungeonPortalWarp(WorldMap_CM_Protocol.CM_MAP_DUNGEON_PORTALWARP, 100001u);
			WorldMap_PacketManager.instance.SendPacket(data);
		}
	}

	/// <summary>
	/// SupportManager.instance is used here without a null check, unlike most handlers.
	/// </summary>
	public void OnClickPvp()
	{
		LogMgr.Log(LogEnum.Default, "Pvp!!!!", new object[0]);
		SupportManager.instance.PvpOpen();
	}

	public void OnClickCastleAuction()
	{
		if (UI_WorldMap.instance != null)
		{
			UI_WorldMap.instance.SendCastleAuction();
		}
	}

	/// <summary>
	/// Callback for the guild tower info reply. It stores the payload on the user info, then
	/// chooses the outcome: a tooltip if the payload is missing or of another type (the "as" cast
	/// gives null), a denied tooltip during BATTLE, MAINTENANCE or WAITING, otherwise it loads the
	/// strength-management scene.
	/// </summary>
	public void ResultOnClickGuildStrengthManagement(object eventparam)
	{
		if (this.OnClick_Exception())
		{
			return;
		}
		this.ResetNavController();
		NetworkData.UserInfo.instance.guild_tower_info = (eventparam as RES_GUILD_TOWER_INFO);
		// A failed cast still overwrites the stored tower info with null.
		if (NetworkData.UserInfo.instance.guild_tower_info == null)
		{
			CommonMethod.CreateEventOpenTooltip(CommonMethod.GetLocalText("SysMsg_Invalid_Path_Management_Menu"));
		}
		else if (NetworkData.UserInfo.instance.guild_tower_info.State == GuildWarState.BATTLE || NetworkData.UserInfo.instance.guild_tower_info.State == GuildWarState.MAINTENANCE || NetworkData.UserInfo.instance.guild_tower_info.State == GuildWarState.WAITING)
		{
			CommonMethod.CreateEventOpenTooltip(CommonMethod.GetLocalText("IDS_GuildWar_Msg_AccessDenied"));
		}
		else
		{
			CommonMethod.LoadLevel("GuildStrengthManagement", false);
		}
	}

	/// <summary>
	/// Passes through to CommonMethod so buttons can reset navigation through this component.
	/// </summary>
	public void ResetNavController()
	{
		CommonMethod.ResetNavController();
	}

	/// <summary>
	/// Stops the local player's autopilot with the scene-change reason, using the controller type
	/// of each scene. Other scene types do nothing, and a false result from Navigation_Stop ends
	/// the method the same way as a true one.
	/// </summary>
	public void Naigation_Stop()
	{
		switch (GlobalUtil.GetApplicationLoaded_SceneType(null))
		{
		case E_SceneType.LOBBY:
		case E_SceneType.BASE:
		{
			WorldMap_PC_LobbyController localPlayerController = WorldMapLobby.instance.GetLocalPlayerController();
			if (localPlayerController != null && localPlayerController.Navigation_Stop(eSTATUSPLAYER_AUTOPILOT.SCENE_CHANGE))
			{
				return;
			}
			break;
		}
		case E_SceneType.FIELD:
		{
			WorldMap_PC_Controller fieldPlayerController = WorldMap_FieldManager.instance.GetLocalPlayerController();
			if (fieldPlayerController != null && fieldPlayerController.Navigation_Stop(eSTATUSPLAYER_AUTOPILOT.SCENE_CHANGE, false))
			{
				return;
			}
			break;
		}
		case E_SceneType.PRIVATELOBBY:
			if (Lobby.instance != null)
			{
				PC_LobbyController pcController = Lobby.instance.GetPCController();
				if (pcController != null && pcController.Navigation_Stop(eSTATUSPLAYER_AUTOPILOT.SCENE_CHANGE))
				{
					return;
				}
			}
			break;
		}
	}

	public void ReturnTown()
	{
		if (WorldMap_PacketManager.instance != null)
		{
			Request_Portal_ReturnToTown data = new Request_Portal_ReturnToTown(WorldMap_CM_Protocol.FIELD_CM_PORTAL_RETURNTOTOWN);
			WorldMap_PacketManager.instance.SendPacket(data);
		}
	}

	/// <summary>
	/// The SetDirty methods below just show or hide a badge sprite. Only SetDirty_Post does more.
	/// </summary>
	public void SetDirty_DailyBook(bool _dirty)
	{
		this.spt_dirty_dailybook.gameObject.SetActive(_dirty);
	}

	public void SetDirty_Board(bool _dirty)
	{
		this.spt_dirty_board.gameObject.SetActive(_dirty);
	}

	public void SetDirty_Event(bool _dirty)
	{
		this.spt_dirty_event.gameObject.SetActive(_dirty);
	}

	public void SetDirty_Package(bool _dirty)
	{
		this.spt_dirty_package.gameObject.SetActive(_dirty);
	}

	public void SetDirty_Community(bool _dirty)
	{
		this.spt_dirty_community.gameObject.SetActive(_dirty);
	}

	/// <summary>
	/// Shows the mail reminder up to 10 times. The first one appears as soon as the wait is zero,
	/// then one every 7.5 seconds while Update counts the wait down, so a full run of 10 spans
	/// about 67.5 seconds. The run then resets all state.
	/// </summary>
	private IEnumerator NoticeRecievedPostMessage()
	{
		this.isStartCoroutinePostNotice = true;
		while (this.postNoticeCount < 10)
		{
			// The wait only finishes when postNoticeWaitTime reaches zero, which needs Update
			// running with the flag set, or a reset that zeroes it.
			yield return new WaitUntil(() => this.postNoticeWaitTime <= 0f);
			// A reset during the wait clears the flag, and the loop exits here instead of showing
			// another reminder.
			if (!this.isStartCoroutinePostNotice)
			{
				yield break;
			}
			this.postNoticeCount++;
			CommonMethod.CreateEventOpenNotice(CommonMethod.GetLocalText("IDS_Notice_Mail_Redpoint"));
			// Arms the delay before the next reminder. Update only decrements it while the flag is
			// true.
			this.postNoticeWaitTime = 7.5f;
		}
		// Reached after 10 reminders. It clears the flag, so OnEnable will not resume the run.
		this.ResetPostNoticeValue();
		yield break;
	}

	/// <summary>
	/// Stops the reminder cycle by clearing the flag, count and timer. Any running coroutine exits
	/// at its next flag check.
	/// </summary>
	private void ResetPostNoticeValue()
	{
		this.isStartCoroutinePostNotice = false;
		this.postNoticeCount = 0;
		this.postNoticeWaitTime = 0f;
	}

	/// <summary>
	/// Showing the mail badge starts the reminder coroutine by name, and hiding it resets state and
	/// stops that coroutine. The branch checks activeSelf after SetActive, so it follows the
	/// badge's own active flag.
	/// </summary>
	public void SetDirty_Post(bool visible)
	{
		this.spt_post_dirty.gameObject.SetActive(visible);
		if (this.spt_post_dirty.gameObject.activeSelf)
		{
			base.StartCoroutine("NoticeRecievedPostMessage");
		}
		else
		{
			this.ResetPostNoticeValue();
			base.StopCoroutine("NoticeRecievedPostMessage");
		}
	}

	/// <summary>
	/// The equipment, up-arrow, gacha, extend, skill and store methods below each toggle a single
	/// badge sprite.
	/// </summary>
	public void SetDirty_Equipment(bool _visible)
	{
		this.spt_armor_dirty.gameObject.SetActive(_visible);
	}

	public void SetUp_Equipment(bool _visible)
	{
		this.spt_armor_up_dirty.gameObject.SetActive(_visible);
	}

	/// <summary>
	/// Reports the up-arrow badge's own active flag, ignoring whether its parents are active.
	/// </summary>
	public bool GetUp_Equipment()
	{
		return this.spt_armor_up_dirty.gameObject.activeSelf;
	}

	public void SetDirty_Gagha(bool _visible)
	{
		this.spt_gagha_dirty.gameObject.SetActive(_visible);
	}

	public void SetDirty_Extend(bool _visible)
	{
		this.spt_extend_dirty.gameObject.SetActive(_visible);
	}

	public void SetDirty_Skill(bool _visible)
	{
		this.spt_skill_dirty.gameObject.SetActive(_visible);
	}

	public void SetDirty_Store(bool _visible)
	{
		this.spt_store_dirty.gameObject.SetActive(_visible);
	}

	/// <summary>
	/// The product-notice and PvP-notice setters skip silently when Awake found no badge at that
	/// path.
	/// </summary>
	public void SetDirty_ProductNotice(bool visible)
	{
		if (null != this.spt_product_notice_dirty)
		{
			this.spt_product_notice_dirty.gameObject.SetActive(visible);
		}
	}

	public void SetDirty_PvpNotice(bool visible)
	{
		if (null != this.spt_pvp_notice_dirty)
		{
			this.spt_pvp_notice_dirty.gameObject.SetActive(visible);
		}
	}

	/// <summary>
	/// Shows the inventory fill percentage and colors it by band: below 25 white, 25 to 49 green,
	/// 50 to 74 yellow, 75 to 100 red. For example, 60 gives "60%" in yellow.
	/// </summary>
	public void SetInvenSize(int _percent)
	{
		if (this.lbl_inven_size != null)
		{
			this.lbl_inven_size.text = _percent.ToString() + "%";
		}
		// White is the starting value, so values above 100 or below 0 match no band and stay white
		// on the label.
		Color color = Color.white;
		if (_percent < 25)
		{
			color = Color.white;
		}
		else if (25 <= _percent && _percent < 50)
		{
			color = Color.green;
		}
		else if (50 <= _percent && _percent < 75)
		{
			color = Color.yellow;
		}
		else if (75 <= _percent && _percent <= 100)
		{
			color = Color.red;
		}
		if (this.lbl_inven_size != null)
		{
			this.lbl_inven_size.color = color;
		}
		// The armor icon turns red at 100 or more and white otherwise. The implicit bool
		// conversion on the Unity object makes the icon optional.
		if (_percent >= 100)
		{
			if (this.spt_armor_icon)
			{
				this.spt_armor_icon.color = Color.red;
			}
		}
		else if (this.spt_armor_icon)
		{
			this.spt_armor_icon.color = Color.white;
		}
	}

	/// <summary>
	/// Outside the guild lobby the participation button is always hidden, whatever the argument.
	/// </summary>
	public void SetParticipation(bool _isEnabled)
	{
		if (GlobalUtil.GetApplicationLoaded_SceneType(null) != E_SceneType.GUILDLOBBY)
		{
			_isEnabled = false;
		}
		if (this.tran_guildWarParticipation != null)
		{
			this.tran_guildWarParticipation.gameObject.SetActive(_isEnabled);
		}
	}

	/// <summary>
	/// Only runs when the game language is CHINA. It replaces eight button titles with their
	/// quick-menu descriptions.
	/// </summary>
	private void SetShortCutButtonLabel()
	{
		if (GameSetting.GetInstance().language != e_Game_language.CHINA)
		{
			return;
		}
		this.SetButtonTitleLabel(this.lbl_extend, CommonMethod.GetLocalText("IDS_QuickMenu_Icon_Desc01"));
		this.SetButtonTitleLabel(this.lbl_gradeguide, CommonMethod.GetLocalText("IDS_QuickMenu_Icon_Desc02"));
		this.SetButtonTitleLabel(this.lbl_costumestore, CommonMethod.GetLocalText("IDS_QuickMenu_Icon_Desc03"));
		this.SetButtonTitleLabel(this.lbl_store, CommonMethod.GetLocalText("IDS_QuickMenu_Icon_Desc04"));
		this.SetButtonTitleLabel(this.lbl_post, CommonMethod.GetLocalText("IDS_QuickMenu_Icon_Desc05"));
		this.SetButtonTitleLabel(this.lbl_skill, CommonMethod.GetLocalText("IDS_QuickMenu_Icon_Desc06"));
		this.SetButtonTitleLabel(this.lbl_armor, CommonMethod.GetLocalText("IDS_QuickMenu_Icon_Desc07"));
		this.SetButtonTitleLabel(this.lbl_gacha, CommonMethod.GetLocalText("IDS_QuickMenu_Icon_Desc08"));
	}

	/// <summary>
	/// Hides the label when the localized text is empty or "0" (treated as no entry). Otherwise it
	/// fits the text into a fixed small title box.
	/// </summary>
	private void SetButtonTitleLabel(UILabel label, string text)
	{
		if (label != null)
		{
			if (string.IsNullOrEmpty(text) || text.Equals("0"))
			{
				label.gameObject.SetActive(false);
			}
			else
			{
				// ShrinkContent scales the text down to fit the 60 by 16 rect instead of
				// overflowing, and the label is moved to the fixed offset (-28, 20) on its button.
				label.overflowMethod = UILabel.Overflow.ShrinkContent;
				label.SetRect(0f, 0f, 60f, 16f);
				label.transform.localPosition = new Vector3(-28f, 20f, 0f);
				label.gameObject.SetActive(true);
				label.text = text;
			}
		}
	}
}
