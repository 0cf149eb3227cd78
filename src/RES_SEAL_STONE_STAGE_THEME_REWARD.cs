/*
 * Theme reward request naming a theme ID and LeaderCaharacter; the response returns gold as an
 * int, the theme ID, a character, and equipment and cost item lists.
 */
using System.Collections.Generic;

public class REQ_SEAL_STONE_THEME_REWARD : REQ_BASE
{
	public REQ_SEAL_STONE_THEME_REWARD()
	{
		cmd = WebCmd.SEAL_STONE_STAGE_THEME_REWARD;
	}

	public int ThemeID { get; set; }
	public int LeaderCaharacter { get; set; }
}

public class RES_SEAL_STONE_THEME_REWARD : RES_BASE
{
	public RES_SEAL_STONE_THEME_REWARD()
	{
		// Both lists start empty, so a reward without items holds empty lists rather than null.
		EquipItems = new List<BaseEquipItem>();
		CostItems = new List<VInfo>();
	}

	public int Gold { get; set; }
	public int ThemeID { get; set; }
	public CharacterStatus character { get; set; }
	public List<BaseEquipItem> EquipItems { get; set; }
	public List<VInfo> CostItems { get; set; }
}
