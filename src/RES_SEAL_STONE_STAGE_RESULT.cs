/*
 * Seal stone stage result exchange: the request sends stage ID, score, a StageResult, clear time
 * and PauserTime, and the response returns gold, grade, seal stones, leader and sub character,
 * exp, next stage and rewards.
 */
using System.Collections.Generic;

public class REQ_SEAL_STONE_STAGE_RESULT : REQ_BASE
{
	public REQ_SEAL_STONE_STAGE_RESULT()
	{
		cmd = WebCmd.SEAL_STONE_STAGE_RESULT;
	}

	public int StageID { get; set; }
	public int Score { get; set; }
	public StageResult IsSuccess { get; set; }
	public int ClearTime { get; set; }
	public int PauserTime { get; set; }
}

public class RES_SEAL_STONE_STAGE_RESULT : RES_BASE
{
	/// <summary>
	/// Nothing is initialised here, so both reward lists and both characters are null until
	/// assigned.
	/// </summary>
	public RES_SEAL_STONE_STAGE_RESULT()
	{
		
	}

	public long Gold { get; set; }
	public int ClearGrade { get; set; }
	public int SealStone { get; set; }
	public CharacterStatus Leader { get; set; }
	public CharacterStatus SubCharacter { get; set; }
	public int Exp { get; set; }
	public int NextStage { get; set; }
	public List<BaseItem> RewardItem { get; set; }
	public List<BaseEquipItem> RewardEquipItem{ get; set; }
}
