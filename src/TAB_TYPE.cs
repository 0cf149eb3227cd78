/// <summary>
/// Three tab kinds numbered zero to two, PARTY first and default.
/// </summary>
public enum TAB_TYPE : int
{
	PARTY,
	QUEST,
	RANK
}
