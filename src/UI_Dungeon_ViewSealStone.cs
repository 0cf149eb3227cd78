/*
 * Tracks up to four seal stone icons in one group. AddSealStone maps a stone's object id to icon
 * index 0 to 3 by matching its gimmick id against the raid table's switchID_1 to switchID_4.
 * SetActivateSealStone then shows or hides the icon for that object id, and
 * SetActivateSealStone_All does the same for every icon. At startup the icons are found by name
 * and hidden, and Start closes the whole group.
 */
using UnityEngine;
using System.Collections.Generic;

public class UI_Dungeon_ViewSealStone : MonoBehaviour
{
    private GameObject obj_viewSealStone;

    private List<GameObject> listSealStoneImg = new List<GameObject>();
    /// <summary>
    /// Maps a seal stone's object id to its icon index; only ids whose gimmick matched a switch are
    /// stored.
    /// </summary>
    private Dictionary<uint, int> dicSealStoneInfo = new Dictionary<uint, int>();

    private int dungeon_id;

    private bool isInit;

    private void Awake()
    {
        if (isInit == false)
        {
            InitObjectLink();
        }
    }

    private void Start()
    {
        CloseUI();
    }

    public void OpenUI()
    {
        if (obj_viewSealStone != null)
        {
            obj_viewSealStone.SetActive(true);
        }
    }

    public void CloseUI()
    {
        if (obj_viewSealStone != null)
        {
            obj_viewSealStone.SetActive(false);
        }
    }

    public void AddSealStone(uint _object_id, int _dungeon_id, int _gimmick_id)
    {
        // A repeated object id is ignored, so a stone keeps the index from its first registration.
        if (dicSealStoneInfo.ContainsKey(_object_id))
        {
            return;
        }

        int index = -1;
        TableDataWorld_BossRaid table_data = TableManager.instance.tableDataWorldRaidDungeon.GetData(_dungeon_id);
        if (table_data != null)
        {
            // Checked in order, so if two switch ids are equal the lower index wins. For example,
            // a gimmick equal to switchID_3 gets index 2 and drives icon_active_2.
            if (_gimmick_id == table_data.switchID_1)
            {
                index = 0;
            }
            else if (_gimmick_id == table_data.switchID_2)
            {
                index = 1;
            }
            else if (_gimmick_id == table_data.switchID_3)
            {
                index = 2;
            }
            else if (_gimmick_id == table_data.switchID_4)
            {
                index = 3;
            }
        }

        // An unmatched gimmick or a missing table row is not stored, so later calls for that
        // object id do nothing.
        if (index != -1)
        {
            dicSealStoneInfo.Add(_object_id, index);
        }
    }

    public void SetActivateSealStone_All(bool _isActivate)
    {
        if(listSealStoneImg == null)
        {
            return;
        }

        for (int i = 0; i < listSealStoneImg.Count; ++i)
        {
            listSealStoneImg[i].SetActive(_isActivate);
        }
    }

    public void SetActivateSealStone(uint _object_id, bool _isActivate)
    {
        if (dicSealStoneInfo.ContainsKey(_object_id) == false)
        {
            return;
        }

        int index = dicSealStoneInfo[_object_id];
        if (listSealStoneImg == null)
        {
            return;
        }

        // Guards against an index beyond the icons that were actually found.
        if (listSealStoneImg.Count <= index)
        {
            return;
        }

        listSealStoneImg[index].SetActive(_isActivate);
    }

    private void InitObjectLink()
    {
        obj_viewSealStone = transform.Find("Group_ViewSealStone").gameObject;

        for (int i = 0; i < 4; ++i)
        {
            // The icons must be named icon_active_0 to icon_active_3 under Group_ViewSealStone.
            GameObject obj_seal = transform.Find("Group_ViewSealStone/icon_active_" + i).gameObject;
            if (obj_seal != null)
            {
                listSealStoneImg.Add(obj_seal);
            }
        }

        for (int i = 0; i < listSealStoneImg.Count; ++i)
        {
            if (listSealStoneImg[i] == null)
            {
                continue;
            }
            listSealStoneImg[i].SetActive(false);
        }

        isInit = true;
    }
}
