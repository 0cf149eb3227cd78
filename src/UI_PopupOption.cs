/*
 * Drives an options popup built on NGUI widgets: it wires the popup's buttons, toggles and sliders
 * to handlers, fills labels with localized text, and seeds each control from GameOption and a few
 * other singletons the first time the component starts. Most toggles write their choice back
 * through GameOption as soon as they become checked, while the sound, potion-threshold and
 * auto-battle-range sliders only keep pending values in fields that the close button commits. A
 * shared dirtyFlag stays false while Initialize fills the controls and is raised 0.2 seconds
 * later, so slider and toggle callbacks raised during setup change nothing. A language dropdown is
 * built from the SelectLanguage table by skipping the current nation code and numbering the
 * remaining rows into fixed button slots.
 */
using UnityEngine;

public class UI_PopupOption : MonoBehaviour {
	/// <summary>
	/// Lookup object that every method in this class uses to reach widgets, by bare names such as
	/// CloseButton or by paths such as PanelAccount/Version/Label. It is assigned only in
	/// Initialize, so OnEnable and the public setup methods depend on Start having run first.
	/// </summary>
	NGUIContainer ui_container;

	const string BT_CLOSE = "CloseButton";
	const string GRAPHICS_LOW = "GraphicsLowToggle";
	const string GRAPHICS_MIDDLE = "GraphicsMiddleToggle";
	const string GRAPHICS_HIGH = "GraphicsHighToggle";
	const string RESOLUTION_LOW = "ResolutionLowToggle";
	const string RESOLUTION_MIDDLE = "ResolutionMiddleToggle";
	const string RESOLUTION_HIGH = "ResolutionHighToggle";
	const string EFFECT_LOW = "EffectLowToggle";
	const string EFFECT_MIDDLE = "EffectMiddleToggle";
	const string EFFECT_HIGH = "EffectHighToggle";
	const string BGM_SLIDER = "BgmSlider";
	const string BGM_LABEL = "BgmLabel";
	const string AUDIOFX_SLIDER = "AudioFxSlider";
	const string AUDIOFX_LABEL = "AudioFxLabel";
	const string CAMDISTANCE_SLIDER = "CamDistanceSlider";
	const string CAMDISTANCE_LABEL = "CamDistanceLabel";
	const string SIGHT_LOW = "SightLowToggle";
	const string SIGHT_MIDDLE = "SightMiddleToggle";
	const string SIGHT_HIGH = "SightHighToggle";
	const string VIBRATION_OFF = "VibrationOffToggle";
	const string VIBRATION_ON = "VibrationOnToggle";
	const string SHADOW_OFF = "ShadowOffToggle";
	const string SHADOW_ON = "ShadowOnToggle";
	const string INVITATION_OFF = "InvitationOffToggle";
	const string INVITATION_ON = "InvitationOnToggle";
	const string PUSH_SMS_OFF = "PushSmsOffToggle";
	const string PUSH_SMS_ON = "PushSmsOnToggle";
	const string AUTO_PARTY_OFF = "AutoPartyOffToggle";
	const string AUTO_PARTY_ON = "AutoPartyOnToggle";
	/// <summary>
	/// The first three of these hold the same strings as EFFECT_LOW, EFFECT_MIDDLE and EFFECT_HIGH,
	/// so they name the same three toggles; only EFFECT_DRAW_GUILD names a fourth toggle, and it is
	/// the only one of the four used by name.
	/// </summary>
	const string EFFECT_DRAW_ALL = "EffectLowToggle";
	const string EFFECT_DRAW_LOCALPLAYER = "EffectMiddleToggle";
	const string EFFECT_DRAW_PARTYMEMBER = "EffectHighToggle";
	const string EFFECT_DRAW_GUILD = "EffectGuildToggle";
	const string TUTORIAL_BUTTON = "TutorialButton";
	const string BATTLE_SLIDER = "BattleSlider";
	const string BATTLE_LABEL = "BattleLabel";
	const string AUTO_BATTLE_SLIDER = "AutoBattleSlider";
	const string AUTO_BATTLE_LABEL = "AutoBattleLabel";
	const string AUTO_TALISMAN_LABEL = "AutoTalismanTitleLabel";
	/// <summary>
	/// The talisman, auto-battle-type and battle-type objects are fetched as UIButton to bind
	/// onClick in Initialize, and as UIToggle to seed startsActive and to read the checked state in
	/// their handlers.
	/// </summary>
	const string AUTO_TALISMAN_OFF = "AutoTalismanOffToggle";
	const string AUTO_TALISMAN_ON = "AutoTalismanOnToggle";
	const string AUTO_BATTLE_TYPE_A = "AutoBattleTypeAToggle";
	const string AUTO_BATTLE_TYPE_B = "AutoBattleTypeBToggle";
	const string BATTLE_TYPE_A = "BattleTypeAToggle";
	const string BATTLE_TYPE_B = "BattleTypeBToggle";
	const string BATTLE_CATCH_OFF = "BattleCatchOff";
	const string BATTLE_CATCH_ON = "BattleCatchOn";
	const string AUTO_QUEST_SCROLL_OFF = "AutoQuestScrollOff";
	const string AUTO_QUEST_SCROLL_ON = "AutoQuestScrollOn";
	const string AUTO_QUEST_PROCESS_OFF = "AutoQuestProcessOff";
	const string AUTO_QUEST_PROCESS_ON = "AutoQuestProcessOn";
	const string AUTO_BUFF_ITEM_OFF = "AutoBuffItemOff";
	const string AUTO_BUFF_ITEM_ON = "AutoBuffItemOn";
	const string FIND_TARGET = "FindTarget";
	const string FIND_TARGET_HP_MORE = "FindTargetHpMoreToggle";
	const string FIND_TARGET_HP_LESS = "FindTargetHpLessToggle";
	const string FIND_TARGET_NEAR = "FindTargetNearToggle";
	const string FIND_TARGET_FAR = "FindTargetFarToggle";
	const string SHOW_ULTIMATE_SKILL_OFF = "ShowUltimateSkillOff";
	const string SHOW_ULTIMATE_SKILL_ON = "ShowUltimateSkillOn";
	
	const string GOOGLE_LOGIN_BUTTON = "GoogleButton";
	const string FACEBOOK_BUTTON = "FacebookButton";
	
	const string LB_DESC = "PanelInfo/Label";
	const string GAME_VERSION_LABEL = "PanelAccount/Version/Version/VersionLabel";
	const string USER_NUMBER_LABEL = "PanelAccount/UserNumber/Number/UserNumberLabel";
	const string NUMBER_COPY_BUTTON = "CopyButton";
	const string NOTIFY_BUTTON = "NotifyButton";
	const string PERSONAL_BUTTON = "PersonalButton";
	const string CUSTOMER_CENTER_BUTTON = "CustomerCenterButton";
	const string CAFE_BUTTON = "CafeButton";
	const string COUPON_BUTTON = "CouponButton";
	const string HELP_BUTTON = "HelpButton";
	const string LOGOUT_BUTTON_NEW = "LogoutButton";
	const string GAME_OUT_BUTTON = "GameOutButton";
	const string NICKNAME_CHANGE_BUTTON = "NickNameChangeButton";
	const string CHANGE_LANGUAGE_BUTTON = "ChangeLanguageButton";
	/// <summary>
	/// The slot number is appended directly to this path, e.g.
	/// ChangeLanguageButton/Dropdown/Language3, and the slot's text label is that path plus /Label.
	/// </summary>
	const string LANGUAGE_BUTTON = "ChangeLanguageButton/Dropdown/Language";
	/// <summary>
	/// Number of numbered dropdown slots ConfigChangeLanguage hides before filling them; the
	/// filling loop itself is not capped by this value and relies on its null checks when a slot
	/// path has no widget.
	/// </summary>
	const int MAX_CHANGE_LANGUAGE = 5;
	/// <summary>
	/// Open or closed state of the language dropdown; ChangeLanguageButtonClick flips it,
	/// LanguageButtonClick and ConfigChangeLanguage force it closed, and ShowLanguageDropdownMenu
	/// applies it to the filled slots.
	/// </summary>
	bool showLanguageDropdownMenu = false;

	const string VISIBLE_WING_OFF = "WingOff";
	const string VISIBLE_WING_MINE = "WingMine";
	const string VISIBLE_WING_ALL = "WingAll";

	const string QUEST_MONSTER_FIND_OFF = "QuestMonsterFindOff";
	const string QUEST_MONSTER_FIND_ON = "QuestMonsterFindOn";

	const string HDR_OFF = "HDROffToggle";
	const string HDR_ON = "HDROnToggle";

	/// <summary>
	/// Cached once in Initialize so the slider handlers can rewrite their text on every drag
	/// without another lookup.
	/// </summary>
	UILabel bgmLabel;
	UILabel audioFxLabel;
	UILabel camDistanceLabel;
	UILabel battleLabel;
	UILabel autoBattleLabel;

	/// <summary>
	/// False until setup is over. Initialize reads it to decide whether to seed the controls,
	/// SetDirtyFlag raises it 0.2 seconds after Initialize, and OnDisable raises it as well. While
	/// it is false every slider and toggle handler returns at once, so values assigned while
	/// seeding controls from GameOption are not written back.
	/// </summary>
	bool dirtyFlag = false;
	/// <summary>
	/// Set by the first First_BattleSettiong call, which fills the battle panel; every later call
	/// skips that filling and takes the tutorial path instead.
	/// </summary>
	bool battleFlag = false;
	/// <summary>
	/// Cleared in each OnEnable. The next First_BattleSettiong call only sets it again, and calls
	/// made while it is set may advance the tutorial.
	/// </summary>
	bool toggleFlag = false;

	/// <summary>
	/// Pending volumes on a 0..100 scale taken from the sliders. Initialize sets both to -1, and
	/// the close button passes them to SetVolume as they are; they are not reset after closing, so
	/// a later close passes the last values again.
	/// </summary>
	int tempbgm;
	int tempsfxsound;
	/// <summary>
	/// Set when the camera-distance slider stores a new FOV, so OnDisable knows to push the stored
	/// FOV to SupportManager's camera view; OnDisable clears it afterwards.
	/// </summary>
	bool iscam = false;
	/// <summary>
	/// -1 marks these as untouched; the close button commits SetUse_HP and SetAutoBattleRange only
	/// for values above -1.
	/// </summary>
	int tempUseHp = -1;
	int tempAutoBattle_rang = -1;
	/// <summary>
	/// isAutoTalisman holds the last talisman choice and isAutoTalismanFg marks that a talisman
	/// click happened since the last close, so the close button repeats the choice through
	/// AutoTalismanSetting and then clears the mark.
	/// </summary>
	bool isAutoTalisman = false;
	bool isAutoTalismanFg = false;
	/// <summary>
	/// Raised at the end of FirstSettiong; OnEnable waits for it because ui_container and
	/// camDistanceLabel do not exist before Initialize.
	/// </summary>
	bool FirstCh = false;

	private void Awake()
	{

	}

	// 실제 UI가 세팅되는 곳
	void Start()
	{
		// Initialize goes first because the UPDATE_ACCOUNT_OPTION handler registered next writes
		// through ui_container, which Initialize creates.
		Initialize();
		RegisterEventObject();
	}

	/// <summary>
	/// Unity calls OnEnable before Start the first time the object becomes active, when FirstCh is
	/// still false and nothing is built. On later openings it resynchronizes the camera-distance
	/// slider and label with GameOption, so a reopened popup shows the stored distance rather than
	/// wherever the slider was left.
	/// </summary>
	void OnEnable()
	{
		if(FirstCh)
		{
			// Same conversion as the seeding in FirstSettiong: the GetChangeCameraDis result is
			// scaled by 0.01 into slider units and shown back on the ×100 scale, rounded by
			// camDislablePivot. For example 42.6 gives a slider value of 0.426 and a label of 43.
			float camFOV = GameOption.instance.GetChangeCameraDis(GameOption.instance.GetCameraFOV()) * .01f;
			int camDis = camDislablePivot(camFOV * 100);

			ui_container.GetNGUI<UISlider>(CAMDISTANCE_SLIDER).value = camFOV;
			camDistanceLabel.text = camDis.ToString();
		}

		// Restarts the battle-tab sequence, so the first First_BattleSettiong call after this
		// opening only re-arms toggleFlag.
		toggleFlag = false;
	}

	void OnDisable()
	{
		// The stored FOV is pushed to the camera view only when the slider actually moved during
		// this opening, and is skipped when SupportManager no longer exists.
		if(iscam && SupportManager.instance != null)
		{
			SupportManager.instance.SetCameraView(GameOption.instance.GetCameraFOV());
		}
		iscam = false;
		// Raising it here keeps the handlers live on the next opening even if the popup closes
		// before SetDirtyFlag's 0.2 second delay has run out. It also means that if the object is
		// disabled after enabling but before its Start, Initialize will skip FirstSettiong and
		// First_BattleSettiong.
		dirtyFlag = true;
	}

