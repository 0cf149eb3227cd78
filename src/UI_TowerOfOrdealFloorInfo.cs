/*
 * Fills the Tower of Ordeal floor detail panel from the selected FloorInfo. It shows the title,
 * the reward slot, a difficulty rating from the player's figure against the stage's, the stage's
 * boss monster, and an entry button styled by the payment type CheckEnterType returns. Awake
 * resolves widget paths and localized strings. Start then registers handlers for the Init and
 * ShowDetailInfo commands, both of which redraw from UI_TowerOfOrdealData's current floor. Widgets
 * a branch does not touch keep whatever an earlier redraw left on them.
 * CreateEventOnClickedOrdealStart only posts a Cmd_Start event.
 */
using UnityEngine;
using System.Collections.Generic;

public class UI_TowerOfOrdealFloorInfo : MonoBehaviour
{
    // 컨테이너
    NGUIContainer ui_container;
	
	// 리워드 슬롯
    UI_TowerOfOrdealRewardInfo item_slot;
	
	// 이름
	const string LB_TITLE = "LabelFloorTitle";

	// 층급
    const string LB_GRADE = "SpriteFloorLevel/LabelLevelValue";

	// 몬스터 전투력
	const string LB_MY_COMBATPOWER = "SpriteFloorLevel/LabelMonsterCombatValue";

	//내 전투력
	const string LB_STAGE_COMBATPOWER = "SpriteFloorLevel/LabelMyCombatValue";

	/// <summary>
	/// These are child paths of the entry button, relative to this object; the payment switch in
	/// SetFloorInfo shows or hides each of them.
	/// </summary>
	const string SPT_START_BUTTON = "ButtonOrdealStart/SpriteButton";
    const string LB_START_BUTTON = "ButtonOrdealStart/Label";
	  const string LB_START_BUTTON_TICKET = "ButtonOrdealStart/LabelTicket";
	  const string LB_START_BUTTON_TICKET_COUNT = "ButtonOrdealStart/LabelTicketCount";
    const string SPT_START_BUTTON_ICON = "ButtonOrdealStart/SpriteIcon";
    const string LB_COST = "ButtonOrdealStart/LabelCost";
	
	//몬스터
	const string SPT_MONSTER = "SpriteMonsterIcon";
	const string LB_MONSTER_PROPERTY = "LabelMonsterProperty";
	const string LB_MONSTER_LEVEL = "LabelMonsterLevel";
	const string LB_MONSTER_NAME = "LabelMonsterName";

	//반복
	const string SPT_REPEAT = "SpriteRepeat";

	// 로컬 라벨
	string local_tower_of_ordeal;
	string local_floor;
	string local_easy;
	string local_normal;
	string local_hard;
	
	//color
	Color color_easy = new Color(88.0f/ 255.0f, 1,	  10.0f/ 255.0f);
	Color color_normal = new Color(1,	  188.0f/ 255.0f,   53.0f/255.0f);
	Color color_hard = new Color(223.0f/255.0f, 71.0f/ 255.0f,	 42.0f/255.0f);
	
	// 난이도 아이콘 스프라이트
    string[] SPT_GRADE = new string[3];
    // 난이도별 스프라이트
	string sprite_none = "icon_difficulty_01";
	/// <summary>
	/// There are three difficulty icon sprites; slots above the current grade get sprite_none
	/// instead.
	/// </summary>
	string sprite_easy = "icon_difficulty_02";
	string sprite_normal = "icon_difficulty_03";
    string sprite_hard = "icon_difficulty_04";
		
	// 입장버튼의 스프라이트
    string sprite_name_btn_regular_02 = "btn_regular_02";
    /// <summary>
    /// The regular_02 background is used for free and ticket entry, and regular_03 for either
    /// currency.
    /// </summary>
    string sprite_name_btn_regular_03 = "btn_regular_03";
 
	// 입장버튼의 색
	Color color_ticket = new Color(1,1,1);
    /// <summary>
    /// Both payment label colors are white, so ticket and currency text look alike.
    /// </summary>
    Color color_cash = new Color(1,1,1);
	
	// 입장버튼의 icon size
	int icon_size_ticket = 30; 
    /// <summary>
    /// Icon edge length in pixels: ticket icons are drawn at 30, currency icons at 64.
    /// </summary>
    int icon_size_cash = 64;

	// 난이도 아이콘 갯수
    const int grade_count = 3;

	// 몬스터 갯수
    const int monster_count = 5;

