/// <summary>
/// Carries one hit from attacker to target: the attacker's UnitData, an optional GameObject and a
/// skill id; the constructor starts isKnock at 0 and combo at 1.
/// </summary>
public struct Hit_Data
{
	public UnitData unitData;
	public UnityEngine.GameObject obj;
    public int skill_id;
	public bool isBackHold;
	public int isKnock;
	public int combo;

    public Hit_Data(UnitData data, UnityEngine.GameObject obj = null, int skillID = 0, bool backHold = false)
	{
        this.unitData = data;
        this.obj = obj;
        this.skill_id = skillID;
		isBackHold = backHold;
		isKnock = 0;
		combo = 1;
    }
};