	/// <summary>
	/// 최초에 세팅되는 부분
	/// </summary>
	void Initialize()
	{
		// Must come first: every later GetNGUI call in this class goes through this container.
		ui_container = new NGUIContainer(transform);

		// Graphics 관련 UI 변경 설정
		{
			ui_container.GetNGUI<UIButton>(BT_CLOSE).onClick.Add(new EventDelegate(CreateEventClickedCloseButton));

			// Toggle handlers are attached to onChange, which NGUI raises both when a toggle
			// becomes checked and when it becomes unchecked; each handler therefore tests its own
			// toggle's value and acts only for the one that is now checked.
			ui_container.GetNGUI<UIToggle>(GRAPHICS_LOW).onChange.Add(new EventDelegate(OnChangeGrpahicsLow));
			ui_container.GetNGUI<UIToggle>(GRAPHICS_MIDDLE).onChange.Add(new EventDelegate(OnChangeGrpahicsMiddle));
			ui_container.GetNGUI<UIToggle>(GRAPHICS_HIGH).onChange.Add(new EventDelegate(OnChangeGrpahicsHigh));

			ui_container.GetNGUI<UIToggle>(RESOLUTION_LOW).onChange.Add(new EventDelegate(OnChangeResolutionLow));
			ui_container.GetNGUI<UIToggle>(RESOLUTION_MIDDLE).onChange.Add(new EventDelegate(OnChangeResolutionMiddle));
			ui_container.GetNGUI<UIToggle>(RESOLUTION_HIGH).onChange.Add(new EventDelegate(OnChangeResolutionHigh));

			ui_container.GetNGUI<UIToggle>(EFFECT_LOW).onChange.Add(new EventDelegate(OnChangeEffectLow));
			ui_container.GetNGUI<UIToggle>(EFFECT_MIDDLE).onChange.Add(new EventDelegate(OnChangeEffectMiddle));
			ui_container.GetNGUI<UIToggle>(EFFECT_HIGH).onChange.Add(new EventDelegate(OnChangeEffectHigh));

			ui_container.GetNGUI<UIToggle>(HDR_OFF).onChange.Add(new EventDelegate(OnChangeHDROff));
			ui_container.GetNGUI<UIToggle>(HDR_ON).onChange.Add(new EventDelegate(OnChangeHDROn));

			ui_container.GetNGUI<UISlider>(BGM_SLIDER).onChange.Add(new EventDelegate(OnChangeBgm));
			ui_container.GetNGUI<UISlider>(AUDIOFX_SLIDER).onChange.Add(new EventDelegate(OnChangeAudioFx));
			ui_container.GetNGUI<UISlider>(CAMDISTANCE_SLIDER).onChange.Add(new EventDelegate(OnChangeCamDistance));

			ui_container.GetNGUI<UIToggle>(SIGHT_LOW).onChange.Add(new EventDelegate(OnChangeSightLow));
			ui_container.GetNGUI<UIToggle>(SIGHT_MIDDLE).onChange.Add(new EventDelegate(OnChangeSightMiddle));
			ui_container.GetNGUI<UIToggle>(SIGHT_HIGH).onChange.Add(new EventDelegate(OnChangeSightHigh));
			ui_container.GetNGUI<UIToggle>(VIBRATION_OFF).onChange.Add(new EventDelegate(OnChangeVibrationOff));
			ui_container.GetNGUI<UIToggle>(VIBRATION_ON).onChange.Add(new EventDelegate(OnChangeVibrationOn));

			ui_container.GetNGUI<UIToggle>(SHADOW_OFF).onChange.Add(new EventDelegate(OnChangeShadowOff));
			ui_container.GetNGUI<UIToggle>(SHADOW_ON).onChange.Add(new EventDelegate(OnChangeShadowOn));

			ui_container.GetNGUI<UIToggle>(INVITATION_OFF).onChange.Add(new EventDelegate(OnChangeInvitationOff));
			ui_container.GetNGUI<UIToggle>(INVITATION_ON).onChange.Add(new EventDelegate(OnChangeInvitationOn));
			ui_container.GetNGUI<UIToggle>(PUSH_SMS_OFF).onChange.Add(new EventDelegate(OnChangePushOff));
			ui_container.GetNGUI<UIToggle>(PUSH_SMS_ON).onChange.Add(new EventDelegate(OnChangePushOn));
			ui_container.GetNGUI<UIToggle>(AUTO_PARTY_OFF).onChange.Add(new EventDelegate(OnChangeAutoPartyOff));
			ui_container.GetNGUI<UIToggle>(AUTO_PARTY_ON).onChange.Add(new EventDelegate(OnChangeAutoPartyOn));


			// A second listener on the same three effect toggles bound just above, plus the guild
			// toggle; these Draw handlers are the ones that write the effect draw type, chosen by
			// which of the four is checked.
			ui_container.GetNGUI<UIToggle>(EFFECT_LOW).onChange.Add(new EventDelegate(OnChangeEffectDrawAll));
			ui_container.GetNGUI<UIToggle>(EFFECT_MIDDLE).onChange.Add(new EventDelegate(OnChangeEffectDrawLocalPlayer));
			ui_container.GetNGUI<UIToggle>(EFFECT_HIGH).onChange.Add(new EventDelegate(OnChangeEffectDrawPartyMember));
			ui_container.GetNGUI<UIToggle>(EFFECT_DRAW_GUILD).onChange.Add(new EventDelegate(OnChangeEffectDrawGuild));

			ui_container.GetNGUI<UIButton>(TUTORIAL_BUTTON).onClick.Add(new EventDelegate(OnTutorial));

			ui_container.GetNGUI<UISlider>(BATTLE_SLIDER).onChange.Add(new EventDelegate(OnChangeBattleSlider));
			ui_container.GetNGUI<UISlider>(AUTO_BATTLE_SLIDER).onChange.Add(new EventDelegate(OnChangeAutoBattleSlider));

			// These use the UIButton click instead of onChange; the handlers still read the
			// UIToggle on the same object, so a click that leaves the toggle unchecked writes
			// nothing.
			ui_container.GetNGUI<UIButton>(AUTO_BATTLE_TYPE_A).onClick.Add(new EventDelegate(OnAutoBattleTypeA));
			ui_container.GetNGUI<UIButton>(AUTO_BATTLE_TYPE_B).onClick.Add(new EventDelegate(OnAutoBattleTypeB));

			ui_container.GetNGUI<UIButton>(BATTLE_TYPE_A).onClick.Add(new EventDelegate(OnBattleTypeA));
			ui_container.GetNGUI<UIButton>(BATTLE_TYPE_B).onClick.Add(new EventDelegate(OnBattleTypeB));

			ui_container.GetNGUI<UIButton>(AUTO_TALISMAN_OFF).onClick.Add(new EventDelegate(OnAutoTalismanOff));
			ui_container.GetNGUI<UIButton>(AUTO_TALISMAN_ON).onClick.Add(new EventDelegate(OnAutoTalismanOn));
		}

		// Game Button UI 변경 설정
		{
			ui_container.GetNGUI<UIButton>(NOTIFY_BUTTON).onClick.Add(new EventDelegate(CreateEventClickedNotifyButton));
			ui_container.GetNGUI<UIButton>(PERSONAL_BUTTON).onClick.Add(new EventDelegate(CreateEventClickedPersonalButton));
			ui_container.GetNGUI<UIButton>(CUSTOMER_CENTER_BUTTON).onClick.Add(new EventDelegate(CreateEventClickedCustomerCenterButton));
			ui_container.GetNGUI<UIButton>(COUPON_BUTTON).onClick.Add(new EventDelegate(CreateEventClickedCouponButton));
			ui_container.GetNGUI<UIButton>(LOGOUT_BUTTON_NEW).onClick.Add(new EventDelegate(LogoutButtonClick));
			ui_container.GetNGUI<UIButton>(GAME_OUT_BUTTON).onClick.Add(new EventDelegate(GameOutButtonClick));

			// Built here, before any label text or seeding, so every dropdown slot starts hidden
			// and carries exactly one language click delegate for this component's lifetime.
			ConfigChangeLanguage();
			ui_container.GetNGUI<UIButton>(NICKNAME_CHANGE_BUTTON).onClick.Add(new EventDelegate(NickNameChangeButtonClick));

			ui_container.GetNGUI<UIToggle>(VISIBLE_WING_OFF).onChange.Add(new EventDelegate(OnChangeVisibleWingOff));
			ui_container.GetNGUI<UIToggle>(VISIBLE_WING_MINE).onChange.Add(new EventDelegate(OnChangeVisibleWingMine));
			ui_container.GetNGUI<UIToggle>(VISIBLE_WING_ALL).onChange.Add(new EventDelegate(OnChangeVisibleWingAll));

			ui_container.GetNGUI<UIToggle>(QUEST_MONSTER_FIND_OFF).onChange.Add(new EventDelegate(OnChangeQuestMonsterFindOff));
			ui_container.GetNGUI<UIToggle>(QUEST_MONSTER_FIND_ON).onChange.Add(new EventDelegate(OnChangeQuestMonsterFindOn));

			ui_container.GetNGUI<UIToggle>(BATTLE_CATCH_ON).onChange.Add(new EventDelegate(OnChangeBattleCatchOn));
			ui_container.GetNGUI<UIToggle>(BATTLE_CATCH_OFF).onChange.Add(new EventDelegate(OnChangeBattleCatchOff));

			ui_container.GetNGUI<UIToggle>(AUTO_QUEST_SCROLL_ON).onChange.Add(new EventDelegate(OnChangeAutoQuestScrollOn));
			ui_container.GetNGUI<UIToggle>(AUTO_QUEST_SCROLL_OFF).onChange.Add(new EventDelegate(OnChangeAutoQuestScrollOff));

			ui_container.GetNGUI<UIToggle>(AUTO_QUEST_PROCESS_ON).onChange.Add(new EventDelegate(OnChangeAutoQuestProcessOn));
			ui_container.GetNGUI<UIToggle>(AUTO_QUEST_PROCESS_OFF).onChange.Add(new EventDelegate(OnChangeAutoQuestProcessOff));

			ui_container.GetNGUI<UIToggle>(AUTO_BUFF_ITEM_ON).onChange.Add(new EventDelegate(OnChangeAutoBuffItemOn));
			ui_container.GetNGUI<UIToggle>(AUTO_BUFF_ITEM_OFF).onChange.Add(new EventDelegate(OnChangeAutoBuffItemOff));

			ui_container.GetNGUI<UIToggle>(FIND_TARGET_HP_MORE).onChange.Add(new EventDelegate(OnChangeFindTargetHpMore));
			ui_container.GetNGUI<UIToggle>(FIND_TARGET_HP_LESS).onChange.Add(new EventDelegate(OnChangeFindTargetHpLess));
			ui_container.GetNGUI<UIToggle>(FIND_TARGET_NEAR).onChange.Add(new EventDelegate(OnChangeFindTargetNear));
			ui_container.GetNGUI<UIToggle>(FIND_TARGET_FAR).onChange.Add(new EventDelegate(OnChangeFindTargetFar));
			ui_container.GetNGUI<UIToggle>(SHOW_ULTIMATE_SKILL_ON).onChange.Add(new EventDelegate(OnChangeShowUltimateSkillOn));
			ui_container.GetNGUI<UIToggle>(SHOW_ULTIMATE_SKILL_OFF).onChange.Add(new EventDelegate(OnChangeShowUltimateSkillOff));

			// Fills the user-number label right away; the handler does not read its parameter,
			// which is why null is passed.
			EventUpdateAccountOption(null);
		}

		// -1 marks both volumes as untouched; OnChangeBgm and OnChangeAudioFx only overwrite them
		// after dirtyFlag has been raised.
		tempbgm = tempsfxsound = -1;

		bgmLabel				= ui_container.GetNGUI<UILabel>(BGM_LABEL);
		audioFxLabel			= ui_container.GetNGUI<UILabel>(AUDIOFX_LABEL);
		camDistanceLabel		= ui_container.GetNGUI<UILabel>(CAMDISTANCE_LABEL);
		battleLabel				= ui_container.GetNGUI<UILabel>(BATTLE_LABEL);
		autoBattleLabel			= ui_container.GetNGUI<UILabel>(AUTO_BATTLE_LABEL);


		// Seeding runs only while dirtyFlag is still false, that is on a first Start not preceded
		// by OnDisable; FirstSettiong also raises FirstCh, which OnEnable depends on.
		if(dirtyFlag==false)
		{
			FirstSettiong();
			First_BattleSettiong();
		}
			
		// Shows the slider position on a 0..100 scale, truncated: a slider at 0.756 shows 75. It
		// runs after seeding, so it reflects GameOption's volumes, or the prefab's slider values
		// when seeding was skipped.
		bgmLabel.text = ((int)((ui_container.GetNGUI<UISlider>(BGM_SLIDER).value) * 100)).ToString();
		audioFxLabel.text = ((int)((ui_container.GetNGUI<UISlider>(AUDIOFX_SLIDER).value) * 100)).ToString();

		// Rounded here instead of truncated: a slider at 0.756 gives 75.6, which camDislablePivot
		// turns into 76.
		float camFOV = ui_container.GetNGUI<UISlider>(CAMDISTANCE_SLIDER).value * 100;
		int camDis = camDislablePivot(camFOV);
		camDistanceLabel.text = camDis.ToString() ;

		

		// Deferred so that callbacks raised while the freshly seeded toggles and sliders settle
		// still see dirtyFlag false; SetDirtyFlag is looked up by this string name, so renaming it
		// needs the string changed too.
		Invoke("SetDirtyFlag", 0.2f);

		// System.Version reports -1 for components missing from the string, so a two-part version
		// such as 1.2 is shown as 1.2.-1.-1, and a string it cannot parse throws here, stopping
		// the rest of Initialize.
		System.Version appVersion = new System.Version( Application.version );
		ui_container.GetNGUI<UILabel>(GAME_VERSION_LABEL).text = string.Format("{0}.{1}.{2}.{3}", appVersion.Major, appVersion.Minor, appVersion.Build, appVersion.Revision);

		// 1. 페이스북 연동 숨기기
		ui_container.GetNGUI<UIButton>(FACEBOOK_BUTTON).gameObject.SetActive(false);
		// The click goes to GoogleLoginButtonClick, which only acts for guest logins; the branch
		// below picks the button text from the same login type.
		ui_container.GetNGUI<UIButton>(GOOGLE_LOGIN_BUTTON).onClick.Add(new EventDelegate(GoogleLoginButtonClick));
		
		// 2. 로그인 유형에 따라 계정 정보(손님 연동하기, 구글 로그인 하기) 설정
		// 3. 여러계정과 연동시 구글 로그인이 모든 문구 비노출, 구글 계정 노출
		if(EntryManager.instance.IsLoginType(EntryManager.LoginType.Guest))
		{
			ui_container.GetNGUI<UILabel>("PanelAccount/Account/GoogleButton/Label").text = CommonMethod.GetLocalText("IDS_Option_Google");
		}
		else if(EntryManager.instance.IsLoginType(EntryManager.LoginType.Google))
		{
			ui_container.GetNGUI<UILabel>("PanelAccount/Account/GoogleButton/Label").text = CommonMethod.GetLocalText("SysMsg_Google_ID_Connect");		
		}
		else
		{
			// Any login type other than Guest and Google hides both the account label and the link
			// button.
			ui_container.GetNGUI<UILabel>("PanelAccount/Account/Label").gameObject.SetActive(false);
			ui_container.GetNGUI<UIButton>(GOOGLE_LOGIN_BUTTON).gameObject.SetActive(false);			
		}


			
		// Asks EntryManager to apply its current push setting once the panel has been built.
		if(EntryManager.instance!=null)	EntryManager.instance.SetCurrentPushSetting();
	}