    /// <summary>
    /// Every widget path is fetched once here and the results are unused. SetFloorInfo looks the
    /// same paths up again by name, so these constants must match the prefab hierarchy.
    /// </summary>
    void Awake()
    {
        // 컨테이너 생성
        ui_container = new NGUIContainer(transform);

        // UILabel
        ui_container.GetNGUI<UILabel>(LB_TITLE);
        ui_container.GetNGUI<UILabel>(LB_GRADE);
		ui_container.GetNGUI<UILabel>(LB_MY_COMBATPOWER);
		ui_container.GetNGUI<UILabel>(LB_STAGE_COMBATPOWER);
        ui_container.GetNGUI<UISprite>(SPT_START_BUTTON);
        ui_container.GetNGUI<UILabel>(LB_START_BUTTON);
		ui_container.GetNGUI<UILabel>(LB_START_BUTTON_TICKET);
		ui_container.GetNGUI<UILabel>(LB_START_BUTTON_TICKET_COUNT);
        ui_container.GetNGUI<UISprite>(SPT_START_BUTTON_ICON);
        ui_container.GetNGUI<UILabel>(LB_COST);
		
		ui_container.GetNGUI<UISprite>(SPT_MONSTER);
		ui_container.GetNGUI<UILabel>(LB_MONSTER_PROPERTY);
		ui_container.GetNGUI<UILabel>(LB_MONSTER_LEVEL);
		ui_container.GetNGUI<UILabel>(LB_MONSTER_NAME);
		
		ui_container.GetNGUI<UISprite>(SPT_REPEAT);
		
		// 난이도 표시
		for(int i = 0; i < grade_count; i++)
		{
			// Builds SpriteDifficulty0 to SpriteDifficulty2, one path per grade_count slot.
			SPT_GRADE[i] = "SpriteFloorLevel/SpriteDifficulty" + i;
			ui_container.GetNGUI<UISprite>(SPT_GRADE[i]);
        }

        // 아이템 슬롯 인스턴스 생성
        item_slot = transform.Find("Frame/SpriteRewardItem").GetComponent<UI_TowerOfOrdealRewardInfo>();
		
		// 로컬
		local_tower_of_ordeal = CommonMethod.GetLocalText("IDS_Ordeal_MenuTitle_Ordeal");
		local_floor = CommonMethod.GetLocalText("IDS_Ordeal_Term_Floor");
		local_easy = CommonMethod.GetLocalText("IDS_Difficult_Easy");
		local_normal = CommonMethod.GetLocalText("IDS_Difficult_Normal");
		local_hard = CommonMethod.GetLocalText("IDS_Difficult_Hard");
    }

    /// <summary>
    /// Registration happens in Start, after Awake has created ui_container, so no handler can run
    /// on an uninitialised panel.
    /// </summary>
    void Start()
    {
        RegisterEvent();
    }
	
	// 이벤트 등록
	void RegisterEvent()
	{
		// OnIint
		EventManager.EventObject event_object = EventManager.instance.CreateEventObject(
													(int)EventManager.eCommand.E_CMD_TOWEROFORDEAL, 
													(int)UI_TowerOfOrdealManager.enCmd.Cmd_Init,
													gameObject);
		// Both handlers are keyed by the manager instance's hash code and run on its Begin action,
		// so UI_TowerOfOrdealManager.instance must already exist at Start.
		event_object.SetEventFunc(UI_TowerOfOrdealManager.instance.GetHashCode(), (int)UI_TowerOfOrdealManager.enAction.Begin, EventInitFloorInfo, true);
		
		// OnShowDetailInfo
		event_object = EventManager.instance.CreateEventObject(
							(int)EventManager.eCommand.E_CMD_TOWEROFORDEAL, 
							(int)UI_TowerOfOrdealManager.enCmd.Cmd_ShowDetailInfo,
							gameObject);
		event_object.SetEventFunc(UI_TowerOfOrdealManager.instance.GetHashCode(), (int)UI_TowerOfOrdealManager.enAction.Begin, EventSetFloorInfo, true);
	}

	// 오브젝트 활성화
	void SetActive(bool active_)
	{
		// 오브젝트 활성화
		gameObject.SetActive(active_);
	}
	
