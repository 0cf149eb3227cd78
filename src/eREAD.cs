/// <summary>
/// Read flag of a post entry (RES_PostEntity.postRead); None is the unread zero.
/// </summary>
public enum eREAD
{
	None = 0,
	Read = 1,
}