	/// <summary>
	/// Runs once, from Initialize while dirtyFlag is false. It writes localized text into every
	/// label of the game panel, then seeds each game-panel toggle's startsActive, the two volume
	/// sliders and the camera slider from GameOption, and finally applies the nation-specific
	/// restrictions and raises FirstCh.
	/// </summary>
	void FirstSettiong()
	{	
		// Game Button Text Local 설정
		{
			// 상단 Title Text
			ui_container.GetNGUI<UILabel>("SpriteFrameDeco/Label").text = CommonMethod.GetLocalText("IDS_System_Menu_Option");

			// Menu Button Text
			ui_container.GetNGUI<UILabel>("ToggleGame/Label").text = CommonMethod.GetLocalText("IDS_Option_Category_01");
			// Each toggle label is written twice, once on the toggle and once under its Checked
			// child, so the same text shows whichever state is displayed.
			ui_container.GetNGUI<UILabel>("ToggleGame/Checked/Label").text = CommonMethod.GetLocalText("IDS_Option_Category_01");

			ui_container.GetNGUI<UILabel>("ToggleBattle/Label").text = CommonMethod.GetLocalText("IDS_GuildWar_Attack");
			ui_container.GetNGUI<UILabel>("ToggleBattle/Checked/Label").text = CommonMethod.GetLocalText("IDS_GuildWar_Attack");

			ui_container.GetNGUI<UILabel>("ToggleInfo/Label").text = CommonMethod.GetLocalText("IDS_System_Chat_Title_009");
			ui_container.GetNGUI<UILabel>("ToggleInfo/Checked/Label").text = CommonMethod.GetLocalText("IDS_System_Chat_Title_009");

			ui_container.GetNGUI<UILabel>("ToggleAccount/Label").text = CommonMethod.GetLocalText("IDS_Option_Category_03");
			ui_container.GetNGUI<UILabel>("ToggleAccount/Checked/Label").text = CommonMethod.GetLocalText("IDS_Option_Category_03");

			// Panel Button Text
			ui_container.GetNGUI<UILabel>("PanelGame/Graphics/Label").text					= CommonMethod.GetLocalText("IDS_Option_Graphic");

			ui_container.GetNGUI<UILabel>("PanelGame/Graphics/Low/GraphicsLowToggle/Label").text			= CommonMethod.GetLocalText("IDS_Option_Graphic_Button_01");
			ui_container.GetNGUI<UILabel>("PanelGame/Graphics/Low/GraphicsLowToggle/Checked/Label").text	= CommonMethod.GetLocalText("IDS_Option_Graphic_Button_01");

			ui_container.GetNGUI<UILabel>("PanelGame/Graphics/Middle/GraphicsMiddleToggle/Label").text			= CommonMethod.GetLocalText("IDS_Option_Graphic_Button_02");
			ui_container.GetNGUI<UILabel>("PanelGame/Graphics/Middle/GraphicsMiddleToggle/Checked/Label").text	= CommonMethod.GetLocalText("IDS_Option_Graphic_Button_02");

			ui_container.GetNGUI<UILabel>("PanelGame/Graphics/High/GraphicsHighToggle/Label").text			= CommonMethod.GetLocalText("IDS_Option_Graphic_Button_03");
			ui_container.GetNGUI<UILabel>("PanelGame/Graphics/High/GraphicsHighToggle/Checked/Label").text	= CommonMethod.GetLocalText("IDS_Option_Graphic_Button_03");

			ui_container.GetNGUI<UILabel>("PanelGame/Resolution/Label").text							= CommonMethod.GetLocalText("IDS_Option_Graphic_Button_04");

			ui_container.GetNGUI<UILabel>("PanelGame/Resolution/Low/ResolutionLowToggle/Label").text	= CommonMethod.GetLocalText("IDS_Option_Graphic_Button_01");
			ui_container.GetNGUI<UILabel>("PanelGame/Resolution/Low/ResolutionLowToggle/Checked/Label").text = CommonMethod.GetLocalText("IDS_Option_Graphic_Button_01");

			ui_container.GetNGUI<UILabel>("PanelGame/Resolution/Middle/ResolutionMiddleToggle/Label").text = CommonMethod.GetLocalText("IDS_Option_Graphic_Button_02");
			ui_container.GetNGUI<UILabel>("PanelGame/Resolution/Middle/ResolutionMiddleToggle/Checked/Label").text = CommonMethod.GetLocalText("IDS_Option_Graphic_Button_02");

			ui_container.GetNGUI<UILabel>("PanelGame/Resolution/High/ResolutionHighToggle/Label").text = CommonMethod.GetLocalText("IDS_Option_Graphic_Button_03");
			ui_container.GetNGUI<UILabel>("PanelGame/Resolution/High/ResolutionHighToggle/Checked/Label").text = CommonMethod.GetLocalText("IDS_Option_Graphic_Button_03");

			ui_container.GetNGUI<UILabel>("PanelGame/Effect/Label").text = CommonMethod.GetLocalText("IDS_Option_Game_Effect1");

			ui_container.GetNGUI<UILabel>("PanelGame/Effect/Low/EffectLowToggle/Label").text = CommonMethod.GetLocalText("IDS_Option_Game_Effect2");
			ui_container.GetNGUI<UILabel>("PanelGame/Effect/Low/EffectLowToggle/Checked/Label").text = CommonMethod.GetLocalText("IDS_Option_Game_Effect2");

			ui_container.GetNGUI<UILabel>("PanelGame/Effect/Middle/EffectMiddleToggle/Label").text = CommonMethod.GetLocalText("IDS_Option_Game_Effect3");
			ui_container.GetNGUI<UILabel>("PanelGame/Effect/Middle/EffectMiddleToggle/Checked/Label").text = CommonMethod.GetLocalText("IDS_Option_Game_Effect3");

			ui_container.GetNGUI<UILabel>("PanelGame/Effect/High/EffectHighToggle/Label").text = CommonMethod.GetLocalText("IDS_Option_Game_Effect4");
			ui_container.GetNGUI<UILabel>("PanelGame/Effect/High/EffectHighToggle/Checked/Label").text = CommonMethod.GetLocalText("IDS_Option_Game_Effect4");

			// 길드 공격 스킬 연출 효과 ui 설정
			ui_container.GetNGUI<UILabel>("PanelGame/Effect/Guild/EffectGuildToggle/Label").text = CommonMethod.GetLocalText("IDS_Option_Game_Effect5");
			ui_container.GetNGUI<UILabel>("PanelGame/Effect/Guild/EffectGuildToggle/Checked/Label").text = CommonMethod.GetLocalText("IDS_Option_Game_Effect5");


			ui_container.GetNGUI<UILabel>("PanelGame/ShowUltimateSkill/Label").text						= CommonMethod.GetLocalText("IDS_Ultimate_Skill_effect");
			ui_container.GetNGUI<UILabel>("PanelGame/ShowUltimateSkill/Off/ShowUltimateSkillOff/Label").text = CommonMethod.GetLocalText("IDS_Option_Off_01");
			ui_container.GetNGUI<UILabel>("PanelGame/ShowUltimateSkill/Off/ShowUltimateSkillOff/Checked/Label").text = CommonMethod.GetLocalText("IDS_Option_Off_01");

			ui_container.GetNGUI<UILabel>("PanelGame/ShowUltimateSkill/On/ShowUltimateSkillOn/Label").text = CommonMethod.GetLocalText("IDS_Option_on_1");
			ui_container.GetNGUI<UILabel>("PanelGame/ShowUltimateSkill/On/ShowUltimateSkillOn/Checked/Label").text = CommonMethod.GetLocalText("IDS_Option_on_1");

			//HDR ON OFF UI
			ui_container.GetNGUI<UILabel>("PanelGame/HDR/Label").text = CommonMethod.GetLocalText("SysMsg_Option_HDR_msg");
			ui_container.GetNGUI<UILabel>("PanelGame/HDR/Off/HDROffToggle/Label").text = CommonMethod.GetLocalText("IDS_Option_Off_01");
			ui_container.GetNGUI<UILabel>("PanelGame/HDR/Off/HDROffToggle/Checked/Label").text = CommonMethod.GetLocalText("IDS_Option_Off_01");
			ui_container.GetNGUI<UILabel>("PanelGame/HDR/On/HDROnToggle/Label").text = CommonMethod.GetLocalText("IDS_Option_on_1");
			ui_container.GetNGUI<UILabel>("PanelGame/HDR/On/HDROnToggle/Checked/Label").text = CommonMethod.GetLocalText("IDS_Option_on_1");

			ui_container.GetNGUI<UILabel>("PanelGame/BGM/Label").text						= CommonMethod.GetLocalText("IDS_Option_Bgm");
			ui_container.GetNGUI<UILabel>("PanelGame/AudioFx/Label").text					= CommonMethod.GetLocalText("IDS_Option_fx");
			ui_container.GetNGUI<UILabel>("PanelGame/CamDistance/Label").text				= CommonMethod.GetLocalText("SysMsg_Option_CameraDistance");


			ui_container.GetNGUI<UILabel>("PanelGame/Sight/Label").text						= CommonMethod.GetLocalText("SysMsg_Option_Visualrange");

			ui_container.GetNGUI<UILabel>("PanelGame/Sight/Low/SightLowToggle/Label").text = CommonMethod.GetLocalText("IDS_Option_Graphic_Button_05");
			ui_container.GetNGUI<UILabel>("PanelGame/Sight/Low/SightLowToggle/Checked/Label").text = CommonMethod.GetLocalText("IDS_Option_Graphic_Button_05");

			ui_container.GetNGUI<UILabel>("PanelGame/Sight/Middle/SightMiddleToggle/Label").text = CommonMethod.GetLocalText("IDS_Option_Graphic_Button_06");
			ui_container.GetNGUI<UILabel>("PanelGame/Sight/Middle/SightMiddleToggle/Checked/Label").text = CommonMethod.GetLocalText("IDS_Option_Graphic_Button_06");

			ui_container.GetNGUI<UILabel>("PanelGame/Sight/High/SightHighToggle/Label").text = CommonMethod.GetLocalText("IDS_Option_Graphic_Button_07");
			ui_container.GetNGUI<UILabel>("PanelGame/Sight/High/SightHighToggle/Checked/Label").text = CommonMethod.GetLocalText("IDS_Option_Graphic_Button_07");

			ui_container.GetNGUI<UILabel>("PanelGame/VisibleWing/Label").text				= CommonMethod.GetLocalText("IDS_Option_Game_Wing");

			ui_container.GetNGUI<UILabel>("PanelGame/VisibleWing/Off/WingOff/Label").text			= CommonMethod.GetLocalText("IDS_Option_Off_01");
			ui_container.GetNGUI<UILabel>("PanelGame/VisibleWing/Off/WingOff/Checked/Label").text	= CommonMethod.GetLocalText("IDS_Option_Off_01");

			// The wing toggles reuse the effect texts: Mine shows IDS_Option_Game_Effect3 and All
			// shows IDS_Option_Game_Effect2, the same keys as the Middle and Low effect toggles.
			ui_container.GetNGUI<UILabel>("PanelGame/VisibleWing/Mine/WingMine/Label").text			= CommonMethod.GetLocalText("IDS_Option_Game_Effect3");
			ui_container.GetNGUI<UILabel>("PanelGame/VisibleWing/Mine/WingMine/Checked/Label").text	= CommonMethod.GetLocalText("IDS_Option_Game_Effect3");

			ui_container.GetNGUI<UILabel>("PanelGame/VisibleWing/All/WingAll/Label").text			= CommonMethod.GetLocalText("IDS_Option_Game_Effect2");
			ui_container.GetNGUI<UILabel>("PanelGame/VisibleWing/All/WingAll/Checked/Label").text	= CommonMethod.GetLocalText("IDS_Option_Game_Effect2");

			ui_container.GetNGUI<UILabel>("PanelGame/Shadow/Label").text					= CommonMethod.GetLocalText("SysMsg_Option_Show_Shadow");

			ui_container.GetNGUI<UILabel>("PanelGame/Shadow/Off/ShadowOffToggle/Label").text = CommonMethod.GetLocalText("IDS_Option_Off_01");
			ui_container.GetNGUI<UILabel>("PanelGame/Shadow/Off/ShadowOffToggle/Checked/Label").text = CommonMethod.GetLocalText("IDS_Option_Off_01");

			ui_container.GetNGUI<UILabel>("PanelGame/Shadow/On/ShadowOnToggle/Label").text = CommonMethod.GetLocalText("IDS_Option_on_1");
			ui_container.GetNGUI<UILabel>("PanelGame/Shadow/On/ShadowOnToggle/Checked/Label").text = CommonMethod.GetLocalText("IDS_Option_on_1");

			// 푸시 관련
			ui_container.GetNGUI<UILabel>("PanelGame/PushAndSMS/Label").text				 = CommonMethod.GetLocalText("IDS_Option_Push");

			ui_container.GetNGUI<UILabel>("PanelGame/PushAndSMS/Off/PushSmsOffToggle/Label").text			= CommonMethod.GetLocalText("IDS_Option_Reject");
			ui_container.GetNGUI<UILabel>("PanelGame/PushAndSMS/Off/PushSmsOffToggle/Checked/Label").text	= CommonMethod.GetLocalText("IDS_Option_Reject");

			ui_container.GetNGUI<UILabel>("PanelGame/PushAndSMS/On/PushSmsOnToggle/Label").text			= CommonMethod.GetLocalText("IDS_Option_Allow");
			ui_container.GetNGUI<UILabel>("PanelGame/PushAndSMS/On/PushSmsOnToggle/Checked/Label").text	= CommonMethod.GetLocalText("IDS_Option_Allow");

			// 자동 파티 설정 메뉴 ui
			ui_container.GetNGUI<UILabel>("PanelGame/AutoParty/Label").text = CommonMethod.GetLocalText("IDS_MMO_Btn_AutoMatching");

			ui_container.GetNGUI<UILabel>("PanelGame/AutoParty/Off/AutoPartyOffToggle/Label").text			= CommonMethod.GetLocalText("IDS_Option_Reject");
			ui_container.GetNGUI<UILabel>("PanelGame/AutoParty/Off/AutoPartyOffToggle/Checked/Label").text	= CommonMethod.GetLocalText("IDS_Option_Reject");

			ui_container.GetNGUI<UILabel>("PanelGame/AutoParty/On/AutoPartyOnToggle/Label").text			= CommonMethod.GetLocalText("IDS_Option_Allow");
			ui_container.GetNGUI<UILabel>("PanelGame/AutoParty/On/AutoPartyOnToggle/Checked/Label").text	= CommonMethod.GetLocalText("IDS_Option_Allow");

			ui_container.GetNGUI<UILabel>("PanelGame/Vibration/Label").text				= CommonMethod.GetLocalText("IDS_Option_Vibrate");
			ui_container.GetNGUI<UILabel>("PanelGame/Vibration/Off/VibrationOffToggle/Label").text			= CommonMethod.GetLocalText("IDS_Option_Off");
			ui_container.GetNGUI<UILabel>("PanelGame/Vibration/Off/VibrationOffToggle/Checked/Label").text	= CommonMethod.GetLocalText("IDS_Option_Off");
			ui_container.GetNGUI<UILabel>("PanelGame/Vibration/On/VibrationOnToggle/Label").text				= CommonMethod.GetLocalText("IDS_Option_On");
			ui_container.GetNGUI<UILabel>("PanelGame/Vibration/On/VibrationOnToggle/Checked/Label").text		= CommonMethod.GetLocalText("IDS_Option_On");


			ui_container.GetNGUI<UILabel>("PanelGame/Invitation/Label").text				= CommonMethod.GetLocalText("SysMsg_Option_invite_msg");
			ui_container.GetNGUI<UILabel>("PanelGame/Invitation/Off/InvitationOffToggle/Label").text			= CommonMethod.GetLocalText("IDS_Option_Reject");
			ui_container.GetNGUI<UILabel>("PanelGame/Invitation/Off/InvitationOffToggle/Checked/Label").text	= CommonMethod.GetLocalText("IDS_Option_Reject");

			ui_container.GetNGUI<UILabel>("PanelGame/Invitation/On/InvitationOnToggle/Label").text			= CommonMethod.GetLocalText("IDS_Option_Allow");
			ui_container.GetNGUI<UILabel>("PanelGame/Invitation/On/InvitationOnToggle/Checked/Label").text	= CommonMethod.GetLocalText("IDS_Option_Allow");
			
			ui_container.GetNGUI<UILabel>("PanelGame/Tutorial/Label").text					= CommonMethod.GetLocalText("IDS_Option_tutorial_1");
			ui_container.GetNGUI<UILabel>("PanelGame/Tutorial/TutorialButton/Label").text	= CommonMethod.GetLocalText("IDS_Option_tutorial_1");
		}
		

		{
			// startsActive is the state a UIToggle takes when it starts, so these writes set the
			// initial check marks. Values 0, 1 and 2 check low, middle and high respectively; any
			// other value leaves all three as the prefab set them.
			switch(GameOption.instance.Grpahics_option)
			{
			case 0:
				ui_container.GetNGUI<UIToggle>(GRAPHICS_HIGH).startsActive	= false;
				ui_container.GetNGUI<UIToggle>(GRAPHICS_MIDDLE).startsActive = false;
				ui_container.GetNGUI<UIToggle>(GRAPHICS_LOW).startsActive	= true;
				break;
			case 1:
				ui_container.GetNGUI<UIToggle>(GRAPHICS_HIGH).startsActive	= false;
				ui_container.GetNGUI<UIToggle>(GRAPHICS_MIDDLE).startsActive = true;
				ui_container.GetNGUI<UIToggle>(GRAPHICS_LOW).startsActive	= false;
				break;
			case 2:
				ui_container.GetNGUI<UIToggle>(GRAPHICS_HIGH).startsActive	= true;
				ui_container.GetNGUI<UIToggle>(GRAPHICS_MIDDLE).startsActive = false;
				ui_container.GetNGUI<UIToggle>(GRAPHICS_LOW).startsActive	= false;
				break;
			}
		}

		//HDR ON OFF 설정
		{
			// HDR has only two states, so the if/else always checks exactly one of the pair.
			if(GameOption.instance.isHDR == false)
			{
				ui_container.GetNGUI<UIToggle>(HDR_OFF).startsActive = true;
				ui_container.GetNGUI<UIToggle>(HDR_ON).startsActive = false;
			}
			else
			{
				ui_container.GetNGUI<UIToggle>(HDR_OFF).startsActive = false;
				ui_container.GetNGUI<UIToggle>(HDR_ON).startsActive = true;
			}
		}

		{
			// resolution_num uses the same 0..2 indices that the OnChangeResolution handlers pass
			// to SetResolution.
			switch(GameOption.instance.resolution_num)
			{
			case 0:
				ui_container.GetNGUI<UIToggle>(RESOLUTION_LOW).startsActive = true;
				ui_container.GetNGUI<UIToggle>(RESOLUTION_MIDDLE).startsActive = false;
				ui_container.GetNGUI<UIToggle>(RESOLUTION_HIGH).startsActive = false;
				break;
				
			case 1:
				ui_container.GetNGUI<UIToggle>(RESOLUTION_LOW).startsActive = false;
				ui_container.GetNGUI<UIToggle>(RESOLUTION_MIDDLE).startsActive = true;
				ui_container.GetNGUI<UIToggle>(RESOLUTION_HIGH).startsActive = false;
				break;
				
			case 2:
				ui_container.GetNGUI<UIToggle>(RESOLUTION_LOW).startsActive = false;
				ui_container.GetNGUI<UIToggle>(RESOLUTION_MIDDLE).startsActive = false;
				ui_container.GetNGUI<UIToggle>(RESOLUTION_HIGH).startsActive = true;
				break;
			}
		}

		{
			// maxPlayer_step 0..2 seeds the sight toggles with the same indices the OnChangeSight
			// handlers pass to SetMaxPlayer.
			switch(GameOption.instance.maxPlayer_step)
			{
			case 0:
				ui_container.GetNGUI<UIToggle>(SIGHT_LOW).startsActive = true;
				ui_container.GetNGUI<UIToggle>(SIGHT_MIDDLE).startsActive = false;
				ui_container.GetNGUI<UIToggle>(SIGHT_HIGH).startsActive = false;
				break;
				
			case 1:
				ui_container.GetNGUI<UIToggle>(SIGHT_LOW).startsActive = false;
				ui_container.GetNGUI<UIToggle>(SIGHT_MIDDLE).startsActive = true;
				ui_container.GetNGUI<UIToggle>(SIGHT_HIGH).startsActive = false;
				break;
				
			case 2:
				ui_container.GetNGUI<UIToggle>(SIGHT_LOW).startsActive = false;
				ui_container.GetNGUI<UIToggle>(SIGHT_MIDDLE).startsActive = false;
				ui_container.GetNGUI<UIToggle>(SIGHT_HIGH).startsActive = true;
				break;
			}
		}

		{

			// Shadow_option 0 checks Off and 1 checks On, matching the values OnChangeShadowOff
			// and OnChangeShadowOn pass to SetShadow; other values leave both untouched.
			switch(GameOption.instance.Shadow_option)
			{

			case 0:
				ui_container.GetNGUI<UIToggle>(SHADOW_OFF).startsActive = true;
				ui_container.GetNGUI<UIToggle>(SHADOW_ON).startsActive = false;
				break;
				
			case 1:
				ui_container.GetNGUI<UIToggle>(SHADOW_OFF).startsActive = false;
				ui_container.GetNGUI<UIToggle>(SHADOW_ON).startsActive = true;;
				break;
			}
		}

		{
			// The auto-battle and battle type toggles live on the battle panel but are seeded
			// here, from autoBattleType and BattleType, with 0 for type A and 1 for type B.
			switch(GameOption.instance.autoBattleType)
			{
			case 0:
				ui_container.GetNGUI<UIToggle>(AUTO_BATTLE_TYPE_A).startsActive = true;
				ui_container.GetNGUI<UIToggle>(AUTO_BATTLE_TYPE_B).startsActive = false;
				break;
			case 1:
				ui_container.GetNGUI<UIToggle>(AUTO_BATTLE_TYPE_A).startsActive = false;
				ui_container.GetNGUI<UIToggle>(AUTO_BATTLE_TYPE_B).startsActive = true;
				break;
			}
		}

		{
			switch(GameOption.instance.BattleType)
			{
			case 0:
				ui_container.GetNGUI<UIToggle>(BATTLE_TYPE_A).startsActive = true;
				ui_container.GetNGUI<UIToggle>(BATTLE_TYPE_B).startsActive = false;
				break;
			case 1:
				ui_container.GetNGUI<UIToggle>(BATTLE_TYPE_A).startsActive = false;
				ui_container.GetNGUI<UIToggle>(BATTLE_TYPE_B).startsActive = true;
				break;
			}
		}

		{
			// All four are cleared first so at most one ends up checked; ALL, LOCAL and PARTY map
			// onto the Low, Middle and High toggles, and a draw type outside the four cases leaves
			// none checked.
			ui_container.GetNGUI<UIToggle>(EFFECT_LOW).startsActive = false;
			ui_container.GetNGUI<UIToggle>(EFFECT_MIDDLE).startsActive = false;
			ui_container.GetNGUI<UIToggle>(EFFECT_HIGH).startsActive = false;
			ui_container.GetNGUI<UIToggle>(EFFECT_DRAW_GUILD).startsActive = false;
			switch((EffectDrawType)GameOption.instance.GetEffectDrawType())
			{
			case EffectDrawType.ALL:
				ui_container.GetNGUI<UIToggle>(EFFECT_LOW).startsActive = true;
				break;
			case EffectDrawType.LOCAL:
				ui_container.GetNGUI<UIToggle>(EFFECT_MIDDLE).startsActive = true;
				break;
			case EffectDrawType.PARTY:
				ui_container.GetNGUI<UIToggle>(EFFECT_HIGH).startsActive = true;
				break;
			case EffectDrawType.GUILD:
				ui_container.GetNGUI<UIToggle>(EFFECT_DRAW_GUILD).startsActive = true;
				break;
			}
		}
		
		{
			if(false == GameOption.instance.invitation)
			{
				ui_container.GetNGUI<UIToggle>(INVITATION_OFF).startsActive = true;
				ui_container.GetNGUI<UIToggle>(INVITATION_ON).startsActive = false;
			}
			else
			{
				ui_container.GetNGUI<UIToggle>(INVITATION_OFF).startsActive = false;
				ui_container.GetNGUI<UIToggle>(INVITATION_ON).startsActive = true;
			}
		}

		{
			if(false == GameOption.instance.vibration)
			{
				ui_container.GetNGUI<UIToggle>(VIBRATION_OFF).startsActive = true;
				ui_container.GetNGUI<UIToggle>(VIBRATION_ON).startsActive = false;
			}
			else
			{
				ui_container.GetNGUI<UIToggle>(VIBRATION_OFF).startsActive = false;
				ui_container.GetNGUI<UIToggle>(VIBRATION_ON).startsActive = true;
			}
		}

		{
			// visibleWing 0, 1 and 2 check Off, Mine and All, the same numbers the wing handlers
			// pass to SetVisibleWing.
			switch(GameOption.instance.visibleWing)
			{
			case 0:
				ui_container.GetNGUI<UIToggle>(VISIBLE_WING_OFF).startsActive = true;
				ui_container.GetNGUI<UIToggle>(VISIBLE_WING_MINE).startsActive = false;
				ui_container.GetNGUI<UIToggle>(VISIBLE_WING_ALL).startsActive = false;
				break;
				
			case 1:
				ui_container.GetNGUI<UIToggle>(VISIBLE_WING_OFF).startsActive = false;
				ui_container.GetNGUI<UIToggle>(VISIBLE_WING_MINE).startsActive = true;
				ui_container.GetNGUI<UIToggle>(VISIBLE_WING_ALL).startsActive = false;
				break;
				
			case 2:
				ui_container.GetNGUI<UIToggle>(VISIBLE_WING_OFF).startsActive = false;
				ui_container.GetNGUI<UIToggle>(VISIBLE_WING_MINE).startsActive = false;
				ui_container.GetNGUI<UIToggle>(VISIBLE_WING_ALL).startsActive = true;
				break;
			}
		}

		{

			// The push state is read from PlayerPrefs through GameOption rather than from a
			// GameOption field; with no stored value the default of true checks On.
			if(GameOption.GetPlayerPrefToBool(E_OptionKeyName.PUSH.ToString(), true))
			{
				ui_container.GetNGUI<UIToggle>(PUSH_SMS_ON).startsActive = true;
				ui_container.GetNGUI<UIToggle>(PUSH_SMS_OFF).startsActive = false;
			}
			else
			{
				ui_container.GetNGUI<UIToggle>(PUSH_SMS_ON).startsActive = false;
				ui_container.GetNGUI<UIToggle>(PUSH_SMS_OFF).startsActive = true;
			}
		}

		// 자동파티 수락여부 on/off
		{
			// Auto-party acceptance is seeded from isAutoParty; OnChangeAutoPartyOn and
			// OnChangeAutoPartyOff write it back.
			if(GameOption.instance.isAutoParty)
			{
				ui_container.GetNGUI<UIToggle>(AUTO_PARTY_ON).startsActive = true;
				ui_container.GetNGUI<UIToggle>(AUTO_PARTY_OFF).startsActive = false;
			}
			else
			{
				ui_container.GetNGUI<UIToggle>(AUTO_PARTY_ON).startsActive = false;
				ui_container.GetNGUI<UIToggle>(AUTO_PARTY_OFF).startsActive = true;
			}
		}


		// Assigning these while dirtyFlag is false keeps the slider handlers from recording temp
		// values or moving the camera. The camera value is stored in slider units, 0.01 per point
		// of GetChangeCameraDis's result.
		ui_container.GetNGUI<UISlider>(BGM_SLIDER).value = GameOption.instance.GetBGMVolume();
		ui_container.GetNGUI<UISlider>(AUDIOFX_SLIDER).value = GameOption.instance.GetSFXVolume();
		ui_container.GetNGUI<UISlider>(CAMDISTANCE_SLIDER).value = GameOption.instance.GetChangeCameraDis(GameOption.instance.GetCameraFOV()) * .01f;

		// 궁극기 사용 시 전체 화면으로 보여줄 여부
		{
			// Both are cleared, then exactly one is set from isShowUltimateSkill, the same
			// clear-then-choose pattern used for the effect toggles.
			ui_container.GetNGUI<UIToggle>(SHOW_ULTIMATE_SKILL_ON).startsActive = false;
			ui_container.GetNGUI<UIToggle>(SHOW_ULTIMATE_SKILL_OFF).startsActive = false;
			if(GameOption.instance.isShowUltimateSkill)
			{
				ui_container.GetNGUI<UIToggle>(SHOW_ULTIMATE_SKILL_ON).startsActive = true;
			}
			else
			{
				ui_container.GetNGUI<UIToggle>(SHOW_ULTIMATE_SKILL_OFF).startsActive = true;
			}
		}

		// 자동 수행 도우미
		{
			if(GameOption.instance.isAutoQuestProcess)
			{
				ui_container.GetNGUI<UIToggle>(AUTO_QUEST_PROCESS_ON).startsActive = true;
				ui_container.GetNGUI<UIToggle>(AUTO_QUEST_PROCESS_OFF).startsActive = false;
			}
			else
			{
				ui_container.GetNGUI<UIToggle>(AUTO_QUEST_PROCESS_ON).startsActive = false;
				ui_container.GetNGUI<UIToggle>(AUTO_QUEST_PROCESS_OFF).startsActive = true;
			}
		}

		string nation = GameOption.instance.GetConfigedNationCode();

		// For the cn nation code the push toggle components are turned off and both check sprites
		// hidden, so neither push option shows as chosen; the personal-data button is disabled and
		// its label greyed. The startsActive seeding above has already run for these toggles.
		if (nation == "cn")
		{
			ui_container.GetNGUI<UIToggle>(PUSH_SMS_ON).enabled = false;
			ui_container.GetNGUI<UIToggle>(PUSH_SMS_OFF).enabled = false;
			ui_container.GetNGUI<UISprite>("PushSmsOnToggle/Checked").gameObject.SetActive(false);
			ui_container.GetNGUI<UISprite>("PushSmsOffToggle/Checked").gameObject.SetActive(false);
			ui_container.GetNGUI<UIButton>(PERSONAL_BUTTON).enabled = false;
			ui_container.GetNGUI<UILabel>("PersonalButton/Label").color = Color.gray;
		}

		FirstCh = true;
	}

