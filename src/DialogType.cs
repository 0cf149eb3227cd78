/// <summary>
/// Three dialog kinds numbered 0 to 2; DIALOG_SINGLE is the default.
/// </summary>
public enum DialogType
{
	DIALOG_SINGLE = 0,
	DIALOG_MMO = 1,
	DIALOG_QUEST_SCENE = 2,
}
