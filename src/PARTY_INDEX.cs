/// <summary>
/// Three party slots numbered 0 to 2; MAX (3) is the slot count.
/// </summary>
public enum PARTY_INDEX
{
	PARTY_1 = 0,
	PARTY_2 = 1,
	PARTY_3 = 2,
	MAX = 3
}
