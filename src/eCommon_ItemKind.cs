/// <summary>
/// Kind of a first-clear reward of a sealed memory stage (first_reward_type): 1 a character
/// (status) reward, 2 a skill reward.
/// </summary>
public enum eCommon_ItemKind
{
	CHARACTER = 1,
}
