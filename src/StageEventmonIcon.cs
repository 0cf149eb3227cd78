/// <summary>
/// The values are fixed sizes named as counts, so casting them to int gives 6, 10 and 3.
/// </summary>
public enum StageEventmonIcon
{
	NONE = 0,
	ENEMYID_COUNT = 6,
	REWARD_COUNT = 10,
	DROP_ITEM_SPRITE_COUNT = 3
}