	/// <summary>
	/// Called once from Initialize; that first call, with battleFlag false, fills the battle-panel
	/// labels and seeds its sliders and toggles. Each later call takes the tutorial path instead:
	/// the first one after an OnEnable only sets toggleFlag, and calls after that, while a
	/// TutorialManager exists, may switch BattleType from 0 to B and then advance the tutorial by
	/// one step.
	/// </summary>
	public void First_BattleSettiong()
	{
		if(battleFlag)
		{
			if(toggleFlag)
			{
				if(TutorialManager.instance != null)
				{
					// During the tutorial, a hunt-mode setting (0) is switched to type B.
					// OnBattleTypeB only acts when dirtyFlag is set and the B toggle is checked, so
					// the toggle is checked first, and startsActive is also set for its next start.
					if(TutorialManager.instance.IsTutorial() && GameOption.instance.BattleType.Equals(0))
					{
						ui_container.GetNGUI<UIToggle>(BATTLE_TYPE_B).value = true;
						OnBattleTypeB();
						
						ui_container.GetNGUI<UIToggle>(BATTLE_TYPE_A).startsActive = false;
						ui_container.GetNGUI<UIToggle>(BATTLE_TYPE_B).startsActive = true;
					}
					
					// Runs whether or not the branch above switched the battle type, as long as
					// toggleFlag was already set.
					TutorialManager.instance.TouchTutorialNextStep();
				}
			}
			
			// Set after the check, so the call that follows each OnEnable never advances the
			// tutorial itself.
			toggleFlag = true;
		}
		else
		{
			battleFlag = true;

			// Battle Button Text Local 설정
			{
				ui_container.GetNGUI<UILabel>("PanelBattle/Battle/Label").text					= CommonMethod.GetLocalText("IDS_Option_Game_AutoUsePotion");

				ui_container.GetNGUI<UILabel>("PanelBattle/AutoBattle/Label").text				= CommonMethod.GetLocalText("IDS_Option_Game_AutoUsedistance");

				ui_container.GetNGUI<UILabel>("PanelBattle/AutoTalisman/AutoTalismanTitleLabel").text = CommonMethod.GetLocalText("SysMsg_Option_AutoCharm");
				ui_container.GetNGUI<UILabel>("PanelBattle/AutoTalisman/Off/AutoTalismanOffToggle/Label_Title").text			= CommonMethod.GetLocalText("IDS_Option_Off_01");
				ui_container.GetNGUI<UILabel>("PanelBattle/AutoTalisman/Off/AutoTalismanOffToggle/Checked/Label_Title").text	= CommonMethod.GetLocalText("IDS_Option_Off_01");
				ui_container.GetNGUI<UILabel>("PanelBattle/AutoTalisman/On/AutoTalismanOnToggle/Label_Title").text				= CommonMethod.GetLocalText("IDS_Option_on_1");
				ui_container.GetNGUI<UILabel>("PanelBattle/AutoTalisman/On/AutoTalismanOnToggle/Checked/Label_Title").text	= CommonMethod.GetLocalText("IDS_Option_on_1");

				ui_container.GetNGUI<UILabel>("PanelBattle/AutoType/Label").text														= CommonMethod.GetLocalText("IDS_Option_Game_AutoType1");

				ui_container.GetNGUI<UILabel>("PanelBattle/AutoType/Type_A/AutoBattleTypeAToggle/Label_Title").text			= CommonMethod.GetLocalText("IDS_Option_Game_AutoType2");
				ui_container.GetNGUI<UILabel>("PanelBattle/AutoType/Type_A/AutoBattleTypeAToggle/Checked/Label_Title").text	= CommonMethod.GetLocalText("IDS_Option_Game_AutoType2");

				ui_container.GetNGUI<UILabel>("PanelBattle/AutoType/Type_B/AutoBattleTypeBToggle/Label_Title").text				= CommonMethod.GetLocalText("IDS_Option_Game_AutoType3");
				ui_container.GetNGUI<UILabel>("PanelBattle/AutoType/Type_B/AutoBattleTypeBToggle/Checked/Label_Title").text	= CommonMethod.GetLocalText("IDS_Option_Game_AutoType3");


				ui_container.GetNGUI<UILabel>("PanelBattle/BattleType/Label").text														= CommonMethod.GetLocalText("IDS_Option_AutoQuest_Title");

				ui_container.GetNGUI<UILabel>("PanelBattle/BattleType/Type_A/BattleTypeAToggle/Label_Title").text			= CommonMethod.GetLocalText("IDS_Option_AutoQuest_Hunt");
				ui_container.GetNGUI<UILabel>("PanelBattle/BattleType/Type_A/BattleTypeAToggle/Checked/Label_Title").text	= CommonMethod.GetLocalText("IDS_Option_AutoQuest_Hunt");

				ui_container.GetNGUI<UILabel>("PanelBattle/BattleType/Type_B/BattleTypeBToggle/Label_Title").text				= CommonMethod.GetLocalText("IDS_Option_AutoQuest_End");
				ui_container.GetNGUI<UILabel>("PanelBattle/BattleType/Type_B/BattleTypeBToggle/Checked/Label_Title").text	= CommonMethod.GetLocalText("IDS_Option_AutoQuest_End");

				ui_container.GetNGUI<UILabel>("PanelBattle/QuestMonsterFind/Label").text													= CommonMethod.GetLocalText("IDS_Option_QuestMonster");
				ui_container.GetNGUI<UILabel>("PanelBattle/QuestMonsterFind/Off/QuestMonsterFindOff/Label_Title").text			= CommonMethod.GetLocalText("IDS_Option_Off_01");
				ui_container.GetNGUI<UILabel>("PanelBattle/QuestMonsterFind/Off/QuestMonsterFindOff/Checked/Label_Title").text	= CommonMethod.GetLocalText("IDS_Option_Off_01");
				ui_container.GetNGUI<UILabel>("PanelBattle/QuestMonsterFind/On/QuestMonsterFindOn/Label_Title").text			= CommonMethod.GetLocalText("IDS_Option_on_1");
				ui_container.GetNGUI<UILabel>("PanelBattle/QuestMonsterFind/On/QuestMonsterFindOn/Checked/Label_Title").text	= CommonMethod.GetLocalText("IDS_Option_on_1");

				// 포획---start
				ui_container.GetNGUI<UILabel>("PanelBattle/BattleCatch/Label").text														= CommonMethod.GetLocalText("IDS_Option_grab");
				ui_container.GetNGUI<UILabel>("PanelBattle/BattleCatch/Off/BattleCatchOff/Label_Title").text							= CommonMethod.GetLocalText("IDS_Option_grab_off");
				ui_container.GetNGUI<UILabel>("PanelBattle/BattleCatch/Off/BattleCatchOff/Checked/Label_Title").text					= CommonMethod.GetLocalText("IDS_Option_grab_off");
				ui_container.GetNGUI<UILabel>("PanelBattle/BattleCatch/On/BattleCatchOn/Label_Title").text								= CommonMethod.GetLocalText("IDS_Option_grab_on");
				ui_container.GetNGUI<UILabel>("PanelBattle/BattleCatch/On/BattleCatchOn/Checked/Label_Title").text						= CommonMethod.GetLocalText("IDS_Option_grab_on");
				// 포획---end

				ui_container.GetNGUI<UILabel>("PanelBattle/AutoQuestScroll/Label").text													= CommonMethod.GetLocalText("IDS_Option_Scoll_Auto"); // 열거 스크롤 자동 수행
				ui_container.GetNGUI<UILabel>("PanelBattle/AutoQuestScroll/Off/AutoQuestScrollOff/Label_Title").text					= CommonMethod.GetLocalText("IDS_Option_Off_01");
				ui_container.GetNGUI<UILabel>("PanelBattle/AutoQuestScroll/Off/AutoQuestScrollOff/Checked/Label_Title").text			= CommonMethod.GetLocalText("IDS_Option_Off_01");
				ui_container.GetNGUI<UILabel>("PanelBattle/AutoQuestScroll/On/AutoQuestScrollOn/Label_Title").text						= CommonMethod.GetLocalText("IDS_Option_on_1");
				ui_container.GetNGUI<UILabel>("PanelBattle/AutoQuestScroll/On/AutoQuestScrollOn/Checked/Label_Title").text				= CommonMethod.GetLocalText("IDS_Option_on_1");

				ui_container.GetNGUI<UILabel>("PanelBattle/AutoQuestProcess/Label").text												= CommonMethod.GetLocalText("IDS_Option_FullAutoQuest_Title"); // 자동 수행 도우미
				ui_container.GetNGUI<UILabel>("PanelBattle/AutoQuestProcess/Off/AutoQuestProcessOff/Label_Title").text					= CommonMethod.GetLocalText("IDS_Option_Off_01");
				ui_container.GetNGUI<UILabel>("PanelBattle/AutoQuestProcess/Off/AutoQuestProcessOff/Checked/Label_Title").text			= CommonMethod.GetLocalText("IDS_Option_Off_01");
				ui_container.GetNGUI<UILabel>("PanelBattle/AutoQuestProcess/On/AutoQuestProcessOn/Label_Title").text					= CommonMethod.GetLocalText("IDS_Option_on_1");
				ui_container.GetNGUI<UILabel>("PanelBattle/AutoQuestProcess/On/AutoQuestProcessOn/Checked/Label_Title").text			= CommonMethod.GetLocalText("IDS_Option_on_1");

				// 버프물약 ui 설정
				ui_container.GetNGUI<UILabel>("PanelBattle/AutoBuffItem/Label").text															= CommonMethod.GetLocalText("IDS_AutoBuffItem_Button"); // 버프물약 자동 사용
				ui_container.GetNGUI<UILabel>("PanelBattle/AutoBuffItem/Off/AutoBuffItemOff/Label_Title").text									= CommonMethod.GetLocalText("IDS_Option_Off_01");
				ui_container.GetNGUI<UILabel>("PanelBattle/AutoBuffItem/Off/AutoBuffItemOff/Checked/Label_Title").text							= CommonMethod.GetLocalText("IDS_Option_Off_01");
				ui_container.GetNGUI<UILabel>("PanelBattle/AutoBuffItem/On/AutoBuffItemOn/Label_Title").text									= CommonMethod.GetLocalText("IDS_Option_on_1");
				ui_container.GetNGUI<UILabel>("PanelBattle/AutoBuffItem/On/AutoBuffItemOn/Checked/Label_Title").text									= CommonMethod.GetLocalText("IDS_Option_on_1");


				// 타겟이동 메뉴 ui 설정
				ui_container.GetNGUI<UILabel>("PanelBattle/FindTarget/Label").text																= CommonMethod.GetLocalText("IDS_Taget_Decs_00");
				ui_container.GetNGUI<UILabel>("PanelBattle/FindTarget/FindTargetHpMore/FindTargetHpMoreToggle/Label_Title").text				= CommonMethod.GetLocalText("IDS_Taget_Decs_02");
				ui_container.GetNGUI<UILabel>("PanelBattle/FindTarget/FindTargetHpMore/FindTargetHpMoreToggle/Checked/Label_Title").text		= CommonMethod.GetLocalText("IDS_Taget_Decs_02");
				ui_container.GetNGUI<UILabel>("PanelBattle/FindTarget/FindTargetHpLess/FindTargetHpLessToggle/Label_Title").text				= CommonMethod.GetLocalText("IDS_Taget_Decs_01");
				ui_container.GetNGUI<UILabel>("PanelBattle/FindTarget/FindTargetHpLess/FindTargetHpLessToggle/Checked/Label_Title").text		= CommonMethod.GetLocalText("IDS_Taget_Decs_01");
				ui_container.GetNGUI<UILabel>("PanelBattle/FindTarget/FindTargetNear/FindTargetNearToggle/Label_Title").text					= CommonMethod.GetLocalText("IDS_Taget_Decs_03");
				ui_container.GetNGUI<UILabel>("PanelBattle/FindTarget/FindTargetNear/FindTargetNearToggle/Checked/Label_Title").text			= CommonMethod.GetLocalText("IDS_Taget_Decs_03");
				ui_container.GetNGUI<UILabel>("PanelBattle/FindTarget/FindTargetFar/FindTargetFarToggle/Label_Title").text						= CommonMethod.GetLocalText("IDS_Taget_Decs_04");
				ui_container.GetNGUI<UILabel>("PanelBattle/FindTarget/FindTargetFar/FindTargetFarToggle/Checked/Label_Title").text				= CommonMethod.GetLocalText("IDS_Taget_Decs_04");
			}
			

			// autoPotionUse is scaled by 0.01 into slider units, so 30 places the slider at 0.3;
			// OnChangeBattleSlider maps back with CeilToInt(value × 100). The label gets the
			// number through the IDS_Option_Game_AutoUseCondition text.
			ui_container.GetNGUI<UISlider>(BATTLE_SLIDER).value = GameOption.instance.autoPotionUse * 0.01f;
			battleLabel.text = CommonMethod.GetLocalText("IDS_Option_Game_AutoUseCondition", GameOption.instance.autoPotionUse.ToString());

			// autobattle_range is scaled by 0.1, so 5 places the slider at 0.5;
			// OnChangeAutoBattleSlider maps back with CeilToInt(value × 10).
			ui_container.GetNGUI<UISlider>(AUTO_BATTLE_SLIDER).value = GameOption.instance.autobattle_range * .1f ;
			autoBattleLabel.text = GameOption.instance.autobattle_range.ToString();
			// Caches the current talisman setting; it is written back on close only after a
			// talisman click has set isAutoTalismanFg.
			isAutoTalisman = GameOption.instance.autoTalisman;
			if(isAutoTalisman)
			{
				ui_container.GetNGUI<UIToggle>(AUTO_TALISMAN_OFF).startsActive	= false;
				ui_container.GetNGUI<UIToggle>(AUTO_TALISMAN_ON).startsActive	= true;
			}
			else
			{
				ui_container.GetNGUI<UIToggle>(AUTO_TALISMAN_OFF).startsActive	= true;
				ui_container.GetNGUI<UIToggle>(AUTO_TALISMAN_ON).startsActive	= false;
			}

			// 퀘스트 몬스터 찾기 ui 설정...
			if(false == GameOption.instance.questMonsterFind)
			{
				ui_container.GetNGUI<UIToggle>(QUEST_MONSTER_FIND_OFF).startsActive = true;
				ui_container.GetNGUI<UIToggle>(QUEST_MONSTER_FIND_ON).startsActive = false;
			}
			else
			{
				ui_container.GetNGUI<UIToggle>(QUEST_MONSTER_FIND_OFF).startsActive = false;
				ui_container.GetNGUI<UIToggle>(QUEST_MONSTER_FIND_ON).startsActive = true;
			}

			// 포획---start
			if(GameOption.instance.isBattleCatch)
			{
				ui_container.GetNGUI<UIToggle>(BATTLE_CATCH_ON).startsActive = true;
				ui_container.GetNGUI<UIToggle>(BATTLE_CATCH_OFF).startsActive = false;
			}
			else
			{
				ui_container.GetNGUI<UIToggle>(BATTLE_CATCH_ON).startsActive = false;
				ui_container.GetNGUI<UIToggle>(BATTLE_CATCH_OFF).startsActive = true;
			}
			// 포획---end

			// 자동 스크롤 퀘스트
			{
				if(GameOption.instance.isAutoQuestScroll)
				{
					ui_container.GetNGUI<UIToggle>(AUTO_QUEST_SCROLL_ON).startsActive = true;
					ui_container.GetNGUI<UIToggle>(AUTO_QUEST_SCROLL_OFF).startsActive = false;
				}
				else
				{
					ui_container.GetNGUI<UIToggle>(AUTO_QUEST_SCROLL_ON).startsActive = false;
					ui_container.GetNGUI<UIToggle>(AUTO_QUEST_SCROLL_OFF).startsActive = true;
				}
			}

			// 자동 수행 도우미
			{
				if(GameOption.instance.isAutoQuestProcess)
				{
					ui_container.GetNGUI<UIToggle>(AUTO_QUEST_PROCESS_ON).startsActive = true;
					ui_container.GetNGUI<UIToggle>(AUTO_QUEST_PROCESS_OFF).startsActive = false;
				}
				else
				{
					ui_container.GetNGUI<UIToggle>(AUTO_QUEST_PROCESS_ON).startsActive = false;
					ui_container.GetNGUI<UIToggle>(AUTO_QUEST_PROCESS_OFF).startsActive = true;
				}
			}

			// 버프 물약 사용 여부
			{
				if(GameOption.instance.isAutoBuffItem)
				{
					ui_container.GetNGUI<UIToggle>(AUTO_BUFF_ITEM_ON).startsActive = true;
					ui_container.GetNGUI<UIToggle>(AUTO_BUFF_ITEM_OFF).startsActive = false;
				}
				else
				{
					ui_container.GetNGUI<UIToggle>(AUTO_BUFF_ITEM_ON).startsActive = false;
					ui_container.GetNGUI<UIToggle>(AUTO_BUFF_ITEM_OFF).startsActive = true;
				}
			}

			// 타겟 이동 설정
			{
				ui_container.GetNGUI<UIToggle>(FIND_TARGET_HP_MORE).startsActive = false;
				ui_container.GetNGUI<UIToggle>(FIND_TARGET_HP_LESS).startsActive = false;
				ui_container.GetNGUI<UIToggle>(FIND_TARGET_NEAR).startsActive = false;
				ui_container.GetNGUI<UIToggle>(FIND_TARGET_FAR).startsActive = false;

				// 0 checks Near, 1 Far, 2 HpLess and 3 HpMore, the same numbers the
				// OnChangeFindTarget handlers pass to SetFindTargetType; any other value leaves
				// all four unchecked after the reset above.
				int type = GameOption.instance.findTargetType;
				if(type == 0)ui_container.GetNGUI<UIToggle>(FIND_TARGET_NEAR).startsActive = true;
				else if(type == 1)ui_container.GetNGUI<UIToggle>(FIND_TARGET_FAR).startsActive = true;
				else if(type == 2)ui_container.GetNGUI<UIToggle>(FIND_TARGET_HP_LESS).startsActive = true;
				else if(type == 3)ui_container.GetNGUI<UIToggle>(FIND_TARGET_HP_MORE).startsActive = true;
			}
		}
	}

