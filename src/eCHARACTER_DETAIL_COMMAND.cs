/// <summary>
/// Rows of the system client command table that hold the level limits of the character rank
/// boards (first parameter: the level needed). Row 5 is the one UI_Rank_Board reads for the
/// character board.
/// </summary>
public enum eCHARACTER_DETAIL_COMMAND
{
	OWNER_MAX_RATTING_LIMIT = 5,
	OTHER_MAX_RATTING_LIMIT = 6,
}
