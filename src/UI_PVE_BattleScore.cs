/*
 * Drives the battle scoreboard: team names, remaining-fighter counts, an HP slot list for each
 * side and an mm:ss countdown. InitPlayerTeam and InitEnemyTeam fill the slot lists and set the
 * team sizes. StartBattleTime then lets Update count curTime down every frame. SetHP_PVE routes
 * each HP change to the matching slot and records each death once per unit id in a per-team
 * dictionary; the true entries in that dictionary give the death counts. CheckEndBattle compares
 * those counts with the team sizes and the clock to return PLAY, WIN, LOSE or DRAW.
 */
using UnityEngine;
using System.Collections.Generic;

public class UI_PVE_BattleScore : MonoBehaviour
{
	public static UI_PVE_BattleScore instance;

	public UILabel lb_time;

	public UILabel lb_myTeamName;
	public UILabel lb_enemyTeamName;

	public UILabel lb_myTeamCount;
	public UILabel lb_enemyTeamCount;

	/// <summary>
	/// Slots are used in list order; Awake hides them all, and only the ones given data are shown
	/// again.
	/// </summary>
	public List<UI_PVE_BattleCharInfo> listMyTeamInfo = new List<UI_PVE_BattleCharInfo> ();
	public List<UI_PVE_BattleCharInfo> listEnemyTeamInfo = new List<UI_PVE_BattleCharInfo> ();

	private bool isPlayTime = false;
	private float curTime = 0f;

	/// <summary>
	/// Digit buffer for SetTime: tens of minutes, minutes, tens of seconds, seconds.
	/// </summary>
	private int[] number = new int[4]{0, 0, 0, 0};

	private int myTeamPlayerCount = 0;
	private int enemyTeamPlayerCount = 0;

	/// <summary>
	/// Prefix combined with a unit id to recognise the current character in SetHP_PVE.
	/// </summary>
	private string myTeamNick = "";

	/// <summary>
	/// Keyed by unit id. This class only ever stores true, once a unit has died, so a repeated
	/// death cannot be counted twice.
	/// </summary>
	private Dictionary<int, bool> dic_myTeam_dieState = new Dictionary<int, bool>();
	private Dictionary<int, bool> dic_enemyTeam_dieState = new Dictionary<int, bool>();

	// Use this for initialization
	void Awake ()
	{
		instance = this;

		for (int i = 0; i < listMyTeamInfo.Count; ++i) {
			if (listMyTeamInfo [i] != null)
				listMyTeamInfo [i].gameObject.SetActive (false);
		}
		for (int i = 0; i < listEnemyTeamInfo.Count; ++i) {
			if (listEnemyTeamInfo [i] != null)
				listEnemyTeamInfo [i].gameObject.SetActive (false);
		}
	}

	void Start ()
	{

	}

	void Update ()
	{
		if (isPlayTime) {
			// curTime keeps falling below zero; SetTime shows 00:00 for those values, and the int
			// cast truncates, so 59.7 shows as 59.
			curTime -= Time.deltaTime;
			SetTime ((int)curTime);
		}
	}

	public void InitPlayerTeam(string _name, List<CharacterStatus> _listStat)
	{
		// This is one more than the listed stats, matching the extra unit that SetHP_PVE
		// recognises through current_character and counts without giving it a slot.
		myTeamPlayerCount = _listStat.Count + 1;
		SetPlayerTeamName (_name);
		SetPlayerCount (myTeamPlayerCount);

		for (int i = 0; i < _listStat.Count; ++i) {
			// Stats beyond the available slots still count toward the team size but are not
			// displayed.
			if (listMyTeamInfo.Count <= i)
				break;
			listMyTeamInfo [i].gameObject.SetActive (true);
			listMyTeamInfo [i].InitCharInfo (_listStat [i].ID, _listStat [i].Level);
		}
	}

	public void InitEnemyTeam(string _name, List<CharacterStatus> _listStat)
	{
		// Unlike the player team, no extra unit is added here.
		enemyTeamPlayerCount = _listStat.Count;
		SetEnemyTeamName (_name);
		SetEnemyCount (_listStat.Count);

		for (int i = 0; i < _listStat.Count; ++i) {
			if (listEnemyTeamInfo.Count <= i)
				break;
			listEnemyTeamInfo [i].gameObject.SetActive (true);
			listEnemyTeamInfo [i].InitCharInfo (_listStat [i].ID, _listStat [i].Level);
		}
	}

	public void SetDefaultBattleTime(float _time)
	{
		curTime = _time;
		SetTime ((int)curTime);
	}

	public void StartBattleTime(float _time)
	{
		// The label is not refreshed here; Update redraws it on the next frame.
		curTime = _time;
		isPlayTime = true;
	}