	// 층정보 셋팅
	void SetFloorInfo(FloorInfo info_)
	{
		//Start OnClicked 처리에서 정보가 없이 넘어갈 경우 처리
		if(info_ == null)
		{
			// A null floor leaves the panel as it was. Otherwise the reward slot takes clear
			// state, type and id from info_ but its value text from the current floor, which is
			// the same object for both event handlers below.
			return;
		}

        // 아이템슬롯 정보
        item_slot.SetSlotData(TowerOfOrdealRewardInfoSlot.INFO, 
                                info_.IsClear(), 
                                info_.GetFixedRewardItemType(), 
                                info_.GetFixedRewardItemID(), 
                                UI_TowerOfOrdealData.GetCurrentFloorInfo().GetFixedRewardItemValue()
                                );
		
		// 반복표시
		ui_container.GetNGUI<UISprite>(SPT_REPEAT).gameObject.SetActive(info_.IsClear());
		
		// 목표 층 표시
		ui_container.GetNGUI<UILabel>(LB_TITLE).text = local_tower_of_ordeal + info_.table_data.Floor + local_floor;

		// 나 vs 몬스터의 전투력 정보
		StatusData my_status_data = NetworkData.UserInfo.instance.GetCurrentCharacterStatusData();
		// Both figures are compared as floats for the rating and truncated to int only for
		// display.
		float my_combat_power = my_status_data.unitLevel;
		float stage_combat_power = CommonMethod.GetStageCombatLevel(info_.table_data.reference_id);
  		ui_container.GetNGUI<UILabel>(LB_MY_COMBATPOWER).text = CommonMethod.GetCommaText((int)my_combat_power);
		ui_container.GetNGUI<UILabel>(LB_STAGE_COMBATPOWER).text = CommonMethod.GetCommaText((int)stage_combat_power);

		
		// 난이도 정보
		string text = "error";
		Color color = Color.red;
		string sprite = sprite_none;
		int grade = 0;
		// The rating depends on the ratio to the stage figure: above 1.2 times is easy, above 0.8
		// times is normal, otherwise hard. With a stage value of 1000, 1300 is easy, 1000 is
		// normal, and 800 is hard, because both tests are strict.
		if(my_combat_power > stage_combat_power * 1.2f)
		{
			// 별1개
			text = local_easy;
			color = color_easy;
			sprite = sprite_easy;
			grade = 1;
		}
		else if(my_combat_power > stage_combat_power * 0.8f)
		{
			// 별2개
			text = local_normal;
			color = color_normal;
			sprite = sprite_normal;
			grade = 2;
		}
		else
		{
			// 별3개
			text = local_hard;
			color = color_hard;
			sprite = sprite_hard;
			grade = 3;
		}
		ui_container.GetNGUI<UILabel>(LB_GRADE).text = text;
		ui_container.GetNGUI<UILabel>(LB_GRADE).color = color;
		
		// The first grade slots get the rating sprite and the rest sprite_none; normal (grade 2)
		// shows two normal icons and one empty icon, while hard fills all three.
		for(int i = 0; i < grade_count; i++)
		{
			if(i < grade)
			{
				ui_container.GetNGUI<UISprite>(SPT_GRADE[i]).spriteName = sprite;
			}
			else
			{
				ui_container.GetNGUI<UISprite>(SPT_GRADE[i]).spriteName = sprite_none;
			}
		}
		
		// The LB_STAGE_COMBATPOWER label takes the same color as the difficulty text.
		ui_container.GetNGUI<UILabel>(LB_STAGE_COMBATPOWER).color = color;
		
		// 몬스터 정보
		StageEventInfo stage_event_info = TableManager.instance.stageEventBaseData.GetStageEventData(info_.table_data.reference_id);

		// AB몬스터 데이터
		TableManager.instance.LoadStageMonster(stage_event_info.monsterTableID);
		// These are read after LoadStageMonster runs for this stage's monsterTableID; the first
		// row typed BOSS in enumeration order becomes the displayed monster.
		TableDataStageMonsters table_data_stage_monster = null;
		TableDataBaseMonster table_data_base_monster = null;
		TableDataMonsterInfo table_data_monster_info = null;

		Dictionary<int, TableDataStageMonsters>.Enumerator iter = TableManager.instance.tableDataStageMonsters.GetEnumerator();
		while(iter.MoveNext())
		{
			// 보스가 나오는지 체크
			if(iter.Current.Value.monster_type == (int)MonsterCase.BOSS)
			{
				table_data_stage_monster = iter.Current.Value;
				break;
			}
		}

		// Without a boss row, or when either table lookup returns null, the monster icon and
		// labels keep what the previous redraw set.
		if(table_data_stage_monster != null)
		{
			// 몬스터 종족테이블
			table_data_base_monster = TableManager.instance.tableBaseMonster.GetData( table_data_stage_monster.monster_id );
			// 몬스터 종족레벨테이블
			table_data_monster_info = TableManager.instance.tableMonsterInfo.GetData(table_data_stage_monster.status_index);
		}
		
		if(table_data_base_monster != null && table_data_monster_info != null)
		{
			//몬스터 아이콘
			CommonMethod.SetSprite(ui_container.GetNGUI<UISprite>(SPT_MONSTER), table_data_base_monster.sprite_name_1);
			// 몬스터 정보
			if(table_data_monster_info.race_ui.Equals("0"))
			{
				// A race_ui of "0" gives the grade alone; any other value is a localization key
				// added after the grade in angle brackets.
				ui_container.GetNGUI<UILabel>(LB_MONSTER_PROPERTY).text = CommonMethod.GetMonsterGrade(table_data_monster_info.sub_class);
			}
			else
			{
				ui_container.GetNGUI<UILabel>(LB_MONSTER_PROPERTY).text = CommonMethod.GetMonsterGrade(table_data_monster_info.sub_class) + "<" + CommonMethod.GetLocalText(table_data_monster_info.race_ui) + ">";
			}
			// The level is shown with an Lv. prefix, so level 12 is shown as Lv.12.
			ui_container.GetNGUI<UILabel>(LB_MONSTER_LEVEL).text = "Lv." + table_data_monster_info.level.ToString();
			ui_container.GetNGUI<UILabel>(LB_MONSTER_NAME).text = CommonMethod.GetLocalText(table_data_base_monster.name_kor); 
		}

		// 입장권 비용
		ui_container.GetNGUI<UILabel>(LB_COST).text = UI_TowerOfOrdealData.GetCurrentFloorInfo().table_data.Cost.ToString();
		

		// 입장 방식에 따른 표시
		switch(UI_TowerOfOrdealData.CheckEnterType())
		{
			// Free entry hides the icon and ticket labels and shows the localized start word with
			// the play count over free_maxentercount, for example (2/5).
			case UI_TowerOfOrdealData.EnterTicketType.Free:
			{
				// 아이콘 숨기기
				ui_container.GetNGUI<UISprite>(SPT_START_BUTTON_ICON).gameObject.SetActive(false);
				
				// 녹색 버튼으로 변경
				ui_container.GetNGUI<UISprite>(SPT_START_BUTTON).spriteName = sprite_name_btn_regular_02;
				
				// 버튼에 무료 노출
				ui_container.GetNGUI<UILabel>(LB_START_BUTTON).gameObject.SetActive(true);
				ui_container.GetNGUI<UILabel>(LB_START_BUTTON).text = 
					CommonMethod.GetLocalText("IDS_Ordeal_Term_Start") + "(" +
					NetworkData.UserInfo.instance.GetDungeonPlayCount(SingleDungeonType.TRIALTOWER) + "/" +
					UI_TowerOfOrdealData.table_data_single_dungeon.free_maxentercount + ")";
				
				// 버튼의 입장권 소모 텍스트 숨기기
				ui_container.GetNGUI<UILabel>(LB_START_BUTTON_TICKET).gameObject.SetActive(false);
				ui_container.GetNGUI<UILabel>(LB_START_BUTTON_TICKET_COUNT).gameObject.SetActive(false);
			}
			break;
			case UI_TowerOfOrdealData.EnterTicketType.Ticket:
			{
				// If the material row is missing, an error with the ticket id is written on the
				// button instead.
				TableDataMaterialItem ticket_data = TableManager.instance.tableMaterialItem.GetData(UI_TowerOfOrdealData.table_data_single_dungeon.ticket_id);
				
				if(ticket_data != null)
				{
					// 녹색 버튼으로 변경
					ui_container.GetNGUI<UISprite>(SPT_START_BUTTON).spriteName = sprite_name_btn_regular_02;
					
					// 아이콘을 설정 (내부적으로 켜준다)
					ui_container.GetNGUI<UISprite>(SPT_START_BUTTON_ICON).gameObject.SetActive(true);
					CommonMethod.SetSprite(ui_container.GetNGUI<UISprite>(SPT_START_BUTTON_ICON), ticket_data.spriteName);
					// Each branch sets the icon size explicitly, since tickets use 30 and
					// currencies 64 on the same sprite.
					ui_container.GetNGUI<UISprite>(SPT_START_BUTTON_ICON).width = icon_size_ticket;
					ui_container.GetNGUI<UISprite>(SPT_START_BUTTON_ICON).height = icon_size_ticket;

					// 버튼의 광고용 노출
					ui_container.GetNGUI<UILabel>(LB_START_BUTTON).gameObject.SetActive(false);
					
					// 버튼의 입장권 소모 텍스트 보이기
					ui_container.GetNGUI<UILabel>(LB_START_BUTTON_TICKET).gameObject.SetActive(true);
					ui_container.GetNGUI<UILabel>(LB_START_BUTTON_TICKET_COUNT).gameObject.SetActive(true);
					
					//텍스트 색 설정
					ui_container.GetNGUI<UILabel>(LB_START_BUTTON_TICKET).color = color_ticket;
					//텍스트 값 설정
					ui_container.GetNGUI<UILabel>(LB_START_BUTTON_TICKET).text = CommonMethod.GetLocalText(ticket_data.name_kor);
					ui_container.GetNGUI<UILabel>(LB_START_BUTTON_TICKET_COUNT).text = 
						UI_TowerOfOrdealData.table_data_single_dungeon.ticket_entercount.ToString();
					
					
				}
				else
				{
					ui_container.GetNGUI<UILabel>(LB_START_BUTTON).gameObject.SetActive(true);
					// This error text replaces the normal button label, so the broken table id can
					// be seen on screen.
					ui_container.GetNGUI<UILabel>(LB_START_BUTTON).text = "Error, The ReferenceID that refernce a material table is wrong, id is " + 
						UI_TowerOfOrdealData.table_data_single_dungeon.ticket_id;
					
					// 아이콘 숨기기
					ui_container.GetNGUI<UISprite>(SPT_START_BUTTON_ICON).gameObject.SetActive(false);
					
					// 버튼의 입장권 소모 텍스트 숨기기
					ui_container.GetNGUI<UILabel>(LB_START_BUTTON_TICKET).gameObject.SetActive(false);
					ui_container.GetNGUI<UILabel>(LB_START_BUTTON_TICKET_COUNT).gameObject.SetActive(false);
				}
			}
			break;
			case UI_TowerOfOrdealData.EnterTicketType.Cash1:
			{
				// Cash1 and Cash2 differ only in which currency id and cost they read. A missing
				// wealth row leaves the button as the previous redraw left it.
				TableDataWealth cash = TableManager.instance.tableDataWealth.GetData(UI_TowerOfOrdealData.table_data_single_dungeon.cash_id);
				
				if(cash != null)
				{
					// 아이콘을 설정 (내부적으로 켜준다)
					ui_container.GetNGUI<UISprite>(SPT_START_BUTTON_ICON).gameObject.SetActive(true);
					
					// 녹색 버튼으로 변경
					ui_container.GetNGUI<UISprite>(SPT_START_BUTTON).spriteName = sprite_name_btn_regular_03;
					
					// 아이콘을 설정 (내부적으로 켜준다)
					CommonMethod.SetSprite(ui_container.GetNGUI<UISprite>(SPT_START_BUTTON_ICON), cash.IconImage);
					ui_container.GetNGUI<UISprite>(SPT_START_BUTTON_ICON).width = icon_size_cash;
					ui_container.GetNGUI<UISprite>(SPT_START_BUTTON_ICON).height = icon_size_cash;

					// 버튼의 광고용 노출
					ui_container.GetNGUI<UILabel>(LB_START_BUTTON).gameObject.SetActive(false);
					
					// 버튼의 입장권 소모 텍스트 보이기
					ui_container.GetNGUI<UILabel>(LB_START_BUTTON_TICKET).gameObject.SetActive(true);
					ui_container.GetNGUI<UILabel>(LB_START_BUTTON_TICKET_COUNT).gameObject.SetActive(true);
					
					//텍스트 색 설정
					ui_container.GetNGUI<UILabel>(LB_START_BUTTON_TICKET).color = color_cash;
					//텍스트 값 설정
					ui_container.GetNGUI<UILabel>(LB_START_BUTTON_TICKET).text = CommonMethod.GetLocalText("IDS_Dungeon_Btn_Text_Reset");
					// The count shows cash_entercount, the amount CheckEnterType compared with the
					// held goods.
					ui_container.GetNGUI<UILabel>(LB_START_BUTTON_TICKET_COUNT).text = UI_TowerOfOrdealData.table_data_single_dungeon.cash_entercount.ToString();
				}
			}
			break;
			case UI_TowerOfOrdealData.EnterTicketType.Cash2:
			{
				TableDataWealth cash = TableManager.instance.tableDataWealth.GetData(UI_TowerOfOrdealData.table_data_single_dungeon.cash_id2);
				
				if(cash != null)
				{
					// 아이콘을 설정 (내부적으로 켜준다)
					ui_container.GetNGUI<UISprite>(SPT_START_BUTTON_ICON).gameObject.SetActive(true);
					
					// 녹색 버튼으로 변경
					ui_container.GetNGUI<UISprite>(SPT_START_BUTTON).spriteName = sprite_name_btn_regular_03;
					
					// 아이콘을 설정 (내부적으로 켜준다)
					CommonMethod.SetSprite(ui_container.GetNGUI<UISprite>(SPT_START_BUTTON_ICON), cash.IconImage);
					ui_container.GetNGUI<UISprite>(SPT_START_BUTTON_ICON).width = icon_size_cash;
					ui_container.GetNGUI<UISprite>(SPT_START_BUTTON_ICON).height = icon_size_cash;

					// 버튼의 광고용 노출
					ui_container.GetNGUI<UILabel>(LB_START_BUTTON).gameObject.SetActive(false);
					
					// 버튼의 입장권 소모 텍스트 보이기
					ui_container.GetNGUI<UILabel>(LB_START_BUTTON_TICKET).gameObject.SetActive(true);
					ui_container.GetNGUI<UILabel>(LB_START_BUTTON_TICKET_COUNT).gameObject.SetActive(true);
					
					//텍스트 색 설정
					ui_container.GetNGUI<UILabel>(LB_START_BUTTON_TICKET).color = color_cash;
					//텍스트 값 설정
					ui_container.GetNGUI<UILabel>(LB_START_BUTTON_TICKET).text = CommonMethod.GetLocalText("IDS_Dungeon_Btn_Text_Reset");
					ui_container.GetNGUI<UILabel>(LB_START_BUTTON_TICKET_COUNT).text = UI_TowerOfOrdealData.table_data_single_dungeon.cash_entercount2.ToString();
				}
			}
			break;
			// Any other entry type shows a fixed text and hides the icon and ticket labels.
			default:
			{

					// 아이콘 숨기기
				ui_container.GetNGUI<UISprite>(SPT_START_BUTTON_ICON).gameObject.SetActive(false);
				
				// 버튼의 광고용 노출
				ui_container.GetNGUI<UILabel>(LB_START_BUTTON).gameObject.SetActive(true);
				ui_container.GetNGUI<UILabel>(LB_START_BUTTON).text = "재화가 없습니다.";
				
				// 버튼의 입장권 소모 텍스트 숨기기
				ui_container.GetNGUI<UILabel>(LB_START_BUTTON_TICKET).gameObject.SetActive(false);
				ui_container.GetNGUI<UILabel>(LB_START_BUTTON_TICKET_COUNT).gameObject.SetActive(false);
			}
			break;
		}
	}

