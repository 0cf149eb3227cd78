/*
 * Reads a 48-column title row: five fixed columns, then five groups of four type values, then ten
 * option type/value pairs, then sprite name, use type and type_get_desc. The arrays are sized to
 * match the loop counts, so growing a loop means growing its arrays.
 */
using System.Text;


public class TableDataBaseTitle : ITableData
{
    // 칭호 타입 사용 가능 수
    public int[] title_type = new int[5];

    // 칭호 타입 획득 직업 조건
    public int[] Title_Type_Job_Condition = new int[5];

    // 칭호 타입 획득 보스, 지역 아이디
    public int[] Title_Type_Condition = new int[5];

    // 칭호 타입 획득 조건 횟수
    public int[] Title_Type_Count = new int[5];


    //칭호 효과 옵션 키값
    public int[] option_type = new int[10];

    //칭호 효과 옵션 value 값
    public int[] option_value = new int[10];
    public string sprite_name { get; set; }
    public override int reference_id { get; set; }

    public override string reference_code { get; set; }

    //인스펙터 확인용
    public int id { get; set; }
    public string name { get; set; }
    public string title_desc { get; set; }  // 번역참조
    public string title_get_desc { get; set; } //번역참조
    public int grade { get; set; } // 칭호 색깔


    public int use_type { get; set; }   // 칭호 사용 보스, 지역 타입
    public int type_get_desc { get; set; } // 타입갯수

    public override ITableData Parse(string[] node)
    {
        reference_id = TableParserUtility.GetInt(node, 0);
        reference_code = TableParserUtility.GetString(node, 0);
        id = TableParserUtility.GetInt(node, 0);
        name = TableParserUtility.GetString(node, 1);
        title_desc = TableParserUtility.GetString(node, 2);
        title_get_desc = TableParserUtility.GetString(node, 3);
        grade = TableParserUtility.GetInt(node, 4);

        // Each pass reads four adjacent columns, so type i uses columns 5+4i to 8+4i. Type 2, for
        // instance, takes 13, 14, 15 and 16, and the loop ends with s at 25.
        int s = 5;
        for (int i = 0; i < 5; i++)
        {
            title_type[i] = TableParserUtility.GetInt(node, s);
            s++;
            Title_Type_Job_Condition[i ] = TableParserUtility.GetInt(node, s);
            s++;
            Title_Type_Condition[i] = TableParserUtility.GetInt(node, s);
            s++;
            Title_Type_Count[i] = TableParserUtility.GetInt(node, s);
            s++;
        }

        // Resetting s to 25 matches where the first loop stopped. Option i uses columns 25+2i and
        // 26+2i, so option 3 reads 31 and 32 and the last pair reads 43 and 44.
        s = 25;
        for (int i = 0; i < 10; i++)
        {
            option_type[i] = TableParserUtility.GetInt(node, s);
            s++;
            option_value[i] = TableParserUtility.GetInt(node, s);
            s++;
        }

        sprite_name = TableParserUtility.GetString(node, 45);
        use_type = TableParserUtility.GetInt(node, 46);
        type_get_desc = TableParserUtility.GetInt(node, 47);
        return this;
        
    }
    public override ITableData Parse(System.Xml.XmlNode node)
    {
        return this;
    }
}
