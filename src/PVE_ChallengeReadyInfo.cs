/*
 * Holds one team's rank, power, points, result and per-character data for a challenge match.
 */
using UnityEngine;

public class PVE_ChallengeReadyInfo{
	public bool isMyTeam = false;
	public long user_idx;
	public long rank;
	public string team_name;
	public float team_power;
	public int leader_id;
	public long point;
	public bool isWin;
	public PVE_ChallengeCharactersData[] char_data;
}
