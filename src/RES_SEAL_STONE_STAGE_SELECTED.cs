/// <summary>
/// Seal stone stage start request with enter type, stage, and int leader and sub character IDs; the
/// response returns play and ticket counts, a Start flag, the stage ID and both characters.
/// </summary>
public class REQ_SEAL_STONE_STAGE_START : REQ_BASE
{
	public REQ_SEAL_STONE_STAGE_START()
	{
		cmd = WebCmd.SEAL_STONE_STAGE_START;
	}

	public int EnterType { get; set; }
	public int Stage { get; set; }
	public int Leader { get; set; }
	public int SubCharacter { get; set; }
}

public class RES_SEAL_STONE_STAGE_START :RES_BASE
{
	public RES_SEAL_STONE_STAGE_START()
	{
	}

	public int PlayCount { get; set; }
	public int TicketCount { get; set; }
	public bool Start { get; set; }
	public int StageID { get; set; }
	public CharacterStatus Leader { get; set; }
	public CharacterStatus SubCharacter { get; set; }

}