	/// <summary>
	/// Registers the popup with SupportManager under UI_STATE.OPTION with CloseEvent as its close
	/// callback, marks IsOption, and advances the tutorial one step when a tutorial is running.
	/// </summary>
	public void Open()
	{
		SupportManager.instance.OpenUI(UI_STATE.OPTION, new EventDelegate(CloseEvent));
		SupportManager.instance.IsOption = true;

		if (TutorialManager.instance.IsTutorial())
			TutorialManager.instance.TouchTutorialNextStep();
	}

	/// <summary>
	/// Fills four PanelInfo button labels with localized text; like the other public setup methods
	/// it needs ui_container, so it must not be called before Start.
	/// </summary>
	public void First_AccountSettiong()
	{
		// Account Button Text Local 설정
		{
			ui_container.GetNGUI<UILabel>("PanelInfo/GoogleButton/Label").text = CommonMethod.GetLocalText("IDS_Login_AOSBtn");
			ui_container.GetNGUI<UILabel>("PanelInfo/FacebookButton/Label").text = CommonMethod.GetLocalText("IDS_Login_FaceBtn");
			ui_container.GetNGUI<UILabel>("PanelInfo/GameOut/LogoutButton/Label").text = CommonMethod.GetLocalText("IDS_Login_FaceBtn");
			ui_container.GetNGUI<UILabel>("PanelInfo/GameOut/QuitButton/Label").text = CommonMethod.GetLocalText("IDS_Login_BtnOut");
		}
	}

