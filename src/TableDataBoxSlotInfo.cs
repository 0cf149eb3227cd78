using System.Text;
using UnityEngine;

/// <summary>
/// Box slot row. Each row describes one slot and its unlock and open prices.
/// </summary>
public class TableDataBoxSlotInfo : ITableData
{

    public override string reference_code { get; set; }

    public override int reference_id { get; set; }

    // 슬롯 해금 상태
    public int lock_state { get; set; }

    // N번째 슬롯을 돈으로 해금
    public int buy_wealth { get; set; }

    // N번째 슬롯을 공유석으로 해금
    public int buy_cost { get; set; }

    // N번째 슬롯을 돈으로 개방
    public int open_wealth { get; set; }

    // N번째 슬롯을 공유석으로 개방
    public int open_cost { get; set; }

    #region Interface

    /// <summary>
    /// The slot id in column 0 is the key. The remaining columns follow the COLUMN order.
    /// </summary>
    public override ITableData Parse(string[] node)
    {
        // index column
        reference_code = TableParserUtility.GetString(node, (int)COLUMN.SLOT_ID);
        reference_id = TableParserUtility.GetInt(node, (int)COLUMN.SLOT_ID);

        lock_state = TableParserUtility.GetInt(node, (int)COLUMN.LOCK_STATE);

        // N번째 슬롯을 돈으로 해금
        buy_wealth = TableParserUtility.GetInt(node, (int)COLUMN.BUY_WEALTH);

        // N번째 슬롯을 공유석으로 해금
        buy_cost = TableParserUtility.GetInt(node, (int)COLUMN.BUY_COST);

        // N번째 슬롯을 돈으로 개방
        open_wealth = TableParserUtility.GetInt(node, (int)COLUMN.OPEN_WEALTH);

        // N번째 슬롯을 공유석으로 개방
        open_cost = TableParserUtility.GetInt(node, (int)COLUMN.OPEN_COST);

        return this;
    }

    /// <summary>
    /// XML rows are not read.
    /// </summary>
    public override ITableData Parse(System.Xml.XmlNode node)
    {
        return this;
    }

    /// <summary>
    /// Implicit numbering from SLOT_ID = 0, so OPEN_COST is column 5.
    /// </summary>
    enum COLUMN
    {
        SLOT_ID = 0,

        LOCK_STATE,

        BUY_WEALTH,

        BUY_COST,

        OPEN_WEALTH,

        OPEN_COST,
    }
    #endregion //Interface
}
