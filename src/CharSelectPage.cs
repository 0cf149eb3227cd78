/// <summary>
/// Character select pages, with Guild at zero as the default.
/// </summary>
public enum CharSelectPage
{
	Guild = 0,
	Select = 1,
	Name = 2,
}