	/// <summary>
	/// Fills the account-panel labels and finishes with LabelChangeLanguage so the name of the
	/// current language is shown; it also needs Start to have run.
	/// </summary>
	public void First_InformationSetting()
	{
		// 정보 Button Text Local 설정
		{
			ui_container.GetNGUI<UILabel>("PanelAccount/Version/Label").text = CommonMethod.GetLocalText("IDS_Option_Game_Ver");
			ui_container.GetNGUI<UILabel>("PanelAccount/UserNumber/Label").text = CommonMethod.GetLocalText("IDS_Option_Member_Number");
			ui_container.GetNGUI<UILabel>("PanelAccount/Buttons/NotifyButton/Label").text = CommonMethod.GetLocalText("IDS_Systme_Terms");
			ui_container.GetNGUI<UILabel>("PanelAccount/Buttons/CouponButton/Label").text = CommonMethod.GetLocalText("IDS_Systme_Coupon");
			ui_container.GetNGUI<UILabel>("PanelAccount/Buttons/PersonalButton/Label").text = CommonMethod.GetLocalText("IDS_Option_Manage_02");
			ui_container.GetNGUI<UILabel>("PanelAccount/Buttons/CustomerCenterButton/Label").text = CommonMethod.GetLocalText("IDS_Systme_Service");
			ui_container.GetNGUI<UILabel>("PanelAccount/Buttons/LogoutButton/Label").text = CommonMethod.GetLocalText("IDS_Option_Logout");
			ui_container.GetNGUI<UILabel>("PanelAccount/Buttons/GameOutButton/Label").text = CommonMethod.GetLocalText("IDS_Option_Withdrawal");
			ui_container.GetNGUI<UILabel>("PanelAccount/Buttons/NickNameChangeButton/Label").text = CommonMethod.GetLocalText("IDS_Change_Nick_Title");
			
			LabelChangeLanguage();
		}
	}
	
	/// <summary>
	/// Finds the table row whose language equals the lowered nation code and shows that row's
	/// localized name. Rows are read by index 1 through GetCount() inclusive, null rows are skipped
	/// and the first match ends the search; with no match the selected-language label keeps its
	/// previous text.
	/// </summary>
	public void LabelChangeLanguage()
	{
		ui_container.GetNGUI<UILabel>("PanelAccount/Language/Label").text = CommonMethod.GetLocalText("IDS_Title_choice_Language_01");
		ui_container.GetNGUI<UILabel>("PanelAccount/Language/ChangeLanguageButton/Label").text = CommonMethod.GetLocalText("IDS_Title_choice_Language");
		
		// Only the nation code is lowered, so a row's language value must already be lower case to
		// match.
		string nationCode = GameOption.instance.GetNationCode().ToLower();
		int dataCount = TableManager.instance.tableDataSelectLanguage.GetCount();
		
		for (int index = 1; index < dataCount + 1; ++index)
		{
			TableDataSelectLanguage tableData = TableManager.instance.tableDataSelectLanguage.GetData(index);
			if (tableData != null)
			{
				if (tableData.language == nationCode)
				{
					ui_container.GetNGUI<UILabel>("PanelAccount/Language/SelectedLanguage/Label").text = CommonMethod.GetLocalText(tableData.localTextID);
					break;
				}
			}
		}
	}

	/// <summary>
	/// Builds the dropdown: hides slots 1 to 5, then walks the table and gives every language other
	/// than the current one the next slot, its localized name and a click delegate carrying that
	/// slot's label. With the current language in row 2 of four rows, rows 1, 3 and 4 land in slots
	/// 1, 2 and 3. The slots stay hidden until ChangeLanguageButtonClick opens the menu.
	/// </summary>
	public void ConfigChangeLanguage()
	{
		showLanguageDropdownMenu = false;
		ui_container.GetNGUI<UIButton>(CHANGE_LANGUAGE_BUTTON).onClick.Add(new EventDelegate(ChangeLanguageButtonClick));
		
		// All slots are hidden first so any slot the loop below does not fill stays hidden,
		// because ShowLanguageDropdownMenu only touches filled slots.
		for (int index = 0; index < MAX_CHANGE_LANGUAGE; ++index)
		{
			int order = index + 1;
			string path = string.Format("{0}{1}", LANGUAGE_BUTTON, order);
			UIButton hButton = ui_container.GetNGUI<UIButton>(path);
			if(hButton != null)
			{
				hButton.gameObject.SetActive(false);
			}
		}
		
		string nationCode = GameOption.instance.GetNationCode().ToLower();
		
		int dataCount = TableManager.instance.tableDataSelectLanguage.GetCount();
		int makedButtonCount = 0;
		for (int index = 1; index < dataCount + 1; ++index)
		{
			TableDataSelectLanguage tableData = TableManager.instance.tableDataSelectLanguage.GetData(index);
			if (tableData != null)
			{
				if (tableData.language != nationCode)
				{
					// Counted only for rows that get a slot, so slots are dense and start at 1;
					// ShowLanguageDropdownMenu repeats this exact counting to find the same slots
					// again.
					makedButtonCount += 1;

					string buttonPath = string.Format("{0}{1}", LANGUAGE_BUTTON, makedButtonCount);
					UIButton hUIButton = ui_container.GetNGUI<UIButton>(buttonPath);

					string labelPath = string.Format("{0}{1}/Label", LANGUAGE_BUTTON, makedButtonCount);
					UILabel hTextLabel = ui_container.GetNGUI<UILabel>(labelPath);

					// A slot is used only when both its button and its label resolve; a missing
					// slot is skipped, but the count has already moved on.
					if(hUIButton != null && hTextLabel != null)
					{
						hTextLabel.text = CommonMethod.GetLocalText(tableData.localTextID);

						// Built from the target and the method name so NGUI can pass an argument:
						// parameters[0] is LanguageButtonClick's single UILabel parameter, bound
						// here to this slot's label, so the handler identifies the language from
						// that label's text.
						EventDelegate eventDelegate = new EventDelegate(this, "LanguageButtonClick");

						EventDelegate.Parameter parameter = new EventDelegate.Parameter();
						parameter.obj = hTextLabel;
						parameter.expectedType = typeof(UILabel);

						eventDelegate.parameters[0] = parameter;

						hUIButton.onClick.Add(eventDelegate);
					}
				}
			}
		}
	}

	/// <summary>
	/// Registers the OPEN_OPTION, CLOSE_OPTION and UPDATE_ACCOUNT_OPTION UI events on this
	/// GameObject, each keyed by the UI_Common type hash and UISubId.COMMON, with EventOpen,
	/// EventClose and EventUpdateAccountOption as handlers.
	/// </summary>
	void RegisterEventObject()
	{
		EventManager.EventObject eventObject = EventManager.instance.CreateEventObject((int)EventManager.E_Type.UI, (int)UIEventId.OPEN_OPTION, gameObject);
		eventObject.SetEventFunc(typeof(UI_Common).GetHashCode(), (int)UISubId.COMMON, EventOpen);

		eventObject = EventManager.instance.CreateEventObject((int)EventManager.E_Type.UI, (int)UIEventId.CLOSE_OPTION, gameObject);
		eventObject.SetEventFunc(typeof(UI_Common).GetHashCode(), (int)UISubId.COMMON, EventClose);

		eventObject = EventManager.instance.CreateEventObject((int)EventManager.E_Type.UI, (int)UIEventId.UPDATE_ACCOUNT_OPTION, gameObject);
		eventObject.SetEventFunc(typeof(UI_Common).GetHashCode(), (int)UISubId.COMMON, EventUpdateAccountOption);
	}

	/// <summary>
	/// Removes the same three UI event ids that RegisterEventObject created.
	/// </summary>
	void ReleaseEventObject()
	{
		EventManager.instance.ReleaseEventObject((int)EventManager.E_Type.UI, (int)UIEventId.OPEN_OPTION);
		EventManager.instance.ReleaseEventObject((int)EventManager.E_Type.UI, (int)UIEventId.CLOSE_OPTION);
		EventManager.instance.ReleaseEventObject((int)EventManager.E_Type.UI, (int)UIEventId.UPDATE_ACCOUNT_OPTION);
	}

	void EventOpen(EventManager.EventParam param_)
	{
	}

	/// <summary>
	/// Event-driven close: unlike CloseEvent it first tells SupportManager to close
	/// UI_STATE.OPTION. Neither this path nor CloseEvent commits the pending slider values that the
	/// close button applies.
	/// </summary>
	void EventClose(EventManager.EventParam param_)
	{
		SupportManager.instance.CloseUI((int)UI_STATE.OPTION);
		
		gameObject.SetActive(false);
		SupportManager.instance.IsOption = false;
		UI_Common.instance.CloseOptionUI();
	}

	/// <summary>
	/// Shows NetworkManager's current userId; the parameter is not read, which is why Initialize
	/// can call it with null.
	/// </summary>
	void EventUpdateAccountOption(EventManager.EventParam param_)
	{
		ui_container.GetNGUI<UILabel>(USER_NUMBER_LABEL).text = NetworkManager.instance.userId;
	}

	/// <summary>
	/// 닫기 버튼 클릭 이벤트 //
	/// </summary>
	void CloseEvent()
	{
		// The close callback handed to SupportManager in Open; it hides the popup, clears IsOption
		// and tells UI_Common, but unlike the close button it neither calls CloseUI nor commits
		// pending values.
		gameObject.SetActive(false);
		SupportManager.instance.IsOption = false;
		UI_Common.instance.CloseOptionUI();
	}



	public void CreateEventClickedOpenButton()
	{
		// Raises the open-option event through CommonMethod instead of calling Open directly.
		CommonMethod.CreateEventOpenOption();
	}

	/// <summary>
	/// Commits pending values before closing: volumes every time, passed as -1 for a slider never
	/// moved; HP threshold and auto-battle range only when above -1; talisman only after a click
	/// marked it. It then closes through SupportManager and CloseEvent and advances a running
	/// tutorial.
	/// </summary>
	public void CreateEventClickedCloseButton()
	{
		GameOption.instance.SetVolume(tempbgm, tempsfxsound);

		if( tempUseHp > -1 )
		{
			GameOption.instance.SetUse_HP(tempUseHp);
		}

		if( tempAutoBattle_rang > -1)
		{
			GameOption.instance.SetAutoBattleRange(tempAutoBattle_rang);
		}

		if(isAutoTalismanFg)
		{
			GameOption.instance.AutoTalismanSetting(isAutoTalisman);
			// Cleared so a later close without a new talisman click does not repeat
			// AutoTalismanSetting.
			isAutoTalismanFg = false;
		}

		SupportManager.instance.CloseUI((int)UI_STATE.OPTION);
		CloseEvent();

		if (TutorialManager.instance.IsTutorial())
			TutorialManager.instance.TouchTutorialNextStep();
	}

