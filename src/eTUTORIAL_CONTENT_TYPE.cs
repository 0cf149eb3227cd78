/// <summary>
/// Content dungeon tutorial ids for TutorialManager.ContentDungeonTutorialStart: 200 plus the
/// out-game tutorial talk index (the tower talk is 2).
/// </summary>
public static class eTUTORIAL_CONTENT_TYPE
{
	public const int TRIAL_OF_INFINITY_START = 202;
}
