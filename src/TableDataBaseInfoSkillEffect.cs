using UnityEngine;

/// <summary>
/// Holds one table row that places an effect prefab: a name, a prefab path, position, rotation and
/// scale vectors, and two follow flags. Parse(string[]) reads cells by literal position: 0 for the
/// key, 1 and 2 for the strings, 3 to 11 for the nine vector components in x, y, z order, and 12
/// and 13 for the flags.
/// </summary>
public class TableDataBaseInfoSkillEffect : ITableData
{
    public Vector3 position = Vector3.zero;
    public Vector3 rotation = Vector3.zero;
    public Vector3 scale = Vector3.zero;

    public TableDataBaseInfoSkillEffect()
    {

    }

    #region ITableData implements
    override public string reference_code
    {
        get;
        set;
    }

    override public int reference_id
    {
        get;
        set;
    }

    public string name_eng
    {
        get;
        set;
    }

    public string prefab_path
    {
        get;
        set;
    }

    public bool body_follow
    {
        get;
        set;
    }

    public bool rotation_follow
    {
        get;
        set;
    }

    override public ITableData Parse(string[] node)
    {
        reference_id = TableParserUtility.GetInt(node, 0);
        reference_code = TableParserUtility.GetString(node, 0);

        name_eng = TableParserUtility.GetString(node, 1);
        prefab_path = TableParserUtility.GetString(node, 2);
        // position, rotation and scale are fields, so their components can be set one at a time; a
        // Vector3 property would return a copy, and this assignment would not compile.
        position.x = TableParserUtility.GetFloat(node, 3);
        position.y = TableParserUtility.GetFloat(node, 4);
        position.z = TableParserUtility.GetFloat(node, 5);
        rotation.x = TableParserUtility.GetFloat(node, 6);
        rotation.y = TableParserUtility.GetFloat(node, 7);
        rotation.z = TableParserUtility.GetFloat(node, 8);
        scale.x = TableParserUtility.GetFloat(node, 9);
        scale.y = TableParserUtility.GetFloat(node, 10);
        scale.z = TableParserUtility.GetFloat(node, 11);
        int iTemp = TableParserUtility.GetInt(node, 12);
        // Any nonzero cell turns the flag on, so 1 or -1 give true and 0 gives false;
        // rotation_follow below uses the same rule.
        if (iTemp == 0)
        {
            body_follow = false;
        }
        else
        {
            body_follow = true;
        }
        iTemp = TableParserUtility.GetInt(node, 13);
        if (iTemp == 0)
        {
            rotation_follow = false;
        }
        else
        {
            rotation_follow = true;
        }

        return this;
    }


    override public ITableData Parse(System.Xml.XmlNode node)
    {
        return this;
    }
    #endregion ITableData implements
}
