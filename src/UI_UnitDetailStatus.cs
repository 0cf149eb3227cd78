/*
 * Status-detail popup hidden in Awake and shown by Activate, which adds up the per-level status
 * rows of a unit; the close button hides it again.
 */
using UnityEngine;
using System.Collections.Generic;

public class UI_UnitDetailStatus : MonoBehaviour
{
    public GameObject obj_statusPrefab;
    public GameObject obj_statusTextParent;
    public UIGrid grid;
    public List<UILabel> lst_StatusText = new List<UILabel>();

    void Awake()
    {
        gameObject.SetActive(false);
    }

    public void Activate(int unitID, int unitLevel, int battlePower)
    {
        gameObject.SetActive(true);

        TableDataStatusInfo<int> resultData = new TableDataStatusInfo<int>();

        // Sums levels 1 to unitLevel minus 1: unitLevel 4 adds levels 1, 2 and 3, and 1 or less
        // adds none. A missing row stops the sum.
        for (int i = 1; i < unitLevel; i++)
        {
            TableDataStatusInfo<int> data = TableManager.instance.tableStatusInfo.GetData(unitID, i);

            if (data == null)
            {
                return;
            }

            resultData += data;
        }
    }

    public void Deactivate()
    {
        gameObject.SetActive(false);
    }

    public void OnClickClose()
    {
        Deactivate();
    }
}
