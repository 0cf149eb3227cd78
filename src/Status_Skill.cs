using UnityEngine;

/// <summary>
///프리팹 게임 사용 캐릭터 스킬 담당
/// </summary>
public class Status_Skill : Status_Player
{
    /// <summary>
    /// Adds no stat behaviour of its own to Status_Player.
    /// </summary>
    public Status_Skill()
    {
    }

    void Start ()
	{
		
	}
	
	void Update ()
	{
		
	}
}
