/// <summary>
/// Holds one monster skill's table id, its cooldown in seconds, and summon settings: summon index,
/// current summon count and maximum count.
/// </summary>
public class MonsterSkillInfo
{
	public int  skill_id;		// 스킬 id 
	public float skill_cool;	// 쿨타임 

	// summon info 
	public int summonindex;
	public int summoncount;
	public int summoncountMax;

	public MonsterSkillInfo(int _id, float _time, int _summonindex, int _summoncount, int _summonmax)
	{
		skill_id = _id; 
		skill_cool = _time; 

		summonindex = _summonindex;
		summoncount = _summoncount;
		summoncountMax = _summonmax;
	}
}
