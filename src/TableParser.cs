/*
 * Loads a text table asset, either comma-separated or XML, through the asset bundle manager. Each
 * row becomes a TABLE_DATA by handing its columns or XML node to that type's Parse. Parsed rows go
 * through AddData into three stores: one keyed by reference_id, one keyed by reference_code, and a
 * list in row order. The constructor runs the open step before the parse step because each parse
 * method reads the field its open method sets, and it does nothing when that field is null.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Xml;

public class TableParser<TABLE_DATA> where TABLE_DATA : ITableData, new()
{
    protected TextAsset csvText;
    protected XmlDocument xmlDoc;

    protected Dictionary<int, TABLE_DATA> dic_tableData = new Dictionary<int, TABLE_DATA>();
    protected Dictionary<string, TABLE_DATA> dic_tableData_string = new Dictionary<string, TABLE_DATA>();
    protected List<TABLE_DATA> indexedTableDatas = new List<TABLE_DATA>();

    public TableParser()
    {
    }

    public TableParser(string _filePath, E_TABLE_EXTENSION _extension)
    {
        // A Test extension leaves every store empty, as does the parameterless constructor.
        switch (_extension)
        {
            case E_TABLE_EXTENSION.CSV:
            {
                OpenCsv(_filePath);
                ParseCsv();
                break;
            }
            case E_TABLE_EXTENSION.XML:
            {
                OpenXml(_filePath);
                ParseXml();
                break;
            }
        }
    }

    protected void ParseCsv()
    {
        if (csvText == null)
            return;

        // Windows line endings are folded to a single newline so the last column of a row doesn't
        // keep a trailing carriage return.
        string csv = csvText.text.Replace("\r\n", "\n");
        string[] csvLines = csv.Split('\n');

        // Starting at 1 skips the header row. Blank lines, such as the one left after a final
        // newline, are skipped.
        for (int index = 1, length = csvLines.Length; index < length; ++index)
        {
            if (string.IsNullOrEmpty(csvLines[index]))
                continue;

            // Columns are split on every comma with no quote handling, so a value that holds a
            // comma spreads over two columns.
            string[] columns = csvLines[index].Split(',');
            TABLE_DATA tableData = new TABLE_DATA();

            AddData(tableData.Parse(columns) as TABLE_DATA);
        }
    }

    protected void OpenCsv(string csvPath)
    {
        csvText = (TextAsset)RENNOTIA.AssetBundleManager.instance.Load(csvPath, typeof(TextAsset));
        if (csvText == null)
        {
            LogMgr.LogError(LogEnum.Default, csvPath + " is not exist");
            return;
        }
    }

    protected void ParseXml()
    {
        if (xmlDoc == null)
            return;

        // The path is relative to the document, so rows must be Row elements directly under a root
        // element named Sheet1.
        var rows = xmlDoc.SelectNodes("Sheet1/Row"); // 노드 분리

        foreach (XmlNode row in rows)
        {
            TABLE_DATA tableData = new TABLE_DATA();

            AddData(tableData.Parse(row) as TABLE_DATA);
        }
    }

    protected void OpenXml(string _xmlPath)
    {
        //XML파일읽기-텍스트에셋
        TextAsset xmlAsset = (TextAsset)RENNOTIA.AssetBundleManager.instance.Load(_xmlPath, typeof(TextAsset));
        if (xmlAsset == null)
        {
            LogMgr.LogError(LogEnum.Default, _xmlPath + " is not exist");
            return;
        }

        // xml 파일을 XmlDocument에 읽기
        xmlDoc = new XmlDocument();
        // With no resolver, LoadXml does not fetch external DTDs or entities. Malformed text still
        // throws XmlException from LoadXml.
        xmlDoc.XmlResolver = null;
        xmlDoc.LoadXml(xmlAsset.text);
        if (xmlDoc == null)
        {
            LogMgr.LogError(LogEnum.Default, _xmlPath + " read failed");
            return;
        }
    }

    /// <summary>
    /// The first row with a given id or code keeps its dictionary slot, while every row is appended
    /// to the list. For example, ids 5, 5, 7 give a GetCount of 2 but three entries for
    /// GetDataByIndex, and GetData(5) returns the first of the two rows.
    /// </summary>
    public void AddData(TABLE_DATA _data)
    {
        if (!dic_tableData.ContainsKey(_data.reference_id))
            dic_tableData.Add(_data.reference_id, _data);

        if (!dic_tableData_string.ContainsKey(_data.reference_code))
            dic_tableData_string.Add(_data.reference_code, _data);
        
        indexedTableDatas.Add(_data);
    }

    public int GetCount()
    {
        return dic_tableData.Count;
    }

    public TABLE_DATA GetData(int id)
    {
        TABLE_DATA tableData = null;

        dic_tableData.TryGetValue(id, out tableData);

        return tableData;
    }

    public TABLE_DATA GetData(string id)
    {
        TABLE_DATA tableData = null;

        dic_tableData_string.TryGetValue(id, out tableData);

        return tableData;
    }

    public TABLE_DATA GetDataByIndex(int index)
    {
        // An index at or past the list's length gives null rather than an exception.
        if (index < indexedTableDatas.Count)
        {
            return indexedTableDatas[index];
        }

        return null;
    }

    public List<int> GetIDList()
    {
        List<int> IDList = new List<int>();

        foreach (KeyValuePair<int, TABLE_DATA> Element in dic_tableData)
        {
            IDList.Add(Element.Key);
        }

        return IDList;
    }

    /// <summary>
    /// This method lets callers foreach over the parser itself, yielding id-and-row pairs from the
    /// id dictionary.
    /// </summary>
    public Dictionary<int, TABLE_DATA>.Enumerator GetEnumerator()
    {
        return dic_tableData.GetEnumerator();
    }
}

public enum E_TABLE_EXTENSION
{
    CSV,
    XML,
    Test
}
