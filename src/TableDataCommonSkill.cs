/*
 * Reads a nine-column skill row: key, char_id, type, three addDamage values and three knock
 * values.
 */
using System.Text;
using UnityEngine;

public class TableDataCommonSkill : ITableData
{

    public int char_id;

    public string type;
    public int[] addDamage = new int[3];
    public int isKnock;
    public int isKnock_per;
    public int isKnock_dis;
    public override string reference_code { get; set; }
    public override int reference_id { get; set; }

    /// <summary>
    /// The XmlNode overload comes first here but, like the others, reads nothing.
    /// </summary>
    public override ITableData Parse(System.Xml.XmlNode node)
    {
        return this;
    }
    public override ITableData Parse(string[] node)
    {
        reference_code = TableParserUtility.GetString(node, 0);
        reference_id = TableParserUtility.GetInt(node, 0);
        char_id = TableParserUtility.GetInt(node, 1);
        type = TableParserUtility.GetString(node, 2);
        // The loop runs addDamage.Length times, reading columns 3, 4 and 5. The knock values start
        // at 6, so a longer array would read into them.
        for (int i=0; i<addDamage.Length; i++)
        {
            addDamage[i] = TableParserUtility.GetInt(node, 3+i);
        }
        isKnock = TableParserUtility.GetInt(node, 6);
        isKnock_per = TableParserUtility.GetInt(node, 7);
        isKnock_dis = TableParserUtility.GetInt(node, 8);

        return this;
    }

}
