/*
 * Fills a popup for the clicked guild member with icon, level, class label, combat power, and up
 * to two attack records showing stars and a destruction rate. Awake wraps the children in an
 * NGUIContainer, looks up every widget by path, hooks the close and invasion buttons to raise
 * events, and registers open and close handlers. SetPanel first resets both attack slots to their
 * empty look and then fills the member fields. For opponent members it enlarges the frame and
 * shows the line and invasion button. It then fetches the attack records by nickname, sorts them
 * by destruction value and fills the slots in that order.
 */
using System.Collections.Generic;
using UnityEngine;

public class UI_GuildWarPanelCombatSituation : MonoBehaviour {
	/// <summary>
	/// Every widget is reached through this container by its child path under this transform.
	/// </summary>
	private	NGUIContainer				ui_container;

	//button close
	private const string	BT_CLOSE = "CloseButton";

	/// <summary>
	/// Frame heights for an own-guild member and for an opponent; the opponent height goes with the
	/// line and invasion button being shown.
	/// </summary>
	private const int my_guild_frame_height = 380;
	private const int oppenent_guild_frame_height = 458;

	//sprite 
	private const string SPT_FRAME			= "SpriteFrame";
	private const string SPT_FRAME_LINE		= "SpriteLine";
	private const string SPT_FIRST_ATTACKER_HIT	= "FirstAttacker/Hit";
	private const string SPT_FIRST_ATTACKER_NOHIT	= "FirstAttacker/NoHit";

	private const string LB_FIRST_ATTACKER_NICKNAME	= "FirstAttacker/Hit/LabelNickname";
	private const string SPT_FIRST_ATTACKER_STAR1	= "FirstAttacker/Hit/SpriteStar1/Sprite";
	private const string SPT_FIRST_ATTACKER_STAR2	= "FirstAttacker/Hit/SpriteStar2/Sprite";
	private const string SPT_FIRST_ATTACKER_STAR3	= "FirstAttacker/Hit/SpriteStar3/Sprite";
	private const string LB_FIRST_ATTACKER_DESTROYIED 	= "FirstAttacker/Hit/Destroy/Label";

	private const string SPT_SECOND_ATTACKER_HIT	= "SecondAttacker/Hit";
	private const string SPT_SECOND_ATTACKER_NOHIT	= "SecondAttacker/NoHit";
	private const string LB_SECOND_ATTACKER_NICKNAME	= "SecondAttacker/Hit/LabelNickname";
	private const string SPT_SECOND_ATTACKER_STAR1	= "SecondAttacker/Hit/SpriteStar1/Sprite";
	private const string SPT_SECOND_ATTACKER_STAR2	= "SecondAttacker/Hit/SpriteStar2/Sprite";
	private const string SPT_SECOND_ATTACKER_STAR3	= "SecondAttacker/Hit/SpriteStar3/Sprite";
	private const string LB_SECOND_ATTACKER_DESTROYIED 	= "SecondAttacker/Hit/Destroy/Label";

 	private const string SPT_ICON 			= "SpriteIcon";
	private const string SPT_LEVEL 			= "SpriteLevel";
	private const string LB_LEVEL 			= "LabelLevel";
	private const string LB_CLASS			= "LabelClass";

	private const string LB_COMBATPOWER		= "LabelCombatPower/LabelValue";

	private const string BT_INVATION				= "CombatButton";
	private const string LB_INVATION_COUNT 	= "CombatButton/LabelCount";

	/// <summary>
	/// Sizes the parallel path arrays, caps the number of attack slots filled, and is the default
	/// denominator of the count label.
	/// </summary>
	private const int attacker_num = 2;

	/// <summary>
	/// Each array below is indexed by attack slot, so entry i in every array belongs to the same
	/// slot.
	/// </summary>
	private string[]	HIT = new string[attacker_num]{
		SPT_FIRST_ATTACKER_HIT,
		SPT_SECOND_ATTACKER_HIT
	};
	private string[]	NOHIT = new string[attacker_num]{
		SPT_FIRST_ATTACKER_NOHIT,
		SPT_SECOND_ATTACKER_NOHIT
	};
	private string[]	NICKNAME = new string[attacker_num]{
		LB_FIRST_ATTACKER_NICKNAME,
		LB_SECOND_ATTACKER_NICKNAME
	};
	private string[]	STAR1 = new string[attacker_num]{
		SPT_FIRST_ATTACKER_STAR1,
		SPT_SECOND_ATTACKER_STAR1
	};
	private string[]	STAR2 = new string[attacker_num]{
		SPT_FIRST_ATTACKER_STAR2,
		SPT_SECOND_ATTACKER_STAR2
	};
	private string[]	STAR3 = new string[attacker_num]{
		SPT_FIRST_ATTACKER_STAR3,
		SPT_SECOND_ATTACKER_STAR3
	};
	private string[]	DESTROYIED = new string[attacker_num]{
		LB_FIRST_ATTACKER_DESTROYIED,
		LB_SECOND_ATTACKER_DESTROYIED
	};

