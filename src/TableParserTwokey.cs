/*
 * Loads a CSV or XML table asset and groups its rows by two keys: an outer group, found by either
 * reference_id or reference_code, and an inner second key of type TWO_KEY. Opening and parsing
 * work as in the single-key parser, with an added flag to load the CSV from the resources folder.
 * Every parsed row passes through AddData into both nested maps, and the maps can differ in their
 * inner keys because only the code map renumbers repeated zero keys. Some helpers box an int and
 * unbox it as TWO_KEY, which succeeds only when TWO_KEY is int.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Xml;

public class TableParserTwokey<TWO_KEY, TABLE_DATA> where TWO_KEY : struct where TABLE_DATA : ITableDataTwokey<TWO_KEY>, new()
{
    public TextAsset csvText;
    public XmlDocument xmlDoc;

    protected Dictionary<int, Dictionary<TWO_KEY, TABLE_DATA>> dic_tableData = new Dictionary<int, Dictionary<TWO_KEY, TABLE_DATA>>();
    protected Dictionary<string, Dictionary<TWO_KEY, TABLE_DATA>> dic_tableData_string = new Dictionary<string, Dictionary<TWO_KEY, TABLE_DATA>>();

    public TableParserTwokey(string _filePath, E_TABLE_EXTENSION _extension, bool load_resource_folder_ = false)
    {
        switch (_extension)
        {
            case E_TABLE_EXTENSION.CSV:
            {
                // The flag is passed on to the asset loader. The XML path has no such option.
                OpenCsv(_filePath, load_resource_folder_);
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

        string csv = csvText.text.Replace("\r\n", "\n");
        string[] csvLines = csv.Split('\n');

        // As in the single-key parser, the header row and blank lines are skipped, and lines are
        // split on plain commas.
        for (int index = 1, length = csvLines.Length; index < length; ++index)
        {
            if (string.IsNullOrEmpty(csvLines[index]))
                continue;

            string[] columns = csvLines[index].Split(',');
            TABLE_DATA tableData = new TABLE_DATA();

            AddData(tableData.Parse(columns) as TABLE_DATA);
        }
    }

    protected void OpenCsv(string csvPath, bool load_resource_folder_ = false)
    {
        csvText = (TextAsset)RENNOTIA.AssetBundleManager.instance.Load(csvPath, typeof(TextAsset), false, load_resource_folder_);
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
        xmlDoc.XmlResolver = null;
        xmlDoc.LoadXml(xmlAsset.text);
        if (xmlDoc == null)
        {
            LogMgr.LogError(LogEnum.Default, _xmlPath + " read failed");
            return;
        }
    }

    /// <summary>
    /// A row whose group already exists goes straight into the inner map, and a repeated second key
    /// there throws, but for a repeated zero key in the code map, which takes the next automatic key.
    /// That check is not made for the first row of a group.
    /// </summary>
    protected void AddData(TABLE_DATA _data)
    {
        // dic_tableData는 무조건 등록하고 본다.
        if (dic_tableData.ContainsKey(_data.reference_id))
            dic_tableData[_data.reference_id].Add(_data.two_key, _data);
        else
        {
            // For a new group, both branches below store the row under its own second key, so the
            // id map never renumbers. Two rows with id 10 and second key 0 make the second Add
            // throw ArgumentException.
            Dictionary<TWO_KEY, TABLE_DATA> dic_twoKey = new Dictionary<TWO_KEY, TABLE_DATA>();

            // twokey가 0아닌 경우는 정상
            if (_CheckInvalidTwokeyValue(_data.two_key))
            {
                dic_twoKey.Add(_data.two_key, _data);
                dic_tableData.Add(_data.reference_id, dic_twoKey);
            }
            else
            {
                dic_tableData.Add(_data.reference_id, dic_twoKey);
                dic_tableData[_data.reference_id].Add(_data.two_key, _data);
            }
        }

        // In the code map, a zero second key that the code's group holds already takes the next
        // automatic key, the group's count.
        if (dic_tableData_string.ContainsKey(_data.reference_code))
            dic_tableData_string[_data.reference_code].Add(!_CheckInvalidTwokeyValue(_data.two_key) && dic_tableData_string[_data.reference_code].ContainsKey(_data.two_key) ? (TWO_KEY)((object)dic_tableData_string[_data.reference_code].Count) : _data.two_key, _data);
        else
        {
            // Worked example for code "A" with second keys 0, 0, 0. The first row opens the group
            // and takes key 0, the empty group's count. The second finds 0 taken and takes the
            // count 1, and the third takes 2. A later row for "A" with an explicit second key of 1
            // then throws on Add.
            Dictionary<TWO_KEY, TABLE_DATA> dic_twoKey = new Dictionary<TWO_KEY, TABLE_DATA>();

            if (_CheckInvalidTwokeyValue(_data.two_key))
            {
                dic_twoKey.Add(_data.two_key, _data);
                dic_tableData_string.Add(_data.reference_code, dic_twoKey);
            }

            // 특정 코드가 들어가면 자동으로 incrementNumber를 생성해 준다.
            else
            {
                dic_tableData_string.Add(_data.reference_code, dic_twoKey);
                // The group was just created empty, so this count is 0, and the first zero-keyed
                // row of a code keeps key 0.
                int index = dic_tableData_string[_data.reference_code].Count;
                TWO_KEY two_key = (TWO_KEY)((object)index);
                dic_tableData_string[_data.reference_code].Add(two_key, _data);
            }
        }
    }

    // twoKey가 0 아닌지 검사하는 함수
    protected bool _CheckInvalidTwokeyValue(TWO_KEY _twoKey)
    {
        // Returns true for a non-zero key, and callers treat false as the zero case.
        System.Type type = typeof(TWO_KEY);
        // This test holds only when TWO_KEY is int. For any other struct type neither test
        // matches, the method returns false, and every key is handled as zero.
        if (type.IsAssignableFrom(typeof(int)))
        {
            // object.Equals compares the boxed key with a boxed int 0 by value.
            return !Equals(_twoKey, 0);
        }
        
        if (type.IsAssignableFrom(typeof(string)))
        {
            return !Equals(_twoKey, "0");
        }

        return false;
    }

    public int GetCount()
    {
        return dic_tableData.Count;
    }

    public int GetCount(int index)
    {
        if (!dic_tableData.ContainsKey(index))
            return 0;

        return dic_tableData[index].Count;
    }

    public TWO_KEY GetFirstId(int index) // 이  함수는 테이블 로딩 검증에 사용된다.
    {
        TWO_KEY firstKey = (TWO_KEY)((object)(-1)); // 아무것도 검색안되면 -1리턴
        
        if (!dic_tableData.ContainsKey(index))
            return firstKey;

        Dictionary<TWO_KEY, TABLE_DATA>.Enumerator iter = dic_tableData[index].GetEnumerator();

        // Returns the first key the enumerator yields that isn't -1. A group whose only key is -1
        // still returns -1.
        while (iter.MoveNext())
        {
            firstKey = iter.Current.Key;
            if (!firstKey.Equals((TWO_KEY)((object)(-1))))
                return firstKey;
        }

        return firstKey;   
    }

    public bool CheckEmptyTableData(int _index)
    {
        Dictionary<TWO_KEY, TABLE_DATA> dic_twoKey = null;
        // Returns true when the id has a group. Groups are created together with a row, so true
        // means the id has at least one row.
        dic_tableData.TryGetValue(_index, out dic_twoKey);

        if (dic_twoKey != null)
            return true;

        return false;
    }

    public TABLE_DATA GetData(int _index, TWO_KEY _twoKey)
    {

        Dictionary<TWO_KEY, TABLE_DATA> dic_twoKey = null;
        TABLE_DATA tableData = null;

        dic_tableData.TryGetValue(_index, out dic_twoKey);

        if (dic_twoKey != null)
            dic_twoKey.TryGetValue(_twoKey, out tableData);

        return tableData;
    }

    public Dictionary<TWO_KEY, TABLE_DATA> GetDictionary(int index_)
    {
        Dictionary<TWO_KEY, TABLE_DATA> dic_twoKey = null;

        // The inner dictionary itself is returned, so the caller's changes alter the parser's
        // data. GetGroupData behaves the same way.
        dic_tableData.TryGetValue(index_, out dic_twoKey);

        if (dic_twoKey != null)
            return dic_twoKey;

        return null;
    }

    public TABLE_DATA GetData(string _index, TWO_KEY _twoKey)
    {
        // Dictionary.TryGetValue throws ArgumentNullException on a null key, so the null check
        // must come first. An empty code also returns null without a lookup.
        if (string.IsNullOrEmpty(_index))
            return null;

        Dictionary<TWO_KEY, TABLE_DATA> dic_twoKey = null;
        TABLE_DATA tableData = null;

        // Second keys here come from the code map, so a zero-keyed row may sit under its automatic
        // key rather than 0.
        dic_tableData_string.TryGetValue(_index, out dic_twoKey);

        if (dic_twoKey != null)
            dic_twoKey.TryGetValue(_twoKey, out tableData);

        return tableData;
    }

    public Dictionary<TWO_KEY, TABLE_DATA> GetGroupData(int _index)
    {
        Dictionary<TWO_KEY, TABLE_DATA> dic_twoKey = null;

        dic_tableData.TryGetValue(_index, out dic_twoKey);

        if (dic_twoKey != null)
            return dic_twoKey;

        return null;
    }

    public List<TABLE_DATA> GetAllList()
    {
        List<TABLE_DATA> lst_tData = new List<TABLE_DATA>();

        // Rows are gathered only from the id map, group by group in enumeration order. AddData
        // places every row there before touching the code map.
        Dictionary<int, Dictionary<TWO_KEY, TABLE_DATA>>.Enumerator m_Iter_lv1 = dic_tableData.GetEnumerator();
        while (m_Iter_lv1.MoveNext())
        {
            Dictionary<TWO_KEY, TABLE_DATA>.Enumerator m_Iter_lv2 = dic_tableData[m_Iter_lv1.Current.Key].GetEnumerator();

            while (m_Iter_lv2.MoveNext())
            {
                lst_tData.Add(m_Iter_lv2.Current.Value);
            }
        }

        return lst_tData;
    }

    public TABLE_DATA GetDataTwoKey(TWO_KEY _twokey)
    {
        // A linear scan over all groups that returns the first match the enumerator reaches. A
        // second key shared by several ids gives just one of their rows.
        Dictionary<int, Dictionary<TWO_KEY, TABLE_DATA>>.Enumerator m_Iter_lv1 = dic_tableData.GetEnumerator();
        while (m_Iter_lv1.MoveNext())
        {
            Dictionary<TWO_KEY, TABLE_DATA> dic_lv2 = m_Iter_lv1.Current.Value;
            if (dic_lv2.ContainsKey(_twokey))
            {
                return dic_lv2[_twokey];
            }
        }

        return null;
    }
}
