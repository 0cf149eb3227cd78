/*
 * Pairs a request naming an enemy ID with a response returning a success flag and the opponent's
 * PlunderMember.
 */
using System;

public class REQ_ATTACK_PLUNDER_WAR_ENEMY : REQ_BASE
{
	public REQ_ATTACK_PLUNDER_WAR_ENEMY()
	{
		cmd = WebCmd.ATTACK_PLUNDER_WAR_ENEMY;
	}

	public string EnemyID;
}

[Serializable]
public class RES_ATTACK_PLUNDER_WAR_ENEMY  : RES_BASE
{
	public RES_ATTACK_PLUNDER_WAR_ENEMY()
	{
	}

	public bool isSuccess;
	public PlunderMember opponentMemberInfo;
}