	void Awake()
	{
		ui_container = new NGUIContainer(transform);

		//sprite
		ui_container.GetNGUI<UISprite>(SPT_FRAME);
		ui_container.GetNGUI<UISprite>(SPT_FRAME_LINE);

		//button
		ui_container.GetNGUI<UIButton>(BT_CLOSE).onClick.Add(
			new EventDelegate( CreateEventClickedCloseButton )
		);

		ui_container.GetNGUI<UIButton>(BT_INVATION).onClick.Add(
			new EventDelegate( CreateEventClickedInvationButton )
		);

		//label
		ui_container.GetNGUI<UILabel>(LB_INVATION_COUNT);

		//sprite + label
		ui_container.GetNGUI<UISprite>(SPT_ICON);
		ui_container.GetNGUI<UISprite>(SPT_LEVEL);
		ui_container.GetNGUI<UILabel>(LB_LEVEL);
		ui_container.GetNGUI<UILabel>(LB_CLASS);

		ui_container.GetNGUI<UILabel>(LB_COMBATPOWER);

		for(int i = 0; i < attacker_num; ++i){
			ui_container.GetNGUI<UISprite>(HIT[i]);
			ui_container.GetNGUI<UISprite>(NOHIT[i]);
			ui_container.GetNGUI<UILabel>(NICKNAME[i]);
			ui_container.GetNGUI<UISprite>(STAR1[i]);
			ui_container.GetNGUI<UISprite>(STAR2[i]);
			ui_container.GetNGUI<UISprite>(STAR3[i]);
			ui_container.GetNGUI<UILabel>(DESTROYIED[i]);
		}

		EventManager.EventObject evObj = EventManager.instance.CreateEventObject( 
			EventManager.eEventPerformer.GUILDWAR_MANAGER, 
			(int)EventManager.eUIEvent.GuildWar_UI_PanelCombatSituation, 
			gameObject);
		evObj.SetEventFunc(
			typeof(UI_GuildWarManager).GetHashCode(),
			(int)eGuildWarEvent.OpenPanelCombatSituations,
			EventOpenPanel,
			true);

		// A second event object binds the same open-situation event id to EventClosePanel, with
		// false as the last flag.
		evObj = EventManager.instance.CreateEventObject(
			EventManager.eEventPerformer.GUILDWAR_MANAGER,
			(int)EventManager.eUIEvent.GuildWar_UI_PanelCombatSituation,
			gameObject);
		evObj.SetEventFunc(
			typeof(UI_GuildWarManager).GetHashCode(),
			(int)eGuildWarEvent.OpenPanelCombatSituations,
			EventClosePanel,
			false);
	}

