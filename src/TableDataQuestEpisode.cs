/*
 * Describes one quest episode row: an episode group id, three localize keys for the episode title,
 * contents title and description, and the current and maximum step counts. Parse(string[]) fills
 * these from COLUMN positions 0 to 6 and returns the same instance; the XmlNode overload changes
 * nothing.
 */
using System.Xml;

public class TableDataQuestEpisode : ITableData
{
    public int episode_groupid;

    public string localize_episode_title;

    public string localize_contents_title;

    public string localize_description;

    /// <summary>
    /// Starts at 0 for an instance that has been built but not yet parsed. Parse replaces it, as it
    /// does max_step, with the value from its column.
    /// </summary>
    public int current_step = 0;

    public int max_step = 0;

    public override string reference_code { get; set; }
    public override int reference_id { get; set; }
    public override ITableData Parse(string[] node)
    {
        this.reference_id = TableParserUtility.GetInt(node, (int)COLUMN.REF_ID);
        this.reference_code = TableParserUtility.GetString(node, (int)COLUMN.REF_ID);

        this.episode_groupid = TableParserUtility.GetInt(node, (int)COLUMN.EPISODE_ID);
        this.localize_episode_title = TableParserUtility.GetString(node, (int)COLUMN.LOCALIZE_EPISODE_TITLE);
        this.localize_contents_title = TableParserUtility.GetString(node, (int)COLUMN.LOCALIZE_CONTENTS_TITLE);
        this.localize_description = TableParserUtility.GetString(node, (int)COLUMN.LOCALIZE_DESCRIPTION);
        this.current_step = TableParserUtility.GetInt(node, (int)COLUMN.CURRENT_STEP);
        this.max_step = TableParserUtility.GetInt(node, (int)COLUMN.MAX_STEP);

        return this;
    }
    public override ITableData Parse(System.Xml.XmlNode node)
    {
        return this;
    }

    private enum COLUMN
    {
        // 인덱스
        REF_ID = 0,
        EPISODE_ID,
        LOCALIZE_EPISODE_TITLE,
        LOCALIZE_CONTENTS_TITLE,
        LOCALIZE_DESCRIPTION,
        CURRENT_STEP,
        MAX_STEP,
    }
}
