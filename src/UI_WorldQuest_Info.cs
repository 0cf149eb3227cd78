/*
 * Drives the world-quest detail popup. Awake caches its NGUI widgets once. SetTop, SetSummary,
 * SetContents, SetReward and SetButton then fill them, in that order, from a QuestInfo whenever
 * SetQuestData opens the popup or RefreshQuest redraws an open one. The fields questInfo,
 * eQuestMode, renewalGold and openCompleteStep carry state from those fillers to the click
 * handlers; SetButton picks eQuestMode, which Request_QuestAccept and AutoQuestProcess later read.
 * Reward slots go into one of three grids and are tracked in two lists so ClearInfo can destroy
 * them when the popup hides. A grade renewal locks its button, plays two coroutines for the rank
 * animation, and the first one unlocks the button again.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

using MMO;


using _dbg = UnityEngine.Debug;

public class UI_WorldQuest_Info : MonoBehaviour
{
	/// <summary>
	/// Set to the most recent instance in Awake; other scripts reach the popup through it, and a
	/// second instance would replace the reference.
	/// </summary>
	public static UI_WorldQuest_Info instance;
	
	public GameObject obj_top;
	public GameObject obj_summary;
	public GameObject obj_reward;
	public GameObject obj_contents;
	public GameObject obj_status_progress;
	public GameObject obj_status_complete;
	/// <summary>
	/// Single-column and two-column reward layouts. SetReward and SetReward_Already each show
	/// exactly one of them, and the two-column one only for quest types 1, 2 and 305.
	/// </summary>
	private GameObject obj_slot_one;
	private GameObject obj_slot_two;
	public GameObject obj_button_group;

	private Transform tran_grade;
	private Transform tran_btn_left;
	private Transform tran_btn_right;
	private Transform tran_gradeButton;
	private Transform tran_helper;

	/// <summary>
	/// True while the popup is shown. Visible keeps it in step, and SetQuestData and
	/// QuestReward_Item test it so the popup is registered with SupportManager only once per
	/// opening.
	/// </summary>
	public bool IsQuestInfo = false;

	/// <summary>
	/// Slots instantiated into the main or left grid (listItemSlots) and the right extension grid
	/// (listItemSlots_right). ClearInfo destroys only the objects recorded here; slots reused from
	/// a grid's existing children are refilled in place.
	/// </summary>
	private List<GameObject> listItemSlots = new List<GameObject>();
	private List<GameObject> listItemSlots_right = new List<GameObject>();

	private UISprite spt_rank;
	private TweenScale twe_rank;
	private UISprite spt_questIcon;
	private UILabel lbl_title;
	private UILabel lbl_title_quest;
	private UILabel lbl_description;
	private UILabel lbl_count;
	private UILabel lbl_npc;
	private UILabel lbl_place;

	private UILabel lbl_title_reward;
	private UILabel lbl_reward_step;
	private UILabel lbl_reward_first;
	private UILabel lbl_grade_max;
	private UISprite spt_plus;
	private UISprite spt_btn_left;
	private UISprite spt_btn_right;

	private UILabel lbl_buttonComplete;

	private UILabel lbl_buttonDirectMove_Title;
	private UILabel lbl_buttonDirectMove_Cost;
	private UISprite spt_buttonDirectMove;

	private UILabel lbl_buttonGradeUpdate_Title;
	private UILabel lbl_buttonGradeUpdate_Cost;

	/// <summary>
	/// Rest position of the plus sign, captured in Awake. QuestReward_Item shifts the sign relative
	/// to it and ClearInfo puts it back.
	/// </summary>
	private Vector3 sptPlus_Pos;

    /// <summary>
    /// Grade renewal button and its collider. Notify_GradeButton_Start turns both off during a
    /// request; Notify_GradeButton_End or OnDisable turn them back on.
    /// </summary>
    private UIButton btn_gradeRenewal;
    private BoxCollider boxCol_gradeRenewal;

	/// <summary>
	/// Render queue base handed to GlobalUtil.FX_BaseRenderQ for the rank-up effect while it is
	/// parented under this popup.
	/// </summary>
	private const int _baseRenderQ_FX = 3600;

	/// <summary>
	/// Quest currently displayed; every Set* method reads it without checking the quest table row
	/// for null beyond the checks shown.
	/// </summary>
	public QuestInfo		questInfo;
	private UIScrollView	scroll;
	private UIGrid			grid;
	private UIScrollView	scroll_ext_left;
	private UIGrid			grid_ext_left;
	private UIScrollView	scroll_ext_right;
	private UIGrid			grid_ext_right;
	private int				startPosIndex;
	private int				startPosIndex_right;

	/// <summary>
	/// Title colours filled in Awake and indexed by the quest table's questType. Only types 0 to 4
	/// get a colour, because SetSummary checks questType &lt; MAX_COLOR before indexing.
	/// </summary>
	private Color32[]		colorTitle;
	private int				MAX_COLOR				= 5;
	private const int		MAX_ITEM				= 3;

	/// <summary>
	/// SetButton and Request_QuestAccept overwrite this from UI_WorldQuest_Alarm; CloseEvent uses
	/// it to end the NPC conversation and refresh its alarm.
	/// </summary>
	protected NPC_LobbyController	targetNPC;	// 퀘스트 알림 & 네비게이션 몬스터 게이지 관련

	// 기타 설정
	eQUEST_MODE			eQuestMode;
	/// <summary>
	/// Written at the end of SetReward; RefreshQuest also raises it before the redraw.
	/// </summary>
	eQuestCompleteSTEP	openCompleteStep;		// 열람 시 eCompleteStep 값 저장
	/// <summary>
	/// Gold cost of the next grade renewal, chosen in SetButton from gachaCostGoldFee. At zero (as
	/// after ClearInfo), Request_GradeRenewal skips the gold check and sends the request directly.
	/// </summary>
	int					renewalGold;

	/// <summary>
	/// Reward ids used with type 0 for the gold and experience entries this popup builds;
	/// QuestReward_Summary matches entries by these ids.
	/// </summary>
	private const int			TABLE_GOLD_ID			= 50000001;
	private const int			TABLE_EXP_ID			= 50000006;

	// 추가 리워드 슬롯 출력 관련
	private const string		REWARD_SLOT_PATH	= "Prefabs/OutGame/Quest/Reward_slot_FX";

	// 퀘스트 G등급 전환 연출 관련
	public float				START_TIME				= 1.0f;
	public float				DISAPPEAR_TIME			= 0.1f;
	public float				STEP_DELAY				= 0.1f;	// 순차적으로 전환이 발동될 때 아이템 슬롯의 디레이 타임	
	/// <summary>
	/// Pooled effect fetched from EffectManager for the S-rank animation. It is reparented under
	/// the FX node while shown and must be moved back to originalParent before Release; both
	/// Direction_Process1 and OnDisable do this.
	/// </summary>
	private GameObject			RankUpEffet;
	private Transform			originalParent;
	
	
	/// <summary>
	/// One reward line. In this class type 0 marks the gold and experience entries, and type 1
	/// marks items whose id QuestReward_Item converts through GlobalUtil.Convert_BaseInfoItem.
	/// eOverStep records the quest's complete step when the entry was made.
	/// </summary>
	public class RewardInfo
	{
		public RewardInfo()
		{
			this.type = 0;
			this.id = 0;
			this.count = 0;
			this.eOverStep = eQuestCompleteSTEP.NONE;
		}
		public RewardInfo(int _type, int _id, int _count, eQuestCompleteSTEP _eOverType)
		{
			this.type = _type;
			this.id = _id;
			this.count = _count;
			this.eOverStep = _eOverType;
		}


		/// <summary>
		/// Settable because QuestReward_Item rewrites id for items and QuestReward_Summary adds to
		/// count in place.
		/// </summary>
		public int type { get; set; }
		public int id { get; set; }
		public int count { get; set; }

		public eQuestCompleteSTEP eOverStep;
	}
	
	/// <summary>
	/// Caches every widget by fixed child path under the Inspector roots and localises the static
	/// labels. It ends with Visible(false), which also clears reward slots, resumes chat and keeps
	/// the popup hidden until SetQuestData opens it.
	/// </summary>
	void Awake()
	{
		instance = this;

		// Find returns null for a missing path and the chained GetComponent then throws, so the
		// prefab must contain each of these children.
		lbl_npc			= this.obj_contents.transform.Find("Npc/lbl_name").GetComponent<UILabel>();
		lbl_place		= this.obj_contents.transform.Find("Location/lbl_name").GetComponent<UILabel>();
		tran_grade		= this.obj_reward.transform.Find("spt_rank").GetComponent<Transform>();
		obj_slot_one	= this.obj_reward.transform.Find("ListSlots").GetComponent<Transform>().gameObject;
		obj_slot_two	= this.obj_reward.transform.Find("ListSlots_Ext").GetComponent<Transform>().gameObject;
		tran_helper		= this.obj_top.transform.Find("spt_help").GetComponent<Transform>();

		// Both reward layouts start hidden; SetReward or SetReward_Already activates one of them.
		obj_slot_one.gameObject.SetActive(false);
		obj_slot_two.gameObject.SetActive(false);

		scroll				= this.obj_reward.transform.Find("ListSlots/ScrollView").GetComponent<UIScrollView>();
		grid				= this.obj_reward.transform.Find("ListSlots/ScrollView/Grid").GetComponent<UIGrid>();
		scroll_ext_left		= this.obj_reward.transform.Find("ListSlots_Ext/ScrollView_Ext_Left").GetComponent<UIScrollView>();
		grid_ext_left		= this.obj_reward.transform.Find("ListSlots_Ext/ScrollView_Ext_Left/Grid_Ext_Left").GetComponent<UIGrid>();
		scroll_ext_right	= this.obj_reward.transform.Find("ListSlots_Ext/ScrollView_Ext_Right").GetComponent<UIScrollView>();
		grid_ext_right		= this.obj_reward.transform.Find("ListSlots_Ext/ScrollView_Ext_Right/Grid_Ext_Right").GetComponent<UIGrid>();

		tran_gradeButton = this.obj_button_group.transform.Find("btn_grade").GetComponent<Transform>();
		tran_btn_left = this.obj_button_group.transform.Find("btn_left").GetComponent<Transform>();
		tran_btn_right = this.obj_button_group.transform.Find("btn_right").GetComponent<Transform>();
		spt_btn_left = this.obj_button_group.transform.Find("btn_left/spt_bg").GetComponent<UISprite>();
		spt_btn_right = this.obj_button_group.transform.Find("btn_right/spt_bg").GetComponent<UISprite>();
		colorTitle				= new Color32[MAX_COLOR];
		this.colorTitle[0] = new Color32(255, 123, 109, 255);
		this.colorTitle[1] = new Color32(173, 198, 255, 255);
		this.colorTitle[2] = new Color32(255, 227, 129, 255);
		this.colorTitle[3] = new Color32(175, 255, 169, 255);
		this.colorTitle[4] = new Color32(255, 255, 255, 255);

		spt_rank				= this.obj_reward.transform.Find("spt_rank").GetComponent<UISprite>();
		twe_rank				= this.obj_reward.transform.Find("spt_rank").GetComponent<TweenScale>();
		lbl_title_quest			= this.obj_top.transform.Find("lbl_title_quest").GetComponent<UILabel>();
		spt_questIcon			= this.obj_summary.transform.Find("spt_questicon").GetComponent<UISprite>();
		lbl_title				= this.obj_summary.transform.Find("lbl_title").GetComponent<UILabel>();
		lbl_description			= this.obj_summary.transform.Find("lbl_discription").GetComponent<UILabel>();
		lbl_count				= this.obj_summary.transform.Find("lbl_count").GetComponent<UILabel>();

		lbl_title_reward		= this.obj_reward.transform.Find("lbl_title").GetComponent<UILabel>();
		this.lbl_title_reward.text = CommonMethod.GetLocalText("IDS_QuestInfo_Title_Reward");

		lbl_grade_max			= this.obj_reward.transform.Find("lbl_title_step_max").GetComponent<UILabel>();
		this.lbl_grade_max.text = CommonMethod.GetLocalText("IDS_QuestInfo_OverHunt_Step_Max");

		this.lbl_npc.text		= CommonMethod.GetLocalText("IDS_QuestInfo_Npc_Name");
		this.lbl_place.text		= CommonMethod.GetLocalText("IDS_QuestInfo_Place_Name");

		lbl_reward_step			= this.obj_reward.transform.Find("ListSlots_Ext/lbl_step").GetComponent<UILabel>();
		lbl_reward_first		= this.obj_reward.transform.Find("ListSlots_Ext/lbl_empty").GetComponent<UILabel>();

		// The plus sign and its rest position exist only under the two-column layout.
		if (obj_slot_two != null)
		{
			spt_plus				= this.obj_slot_two.transform.Find("spt_plus").GetComponent<UISprite>();
			sptPlus_Pos				= spt_plus.transform.localPosition;	
		}

		this.lbl_buttonComplete				= this.obj_button_group.transform.Find("btn_right/lbl_text").GetComponent<UILabel>();
		this.lbl_buttonComplete.text		= CommonMethod.GetLocalText("IDS_QuestInfo_Title_Complete");
		
		this.lbl_buttonDirectMove_Title		= this.obj_button_group.transform.Find("btn_left/lbl_text").GetComponent<UILabel>();
		this.lbl_buttonDirectMove_Title.text= CommonMethod.GetLocalText("IDS_QuestInfo_Title_DirectMove");

		this.lbl_buttonDirectMove_Cost		= this.obj_button_group.transform.Find("btn_left/lbl_cost").GetComponent<UILabel>();
		this.lbl_buttonDirectMove_Cost.text	= string.Empty;

		this.spt_buttonDirectMove			= this.obj_button_group.transform.Find("btn_left/spt_icon").GetComponent<UISprite>();

		this.lbl_buttonGradeUpdate_Title	= this.obj_button_group.transform.Find("btn_grade/lbl_text").GetComponent<UILabel>();
		this.lbl_buttonGradeUpdate_Title.text= CommonMethod.GetLocalText("IDS_QuestInfo_Title_GradeUpdate");

		this.lbl_buttonGradeUpdate_Cost		= this.obj_button_group.transform.Find("btn_grade/lbl_cost").GetComponent<UILabel>();
		
		this.btn_gradeRenewal				= this.obj_button_group.transform.Find("btn_grade").GetComponent<UIButton>();
		this.boxCol_gradeRenewal			= this.obj_button_group.transform.Find("btn_grade").GetComponent<BoxCollider>();

		transform.Find("Contents/Npc/lbl_title").GetComponent<UILabel>().text = string.Format("{0} {1}", CommonMethod.GetLocalText("IDS_QuestInfo_Npc_Name"), CommonMethod.GetLocalText("IDS_MAP_NPC_NAME"));

		transform.Find("Contents/Location/lbl_title").GetComponent<UILabel>().text = CommonMethod.GetLocalText("IDS_QuestInfo_Place_Name");

		// Start state: default mode, no open step, no slot offsets; twe_rank stays disabled until
		// a grade change plays it.
		eQuestMode				= eQUEST_MODE.DEFAULT;
		openCompleteStep		= eQuestCompleteSTEP.NONE;
		startPosIndex			= 0;
		startPosIndex_right		= 0;
		IsQuestInfo				= false;
		twe_rank.enabled		= false;

		Visible (false);
	}

	void OnEnable()
	{

	}

	/// <summary>
	/// Runs however the popup is hidden, including mid-animation. Deactivating the object also
	/// stops its coroutines, so Direction_Process1 would not reach its own cleanup. This handler
	/// re-enables the renewal button and returns a rank effect that is still held to its pool.
	/// </summary>
	void OnDisable()
	{
		// 기존 Renewal 버튼 복원
        if (this.btn_gradeRenewal != null)
        {
            this.btn_gradeRenewal.isEnabled = true;
        }
        if (this.boxCol_gradeRenewal != null)
        {
            this.boxCol_gradeRenewal.enabled = true;
        }

		// 기존 연출 초기화
		if (this.RankUpEffet != null)
        {
			// The original parent is restored first so the pooled object is not left under this
			// popup's FX node when released.
			this.RankUpEffet.transform.parent = this.originalParent;
			EffectManager.instance.Release(EffectType.QUEST_RANK, this.RankUpEffet);
			this.RankUpEffet = null;
		}
	}

	/// <summary>
	/// Resets the popup to its opening state before the first fill. The count label, both status
	/// markers and the help icon are hidden; SetTop shows the help icon again when the quest has a
	/// helper id.
	/// </summary>
	public void InitQuest()
	{
		// 열기
		this.lbl_count.gameObject.SetActive(false);
		// Turning the button group off and on again makes Unity call OnDisable and then OnEnable
		// on its components before SetButton restyles the buttons.
		this.obj_button_group.gameObject.SetActive(false);

		// 강제 갱신
		this.obj_button_group.gameObject.SetActive(true);

		// ETC
		this.obj_status_progress.gameObject.SetActive(false);
		this.obj_status_complete.gameObject.SetActive(false);
		this.tran_helper.gameObject.SetActive(false);
	}

	// 마이퀘스트 상세보기(처음 열기)
	public void SetQuestData(QuestNodeInfo _quest, DialogType eDialogType_ = DialogType.DIALOG_MMO, NPC_LobbyController _target = null, int _characterID = 0, eQUEST_MODE _Mode = eQUEST_MODE.DEFAULT)
	{
		// Null input is logged and ignored, leaving questInfo and the popup unchanged.
		if (_quest == null)
		{
			LogMgr.Log(LogEnum.Default, "Inven Item Null");
			return;
		}

		this.questInfo = _quest._qinfo;
		this.targetNPC = _target;

		// questInfo has just been replaced, so RefreshQuest's QuestID check always passes here and
		// an open popup is redrawn for whichever quest was passed.
		if (this.gameObject.activeSelf == true)
		{
			// 이미 열려있는 팝업을 갱신해야만 할 경우
			RefreshQuest(_quest);
		}

		else
		{
			// 초기화
			InitQuest();
			
			// Order matters. SetReward can already register and show the popup through
			// QuestReward_Item, and SetButton sets eQuestMode, which AutoQuestProcess reads below.
			SetTop();
			SetSummary();
			SetContents();
			SetReward();
			SetButton();

			QuestType_Visible();

			// QuestReward_Item may have registered the popup and set IsQuestInfo during SetReward;
			// this check stops a second registration.
			if (this.IsQuestInfo == false)
			{
				// CloseEvent is handed over as the popup's close callback.
				SupportManager.instance.OpenUIPopup(UI_POPUP_STATE.QUEST_INFO, new EventDelegate(CloseEvent), null);
			}

			Visible(true);

			AutoQuestProcess();
		}
	}

	/// <summary>
	/// Runs after SetSummary so that, once the quest's condition is met, SetProgress_Complete
	/// replaces the live count with the full count and shows the complete marker.
	/// </summary>
	void QuestType_Visible()
	{
		// 완료
		if (this.questInfo.IsMeet == true)
		{
			SetProgress_Complete();
		}
	}

	void ButtonGroup_Visivle()
	{
		if (this.questInfo.Complete == true)
		{
		}
		else
		{
		}
	}

	/// <summary>
	/// Enables or disables a button and fades its direct children. The UIButton state and
	/// BoxCollider are switched, and every child UILabel or UISprite keeps its RGB while its alpha
	/// becomes 80 (disabled) or 255 (enabled). The spt_bg argument is only checked for null.
	/// </summary>
	void ChangeButton(Transform _tranBtn, UISprite spt_bg, bool _enable)
	{
		if (_tranBtn == null || spt_bg == null)
		{
			return;
		}
		
		if (_enable == false)
		{
			// These GetComponent results are used without a null check, so the button object must
			// carry both a UIButton and a BoxCollider.
			UIButton tmpBtn = _tranBtn.transform.GetComponent<UIButton>();
			tmpBtn.SetState(UIButtonColor.State.Disabled, true);

			BoxCollider tmpBox = _tranBtn.transform.GetComponent<BoxCollider>();
			tmpBox.enabled = false;

			// 컴포넌트 조정
			for (int i = 0; i < _tranBtn.childCount; i++)
			{
				// 라벨 & 색상
				UILabel tmpLabel = _tranBtn.GetChild(i).GetComponent<UILabel>();
				if (tmpLabel != null)
				{
					// Colour channels are 0–1 floats scaled back to bytes, so white (1,1,1) stays
					// (255,255,255) and only the alpha changes; 80 of 255 leaves about a third of
					// full opacity.
					tmpLabel.color = new Color32((byte)(tmpLabel.color.r * 255), (byte)(tmpLabel.color.g * 255), (byte)(tmpLabel.color.b * 255), 80);
				}

				// 아이콘 & 색상
				UISprite tmpSprite = _tranBtn.GetChild(i).GetComponent<UISprite>();
				if (tmpSprite != null)
				{
					tmpSprite.color = new Color32((byte)(tmpSprite.color.r * 255), (byte)(tmpSprite.color.g * 255), (byte)(tmpSprite.color.b * 255), 80);
				}
			}
		}
		else
		{
			UIButton tmpBtn = _tranBtn.transform.GetComponent<UIButton>();
			tmpBtn.SetState(UIButtonColor.State.Normal, true);

			BoxCollider tmpBox = _tranBtn.transform.GetComponent<BoxCollider>();
			tmpBox.enabled = true;

			// 컴포넌트 조정
			for (int i = 0; i < _tranBtn.childCount; i++)
			{
				// 라벨 & 색상
				UILabel tmpLabel = _tranBtn.GetChild(i).GetComponent<UILabel>();
				if (tmpLabel != null)
				{
					tmpLabel.color = new Color32((byte)(tmpLabel.color.r * 255), (byte)(tmpLabel.color.g * 255), (byte)(tmpLabel.color.b * 255), 255);
				}

				// 아이콘 & 색상
				UISprite tmpSprite = _tranBtn.GetChild(i).GetComponent<UISprite>();
				if (tmpSprite != null)
				{
					tmpSprite.color = new Color32((byte)(tmpSprite.color.r * 255), (byte)(tmpSprite.color.g * 255), (byte)(tmpSprite.color.b * 255), 255);
				}
			}
		}
	}

	/// <summary>
	/// Shows or hides the popup and keeps IsQuestInfo in step. Chat is paused while the popup is
	/// open and restarted for the active scene when it closes.
	/// </summary>
	void Visible(bool _visible)
	{
		if (_visible == true)
		{
			IsQuestInfo = true;

			// 채팅 일시정지 & 변경
			if (UI_Chatting.instance != null)
			{
				UI_Chatting.instance.StopChat_UI();
			}
		}
		else
		{
			IsQuestInfo = false;

			// 채팅 재개 & 변경
			if (UI_Chatting.instance != null)
			{
				UI_Chatting.instance.StartChat_UI(SceneManager.GetActiveScene().name);
			}

			// A scale tween left enabled by a grade animation is played forward once more before
			// the popup hides.
			if (this.twe_rank.enabled == true)
			{
				this.twe_rank.PlayForward();
			}

			// Hiding always empties the reward grids, so the next opening builds them fresh.
			ClearInfo();
		}
		
		// SetActive comes last, so when hiding, OnDisable runs only after ClearInfo has finished.
		this.gameObject.SetActive(_visible);
	}

	/// <summary>
	/// Sets the rank badge and helper icon. The badge sprite name is given a suffix per rank (S
	/// "2", A "3", B "4", C "5"). For S, the max-grade label shows at once on a plain fill; with
	/// bChangeScale it stays hidden here and Direction_Process1 reveals it after START_TIME.
	/// </summary>
	public void SetTop(bool bChangeScale = false)
	{
		if (this.questInfo == null)
		{
			return;
		}
		
		switch (this.questInfo.eRank)
		{
		case eQuestRank.GRADE_S:
			this.spt_rank.spriteName = CommonMethod.ChangeSpriteName_Last(this.spt_rank.spriteName, "2");
			if (bChangeScale == false)
			{
				this.lbl_grade_max.gameObject.SetActive(true);
			}
			else
			{
				this.lbl_grade_max.gameObject.SetActive(false);
			}
			break;

		case eQuestRank.GRADE_A:
			this.spt_rank.spriteName = CommonMethod.ChangeSpriteName_Last(this.spt_rank.spriteName, "3");
			this.lbl_grade_max.gameObject.SetActive(false);
			break;

		case eQuestRank.GRADE_B:
			this.spt_rank.spriteName = CommonMethod.ChangeSpriteName_Last(this.spt_rank.spriteName, "4");
			this.lbl_grade_max.gameObject.SetActive(false);
			break;

		case eQuestRank.GRADE_C:
			this.spt_rank.spriteName = CommonMethod.ChangeSpriteName_Last(this.spt_rank.spriteName, "5");
			this.lbl_grade_max.gameObject.SetActive(false);
			break;
		}

		// bChangeScale comes from RefreshQuest's _gradeRenewal. Both coroutines start together, so
		// the badge animation and the slot effects run side by side.
		if (bChangeScale == true)
		{
			StartCoroutine(this.Direction_Process1());
			StartCoroutine(this.Direction_Process2());
		}

		// A helper_id of 0 means no help page; OnClicked_Helper likewise requires a positive id.
		if (this.questInfo.QuestMMO.helper_id == 0)
		{
			this.tran_helper.gameObject.SetActive(false);
		}
		else
		{
			this.tran_helper.gameObject.SetActive(true);
		}
	}

	/// <summary>
	/// Plays the rank-change animation. For S rank it first hides the badge and parents a pooled
	/// QUEST_RANK effect under the FX node at unit scale with render queue base 3600. It then waits
	/// START_TIME and shows the max label. Every rank then plays the change sound and replays the
	/// badge's scale tween from the start. After 0.4 s it releases the effect and unlocks the
	/// renewal button through Notify_GradeButton_End.
	/// </summary>
	IEnumerator Direction_Process1()
	{
		if (this.questInfo.eRank == eQuestRank.GRADE_S)
		{
			SoundManager.instance.PlaySFX(SoundManager.instance.Load(SoundDefine.FX.QUEST_SGRADE), 0.0f);

			// 연출 : (SP 등급 이펙트 시작 시) S 등급 이미지 숨김 처리
			this.spt_rank.gameObject.SetActive(false);
			
			// 연출 : 1. SP 등급 Effect 생성
			Transform parent = this.transform.Find("FX");
			this.RankUpEffet = EffectManager.instance.Fetch(EffectType.QUEST_RANK);
			// Fetch can return nothing; the rest of the animation still runs, just without the
			// effect.
			if (null != this.RankUpEffet)
			{
				this.originalParent = this.RankUpEffet.transform.parent;
				this.RankUpEffet.transform.parent = parent;
				this.RankUpEffet.transform.localScale = Vector3.one;
				this.RankUpEffet.transform.localPosition = Vector3.zero;
				GlobalUtil.FX_BaseRenderQ(this.RankUpEffet.transform, UI_WorldQuest_Info._baseRenderQ_FX);
			}
			
			// 연출 : 2. 연출 이펙트 시작 후 시간 만큼 대기			
			yield return new WaitForSeconds(this.START_TIME);

			// 연출 : (SP 등급 이펙트 종료 후) S 등급 이미지 + BattlePoint 표기
			this.lbl_grade_max.gameObject.SetActive(true);
		}

		SoundManager.instance.PlaySFX(SoundManager.instance.Load(SoundDefine.FX.QUEST_CHANGEGRADE), 0.0f);

		this.spt_rank.gameObject.SetActive(true);

		// 연출 : 3. TweenScale - 보여주기 재생
		this.twe_rank.enabled = true;
		// ResetToBeginning before PlayForward makes the tween restart even when an earlier play
		// left it at its end.
		this.twe_rank.ResetToBeginning();
		this.twe_rank.PlayForward();

		yield return new WaitForSeconds(0.4f);

		// 연출 : Renewal 해제
		if (null != this.RankUpEffet)
		{
			this.RankUpEffet.transform.parent = this.originalParent;
			EffectManager.instance.Release(EffectType.QUEST_RANK, this.RankUpEffet);
			this.RankUpEffet = null;
		}

		// Notify_GradeButton_End keeps the button off when the new rank is S, matching SetReward,
		// which hides the grade button for S.
		Notify_GradeButton_End();
	}

	/// <summary>
	/// For S rank only, walks the main grid, then the left and right extension grids, and turns on
	/// the effect of each slot whose reward type is 0, waiting STEP_DELAY before each one. With
	/// STEP_DELAY 0.1, two such slots in the main grid and one in the left grid, the effects appear
	/// at about 0.1, 0.2 and 0.3 s.
	/// </summary>
	IEnumerator Direction_Process2()
	{
		if (this.questInfo.eRank == eQuestRank.GRADE_S)
		{
			BetterList<Transform> list = this.grid.GetChildList();
			if (null != list)
			{
				for (int i = 0; i < list.size; ++i)
				{
					var _slot = list[i].gameObject.GetComponent<UI_Quest_RewardSlot>();
					if (null == _slot)
						continue;

					if (_slot.GetRewardItemType() != 0)	// 아이템 타입 검출
						continue;

					yield return new WaitForSeconds(this.STEP_DELAY);

					_slot.SetVisible_FX(true);
				}
			}

			BetterList<Transform> leftList = this.grid_ext_left.GetChildList();
			if (null != leftList)
			{
				for (int i = 0; i < leftList.size; ++i)
				{
					var _slot = leftList[i].gameObject.GetComponent<UI_Quest_RewardSlot>();
					if (null == _slot)
						continue;

					if (_slot.GetRewardItemType() != 0)	// 아이템 타입 검출
						continue;

					yield return new WaitForSeconds(this.STEP_DELAY);

					_slot.SetVisible_FX(true);
				}
			}

			BetterList<Transform> rightList = this.grid_ext_right.GetChildList();
			if (null != rightList)
			{
				for (int i = 0; i < rightList.size; ++i)
				{
					var _slot = rightList[i].gameObject.GetComponent<UI_Quest_RewardSlot>();
					if (null == _slot)
						continue;

					if (_slot.GetRewardItemType() != 0)	// 아이템 타입 검출
						continue;

					yield return new WaitForSeconds(this.STEP_DELAY);

					_slot.SetVisible_FX(true);
				}
			}
		}
	}

	/// <summary>
	/// Styles the direct-move button. A positive ticket fee shows the fee with thousands separators
	/// (12500 becomes "12,500"). The button is enabled only if the portal for the quest's current
	/// leg is set: progress_npc_portalID before completion, complete_npc_portalID after. A fee of 0
	/// or less disables the button.
	/// </summary>
	void MoveTicket_Visible(int _ticketFee)
	{
		if (_ticketFee > 0)
		{
			bool bEnable = false;
			
			this.lbl_buttonDirectMove_Title.alignment = NGUIText.Alignment.Left;
			this.lbl_buttonDirectMove_Cost.text = this.questInfo.QuestMMO.directMoveTicketFee.ToString("#,##0");

			if (this.questInfo.Complete == false)
			{
				if (this.questInfo.QuestMMO.progress_npc_portalID > 0)
				{
					bEnable = true;
				}
				else
				{
					bEnable = false;
				}
			}
			else
			{
				if (this.questInfo.QuestMMO.complete_npc_portalID > 0)
				{
					bEnable = true;
				}
				else
				{
					bEnable = false;
				}
			}

			ChangeButton(this.tran_btn_left, this.spt_btn_left, bEnable);
		}
		else
		{
			ChangeButton(this.tran_btn_left, this.spt_btn_left, false);
		}
	}

	/// <summary>
	/// Picks eQuestMode and styles the buttons from the quest flags and the alarm's target NPC,
	/// then works out the renewal cost. For a quest whose reward is already taken, both action
	/// buttons are disabled and eQuestMode and renewalGold keep their previous values.
	/// </summary>
	public void SetButton()
	{
		// 이미 완료된 퀘스트
		if (this.questInfo.Reward == true)
		{
			ChangeButton(this.tran_btn_left, this.spt_btn_left, false);
			this.lbl_buttonComplete.text = CommonMethod.GetLocalText("IDS_QuestInfo_Title_Complete");
			ChangeButton(this.tran_btn_right, this.spt_btn_right, false);
		}
		// 버튼에 대한 정보 갱신
		else
		{
			// 즉시 완료의 경우가 알림(별 모양)에 있는지 확인
			bool bDirectComplete = QuestGuideManager.instance.IsInstanceComplete(this.questInfo.QuestID);

			// NPC 설정을 목적으로 데이터를 추가한다.
			this.targetNPC = UI_WorldQuest_Alarm.instance.GetTargetNPC();
		
			// Completed, still proceeding and unrewarded: instant completion if QuestGuideManager
			// flags the quest for it; otherwise direct move when the alarm has no target NPC for
			// this quest; otherwise the default talk-to-NPC mode.
			if (this.questInfo.Complete == true && this.questInfo.Proceeding == true && this.questInfo.Reward == false)
			{
				if (bDirectComplete == true)
				{
					// 즉시 수락형 완료
					this.eQuestMode = eQUEST_MODE.IMMEDIATELY_COMPLETE;
					this.lbl_buttonComplete.text = CommonMethod.GetLocalText("IDS_QuestInfo_Title_DirectComplete");
					this.lbl_buttonComplete.alignment = NGUIText.Alignment.Center;

					ChangeButton(this.tran_btn_left, this.spt_btn_left, false);
				}
				else
				{
					// 완료 상태지만 타겟 몬스터가 없다면
					if (UI_WorldQuest_Alarm.instance.IsTargetNPC(this.questInfo.QuestID) == false)
					{
						this.eQuestMode = eQUEST_MODE.DIRECT_MOVE;
						this.lbl_buttonDirectMove_Title.text = CommonMethod.GetLocalText("IDS_QuestInfo_Title_DirectMove");
						MoveTicket_Visible(questInfo.QuestMMO.directMoveTicketFee);
					}
					else
					{
						this.eQuestMode = eQUEST_MODE.DEFAULT;
						this.lbl_buttonComplete.text = CommonMethod.GetLocalText("IDS_QuestInfo_Title_Complete");
						this.lbl_buttonComplete.alignment = NGUIText.Alignment.Center;

						ChangeButton(this.tran_btn_left, this.spt_btn_left, false);
					}
				}
			}
			// 수락하거나 진행 중일 경우
			else
			{
				// Not yet completable: only a met quest whose target NPC is present stays in
				// default mode, and every other case becomes direct move. The move button is then
				// styled from the ticket fee and given the ticket item's small icon.
				if (this.questInfo.IsMeet == true)
				{
					if (UI_WorldQuest_Alarm.instance.IsTargetNPC(this.questInfo.QuestID) == true)
					{
						this.eQuestMode = eQUEST_MODE.DEFAULT;
						this.lbl_buttonComplete.text = CommonMethod.GetLocalText("IDS_QuestInfo_Title_Complete");
					}
					else
					{
						this.eQuestMode = eQUEST_MODE.DIRECT_MOVE;
						this.lbl_buttonDirectMove_Title.text = CommonMethod.GetLocalText("IDS_QuestInfo_Title_DirectMove");
					}
				}
				else
				{
					this.eQuestMode = eQUEST_MODE.DIRECT_MOVE;
					this.lbl_buttonDirectMove_Title.text = CommonMethod.GetLocalText("IDS_QuestInfo_Title_DirectMove");
				}

				MoveTicket_Visible(this.questInfo.QuestMMO.directMoveTicketFee);

				string spritePath = GameItem.instance.GetItemIconPath(ProductType.MaterialItem, this.questInfo.QuestMMO.directMoveTicketID
				                      , CommonClass.ItemInfo.IconProperty.Icon, CommonClass.ItemInfo.IconSize.Small);                                             
				CommonMethod.SetSprite(spt_buttonDirectMove, spritePath);
			}

			// 예외 상황에 대한 처리
			if (this.questInfo.Complete == true)
			{
				this.lbl_buttonComplete.text = CommonMethod.GetLocalText("IDS_QuestInfo_Title_Complete");

				// 즉시 수락형 완료의 경우
				if (eQuestMode == eQUEST_MODE.IMMEDIATELY_COMPLETE)
				{
					ChangeButton(this.tran_btn_right, this.spt_btn_right, true);
				}
				else
				{
					// 타겟 몬스터가 없을 경우
					this.targetNPC = UI_WorldQuest_Alarm.instance.GetTargetNPC();
					if (this.targetNPC == null)
					{
						ChangeButton(this.tran_btn_right, this.spt_btn_right, false);
					}
					else
					{
						int dataID = -1;
						if (this.questInfo.Proceeding == true)
						{
							dataID = this.questInfo.QuestMMO.npc_end_id;
						}
						else
						{
							dataID = this.questInfo.QuestMMO.npc_start_id;
						}
						
						// 퀘스트에 맞는 NPC가 결정된 경우에는 우측의 완료 버튼을 활성화 시킨다.
						// 그 외에는 비활성화
						if (this.targetNPC.npcID == dataID)
						{
							ChangeButton(this.tran_btn_right, this.spt_btn_right, true);
						}
						else{
							ChangeButton(this.tran_btn_right, this.spt_btn_right, false);
						}
					}
				}
			}
			else
			{
				this.lbl_buttonComplete.text = CommonMethod.GetLocalText("IDS_Quest_Category_Progress");
				ChangeButton(this.tran_btn_right, this.spt_btn_right, false);
			}

			// Renewal cost by step: SETP_1 to SETP_5 read gachaCostGoldFee[0] to [4], and MAX
			// reuses [4]; any other step keeps the previous renewalGold. From five tries on the
			// cost is pinned to [4], so with fees {0,100,200,400,800} a quest at SETP_2 with 6
			// tries costs 800.
			switch (this.questInfo.eRenewalStep)
			{
				case eQuestRenewalSTEP.SETP_1:
					this.renewalGold = this.questInfo.QuestMMO.gachaCostGoldFee[0];
					break;
	
				case eQuestRenewalSTEP.SETP_2:
					this.renewalGold = this.questInfo.QuestMMO.gachaCostGoldFee[1];
					break;
	
				case eQuestRenewalSTEP.SETP_3:
					this.renewalGold = this.questInfo.QuestMMO.gachaCostGoldFee[2];
					break;
	
				case eQuestRenewalSTEP.SETP_4:
					this.renewalGold = this.questInfo.QuestMMO.gachaCostGoldFee[3];
					break;
	
				case eQuestRenewalSTEP.SETP_5:
					this.renewalGold = this.questInfo.QuestMMO.gachaCostGoldFee[4];
					break;
				case eQuestRenewalSTEP.MAX:
					this.renewalGold = this.questInfo.QuestMMO.gachaCostGoldFee[4];
					break;
			}

			if (this.questInfo.TryUpgradeCount >= 5)
			{
				this.renewalGold = this.questInfo.QuestMMO.gachaCostGoldFee[4];
			}

			// S rank hides the cost and centres the caption; other ranks left-align the caption
			// next to the formatted cost.
			if (this.questInfo.eRank != eQuestRank.GRADE_S)
			{
				this.lbl_buttonGradeUpdate_Title.text = CommonMethod.GetLocalText("IDS_QuestInfo_Title_GradeUpdate");
				this.lbl_buttonGradeUpdate_Title.alignment = NGUIText.Alignment.Left;
				this.lbl_buttonGradeUpdate_Cost.text = this.renewalGold.ToString("#,##0");
			}
			else
			{
				this.lbl_buttonGradeUpdate_Title.text = CommonMethod.GetLocalText("IDS_QuestInfo_Title_GradeUpdate");
				this.lbl_buttonGradeUpdate_Title.alignment = NGUIText.Alignment.Center;
				this.lbl_buttonGradeUpdate_Cost.text = string.Empty;
			}
		}
	}

	/// <summary>
	/// Fills the header title, quest icon, objective line, count, description and the
	/// progress/complete markers from the quest table row.
	/// </summary>
	public void SetSummary()
	{
		if (this.questInfo == null)
		{
			return;
		}

		// ui에 set Text
		if (TableManager.instance != null)
		{
			if (this.questInfo.QuestMMO.localize_questtitle.Length > 0)
			{
				string localtext = CommonMethod.GetQuestLocalText(this.questInfo.QuestMMO.localize_questtitle);
				this.lbl_title_quest.text = localtext;
			}
		}
		
		if (null != this.spt_questIcon)
		{
			// 퀘스트 아이콘 이미지
			string spriteName = this.spt_questIcon.spriteName;
			// The icon sprite keeps its name without the last character and takes the table's
			// iconID as the new ending.
			spriteName = ChangeSpriteName(spriteName, this.questInfo.QuestMMO.iconID.ToString());
			this.spt_questIcon.spriteName = spriteName;            
		}
		
		{
			if (TableManager.instance != null)
			{
				if (this.questInfo.QuestMMO.localize_title.Length > 0)
				{
					string localtext = CommonMethod.GetQuestLocalText(this.questInfo.QuestMMO.localize_title);
				
					// 간헐적으로 퀘스트 동적추가로 타입 체크후 변경
				
					// 몬스터, 채집
					if (this.questInfo.eQuestType == QuestType.MMO)
					{
						// Types 1 and 241 put a name into the "[n1]" placeholder, looked up with
						// exception_condition as the key in the world monster and gimmick tables.
						// The line then ends with current/required, e.g. "… 3/10".
						if (this.questInfo.QuestMMO.questType == 1)
						{
							TableDataWorldMonster monsterData = TableManager.instance.tableDataWorldMonster.GetData(this.questInfo.QuestMMO.exception_condition);
							localtext = localtext.Replace("[n1]", CommonMethod.GetLocalText(monsterData.localizeName));
						}
						else if (this.questInfo.QuestMMO.questType == 241)
						{
							TableDataWorld_Gimmick gimmickData = TableManager.instance.tableDataWorldGimmick.GetData(this.questInfo.QuestMMO.exception_condition);
							localtext = localtext.Replace("[n1]", CommonMethod.GetLocalText(gimmickData.gimmick_name));
						}
					}

					this.lbl_title.text = string.Format("{0} {1}/{2}", localtext, this.questInfo.CurCount.ToString(), this.questInfo.QuestMMO.count_condition.ToString());
				}
			}

			// 강제변경
			if (this.questInfo.QuestMMO.questType < this.MAX_COLOR)
			{
				this.lbl_title.color = this.colorTitle[this.questInfo.QuestMMO.questType];
			}
		}
		
		// 퀘스트 카운트
		if (this.lbl_count && this.questInfo.QuestMMO.count_condition > 0)
		{
			this.lbl_count.text = this.questInfo.CurCount.ToString() + "/" + this.questInfo.QuestMMO.count_condition.ToString();
		}
		else
		{
			this.lbl_count.text = string.Empty;
			this.lbl_count.enabled = false;
		}
		
		// 그 아래 설명 텍스트도 갱신
		if (TableManager.instance != null)
		{
			if (this.questInfo.QuestMMO.localize_description.Length > 0)
			{
				string localtext = CommonMethod.GetQuestLocalText(this.questInfo.QuestMMO.localize_description);
				// 퀘스트 카운트는 L10N에서 제공하지 않기 때문에 카운팅 라벨 텍스트를 추가해준다.
				string content = string.Format("{0}   {1}", localtext, this.lbl_count.text);
				
				this.lbl_description.text = content;
			}
		}
		
		// 현재 프로그래스에 대한 처리
		if (!this.questInfo.Complete && !this.questInfo.Proceeding)
		{
			// 진행중이지도 않고, 완료되지도 않은 수락 상태의 퀘스트
			this.obj_status_progress.gameObject.SetActive(false);
			this.obj_status_complete.gameObject.SetActive(false);
		}
		else if (this.questInfo.Complete && this.questInfo.Proceeding)
		{
			// 완료 상태에서 progress 발동 상태 => Normal 이나 Renewal 의 유저에 관계 없이 강제 완료
			this.obj_status_progress.gameObject.SetActive(false);
			this.obj_status_complete.gameObject.SetActive(true);
		}
		else if (!this.questInfo.Complete && this.questInfo.Reward)
		{
			// 완료되었지만 아직 리워드가 남아있는 상태의 퀘스트
			this.obj_status_progress.gameObject.SetActive(false);
			this.obj_status_complete.gameObject.SetActive(true);
		}
		else if (!this.questInfo.Complete && this.questInfo.Proceeding)
		{
			// 수락하고 아직 완료 조건을 완료하지 못했을 경우
			this.obj_status_progress.gameObject.SetActive(true);
			this.obj_status_complete.gameObject.SetActive(false);
		}
	}

	// 내용에서 보여줄 npc 이름과 장소를 데이터 테이블에서 찾아 보여준다.
	public void SetContents()
	{
		if (this.questInfo == null)
		{
			return;
		}

		// NPC 이름
		TableDataNPCPlayer npcData = TableManager.instance.tableDataNPCPlayer.GetData(this.questInfo.QuestMMO.npc_end_id);
		if (npcData != null)
		{
			this.lbl_npc.text = CommonMethod.GetLocalText(npcData.localize_nickname);
		}
		else
		{
			this.lbl_npc.text = CommonMethod.GetLocalText("IDS_QuestInfo_Title_DirectComplete");
		}
		
		// 장소
		this.lbl_place.text = string.Empty;
		if (this.questInfo.QuestMMO.localize_description_detail.Length > 0)
		{
			string localText = CommonMethod.GetQuestLocalText(this.questInfo.QuestMMO.localize_description_detail);
			this.lbl_place.text = localText;
		}
	}

	/// <summary>
	/// Layout for a quest whose reward is already taken. The grade badge, plus sign and grade
	/// button are hidden, and the single-column grid shows the base reward plus the grade-linked
	/// gold and experience for the current rank. No slots are drawn when the quest row is missing.
	/// </summary>
	public void SetReward_Already()
	{
		if (this.questInfo.Reward == false)
			return;

		this.tran_grade.gameObject.SetActive(false);
		this.spt_plus.gameObject.SetActive(false);
		this.obj_slot_one.gameObject.SetActive(true);
		this.obj_slot_two.gameObject.SetActive(false);
		this.tran_gradeButton.gameObject.SetActive(false);
		
		TableDataQuestMMO td = TableManager.instance.tableDataQuestMMO.GetData(this.questInfo.QuestID);
		if (td == null)
		{
			return;
		}

		List<RewardInfo> list = new List<RewardInfo>();

		// 기본 보상 요소 추출
		if (td.reward1_id > 0)
		{
			list.Add(new RewardInfo(td.reward1_type, td.reward1_id, td.reward1_conunt, this.questInfo.eCompleteStep));
		}
		
		// Grade columns are indexed S 0, A 1, B 2, C 3. A non-zero table value only decides
		// whether the line appears; the amount shown comes from QuestGuideManager with the second
		// argument true.
		switch (this.questInfo.eRank)
		{
		case eQuestRank.GRADE_S:
			{
				// - 등급 연동 보상 요소 - 보상에선 해당 부분을 포함하지 않기 때문에 별도로 추출하여 처리가 불가능하다.
				if (td.gradeRewardGold[0] > 0)
				{
					list.Add(new RewardInfo(0, UI_WorldQuest_Info.TABLE_GOLD_ID, QuestGuideManager.instance.GetOverType_Gold(this.questInfo, true), this.questInfo.eCompleteStep));
				}
				if (td.gradeRewardExp[0] > 0)
				{
					list.Add(new RewardInfo(0, UI_WorldQuest_Info.TABLE_EXP_ID, QuestGuideManager.instance.GetOverType_Exp(this.questInfo, true), this.questInfo.eCompleteStep));
				}
			}
			break;
			
		case eQuestRank.GRADE_A:
			{
				// - 등급 연동 보상 요소 - 보상에선 해당 부분을 포함하지 않기 때문에 별도로 추출하여 처리가 불가능하다.
				if (td.gradeRewardGold[1] > 0)
				{
					list.Add(new RewardInfo(0, UI_WorldQuest_Info.TABLE_GOLD_ID, QuestGuideManager.instance.GetOverType_Gold(this.questInfo, true), this.questInfo.eCompleteStep));
				}
				if (td.gradeRewardExp[1] > 0)
				{
					list.Add(new RewardInfo(0, UI_WorldQuest_Info.TABLE_EXP_ID, QuestGuideManager.instance.GetOverType_Exp(this.questInfo, true), this.questInfo.eCompleteStep));
				}
			}
			break;
			
		case eQuestRank.GRADE_B:
			{
				// - 등급 연동 보상 요소 - 보상에선 해당 부분을 포함하지 않기 때문에 별도로 추출하여 처리가 불가능하다.
				if (td.gradeRewardGold[2] > 0)
				{
					list.Add(new RewardInfo(0, UI_WorldQuest_Info.TABLE_GOLD_ID, QuestGuideManager.instance.GetOverType_Gold(this.questInfo, true), this.questInfo.eCompleteStep));
				}
				if (td.gradeRewardExp[2] > 0)
				{
					list.Add(new RewardInfo(0, UI_WorldQuest_Info.TABLE_EXP_ID, QuestGuideManager.instance.GetOverType_Exp(this.questInfo, true), this.questInfo.eCompleteStep));
				}
			}
			break;
			
		case eQuestRank.GRADE_C:
			{
				// - 등급 연동 보상 요소 - 보상에선 해당 부분을 포함하지 않기 때문에 별도로 추출하여 처리가 불가능하다.
				if (td.gradeRewardGold[3] > 0)
				{
					list.Add(new RewardInfo(0, UI_WorldQuest_Info.TABLE_GOLD_ID, QuestGuideManager.instance.GetOverType_Gold(this.questInfo, true), this.questInfo.eCompleteStep));
				}
				if (td.gradeRewardExp[3] > 0)
				{
					list.Add(new RewardInfo(0, UI_WorldQuest_Info.TABLE_EXP_ID, QuestGuideManager.instance.GetOverType_Exp(this.questInfo, true), this.questInfo.eCompleteStep));
				}
			}
			break;
		}

		if (list.Count > 0)
		{
			// 리워드 슬롯 생성
			this.startPosIndex = 0;
			this.startPosIndex_right = 0;
			this.QuestReward_Item(list, this.listItemSlots, this.scroll, this.grid, startPosIndex, true);
		}
	}

	/// <summary>
	/// Builds the reward area for a quest whose reward is not yet taken. It chooses the layout,
	/// collects base and grade rewards into list and extension (overtime) rewards into _list, and
	/// fills the grids. It then sets the step captions and stores the step in openCompleteStep. A
	/// reward already taken is handed to SetReward_Already.
	/// </summary>
	public void SetReward()
	{
		if (this.questInfo.Reward == true)
		{
			SetReward_Already();
			return;
		}

		bool bSetPlus = false;

		// Quest types 1, 2 and 305 use the two-column layout with the plus sign and, below S rank,
		// the grade button. All other types use the single column with no grade badge or button.
		switch (this.questInfo.QuestMMO.questType)
		{
		case 1:
		case 2:
		case 305:
			bSetPlus = true;
			this.tran_grade.gameObject.SetActive(true);
			this.obj_slot_one.gameObject.SetActive(false);
			this.obj_slot_two.gameObject.SetActive(true);
			
			switch (this.questInfo.eRank)
			{
			case eQuestRank.GRADE_S:
				{
					this.tran_gradeButton.gameObject.SetActive(false);
				}
				break;
				
			default:
				{
					this.tran_gradeButton.gameObject.SetActive(true);
				}
				break;
			}
			break;
		
		default:
			{
				this.tran_grade.gameObject.SetActive(false);
				this.obj_slot_one.gameObject.SetActive(true);
				this.obj_slot_two.gameObject.SetActive(false);
				
				this.tran_gradeButton.gameObject.SetActive(false);
			}
			break;
		}
		
		// - 반복형(초과 보상) 먼저 체크
		bool bGetRewardExt = false;
		// SETP_1 shows no extension column. Every other step, NONE included, asks for extension
		// rewards, and bFullCount decides whether the plus sign and right column are shown.
		switch (this.questInfo.eCompleteStep)
		{
		case eQuestCompleteSTEP.SETP_1:
			{
				bGetRewardExt = false;
				this.spt_plus.gameObject.SetActive(false);
			}
			break;
			
		default:
			{
				bGetRewardExt = true;

				// 추가 리워드가 종결 되지 않음 : 일반 상황, 초과 보상 표시
				if (this.questInfo.bFullCount == false)
				{
					this.spt_plus.gameObject.SetActive(true);
					this.scroll_ext_right.gameObject.SetActive(true);
				}
				// 추가 리워드가 종결되어 있는 상태 : 리워드 변경 불가(초과 표기 불가), Full Count 표기, 오른쪽 칸 밝기 0
				else
				{
					this.spt_plus.gameObject.SetActive(false);
					this.scroll_ext_right.gameObject.SetActive(false);
				}
			}
			break;
		}

		// A missing quest row here, or a missing overtime row below, returns early: no slots are
		// built, the step captions keep their previous text and openCompleteStep is not updated.
		TableDataQuestMMO td = TableManager.instance.tableDataQuestMMO.GetData(this.questInfo.QuestID);
		if (td == null)
		{
			return;
		}

		List<RewardInfo> list = new List<RewardInfo>();
		List<RewardInfo> _list = new List<RewardInfo>();

		// 기본 보상 요소 추출
		if (td.reward1_id > 0)
		{
			list.Add(new RewardInfo(td.reward1_type, td.reward1_id, td.reward1_conunt, this.questInfo.eCompleteStep));
		}
		
		switch (this.questInfo.eRank)
		{
		case eQuestRank.GRADE_S:
			{
				// - 등급 연동 보상 요소 - 보상에선 해당 부분을 포함하지 않기 때문에 별도로 추출하여 처리가 불가능하다.
				if (td.gradeRewardGold[0] > 0)
				{
					list.Add(new RewardInfo(0, UI_WorldQuest_Info.TABLE_GOLD_ID, QuestGuideManager.instance.GetOverType_Gold(this.questInfo, true), this.questInfo.eCompleteStep));
				}
				if (td.gradeRewardExp[0] > 0)
				{
					list.Add(new RewardInfo(0, UI_WorldQuest_Info.TABLE_EXP_ID, QuestGuideManager.instance.GetOverType_Exp(this.questInfo, true), this.questInfo.eCompleteStep));
				}
			}
			break;
			
		case eQuestRank.GRADE_A:
			{
				// - 등급 연동 보상 요소 - 보상에선 해당 부분을 포함하지 않기 때문에 별도로 추출하여 처리가 불가능하다.
				if (td.gradeRewardGold[1] > 0)
				{
					list.Add(new RewardInfo(0, UI_WorldQuest_Info.TABLE_GOLD_ID, QuestGuideManager.instance.GetOverType_Gold(this.questInfo, true), this.questInfo.eCompleteStep));
				}
				if (td.gradeRewardExp[1] > 0)
				{
					list.Add(new RewardInfo(0, UI_WorldQuest_Info.TABLE_EXP_ID, QuestGuideManager.instance.GetOverType_Exp(this.questInfo, true), this.questInfo.eCompleteStep));
				}
			}
			break;
			
		case eQuestRank.GRADE_B:
			{
				// - 등급 연동 보상 요소 - 보상에선 해당 부분을 포함하지 않기 때문에 별도로 추출하여 처리가 불가능하다.
				if (td.gradeRewardGold[2] > 0)
				{
					list.Add(new RewardInfo(0, UI_WorldQuest_Info.TABLE_GOLD_ID, QuestGuideManager.instance.GetOverType_Gold(this.questInfo, true), this.questInfo.eCompleteStep));
				}
				if (td.gradeRewardExp[2] > 0)
				{
					list.Add(new RewardInfo(0, UI_WorldQuest_Info.TABLE_EXP_ID, QuestGuideManager.instance.GetOverType_Exp(this.questInfo, true), this.questInfo.eCompleteStep));
				}
			}
			break;
			
		case eQuestRank.GRADE_C:
			{
				// - 등급 연동 보상 요소 - 보상에선 해당 부분을 포함하지 않기 때문에 별도로 추출하여 처리가 불가능하다.
				if (td.gradeRewardGold[3] > 0)
				{
					list.Add(new RewardInfo(0, UI_WorldQuest_Info.TABLE_GOLD_ID, QuestGuideManager.instance.GetOverType_Gold(this.questInfo, true), this.questInfo.eCompleteStep));
				}
				if (td.gradeRewardExp[3] > 0)
				{
					list.Add(new RewardInfo(0, UI_WorldQuest_Info.TABLE_EXP_ID, QuestGuideManager.instance.GetOverType_Exp(this.questInfo, true), this.questInfo.eCompleteStep));
				}
			}
			break;
		}
		
		// - 반복형(초과 보상)
		if (bGetRewardExt == true)
		{
			TableDataQuestOverType tdOT = TableManager.instance.tableDataQuestOverType.GetData(td.OverRefID);
			if (tdOT == null)
			{
				return;
			}

			// Entries are added for SETP_2 and SETP_3, each gated by the step-1 rate fields, with
			// amounts from QuestGuideManager using false as the second argument. Other steps leave
			// _list empty, so the right column gets no slots.
			switch (this.questInfo.eCompleteStep)
			{
			case eQuestCompleteSTEP.SETP_1:
				{
					if (tdOT.step1_gold_rates > 0)
					{
						_list.Add(new RewardInfo(0, UI_WorldQuest_Info.TABLE_GOLD_ID, QuestGuideManager.instance.GetOverType_Gold(this.questInfo, false), this.questInfo.eCompleteStep));
					}
					if (tdOT.step1_exp_rates > 0)
					{
						_list.Add(new RewardInfo(0, UI_WorldQuest_Info.TABLE_EXP_ID, QuestGuideManager.instance.GetOverType_Exp(this.questInfo, false), this.questInfo.eCompleteStep));
					}	
				}
				break;
				
			case eQuestCompleteSTEP.SETP_2:
				{
					if (tdOT.step1_gold_rates > 0)
					{
						_list.Add(new RewardInfo(0, UI_WorldQuest_Info.TABLE_GOLD_ID, QuestGuideManager.instance.GetOverType_Gold(this.questInfo, false), this.questInfo.eCompleteStep));
					}
					if (tdOT.step1_exp_rates > 0)
					{
						_list.Add(new RewardInfo(0, UI_WorldQuest_Info.TABLE_EXP_ID, QuestGuideManager.instance.GetOverType_Exp(this.questInfo, false), this.questInfo.eCompleteStep));
					}	
				}
				break;
				
			case eQuestCompleteSTEP.SETP_3:
				{
					if (tdOT.step1_gold_rates > 0)
					{
						_list.Add(new RewardInfo(0, UI_WorldQuest_Info.TABLE_GOLD_ID, QuestGuideManager.instance.GetOverType_Gold(this.questInfo, false), this.questInfo.eCompleteStep));
					}
					if (tdOT.step1_exp_rates > 0)
					{
						_list.Add(new RewardInfo(0, UI_WorldQuest_Info.TABLE_EXP_ID, QuestGuideManager.instance.GetOverType_Exp(this.questInfo, false), this.questInfo.eCompleteStep));
					}	
				}
				break;
			}
		}
		
		// Slots are built only when there is at least one base reward, so an empty base list also
		// leaves the extension column empty. Two-column quests put base rewards on the left and,
		// when not at full count, extension rewards on the right; other quests use the main grid.
		if (list.Count > 0)
		{
			// 리워드 슬롯 생성
			this.startPosIndex = 0;
			this.startPosIndex_right = 0;

			if (bSetPlus == true)
			{
				if (bGetRewardExt == true)
				{
					this.QuestReward_Item(list, this.listItemSlots, this.scroll_ext_left, this.grid_ext_left, startPosIndex, true);
					
					if(this.questInfo.bFullCount == false)
					{
						this.QuestReward_Item(_list, this.listItemSlots_right, this.scroll_ext_right, this.grid_ext_right, startPosIndex_right, false);
					}
				}
				else
				{
					this.QuestReward_Item(list, this.listItemSlots, this.scroll_ext_left, this.grid_ext_left, startPosIndex, true);
				}
			}
			else
			{
				this.QuestReward_Item(list, this.listItemSlots, this.scroll, this.grid, startPosIndex, true);
			}				
		}
		
		// - 반복형(초과 보상)
		string[] strDisplayStep = new string[1];
		// Step caption: SETP_1 to SETP_3 show the step number through the localised format. SETP_3
		// at full count, and any other step, show lbl_reward_first instead, whose text depends on
		// whether an overtime row exists and whether it is at full count.
		switch (this.questInfo.eCompleteStep)
		{
		case eQuestCompleteSTEP.SETP_1:
			strDisplayStep[0] = "1";
			this.lbl_reward_first.gameObject.SetActive(false);
			this.lbl_reward_step.gameObject.SetActive(true);
			break;
			
		case eQuestCompleteSTEP.SETP_2:
			strDisplayStep[0] = "2";
			this.lbl_reward_first.gameObject.SetActive(false);
			this.lbl_reward_step.gameObject.SetActive(true);
			break;
			
		case eQuestCompleteSTEP.SETP_3:
			if (this.questInfo.bFullCount == true)
			{
				// 풀 카운팅
				strDisplayStep[0] = "MAX";
				this.lbl_reward_first.gameObject.SetActive(true);
				this.lbl_reward_step.gameObject.SetActive(false);
			}
			else
			{
				strDisplayStep[0] = "3";
				this.lbl_reward_first.gameObject.SetActive(false);
				this.lbl_reward_step.gameObject.SetActive(true);
			}
			break;
			
		default:
			strDisplayStep[0] = "0";
			this.lbl_reward_first.gameObject.SetActive(true);
			this.lbl_reward_step.gameObject.SetActive(false);
			break;
		}

		if (0 < this.questInfo.QuestMMO.OverRefID)
		{
			if (this.questInfo.bFullCount == true)
			{
				this.lbl_reward_first.text = CommonMethod.GetLocalText("IDS_QuestInfo_OverHunt_Max");
			}
			else
			{
				this.lbl_reward_first.text = CommonMethod.GetLocalText("IDS_QuestInfo_OverHunt_Title");
			}
		}
		else
		{
			this.lbl_reward_first.text = CommonMethod.GetLocalText("IDS_QuestInfo_OverHunt_None");
		}
		this.lbl_reward_step.text = CommonMethod.GetLocalText("IDS_QuestInfo_OverHunt_Step", strDisplayStep);

		// 열람 시 Step 을 알려준다.
		this.openCompleteStep = this.questInfo.eCompleteStep;
	}

	/// <summary>
	/// Folds extension gold and experience into the matching base entries in place. All type-0
	/// extension counts for each id are summed, then added to every base entry with that id; for
	/// base gold 500 and extension gold 120 and 80, the base entry ends at 700. Entries of other
	/// types are left alone, and a null list makes it return.
	/// </summary>
	void QuestReward_Summary(List<RewardInfo> _infoData, List<RewardInfo> _infoData_Ext)
	{
		if (_infoData == null || _infoData_Ext == null)
		{
			return;
		}

		int addGold = 0;
		int addExp = 0;

		// 추가 보상 성분(Gold, Exp) 추출
		for (int i = 0; i < _infoData_Ext.Count; ++i)
		{
			int type = _infoData_Ext[i].type;
			switch (type)
			{
			case 0:
				{
					if (_infoData_Ext[i].id == UI_WorldQuest_Info.TABLE_GOLD_ID)
					{
						addGold += _infoData_Ext[i].count;
					}
					else if (_infoData_Ext[i].id == UI_WorldQuest_Info.TABLE_EXP_ID)
					{
						addExp += _infoData_Ext[i].count;
					}
				}
				break;
			}
		}

		for (int i = 0; i < _infoData.Count; ++i)
		{
			int type = _infoData[i].type;
			switch (type)
			{
			case 0:
				{
					if (_infoData[i].id == UI_WorldQuest_Info.TABLE_GOLD_ID)
					{
						_infoData[i].count += addGold;
					}
					else if (_infoData[i].id == UI_WorldQuest_Info.TABLE_EXP_ID)
					{
						_infoData[i].count += addExp;
					}
				}
				break;
			}
		}
	}

	/// <summary>
	/// Fills one grid with one slot per reward. It also registers and shows the popup if it is not
	/// open yet, which is how SetReward can open it. Existing grid children are reused by index and
	/// refilled with initUI. Missing ones are instantiated from REWARD_SLOT_PATH and recorded in
	/// _slotsTo for ClearInfo. The grid and scroll view are then laid out again, and with plusRepos
	/// the plus sign is moved to fit the count.
	/// </summary>
	void QuestReward_Item(List<RewardInfo> _infoData, List<GameObject> _slotsTo, UIScrollView ref_scroll, UIGrid ref_grid, int _startPosIndex, bool plusRepos = false)
	{
		if (_infoData == null || _slotsTo == null || ref_scroll == null || ref_grid == null)
		{
			return;
		}

		if (this.IsQuestInfo == false)
		{
			SupportManager.instance.OpenUIPopup(UI_POPUP_STATE.QUEST_INFO, new EventDelegate(CloseEvent), null);
		}

		Visible(true);

		int nGridCount = 0;
		
		if (_infoData.Count >= UI_WorldQuest_Info.MAX_ITEM)
		{
			nGridCount = UI_WorldQuest_Info.MAX_ITEM;
		}
		else
		{
			nGridCount = _infoData.Count;
		}
		
		for (int i = 0; i < _infoData.Count; ++i)
		{
			int type = _infoData[i].type;
			switch (type)
			{
			// Type 1 ids go through Convert_BaseInfoItem, and -1 means the id is kept. The
			// converted id is written back into the caller's RewardInfo, so the list is changed by
			// this call.
			case 1:
                {
                    // 아이템 개별 데이터 송출
                    int nItemCode = GlobalUtil.Convert_BaseInfoItem(_infoData[i].id.ToString());
                    if (nItemCode != -1)
                    {
                        _infoData[i].id = nItemCode;
                    }
                }
				break;
			}
			
			// 그리드 내부 슬롯 이미 존재할 경우
			Transform tranSlot = ref_grid.GetChild(i);
			if (tranSlot != null)
			{
				tranSlot.GetComponent<UI_Quest_RewardSlot>().initUI(_infoData[i].id, _infoData[i].type, _infoData[i].count, GameItem.instance.GetIconSpritePath(_infoData[i].type, _infoData[i].id), this.questInfo.QuestID, this.questInfo.Reward, "UI");                
			}
			// 새롭게 슬롯 추가 필요할 경우
			else
			{				
                GameObject obj = RENNOTIA.AssetBundleManager.instance.Load(REWARD_SLOT_PATH) as GameObject;
                if (obj != null)
                {
					GameObject SlotPrefab = NGUITools.AddChild(ref_grid.gameObject, obj);

					if (SlotPrefab != null)
					{
						SlotPrefab.GetComponent<UI_Quest_RewardSlot>().initUI(_infoData[i].id, _infoData[i].type, _infoData[i].count, GameItem.instance.GetIconSpritePath(_infoData[i].type, _infoData[i].id), this.questInfo.QuestID, this.questInfo.Reward, "UI");
						_slotsTo.Add(SlotPrefab);
					}
				}
			}

			// - 반복형(초과 보상) - 추가 연출 스위치 처리해야만 함
			if (this.questInfo.bFullCount == false)
			{
				int nCount = _infoData[i].count;
				switch (this.questInfo.eCompleteStep)
				{
				case eQuestCompleteSTEP.SETP_1:
					{
						this.scroll_ext_right.GetComponent<UIPanel>().alpha = 0.6f;
					}
					break;
					
				case eQuestCompleteSTEP.SETP_2:
					{
						this.scroll_ext_right.GetComponent<UIPanel>().alpha = 0.6f;
					}
					break;
					
				case eQuestCompleteSTEP.SETP_3:
					{
						if(this.questInfo.bFullCount == true)
						{	
							this.scroll_ext_right.GetComponent<UIPanel>().alpha = 1.0f;
						}
						else
						{
							this.scroll_ext_right.GetComponent<UIPanel>().alpha = 0.6f;
						}
					}
					break;
					
				case eQuestCompleteSTEP.NONE:
					{
						this.scroll_ext_right.GetComponent<UIPanel>().alpha = 1.0f;
					}
					break;
				}
			}
		}
		
		// Reposition and ResetPosition run after every slot is set, so the grid lays out the final
		// count and the scroll view starts at its origin.
		ref_grid.Reposition();
		ref_scroll.ResetPosition();

		// plus 위치를 보상 개수에 맞게 적절한 수준으로 변경 필요
		if (plusRepos)
		{
			// With three rewards the plus sign stays at its rest position; two rewards shift it
			// left by a quarter cell and one by half a cell. With cellWidth 100 and rest x 200 it
			// lands at 175 or 150. Other counts leave it where it was.
			switch (_infoData.Count)
			{
			case 3:
				{
					this.spt_plus.transform.localPosition = this.sptPlus_Pos;
				}
				break;
				
			case 2:
				{
					this.spt_plus.transform.localPosition = new Vector3(this.sptPlus_Pos.x - (ref_grid.cellWidth * 0.25f), this.sptPlus_Pos.y, this.sptPlus_Pos.z);
				}
				break;
				
			case 1:
				{
					this.spt_plus.transform.localPosition = new Vector3(this.sptPlus_Pos.x - (ref_grid.cellWidth * 0.5f), this.sptPlus_Pos.y, this.sptPlus_Pos.z);
				}
				break;
			}
		}
	}

	/// <summary>
	/// Returns the characters of input in reverse order; a null input throws on ToCharArray.
	/// </summary>
	string ReverseString(string input)
	{
		char[] chars = input.ToCharArray();
		System.Array.Reverse(chars);
		return new string(chars);
	}

	/// <summary>
	/// Shows the met state. The count label reads full/full (10/10 for a count condition of 10),
	/// the description is rebuilt with that text, and the complete marker replaces the progress
	/// marker.
	/// </summary>
	void SetProgress_Complete()
	{
		// 퀘스트 카운트
		if (this.lbl_count && this.questInfo.QuestMMO.count_condition > 0)
		{
			this.lbl_count.text = this.questInfo.QuestMMO.count_condition.ToString() + "/" + this.questInfo.QuestMMO.count_condition.ToString();
		}

		// 그 아래 설명 텍스트도 갱신
		if (TableManager.instance != null)
		{
			if (this.questInfo.QuestMMO.localize_description.Length > 0)
			{
				string localtext = CommonMethod.GetQuestLocalText(this.questInfo.QuestMMO.localize_description);
				// 퀘스트 카운트는 L10N에서 제공하지 않기 때문에 카운팅 라벨 텍스트를 추가해준다.
				string content = string.Format("{0}   {1}", localtext, this.lbl_count.text);
				
				this.lbl_description.text = content;
			}
		}

		this.obj_status_progress.gameObject.SetActive(false);
		this.obj_status_complete.gameObject.SetActive(true);
	}

	/// <summary>
	/// Replaces the last character of a sprite name with _changeName, e.g. "quest_icon_1" with "12"
	/// gives "quest_icon_12". The name must be non-empty, since Substring with length -1 throws.
	/// </summary>
	string ChangeSpriteName(string _oriName, string	_changeName)
	{
		string _changeString = _oriName.Substring (0 , _oriName.Length - 1);
		return _changeString + _changeName;
	}

	/// <summary>
	/// Undoes what the fill methods leave behind. It destroys the slots recorded in both lists and
	/// clears them, and lays out all three grids and scroll views again. It also refreshes the
	/// panel, zeroes renewalGold, and restores the plus sign's position and the right column's
	/// alpha.
	/// </summary>
	void ClearInfo()
	{
		this.startPosIndex = 0;
		if (this.listItemSlots != null)
		{
			for (int i = 0; i < this.listItemSlots.Count; i++)
			{
				if (this.listItemSlots != null)
				{
					Destroy (this.listItemSlots [i]);
				}
			}
			this.listItemSlots.Clear();
		}
		if (this.grid != null)
		{
			this.grid.Reposition();
		}
		if (this.scroll != null)
		{
			this.scroll.ResetPosition();
		}

		if (this.grid_ext_left != null)
		{
			this.grid_ext_left.Reposition();
		}
		if (this.scroll_ext_left != null)
		{
			this.scroll_ext_left.ResetPosition();
		}

		this.startPosIndex_right = 0;
		if (this.listItemSlots_right != null)
		{
			for (int i = 0; i < this.listItemSlots_right.Count; i++)
			{
				if (this.listItemSlots_right != null)
				{
					Destroy(this.listItemSlots_right[i]);
				}
			}
			this.listItemSlots_right.Clear();
		}
		if (this.grid_ext_right != null)
		{
			this.grid_ext_right.Reposition();
		}
		if (this.scroll_ext_right != null)
		{
			this.scroll_ext_right.ResetPosition();
		}

		UIPanel	Uipanel = GetComponent<UIPanel>();
		if (Uipanel != null)
		{
			Uipanel.Refresh();
		}

		this.renewalGold = 0;

		if (this.spt_plus != null)
		{
			this.spt_plus.transform.localPosition = this.sptPlus_Pos;
		}
		
		if (this.scroll_ext_right != null)
		{
			this.scroll_ext_right.GetComponent<UIPanel>().alpha = 1.0f;
		}
	}

	/// <summary>
	/// 도움말 API 추가 함수 
	/// </summary>
	public void OnClicked_Helper()
	{
		// The helper id is cast straight to HelperType, so table values must match that enum.
		if((questInfo.QuestMMO != null) && (questInfo.QuestMMO.helper_id > 0))
		{
			CommonMethod.CallHelper((HelperType)questInfo.QuestMMO.helper_id);
		}
	}
	
	/// <summary>
	/// Advances an active tutorial, then, if the popup is active, asks SupportManager to close it
	/// with the IDLE state.
	/// </summary>
	public void OnClickedClose()
	{
		// Tutorial Manager
		if (TutorialManager.instance != null)
		{
			if (TutorialManager.instance.IsTutorial() == true)
			{
				TutorialManager.instance.TouchTutorialNextStep();
			}
		}

		if (this.gameObject.activeSelf)
		{
			SupportManager.instance.CloseUI((int)QuestInfoUIState.IDLE);
		}
	}

	/// <summary>
	/// Close callback registered with OpenUIPopup. It hides and clears the popup and ends the
	/// target NPC's conversation. If there was a target, it also resets the slot effects, the
	/// forced auto-move and the NPC's alarm.
	/// </summary>
	void CloseEvent()
	{
		Visible(false);

		if (this.targetNPC != null)
		{
			targetNPC.isConversation = false;
		}

		if (this.targetNPC != null)
		{
			UI_WorldQuest_Manager.instance.Reset_SlotFX();

			// 강제 자동 이동 해제
			if (QuestGuideManager.instance != null)
			{
				QuestGuideManager.instance.ResetUserForceGoto();
			}

			targetNPC.UpdateNew_Alarm();
		}
	}

	/// <summary>
	/// Only for tutorial values of 1 or lower. It builds four copies of the current quest with
	/// eRank forced to 0 through 3, all sharing the same QuestMMO row, and hands them to the world
	/// map's grade popup.
	/// </summary>
	public void OnClicked_PopUpGrade()
	{
		if (this.questInfo.QuestMMO.tutorial <= 1)
        {
			List<QuestInfo> list = new List<QuestInfo>();
			for (int i = 0; i < 4; ++i)
			{
				QuestInfo _info = new QuestInfo();
				
				_info.QuestID = this.questInfo.QuestID;
				_info.eQuestType = this.questInfo.eQuestType;
				_info.QuestMMO = this.questInfo.QuestMMO;

				_info.Complete = this.questInfo.Complete;
				_info.IsMeet = this.questInfo.IsMeet;
				_info.MaxCount = this.questInfo.MaxCount;
				_info.NpcID = this.questInfo.NpcID;

				// 등급 강제 지정
				_info.eRank = (eQuestRank)i;

				// 추가
				list.Add(_info);
			}
			
			UI_WorldMap.instance.OpenQuestGradePopup(list);
		}
	}

	/// <summary>
	/// Acts on the mode SetButton chose. Direct move is refused in the private and guild lobbies;
	/// elsewhere it opens a cost confirmation whose confirm calls Request_DirectMove. Instant
	/// completion, if the quest flags still allow it, sends the complete request, closes the popup
	/// and stops navigation. Every other path closes the popup; then, if the alarm's target NPC is
	/// this quest's end NPC, it sends a complete request for a completed quest or for a proceeding
	/// quest of type 5.
	/// </summary>
	public void Request_QuestAccept()
	{
		if (this.questInfo == null)
		{
			return;
		}

		switch (eQuestMode)
		{
		case eQUEST_MODE.DEFAULT:
			break;
			
		case eQUEST_MODE.DIRECT_MOVE:
			{
				switch (GlobalUtil.GetApplicationLoaded_SceneType())
                {
                    case E_SceneType.PRIVATELOBBY:
                    case E_SceneType.GUILDLOBBY:
                    {
						CommonMethod.CreateEventOpenTooltip(CommonMethod.GetLocalText("IDS_Quest_DirectMove_LobbyFail"));
                    }
                    return;

                    default:
                    {
						CommonMethod.CreateEventOpenPopupTwoButtonCost(
							CommonMethod.GetLocalText("IDS_System_Chat_Notice_001"), 
							CommonMethod.GetLocalText("IDS_Quest_DirectMove")
							, this.questInfo.QuestMMO.directMoveTicketFee, this.questInfo.QuestMMO.directMoveTicketID
							, CommonMethod.GetLocalText("IDS_QuestInfo_Title_DirectMove")
							, new UICommonEvent.OnClickConfirm(Request_DirectMove), null
							, UI_Common.CostType.MATERIALITEM
							, false);
					}
                    break;
				}
			}
			break;

		case eQUEST_MODE.IMMEDIATELY_COMPLETE:
			{
				bool bDirectComplete = QuestGuideManager.instance.IsInstanceComplete(this.questInfo.QuestID);
				// The flags are checked again because they may have changed since SetButton chose
				// the mode; if they no longer hold, control falls through to the normal path
				// below.
				if (bDirectComplete == true && this.questInfo.Complete == true && this.questInfo.Proceeding == true && this.questInfo.Reward == false)
				{
					LogMgr.LogWarning (LogEnum.Default, "[Quest Complete] Packet Send....");
					QuestGuideManager.instance.Request_QuestComplete(this.questInfo.QuestID, this.questInfo.eQuestType
					                                                 ,this.questInfo.QuestMMO.npc_end_id);

					// 내 퀘스트 닫기
					OnClickedClose();
					ResetInfo ();

					// 강제 자동 이동 해제
					QuestGuideManager.instance.Naigation_Stop(eSTATUSPLAYER_AUTOPILOT.EVENT_CLICK);
					
					return;
				}
			}
			break;
		}

		// 외곽 터치영역 삭제
		if (this.gameObject.activeSelf)
		{
			SupportManager.instance.CloseUI((int)QuestInfoUIState.QUEST_ACCEPT);
		}

		Visible(false);
		
		// 알림에서 타겟 몬스터 가져옴
		NPC_LobbyController _targetNPC = UI_WorldQuest_Alarm.instance.GetTargetNPC();

		if (_targetNPC != null)
		{
			// A target NPC belonging to another quest clears targetNPC; no target from the alarm
			// leaves the previous targetNPC in place.
			targetNPC = (_targetNPC.npcID == this.questInfo.QuestMMO.npc_end_id)? _targetNPC : null;
		}

		if (this.targetNPC != null)
		{
			targetNPC.isConversation = false;
		}
		else{
			LogMgr.LogWarning(LogEnum.Default, "[Alarm] 퀘스트 완료를 위한 targetNPC가 설정되어 있지 않습니다.");
			// 모종의 이유로 targetNPC가 설정될 수 없는 상황이라면 정상 처리가 불가능하다.
			return;
		}

		// 퀘스트가 완료된 상태라면
		if (this.questInfo.Complete == true)
		{
			if (QuestGuideManager.instance != null)
			{
				QuestGuideManager.instance.Request_QuestComplete(this.questInfo.QuestID, this.questInfo.eQuestType, targetNPC.npcID);

				ResetInfo ();
			}
		}
		// 수락만 된 상태라면
		else
		{
			if (this.questInfo.Proceeding == true && this.questInfo.QuestMMO.questType == 5)
			{
				// "내가 하는 2차원 체이서" 의 경우에는 특수하게 완료되도록 처리
				if (QuestGuideManager.instance != null)
				{
					QuestGuideManager.instance.Request_QuestComplete(this.questInfo.QuestID, this.questInfo.eQuestType, targetNPC.npcID);

					ResetInfo ();
				}
			}
		}
	}

	/// <summary>
	/// Clears the alarm, the slot effects and the forced auto-move after a completion request; each
	/// manager is skipped when absent.
	/// </summary>
	void ResetInfo()
	{
		if (UI_WorldQuest_Alarm.instance != null)
		{
			UI_WorldQuest_Alarm.instance.ResetInfo();
		}

		if (UI_WorldQuest_Manager.instance != null)
		{
			UI_WorldQuest_Manager.instance.Reset_SlotFX();
		}

		if (QuestGuideManager.instance != null)
		{
			QuestGuideManager.instance.ResetUserForceGoto();
		}
	}

	/// <summary>
	/// The payload is not read; the quest list is requested again from QuestGuideManager.
	/// </summary>
	public void Received_QuestProgress(Receive_Quest_Progress _questAccept)
	{
		if (QuestGuideManager.instance)
			QuestGuideManager.instance.Request_QuestInfo(false, false);
	}

	/// <summary>
	/// Advances an active tutorial, then renews. A positive renewalGold goes through the gold check
	/// in ClickedConfirm_Charge; zero or less requests the renewal at once.
	/// </summary>
	public void Request_GradeRenewal()
	{
		// Tutorial Manager
		if (TutorialManager.instance != null)
		{
			if (TutorialManager.instance.IsTutorial() == true)
			{
				TutorialManager.instance.TouchTutorialNextStep();
			}
		}

        if (this.renewalGold > 0)
        {
			ClickedConfirm_Charge();
		}
		else
		{
			ClickedConfirm_Force();
		}
    }

	/// <summary>
	/// Sends the renewal only for a positive QuestID, then locks the renewal button until
	/// Notify_GradeButton_End or OnDisable unlocks it.
	/// </summary>
	void ClickedConfirm_Force()
	{
        if (QuestGuideManager.instance != null && this.questInfo.QuestID > 0)
        {
            QuestGuideManager.instance.Request_QuestGradeRenewal(this.questInfo.QuestID);
			Notify_GradeButton_Start();
        }
    }

	void ClickedConfirm_Charge()
	{
		// With 900 gold and a cost of 1000 the difference is -100, so a popup offers the shop
		// instead of sending the request.
		if ((NetworkData.UserInfo.instance.GetGoods(WealthType.Gold) - this.renewalGold) < 0)
		{
			string title = CommonMethod.GetLocalText("IDS_QuestInfo_GradeRenewal_Charge");
			CommonMethod.CreateEventOpenTitlePopup_OneBtn(
				title, CommonMethod.GetLocalText("IDS_System_Chat_Notice_001"), true,
				new UICommonEvent.OnClickConfirm(GoToStore),
				new UICommonEvent.OnClickCancel(ClickedCancel_Message), CommonMethod.GetLocalText("IDS_System_Button_Accept"));
		}
		else
		{
			ClickedConfirm_Force();
		}
	}

	void GoToStore()
	{
		if (SupportManager.instance != null)
		{
			SupportManager.instance.OpenShop();
		}
	}

	void ClickedCancel_Message()
	{
		LogMgr.LogWarning(LogEnum.Default, "[충전 취소 선택]");
	}

	public void Request_DirectMove()
	{
		if (QuestGuideManager.instance != null)
		{
			QuestGuideManager.instance.Request_Quest_DirectMove(this.questInfo.QuestID);
		}
	}

	/// <summary>
	/// Redraws an open popup for new data of the same quest, passing _gradeRenewal to SetTop to
	/// play the rank animation. openCompleteStep is raised here if the new step is higher, and
	/// SetReward then stores the new step in any case.
	/// </summary>
	public void RefreshQuest(QuestNodeInfo _quest, bool _gradeRenewal = false)
	{
		if (_quest == null || _quest._qinfo.QuestID != this.questInfo.QuestID)
		{
			LogMgr.Log(LogEnum.Default, "Inven Item Null or 이미 열려있는 QuestID 가 다름");
			return;
		}

		// 열람 시 Step 을 알려주는 step의 경우 에니매이션 종결까지는 기존 상태로 유지될 필요가 있다.
		if (this.questInfo != null)
		{
			if (this.openCompleteStep < _quest._qinfo.eCompleteStep)
			{
				this.openCompleteStep = _quest._qinfo.eCompleteStep;
			}
		}
		
		// questInfo 다시 갱신해줘야함....
		this.questInfo = _quest._qinfo;

		SetTop(_gradeRenewal);
		SetSummary();
		SetContents();
		SetReward();
		SetButton();
		
		QuestType_Visible();

		AutoQuestProcess();
	}

    public void Notify_GradeButton_Start()
    {
        // 강제 대기 상태 설정
        if (this.btn_gradeRenewal != null)
        {
            // Both the NGUI enabled state and the collider are switched off, so the button takes
            // no clicks while the renewal is pending.
            this.btn_gradeRenewal.isEnabled = false;
        }
        if (this.boxCol_gradeRenewal != null)
        {
            this.boxCol_gradeRenewal.enabled = false;
        }
    }

    public void Notify_GradeButton_End()
    {
        // S 등급이 아닐 경우에만 적용
        if (this.questInfo.eRank != eQuestRank.GRADE_S)
        {
            if (this.btn_gradeRenewal != null)
            {
                this.btn_gradeRenewal.isEnabled = true;
            }
            if (this.boxCol_gradeRenewal != null)
            {
                this.boxCol_gradeRenewal.enabled = true;
            }
        }
    }

	void AutoQuestProcess()
	{
		//강제 지령 오토로 진행(공통, 퀘스트 -> UISlot(템플릿, 슬롯으로 실행 가능))
		if ((GameOption.instance.isAutoQuestProcess == true)&&(this.eQuestMode != eQUEST_MODE.DIRECT_MOVE))
		{
			StartCoroutine(this.WaitClick());
		}
	}

	/// <summary>
	/// Waits until no tutorial is running and SupportManager's UI stack is empty. Then, if the
	/// popup is still shown, it calls Request_QuestAccept one second later through Invoke by method
	/// name, so renaming that method breaks the call. It also seeds autoProcessQuestType from the
	/// quest's repeatType when none is set yet.
	/// </summary>
	IEnumerator WaitClick()
	{
		yield return new WaitUntil(() => (TutorialManager.instance.IsTutorial() == false) && (SupportManager.instance.UI_STACK.Count <= 0));

		if(this.gameObject.activeSelf == true)
		{
			Invoke("Request_QuestAccept", 1f);

            if (this.questInfo.QuestMMO != null)
            {
                if (QuestGuideManager.instance.autoProcessQuestType == QuestRepeatType.NONE)
				{
					QuestGuideManager.instance.autoProcessQuestType = (QuestRepeatType)this.questInfo.QuestMMO.repeatType;
				}
			}
		}
	}
}