	private void SetPanel()
	{
		// Every slot starts as NoHit, so a member with fewer records than slots shows the rest as
		// empty.
		for (int i = 0; i < attacker_num; ++i) {
			ui_container.GetNGUI<UISprite>(HIT[i]).gameObject.SetActive(false);
			ui_container.GetNGUI<UISprite>(NOHIT[i]).gameObject.SetActive(true);
		}

		// Stays as "0/2" when there is no clicked member or no attack list; otherwise the total
		// count replaces it below.
		ui_container.GetNGUI<UILabel>(LB_INVATION_COUNT).text = "0/" + attacker_num;

		UI_GuildWarData.GuildMember member = UI_GuildWarData.GetClickedMember();
		// With no clicked member, the icon, labels and frame keep whatever the previous member
		// set.
		if (member == null) {
			return;
		}

		// Setting SpriteIcon
		ITableDataResources table1 =
			TableManager.instance.tableResources.GetData(
				UI_GuildWarData.GetClickedMember().character);

		// Setting LabelClass
		TableDataBaseCharacter table2 = TableManager.instance.tableBaseCharacter.GetData(
				UI_GuildWarData.GetClickedMember().character);

		if (table1 != null) {
			ui_container.GetNGUI<UISprite>(SPT_ICON).spriteName = table1.spriteName;
		}

		// The class label shows the nickname, and is set only when a base-character entry exists.
		if (table2 != null) {
			ui_container.GetNGUI<UILabel>(LB_CLASS).text = UI_GuildWarData.GetClickedMember().nick_name;
		}


		ui_container.GetNGUI<UILabel>(LB_LEVEL).text = UI_GuildWarData.GetClickedMember().GetLevelToString() + ".";
			// Places the level label just right of the level sprite: sprite x 0, width 40, and
			// label width 30 give 0 + 20 + 15 = 35.
			float level_pos = ui_container.GetNGUI<UISprite>(SPT_LEVEL).transform.localPosition.x
			+ ui_container.GetNGUI<UISprite>(SPT_LEVEL).width * 0.5f
			+ ui_container.GetNGUI<UILabel>(LB_LEVEL).width * 0.5f;

		// Puts the class label flush against the level label: with class width 50, 35 + (30 + 50)
		// / 2 = 75, so its left edge 50 meets the level label's right edge 35 + 15.
		float character_pos = level_pos
			+ (ui_container.GetNGUI<UILabel>(LB_LEVEL).width + ui_container.GetNGUI<UILabel>(LB_CLASS).width) * 0.5f;

		ui_container.GetNGUI<UILabel>(LB_LEVEL).transform.localPosition = new Vector3(
			level_pos
			, ui_container.GetNGUI<UILabel>(LB_LEVEL).transform.localPosition.y
			, 0);

		ui_container.GetNGUI<UILabel>(LB_CLASS).transform.localPosition = new Vector3(
			character_pos
			, ui_container.GetNGUI<UILabel>(LB_CLASS).transform.localPosition.y
			, 0);


		//LabelCombatPower
		ui_container.GetNGUI<UILabel>(LB_COMBATPOWER).text = UI_GuildWarData.GetClickedMember().combatpower.ToString();

		ui_container.GetNGUI<UISprite>(SPT_FRAME).height = member.enemy ? oppenent_guild_frame_height : my_guild_frame_height;
		ui_container.GetNGUI<UISprite>(SPT_FRAME_LINE).gameObject.SetActive(member.enemy);
		ui_container.GetNGUI<UIButton>(BT_INVATION).gameObject.SetActive(member.enemy);

		// Each value pairs an attacker name with an int array, where [0] is the star count and [1]
		// is the destruction value.
		Dictionary<int, KeyValuePair<string, int[]>> lst = UI_GuildWarData.GetAttacker(member.nick_name);

		if (lst == null) return;

		ui_container.GetNGUI<UILabel>(LB_INVATION_COUNT).text =
			lst.Count.ToString() + "/" + UI_GuildWarData.GetMaxBattleCout();

		// The values are copied into a list so they can be sorted; the dictionary keys are not
		// used.
		var itr = lst.GetEnumerator();
		List<KeyValuePair<string, int[]>> targetsList = new List<KeyValuePair<string, int[]>>();
		while (itr.MoveNext())
		{
			targetsList.Add(itr.Current.Value);
		}

		// 1. 버블소트
		for(int i=targetsList.Count-1;i>0;i--)
		{
			for(int j=0;j<i;j++)
			{
				// Next Target이 파괴 퍼센테이지가 높을 경우
				if(targetsList[j].Value[1] < targetsList[j + 1].Value[1])
				{
					var temp = targetsList[j];
					targetsList[j] = targetsList[j + 1];
					targetsList[j + 1] = temp;
				}
			}
		}

		// Only the first attacker_num records, the highest destruction values, are shown.
		for (int i = 0; i < targetsList.Count; i++) {
			if (i >= attacker_num) {
				break;
			}

			ui_container.GetNGUI<UISprite>(HIT[i]).gameObject.SetActive(true);
			ui_container.GetNGUI<UISprite>(NOHIT[i]).gameObject.SetActive(false);
			ui_container.GetNGUI<UILabel>(NICKNAME[i]).text = targetsList[i].Key;
			// Lights one star per point of Value[0]: a value of 2 shows stars 1 and 2 and hides
			// star 3.
			ui_container.GetNGUI<UISprite>(STAR1[i]).gameObject.SetActive(targetsList[i].Value[0] >= 1);
			ui_container.GetNGUI<UISprite>(STAR2[i]).gameObject.SetActive(targetsList[i].Value[0] >= 2);
			ui_container.GetNGUI<UISprite>(STAR3[i]).gameObject.SetActive(targetsList[i].Value[0] >= 3);

			//파괴 퍼센테이지가 획득한 점수
			ui_container.GetNGUI<UILabel>(DESTROYIED[i]).text = CommonMethod.GetLocalText("IDS_GuildWar_Attack_DesRate") 
				+ " " + targetsList[i].Value[1]*0.01f + " % ";
		}
	}

	//button event
	void CreateEventClickedCloseButton()
	{
		// Closing raises an event instead of deactivating the panel directly.
		EventManager.instance.CreateEventRegister<EventManager.EventParam>(
			EventManager.eEventPerformer.GUILDWAR_MANAGER, 
			(int)EventManager.eUIEvent.GuildWar_UI_ClosePanelCombatSituation,
			EventManager.eEventDisseminate.None);
	}

	void CreateEventClickedInvationButton()
	{
		EventManager.instance.CreateEventRegister(
			EventManager.eEventPerformer.GUILDWAR_MANAGER, 
			(int)EventManager.eUIEvent.GuildWar_UI_PanelInvation,
			EventManager.eEventDisseminate.None);
	}

	void EventOpenPanel(EventManager.EventParam event_param_)
	{
		// The data is filled in before the panel is activated, so it never appears with old
		// values.
		SetPanel();
		gameObject.SetActive(true);
	}

	void EventClosePanel(EventManager.EventParam event_param_)
	{
		gameObject.SetActive(false);
	}

	void EventSetPanel()
	{
	}
}