	void EventInitFloorInfo(EventManager.EventParam event_param_)
	{
		// 선택한 층의 정보
		FloorInfo info = UI_TowerOfOrdealData.GetCurrentFloorInfo();
		// Unlike EventSetFloorInfo, this handler raises a tooltip for a missing current floor
		// instead of letting SetFloorInfo skip it silently.
		if (info == null)
		{
			CommonMethod.CreateEventOpenTooltip("occured error during to call the EventInitFloorInfo method");
		}
		else
		{
			SetFloorInfo(info);
		}
	}

	void EventSetFloorInfo(EventManager.EventParam event_param_)
	{
		// A null current floor is silently ignored by SetFloorInfo's guard.
		SetFloorInfo(UI_TowerOfOrdealData.GetCurrentFloorInfo());
	}

	
	// 싱글던전 입장   
	public void CreateEventOnClickedOrdealStart()
	{
		// Posts Cmd_Start with a freshly created parameter, without checking the entry type or the
		// floor first.
		EventManager.Event evt = EventManager.instance.CreateEvent(
                                                 (int)EventManager.eCommand.E_CMD_TOWEROFORDEAL,
                                                 (int)UI_TowerOfOrdealManager.enCmd.Cmd_Start,
                                                 EventManager.eEventDisseminate.None
                                             );

        evt.event_param = EventManager.instance.CreateEventParam<EventManager.EventParam>();

        EventManager.instance.RegisterEvent(evt);
	}
}
