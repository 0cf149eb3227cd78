/*
 * Shows an equipped item's gem options as UI rows. InitGemOptionInfo fills one row per jewel on
 * the item, reading each jewel's stat from the upgrade table, and hides the unused rows.
 * AddSelectOption previews one extra option in the next free row with a different text color, and
 * RemoveSelectOption undoes that preview. The preview's ValueInfo is kept, so a later
 * InitGemOptionInfo adds it back after refreshing the item's rows.
 */
using UnityEngine;
using System.Collections.Generic;

public class UI_ItemGemOption : MonoBehaviour
{
    public GameObject notGemOptionStat;
    public List<GameObject> listGemOptionStat = new List<GameObject>();

    /// <summary>
    /// Number of jewels already on the item, set by InitGemOptionInfo; AddSelectOption uses it as
    /// the preview's row index.
    /// </summary>
    private int orgItemOptionCnt = 0;
    /// <summary>
    /// A value of -1 means no preview row is shown.
    /// </summary>
    private int selectOptionIndex = -1;
    private bool isInSelectOption = false;
    private ValueInfo selectOptionInfo;

    void Start()
    {

    }

    void Update()
    {

    }

    public void AddSelectOption(ValueInfo selectInfo)
    {
        // The preview goes right after the item's own rows; for example, with 2 jewels it uses row
        // 2.
        selectOptionIndex = orgItemOptionCnt;

        if (selectOptionIndex == 0)
        {
            notGemOptionStat.SetActive(false);
        }

        // Shows the border on the last item row so it links to the preview row; with exactly one
        // jewel, row 0's border stays off.
        if (orgItemOptionCnt > 1)
        {
            listGemOptionStat[orgItemOptionCnt - 1].transform.Find("icon_Border").gameObject.SetActive(true);
        }

        // If the item already fills every row, no row shows the preview, but the index and info
        // are still stored below.
        if (selectOptionIndex < listGemOptionStat.Count)
        {
            listGemOptionStat[selectOptionIndex].SetActive(true);
            SetSubStat(selectOptionIndex, selectInfo);
            listGemOptionStat[selectOptionIndex].transform.Find("icon_Border").gameObject.SetActive(false);
            SetTextColor(listGemOptionStat[selectOptionIndex], true);
        }

        isInSelectOption = true;
        selectOptionInfo = selectInfo;
    }

    public void RemoveSelectOption()
    {
        if (selectOptionIndex < 0)
            return;

        if (selectOptionIndex == 0)
        {
            notGemOptionStat.SetActive(true);
        }

        if (selectOptionIndex < listGemOptionStat.Count)
            listGemOptionStat[selectOptionIndex].SetActive(false);

        // Hides the border that linked the previous row to the removed preview.
        if (selectOptionIndex > 0)
            listGemOptionStat[selectOptionIndex - 1].transform.Find("icon_Border").gameObject.SetActive(false);

        selectOptionIndex = -1;
        isInSelectOption = false;
        selectOptionInfo = null;
    }

    public void InitGemOptionInfo(CommonClass.ItemInfo item)
    {
        if (item.equip_item.Jewels == null)
            item.equip_item.Jewels = new List<VInfoInt>();

        // The placeholder shows only when there are no jewels and no preview.
        if (item.equip_item.Jewels.Count <= 0 && !isInSelectOption)
            notGemOptionStat.SetActive(true);
        else
            notGemOptionStat.SetActive(false);

        for (int i = 0; i < listGemOptionStat.Count; ++i)
        {
            if (i < item.equip_item.Jewels.Count)
            {
                listGemOptionStat[i].SetActive(true);
                // Looks up the jewel's ID in the upgrade table, whose option type and value become
                // the row's stat.
                TableDataUpgradeItem data = TableManager.instance.tableDataUpgradeItem.GetData(item.equip_item.Jewels[i].ID);
                ValueInfo valueInfo = new ValueInfo();
                valueInfo.ID = data.option_type.ToString();
                valueInfo.value = data.option_value;

                SetSubStat(i, valueInfo);

                SetTextColor(listGemOptionStat[i], false);
            }
            else
            {
                listGemOptionStat[i].SetActive(false);
            }

            // A border shows only when another jewel row follows; with 3 jewels, rows 0 and 1 get
            // borders and row 2 does not.
            if (i + 1 < item.equip_item.Jewels.Count)
            {
                listGemOptionStat[i].transform.Find("icon_Border").gameObject.SetActive(true);
            }
            else
            {
                listGemOptionStat[i].transform.Find("icon_Border").gameObject.SetActive(false);
            }
        }

        orgItemOptionCnt = item.equip_item.Jewels.Count;

        // Adds the kept preview back, using the updated jewel count as its row index.
        if (selectOptionInfo != null)
        {
            AddSelectOption(selectOptionInfo);
        }
    }

    private void SetSubStat(int index, ValueInfo statusInfo)
    {

        string text = string.Empty;


        TableDataStatusID data = TableManager.instance.tableDataStatusID.GetData(statusInfo.ID);
        // An unknown status ID leaves the label unchanged.
        if (data == null)
            return;

        // For example, a value of 5 on a "rate" stat shows the name followed by " +5%".
        text = CommonMethod.GetLocalText(data.name_kor) + " +" + statusInfo.value.ToString();

        if (data.type == "rate")
            text += "%";

        Transform label = listGemOptionStat[index].transform.Find("LB_Option");
        label.GetComponent<UILabel>().text = text;
    }

    private void SetTextColor(GameObject GemOption, bool isSelect)
    {
        Transform label = GemOption.transform.Find("LB_Option");
        if (label == null)
            return;

        // The preview row and the item's own jewel rows get different colors.
        if (isSelect)
        {
            label.GetComponent<UILabel>().color = new Color(0.42222223f, 1.0444444f, 0.38222224f);
        }
        else
        {
            label.GetComponent<UILabel>().color = new Color(1.1022222f, 1.0533333f, 0.7866667f);
        }
    }
}