	public void CreateEventClickedGoggleLoginButton()
	{
	}


	/// <summary>
	/// Shows the same logout texts as LogoutButtonClick, which is the handler Initialize binds to
	/// the logout button; here the accept callback is CallLogOut and cancel has no callback.
	/// </summary>
	public void CreateEventClickedLogoutButton()
	{
		CommonMethod.CreateEventOpenTitlePopup_TwoBtn( CommonMethod.GetLocalText("IDS_Option_Logout"), CommonMethod.GetLocalText("IDS_Login_Message_005"), CommonMethod.GetLocalText("IDS_System_Button_Accept"), CommonMethod.GetLocalText("IDS_System_Button_Cancel"), () => 
		{
			CallLogOut();

		}, null, eTitlePopupTwoBtn_Type.DEFAULT);
	}

	public void CreateEventClickedQuitButton()
	{
		CommonMethod.CreateEventOpenTitlePopup_TwoBtn( CommonMethod.GetLocalText("IDS_Login_BtnOut"), CommonMethod.GetLocalText("IDS_Login_Message_004"), CommonMethod.GetLocalText("IDS_Login_Button_Leave"), CommonMethod.GetLocalText("IDS_Login_Button_Leave_Cancel"), ()=>
		{
		}, null,
		                                               eTitlePopupTwoBtn_Type.DEFAULT );
	}

	void CallLogOut()
	{
	}


	public void CreateEventClickedFacebookLinkButton()
	{

	}

	void PacketResultLinkAccount(object result_)
	{
		// Only shows the account-link tooltip; the result object is not read.
		CommonMethod.CreateEventOpenTooltip( CommonMethod.GetLocalText("SysMsg_account_link"));

	}

	public void CreateEventClickedCopyButton()
	{

	}

	public void CreateEventClickedNotifyButton()
	{
		// Opens the helper for HelperType.NOTIFY; the personal-data button does the same with
		// HelperType.PERSONAL_DATA.
		CommonMethod.CallHelper(HelperType.NOTIFY);
	}

	/// <summary>
	/// 로그아웃 버튼 클릭 이벤트
	/// </summary>
	public void LogoutButtonClick()
	{
		// Logs out through the QuickSDK instance only when the popup's accept button is chosen;
		// cancel has no callback.
		CommonMethod.CreateEventOpenTitlePopup_TwoBtn( CommonMethod.GetLocalText("IDS_Option_Logout"), CommonMethod.GetLocalText("IDS_Login_Message_005"), CommonMethod.GetLocalText("IDS_System_Button_Accept"), CommonMethod.GetLocalText("IDS_System_Button_Cancel"), () => 
		{
			quicksdk.QuickSDK.getInstance().logout();
			
		}, null, eTitlePopupTwoBtn_Type.DEFAULT);
	}

	/// <summary>
	/// 게임 종료 버튼 클릭 이벤트
	/// </summary>
	public void GameOutButtonClick()
	{
		// The withdrawal packet is built and sent only on accept; this method does not wait for or
		// handle any reply.
		CommonMethod.CreateEventOpenTitlePopup_TwoBtn( CommonMethod.GetLocalText("IDS_Option_Withdrawal"), CommonMethod.GetLocalText("IDS_Option_Withdrawal_Notification"), CommonMethod.GetLocalText("IDS_Option_Withdrawal_Application"), CommonMethod.GetLocalText("IDS_System_Button_Cancel"), () => 
		{
			MMO.Request_AccountWithdrawal request_account_withdrawal = new MMO.Request_AccountWithdrawal(MMO.WorldMap_CM_Protocol.CM_ACCOUNT_WITHDRAWAL);
			WorldMap_PacketManager.instance.SendPacket(request_account_withdrawal);
			
		}, null, eTitlePopupTwoBtn_Type.DEFAULT);
	}

	/// <summary>
	/// Shows or hides, according to showLanguageDropdownMenu, the slots ConfigChangeLanguage
	/// filled, by repeating its skip-the-current-language numbering; this depends on the nation
	/// code and table contents being the same as when the slots were filled.
	/// </summary>
	public void ShowLanguageDropdownMenu()
	{
		string nationCode = GameOption.instance.GetNationCode().ToLower();
		
		int dataCount = TableManager.instance.tableDataSelectLanguage.GetCount();
		int makedButtonCount = 0;
		for (int index = 1; index < dataCount + 1; ++index)
		{
			TableDataSelectLanguage tableData = TableManager.instance.tableDataSelectLanguage.GetData(index);
			if (tableData != null)
			{
				if (tableData.language != nationCode)
				{
					makedButtonCount += 1;
					
					string buttonPath = string.Format("{0}{1}", LANGUAGE_BUTTON, makedButtonCount);
					UIButton hUIButton = ui_container.GetNGUI<UIButton>(buttonPath);
					if(hUIButton != null)
					{
						hUIButton.gameObject.SetActive(showLanguageDropdownMenu);
					}
				}
			}
		}
	}

	/// <summary>
	/// Each click flips the menu, so the first click opens it and the next one closes it.
	/// </summary>
	public void ChangeLanguageButtonClick()
	{
		showLanguageDropdownMenu = !showLanguageDropdownMenu;
		ShowLanguageDropdownMenu();
	}

	/// <summary>
	/// Closes the dropdown, then finds the table row whose localized name equals the clicked
	/// label's text and asks for confirmation. The change itself, GameOption.ChangeLanguage with
	/// that row's code, happens only on accept and only while SupportManager exists; the loop does
	/// not stop at a match, so every row with the same localized name opens its own popup.
	/// </summary>
	public void LanguageButtonClick(UILabel languageLabel)
	{
		showLanguageDropdownMenu = false;
		ShowLanguageDropdownMenu();

		int dataCount = TableManager.instance.tableDataSelectLanguage.GetCount();
		for (int index = 1; index < dataCount + 1; ++index)
		{
			// tableData is declared inside the loop, so each accept lambda keeps its own row even
			// as the loop moves on.
			TableDataSelectLanguage tableData = TableManager.instance.tableDataSelectLanguage.GetData(index);
			if (tableData != null)
			{
				if (languageLabel.text == CommonMethod.GetLocalText(tableData.localTextID))
				{
					CommonMethod.CreateEventOpenTitlePopup_TwoBtn( CommonMethod.GetLocalText("IDS_Title_choice_Language"), CommonMethod.GetLocalText("IDS_Title_change_Language"), CommonMethod.GetLocalText("IDS_Title_change_Language_Restart"), CommonMethod.GetLocalText("IDS_System_Button_Cancel"), () => 
					{
						if(SupportManager.instance != null)
						{
							GameOption.instance.ChangeLanguage(tableData.language);
						}
						
					}, null, eTitlePopupTwoBtn_Type.DEFAULT);
				}
			}
		}
	}

	public void NickNameChangeButtonClick()
	{
		// Opens the name-change popup in CHARACTER mode through UI_Common.
		UI_Common.instance.OpenNameChangeUI(UI_PopupNameChange.NameChangeType.CHARACTER);
	}

	/// <summary>
	/// Only guest logins go on to OnClickGoogleLogin; for any other login type the click does
	/// nothing.
	/// </summary>
	public void GoogleLoginButtonClick()
	{
		if(EntryManager.instance.IsLoginType(EntryManager.LoginType.Guest))
		{
			OnClickGoogleLogin();
			return;
		}
	}

	public void OnClickGoogleLogin()
	{

	}
	public void CreateEventClickedPersonalButton()
	{
		CommonMethod.CallHelper(HelperType.PERSONAL_DATA);
	}

	public void CreateEventClickedCustomerCenterButton()
	{

	}

	public void CreateEventClickedCafeButton()
	{

	}

	/// <summary>
	/// Opens a two-button popup in INPUTCOUPON mode with no message and no callbacks; the button
	/// texts are passed as Cancel first, then Accept.
	/// </summary>
	public void CreateEventClickedCouponButton()
	{
		CommonMethod.CreateEventOpenTitlePopup_TwoBtn(CommonMethod.GetLocalText("IDS_Option_Coupon"), string.Empty, CommonMethod.GetLocalText("IDS_System_Button_Cancel"), CommonMethod.GetLocalText("IDS_System_Button_Accept"), null, null, eTitlePopupTwoBtn_Type.INPUTCOUPON);
	}
	
	public void CreateEventClickedHelpButton()
	{
	}

	/// <summary>
	/// 그래픽 설정 - 낮음 //
	/// </summary>
	void OnChangeGrpahicsLow()
	{
		if(dirtyFlag == false) return;

		// 0, 1 and 2 stand for low, middle and high, the same numbers FirstSettiong reads from
		// Grpahics_option; true is passed as the second argument on every change from this popup.
		if(ui_container.GetNGUI<UIToggle>(GRAPHICS_LOW).value)
			GameOption.instance.ChangeGrpahics(0,true);
	}

	/// <summary>
	/// 그래픽 설정 - 중간 //
	/// </summary>
	void OnChangeGrpahicsMiddle()
	{
		if(dirtyFlag == false) return;

		if(ui_container.GetNGUI<UIToggle>(GRAPHICS_MIDDLE).value)
			GameOption.instance.ChangeGrpahics(1,true);
	}

	/// <summary>
	/// 그래픽 설정 - 높음 //
	/// </summary>
	void OnChangeGrpahicsHigh()
	{
		if(dirtyFlag == false) return;

		if(ui_container.GetNGUI<UIToggle>(GRAPHICS_HIGH).value)
			GameOption.instance.ChangeGrpahics(2,true);
	}

	/// <summary>
	/// 해상도 설정 - 낮음 //
	/// </summary>
	void OnChangeResolutionLow()
	{
		if(dirtyFlag == false) return;

		if(ui_container.GetNGUI<UIToggle>(RESOLUTION_LOW).value)
		{
			// Stores the resolution index and then shows a one-button notice popup every time a
			// resolution toggle becomes checked.
			GameOption.instance.SetResolution(0);
			CommonMethod.CreateEventOpenTitlePopup_OneBtn( CommonMethod.GetLocalText("IDS_Option_Game_setting"), CommonMethod.GetLocalText("IDS_System_Chat_Notice_001"));
		}
	}

	/// <summary>
	/// 해상도 설정 - 중간 //
	/// </summary>
	void OnChangeResolutionMiddle()
	{
		if(dirtyFlag == false) return;

		if(ui_container.GetNGUI<UIToggle>(RESOLUTION_MIDDLE).value)
		{
			GameOption.instance.SetResolution(1);
			CommonMethod.CreateEventOpenTitlePopup_OneBtn( CommonMethod.GetLocalText("IDS_Option_Game_setting"), CommonMethod.GetLocalText("IDS_System_Chat_Notice_001"));
		}
	}

	/// <summary>
	/// 해상도 설정 - 높음 //
	/// </summary>
	void OnChangeResolutionHigh()
	{
		if(dirtyFlag == false) return;

		if(ui_container.GetNGUI<UIToggle>(RESOLUTION_HIGH).value)
		{
			GameOption.instance.SetResolution(2);
			CommonMethod.CreateEventOpenTitlePopup_OneBtn( CommonMethod.GetLocalText("IDS_Option_Game_setting"), CommonMethod.GetLocalText("IDS_System_Chat_Notice_001"));
		}
	}

	/// <summary>
	/// 이펙트 설정 - 낮음 //
	/// </summary>
	void OnChangeEffectLow()
	{
		// Nothing follows the guard; on these three toggles the effect draw type is written by the
		// Draw handlers registered as second listeners.
		if(dirtyFlag == false) return;
	}

	/// <summary>
	/// 이펙트 설정 - 중간 //
	/// </summary>
	void OnChangeEffectMiddle()
	{
		if(dirtyFlag == false) return;
	}

	/// <summary>
	/// 이펙트 설정 - 높음 //
	/// </summary>
	void OnChangeEffectHigh()
	{
		if(dirtyFlag == false) return;
	}

	/// <summary>
	/// HDR changes apply at once through SetHDR, only for the toggle that is now checked.
	/// </summary>
	void OnChangeHDROff()
	{
		if(dirtyFlag == false) return;

		if(ui_container.GetNGUI<UIToggle>(HDR_OFF).value)
			GameOption.instance.SetHDR(false);;
	}

	void OnChangeHDROn()
	{
		if(dirtyFlag == false) return;

		if(ui_container.GetNGUI<UIToggle>(HDR_ON).value)
			GameOption.instance.SetHDR(true);
	}

	/// <summary>
	/// Records the new volume without applying it: a slider at 0.75 gives 75 in tempbgm and the
	/// label, and the close button later passes it to SetVolume.
	/// </summary>
	void OnChangeBgm()
	{
		if(dirtyFlag == false) return;

		tempbgm = (int)((ui_container.GetNGUI<UISlider>(BGM_SLIDER).value) * 100);
		bgmLabel.text = tempbgm.ToString();
	}

	void OnChangeAudioFx()
	{
		if(dirtyFlag == false) return;

		// Same truncating ×100 conversion as the music volume, kept in tempsfxsound until close.
		tempsfxsound = (int)((ui_container.GetNGUI<UISlider>(AUDIOFX_SLIDER).value) * 100);
		audioFxLabel.text = tempsfxsound.ToString();
	}

	/// <summary>
	/// Unlike the volume sliders this applies at once: the slider position × 100 is converted by
	/// GetChangeCameraFOV and stored with SetCameraFOV, while the label shows the same ×100 value
	/// rounded. iscam then makes OnDisable push the stored FOV to the camera view.
	/// </summary>
	void OnChangeCamDistance()
	{
		if(dirtyFlag == false) return;

		float camFOV = ui_container.GetNGUI<UISlider>(CAMDISTANCE_SLIDER).value * 100;
		int camDis = camDislablePivot(camFOV);
		camDistanceLabel.text = camDis.ToString() ;

		float camDisChange = GameOption.instance.GetChangeCameraFOV(camFOV);
		GameOption.instance.SetCameraFOV(camDisChange);
		iscam = true;
	}

	/// <summary>
	/// Rounds half up for the non-negative values used here by truncating and then checking the
	/// fraction: 37.5 gives 38 and 37.49 gives 37.
	/// </summary>
	int	camDislablePivot(float value)
	{
		int rounded = (int)value;
		float point = value - rounded;
		if(point >= 0.5f)rounded++;
		
		return rounded;
	}

	/// <summary>
	/// Each of these three handlers acts only when its own sight toggle is checked.
	/// </summary>
	void OnChangeSightLow()
	{
		if(dirtyFlag == false) return;

		if(ui_container.GetNGUI<UIToggle>(SIGHT_LOW).value)
			GameOption.instance.SetMaxPlayer(0);
	}

	void OnChangeSightMiddle()
	{
		if(dirtyFlag == false) return;

		if(ui_container.GetNGUI<UIToggle>(SIGHT_MIDDLE).value)
			GameOption.instance.SetMaxPlayer(1);
	}