	public void SetHP_PVE(int _unitId, bool isEnemy, float _hp, float _maxHp)
	{
		// 적팀
		if (isEnemy) {
			for (int i = 0; i < listEnemyTeamInfo.Count; ++i) {
				if (listEnemyTeamInfo [i].unitId == _unitId) {
					// 죽으면...
					if (_hp <= 0f) {
						// A repeated zero-HP report for a unit already marked dead returns before
						// both the slot update and the count refresh.
						if (dic_enemyTeam_dieState.ContainsKey (_unitId)) {
							if (dic_enemyTeam_dieState [_unitId] == true)
								return;
							else
								dic_enemyTeam_dieState [_unitId] = true;
						} else
							dic_enemyTeam_dieState.Add (_unitId, true);
					}
					listEnemyTeamInfo [i].SetHp (_hp, _maxHp);
					break;
				}
			}
			// The count is recomputed after every enemy update, even when no slot matched the id.
			int count = enemyTeamPlayerCount - GetEnemyDieCount ();
			SetEnemyCount (count);
		}
		// 우리팀
		else {
			// For example, team name "Alpha" and unit 7 give "Alpha7".
			string nick = myTeamNick + _unitId;

			if (nick == CharacterManager.instance.current_character) {
				// 죽으면...
				if (_hp <= 0f) {
					if (dic_myTeam_dieState.ContainsKey (_unitId)) {
						if (dic_myTeam_dieState [_unitId] == true)
							return;
						else
							dic_myTeam_dieState [_unitId] = true;
					} else
						dic_myTeam_dieState.Add (_unitId, true);
					
					// The current character has no slot, so a death here only lowers the displayed
					// count; a positive HP value changes nothing.
					int cnt = myTeamPlayerCount - GetPlayerDieCount ();
					SetPlayerCount (cnt);
				}
				return;
			}

			for (int i = 0; i < listMyTeamInfo.Count; ++i) {
				if (listMyTeamInfo [i].unitId == _unitId) {
					// 죽으면...
					if (_hp <= 0f) {
						if (dic_myTeam_dieState.ContainsKey (_unitId)) {
							if (dic_myTeam_dieState [_unitId] == true)
								return;
							else
								dic_myTeam_dieState [_unitId] = true;
						} else
							dic_myTeam_dieState.Add (_unitId, true);
						
						// Own-team counts are refreshed only on a death, whereas enemy counts are
						// refreshed on every update.
						int cnt = myTeamPlayerCount - GetPlayerDieCount ();
						SetPlayerCount (cnt);
					}
					listMyTeamInfo [i].SetHp (_hp, _maxHp);
					break;
				}
			}
		}
	}

	public void SetTime(int _data)
	{
		if (_data <= 0) {
			if (lb_time != null)
				lb_time.text = "00:00";
		} else {
			// For example, 125 seconds gives 2 minutes and 5 seconds, shown as "02:05". At 100
			// minutes or more the first digit becomes 10, producing three minute digits.
			int resource = _data % 60;
			int time = _data / 60;
			number [0] = time / 10;
			number [1] = time % 10;
			number [2] = resource / 10;
			number [3] = resource % 10;
			if (lb_time != null)
				lb_time.text = number [0].ToString () + number [1].ToString () + ":" + number [2].ToString () + number [3].ToString ();
		}
	}

	public PVE_Battle_State CheckEndBattle()
	{
		// 시간 끝!
		if (curTime <= 0f) {
			// The both-wiped check comes first, so a simultaneous wipe is a draw rather than a
			// loss. If time runs out with survivors on both sides, the result is also a draw.
			if (myTeamPlayerCount <= GetPlayerDieCount () && enemyTeamPlayerCount <= GetEnemyDieCount ())
				return PVE_Battle_State.DRAW;
			else if (myTeamPlayerCount <= GetPlayerDieCount ())
				return PVE_Battle_State.LOSE;
			else if (enemyTeamPlayerCount <= GetEnemyDieCount ())
				return PVE_Battle_State.WIN;
			else
				return PVE_Battle_State.DRAW;
		} else {
			// 내 팀 전멸
			if (myTeamPlayerCount <= GetPlayerDieCount () && enemyTeamPlayerCount <= GetEnemyDieCount ())
				return PVE_Battle_State.DRAW;
			else if (myTeamPlayerCount <= GetPlayerDieCount ())
				return PVE_Battle_State.LOSE;
			// 상대 팀 전멸
			else if (enemyTeamPlayerCount <= GetEnemyDieCount ())
				return PVE_Battle_State.WIN;

			// The battle continues while time remains and both sides still have survivors.
			return PVE_Battle_State.PLAY;
		}
	}

	/// <summary>
	/// Since entries only ever hold true, this equals the number of units recorded as dead.
	/// </summary>
	private int GetPlayerDieCount()
	{
		int count = 0;
		foreach (KeyValuePair<int, bool> element in dic_myTeam_dieState) {
			if (element.Value)
				count += 1;
		}

		return count;
	}

	private int GetEnemyDieCount()
	{
		int count = 0;
		foreach (KeyValuePair<int, bool> element in dic_enemyTeam_dieState) {
			if (element.Value)
				count += 1;
		}

		return count;
	}

	private void SetPlayerTeamName(string _name)
	{
		myTeamNick = _name;
		if (lb_myTeamName != null)
			lb_myTeamName.text = _name;
	}

	private void SetEnemyTeamName(string _name)
	{
		if (lb_enemyTeamName != null)
			lb_enemyTeamName.text = _name;
	}

	private void SetPlayerCount(int _cnt)
	{
		if (lb_myTeamCount != null)
			lb_myTeamCount.text = _cnt.ToString ();
	}

	private void SetEnemyCount(int _cnt)
	{
		if (lb_enemyTeamCount != null)
			lb_enemyTeamCount.text = _cnt.ToString ();
	}
}
/// <summary>
/// None and KEEP share the value 0 with PLAY, so comparisons treat them as equal, and a switch
/// cannot list them as separate cases.
/// </summary>
public enum PVE_Battle_State
{
	PLAY = 0,
	WIN,
	LOSE,
	DRAW,
	None = PLAY, // PVE_Manager's name for "no result yet"
	KEEP = PLAY  // InGamePVE's name for the same
}
