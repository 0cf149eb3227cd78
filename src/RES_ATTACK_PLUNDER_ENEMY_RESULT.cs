/*
 * Pairs a request sending an enemy ID and score with a response holding a success flag and a
 * PlunderMember.
 */
using System;

public class REQ_ATTACK_PLUNDER_ENEMY_RESULT : REQ_BASE
{
	public REQ_ATTACK_PLUNDER_ENEMY_RESULT()
	{
		cmd = WebCmd.ATTACK_PLUNDER_ENEMY_RESULT;
	}

	public string EnemyID;
	public int Score;
}

[Serializable]
public class RES_ATTACK_PLUNDER_ENEMY_RESULT  : RES_BASE
{
	public RES_ATTACK_PLUNDER_ENEMY_RESULT()
	{
	}

	public bool isSuccess;
	public PlunderMember MemberInfo;
}