	void OnChangeSightHigh()
	{
		if(dirtyFlag == false) return;

		if(ui_container.GetNGUI<UIToggle>(SIGHT_HIGH).value)
			GameOption.instance.SetMaxPlayer(2);
	}

	void OnChangeVibrationOff()
	{
		if(dirtyFlag == false) return;

		if(ui_container.GetNGUI<UIToggle>(VIBRATION_OFF).value)
			GameOption.instance.Setvibration(false);
	}

	void OnChangeVibrationOn()
	{
		if(dirtyFlag == false) return;

		if(ui_container.GetNGUI<UIToggle>(VIBRATION_ON).value)
			GameOption.instance.Setvibration(true);
	}

	void OnChangeShadowOff()
	{
		if(dirtyFlag == false) return;
		
		// Shadow uses 0 for off and 1 for on, as read back by FirstSettiong from Shadow_option.
		if(ui_container.GetNGUI<UIToggle>(SHADOW_OFF).value)
			GameOption.instance.SetShadow(0);
	}
	
	void OnChangeShadowOn()
	{
		if(dirtyFlag == false) return;

		if(ui_container.GetNGUI<UIToggle>(SHADOW_ON).value)
			GameOption.instance.SetShadow(1);
	}

	void OnChangeInvitationOff()
	{
		if(dirtyFlag == false) return;
		
		if(ui_container.GetNGUI<UIToggle>(INVITATION_OFF).value)
			GameOption.instance.SetInvitation(false);
	}
	
	void OnChangeInvitationOn()
	{
		if(dirtyFlag == false) return;
		
		if(ui_container.GetNGUI<UIToggle>(INVITATION_ON).value)
			GameOption.instance.SetInvitation(true);
	}

	// 푸시허용 여부
	void OnChangePushOff() // 거부
	{
		if(dirtyFlag == false) return;
		
		// Sends the choice through EntryManager as Disagree or Agree instead of through
		// GameOption.
		if(ui_container.GetNGUI<UIToggle>(PUSH_SMS_OFF).value)
			EntryManager.instance.SendAccountPushSetting(EntryManager.PushSetting.Disagree);
	}
	
	void OnChangePushOn() // 승인
	{
		if(dirtyFlag == false) return;
		
		if(ui_container.GetNGUI<UIToggle>(PUSH_SMS_ON).value)
			EntryManager.instance.SendAccountPushSetting(EntryManager.PushSetting.Agree);
	}

	// 자동파티 수락여부 설정
	void OnChangeAutoPartyOff()
	{
		if(dirtyFlag == false) return;
		
		if(ui_container.GetNGUI<UIToggle>(AUTO_PARTY_OFF).value)
			GameOption.instance.SetAutoParty(false);
	}
	
	void OnChangeAutoPartyOn()
	{
		if(dirtyFlag == false) return;
		
		if(ui_container.GetNGUI<UIToggle>(AUTO_PARTY_ON).value)
		{
			// Raised before SetAutoParty(true); choosing Off does not clear it.
			SupportManager.instance.autoPartyRequestAtGameStart = true;
			GameOption.instance.SetAutoParty(true);
		}
	}

	/// <summary>
	/// Rounds up: a slider at 0.301 gives 31. The label is refreshed at once, but the value waits
	/// in tempUseHp until the close button calls SetUse_HP.
	/// </summary>
	void OnChangeBattleSlider()
	{
		if(dirtyFlag == false) return;

		int value =	Mathf.CeilToInt(ui_container.GetNGUI<UISlider>(BATTLE_SLIDER).value * 100);

		battleLabel.text = CommonMethod.GetLocalText("IDS_Option_Game_AutoUseCondition", value.ToString());
		tempUseHp = value;
	}

	/// <summary>
	/// Rounds up on a ×10 scale, so 0.41 gives 5; the value waits in tempAutoBattle_rang until the
	/// close button calls SetAutoBattleRange.
	/// </summary>
	void OnChangeAutoBattleSlider()
	{
		if(dirtyFlag == false) return;

		int value		= Mathf.CeilToInt(ui_container.GetNGUI<UISlider>(AUTO_BATTLE_SLIDER).value * 10);

		autoBattleLabel.text  = value.ToString();
		tempAutoBattle_rang	  = value;
	}

	/// <summary>
	/// Applies the choice at once with SetAutoTalisman and also records it, so the close button
	/// repeats it through AutoTalismanSetting.
	/// </summary>
	void OnAutoTalismanOff()
	{
		if(dirtyFlag == false) return;
		if(ui_container.GetNGUI<UIToggle>(AUTO_TALISMAN_OFF).value==false) return;

		isAutoTalisman			= false;
		isAutoTalismanFg		= true;

		GameOption.instance.SetAutoTalisman(false);
	}

	void OnAutoTalismanOn()
	{
		if(dirtyFlag == false) return;
		if(ui_container.GetNGUI<UIToggle>(AUTO_TALISMAN_ON).value==false) return;
		
		isAutoTalisman			= true;
		isAutoTalismanFg		= true;
	
		GameOption.instance.SetAutoTalisman(true);

	}

	/// <summary>
	/// Reached by a button click; returns unless that click left this toggle checked, then stores
	/// type 0 (B stores 1).
	/// </summary>
	void OnAutoBattleTypeA()
	{
		if(dirtyFlag == false) return;

		if(ui_container.GetNGUI<UIToggle>(AUTO_BATTLE_TYPE_A).value==false) return;

		GameOption.instance.SetAutoBattleType(0);
	}

	void OnAutoBattleTypeB()
	{
		if(dirtyFlag == false) return;
		
		if(ui_container.GetNGUI<UIToggle>(AUTO_BATTLE_TYPE_B).value==false) return;
		
		GameOption.instance.SetAutoBattleType(1);
	}
	
	/// <summary>
	/// Battle type 0 also resets the quest guide's forced move and advances a running tutorial;
	/// OnBattleTypeB resets the forced move but does not advance the tutorial.
	/// </summary>
	void OnBattleTypeA()
	{
		if(dirtyFlag == false) return;
		
		if(ui_container.GetNGUI<UIToggle>(BATTLE_TYPE_A).value==false) return;
		
		GameOption.instance.SetBattleType(0);
		QuestGuideManager.instance.ResetUserForceGoto();
		
		if (TutorialManager.instance.IsTutorial())
			TutorialManager.instance.TouchTutorialNextStep();
	}
	
	void OnBattleTypeB()
	{
		if(dirtyFlag == false) return;
		
		if(ui_container.GetNGUI<UIToggle>(BATTLE_TYPE_B).value==false) return;

		GameOption.instance.SetBattleType(1);
		QuestGuideManager.instance.ResetUserForceGoto();
	}

	/// <summary>
	/// The Low, Middle and High effect toggles map to ALL, LOCAL and PARTY, matching the seeding in
	/// FirstSettiong.
	/// </summary>
	void OnChangeEffectDrawAll()
	{
		if(dirtyFlag == false) return;
		
		if(ui_container.GetNGUI<UIToggle>(EFFECT_LOW).value)
			GameOption.instance.SetEffectDrawType(EffectDrawType.ALL);
	}

	void OnChangeEffectDrawLocalPlayer()
	{
		if(dirtyFlag == false) return;
		
		if(ui_container.GetNGUI<UIToggle>(EFFECT_MIDDLE).value)
			GameOption.instance.SetEffectDrawType(EffectDrawType.LOCAL);
	}

	void OnChangeEffectDrawPartyMember()
	{
		if(dirtyFlag == false) return;
		
		if(ui_container.GetNGUI<UIToggle>(EFFECT_HIGH).value)
			GameOption.instance.SetEffectDrawType(EffectDrawType.PARTY);
	}

	void OnChangeEffectDrawGuild()
	{
		if(dirtyFlag == false) return;
		
		if(ui_container.GetNGUI<UIToggle>(EFFECT_DRAW_GUILD).value)
			GameOption.instance.SetEffectDrawType(EffectDrawType.GUILD);
	}
	
	/// <summary>
	/// Only works in the scene named Level_ComLobby_A; elsewhere a one-button notice is shown and
	/// nothing else happens. In that scene the request goes to UI_Shortcut_MMO when one exists.
	/// </summary>
	void OnTutorial()
	{
		if(dirtyFlag == false) return;
		if( false == UnityEngine.SceneManagement.SceneManager.GetActiveScene().name.Equals("Level_ComLobby_A") )
		{
			CommonMethod.CreateEventOpenTitlePopup_OneBtn(CommonMethod.GetLocalText("IDS_Option_tutorial_mehwha"), CommonMethod.GetLocalText("IDS_System_Chat_Notice_001"), false, null);
			return;
		}
		
		if(UI_Shortcut_MMO.instance != null)
			UI_Shortcut_MMO.instance.OnClickTutorialMap();
	}
	
	void OnChangeVisibleWingOff()
	{
		if(dirtyFlag == false) return;
		
		// Wing visibility uses 0 for Off, 1 for Mine and 2 for All, as seeded from visibleWing.
		if(ui_container.GetNGUI<UIToggle>(VISIBLE_WING_OFF).value)
			GameOption.instance.SetVisibleWing(0);
	}
	
	/// <summary>
	/// 나에게만 보임 //
	/// </summary>
	void OnChangeVisibleWingMine()
	{
		if(dirtyFlag == false) return;
		
		if(ui_container.GetNGUI<UIToggle>(VISIBLE_WING_MINE).value)
			GameOption.instance.SetVisibleWing(1);
	}
	
	/// <summary>
	/// 파티원 보임 //
	/// </summary>
	void OnChangeVisibleWingAll()
	{
		if(dirtyFlag == false) return;
		
		if(ui_container.GetNGUI<UIToggle>(VISIBLE_WING_ALL).value)
			GameOption.instance.SetVisibleWing(2);
	}

	void OnChangeQuestMonsterFindOff()
	{
		if(dirtyFlag == false) return;
		
		// Quest-monster search is stored as a bool, read back from questMonsterFind in
		// First_BattleSettiong.
		if(ui_container.GetNGUI<UIToggle>(QUEST_MONSTER_FIND_OFF).value)
			GameOption.instance.SetQuestMonsterFind(false);
	}
	
	void OnChangeQuestMonsterFindOn()
	{
		if(dirtyFlag == false) return;
		
		if(ui_container.GetNGUI<UIToggle>(QUEST_MONSTER_FIND_ON).value)
			GameOption.instance.SetQuestMonsterFind(true);
	}

	// 포획---start
	void OnChangeBattleCatchOn()
	{
		if(dirtyFlag == false) return;
		
		if(ui_container.GetNGUI<UIToggle>(BATTLE_CATCH_ON).value)
			GameOption.instance.SetBattleCatch(true);
	}
	
	void OnChangeBattleCatchOff()
	{
		if(dirtyFlag == false) return;
		
		if(ui_container.GetNGUI<UIToggle>(BATTLE_CATCH_OFF).value)
			GameOption.instance.SetBattleCatch(false);
	}
	// 포획---end

	void OnChangeAutoQuestScrollOn()
	{
		if( 	false == dirtyFlag					)	return;
		if( 	false == ui_container.GetNGUI<UIToggle>(AUTO_QUEST_SCROLL_ON).value	)	return;
		
		// Applies at once; the matching Off handler stores false under the same guards.
		GameOption.instance.SetAutoQuestScroll(true);
	}
	
	void OnChangeAutoQuestScrollOff()
	{
		if(dirtyFlag == false) return;
		if(ui_container.GetNGUI<UIToggle>(AUTO_QUEST_SCROLL_OFF).value == false) return;
		
		GameOption.instance.SetAutoQuestScroll(false);
	}

	void OnChangeAutoQuestProcessOn()
	{
		if(	false == dirtyFlag	)	return;
		if(	false == ui_container.GetNGUI<UIToggle>(AUTO_QUEST_PROCESS_ON).value	)	return;
		
		GameOption.instance.SetAutoQuestProcess(true);
	}
	
	void OnChangeAutoQuestProcessOff()
	{
		if( 	false == dirtyFlag	)	return;
		if( 	false == ui_container.GetNGUI<UIToggle>(AUTO_QUEST_PROCESS_OFF).value	)	return;
		
		GameOption.instance.SetAutoQuestProcess(false);
	}

	void OnChangeAutoBuffItemOn()
	{
		if( 	false == dirtyFlag	)	return;
		if( 	false == ui_container.GetNGUI<UIToggle>(AUTO_BUFF_ITEM_ON).value	)	return;
		
		GameOption.instance.SetAutoBuffItem(true);
	}
	
	void OnChangeAutoBuffItemOff()
	{
		if( 	false == dirtyFlag	)	return;
		if( 	false == ui_container.GetNGUI<UIToggle>(AUTO_BUFF_ITEM_OFF).value	)	return;
		
		GameOption.instance.SetAutoBuffItem(false);
	}

	// 궁극기 사용 시 전체화면으로 보여줄 여부
	void OnChangeShowUltimateSkillOn()
	{
		if(dirtyFlag == false) return;

		if(ui_container.GetNGUI<UIToggle>(SHOW_ULTIMATE_SKILL_ON).value == false) return;

		GameOption.instance.SetShowUltimateSkill(true);		
	}

	void OnChangeShowUltimateSkillOff()
	{
		if(dirtyFlag == false) return;

		if(ui_container.GetNGUI<UIToggle>(SHOW_ULTIMATE_SKILL_OFF).value == false) return;

		GameOption.instance.SetShowUltimateSkill(false);		
	}

	/// <summary>
	/// Stores 2 for the HpLess toggle; together with Near 0, Far 1 and HpMore 3 these are the
	/// values First_BattleSettiong maps back onto the four toggles.
	/// </summary>
	void OnChangeFindTargetHpLess()
	{
		if(dirtyFlag == false) return;

		if(ui_container.GetNGUI<UIToggle>(FIND_TARGET_HP_LESS).value == false) return;
		
		GameOption.instance.SetFindTargetType(2);
	}

	void OnChangeFindTargetNear()
	{
		if(dirtyFlag == false) return;

		if(ui_container.GetNGUI<UIToggle>(FIND_TARGET_NEAR).value==false) return;
		
		GameOption.instance.SetFindTargetType(0);
	}

	void OnChangeFindTargetHpMore()
	{
		if(dirtyFlag == false) return;

		if(ui_container.GetNGUI<UIToggle>(FIND_TARGET_HP_MORE).value==false) return;
		
		GameOption.instance.SetFindTargetType(3);
	}

	void OnChangeFindTargetFar()
	{
		if(dirtyFlag == false) return;

		if(ui_container.GetNGUI<UIToggle>(FIND_TARGET_FAR).value==false) return;
		
		GameOption.instance.SetFindTargetType(1);
	}

	/// <summary>
	/// Invoked by name from Initialize after 0.2 seconds; from then on every slider and toggle
	/// handler acts on changes.
	/// </summary>
	void SetDirtyFlag()
	{
		dirtyFlag = true;
	}
}
