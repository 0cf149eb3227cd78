/*
 * Describes one purchasable shop entry with a shop id, a name, and a price plus a purchase code
 * for each of three stores. An object is filled either by the constructor from a
 * RES_ShopPurchaseIdEntity or by Parse from a table row, and both paths set the same keys and
 * properties. The parameterless constructor leaves everything at its defaults until Parse runs.
 * The XmlNode overload reads nothing.
 */
using System.Xml;

public class TableDataPurchaseID : ITableData
{
    public TableDataPurchaseID() { }

    /// <summary>
    /// Copies the entity's fields one by one. tableId becomes reference_id and, as its decimal
    /// string, reference_code, so both keys agree for entity-built rows.
    /// </summary>
    public TableDataPurchaseID(RES_ShopPurchaseIdEntity entity_)
    {
        this.reference_id = entity_.tableId;
        this.reference_code = entity_.tableId.ToString();

        this.Shop_ID = entity_.shopId;
        this.Name = entity_.name;
        this.Cash_OneStore = (int)entity_.cashONESTORE;
        this.Purchase_Code_OneStore = entity_.puchaseCodeONESTORE;
        this.Cash_Aos = (int)entity_.cashAOS;
        this.Purchase_Code_AOS = entity_.puchaseCodeAOS;
        this.Cash_Ios = (int)entity_.cashIOS;
        this.Purchase_Code_IOS = entity_.puchaseCodeIOS;
    }

    public override string reference_code { get; set; }
    public override int reference_id { get; set; }

    public string Shop_ID { get; set; }
    public string Name { get; set; }
    public int Cash_OneStore { get; set; }
    public string Purchase_Code_OneStore { get; set; }
    public int Cash_Aos { get; set; }
    public string Purchase_Code_AOS { get; set; }
    public float Cash_Ios { get; set; }
    public string Purchase_Code_IOS { get; set; }

    public override ITableData Parse(string[] node)
    {
        this.reference_id = TableParserUtility.GetInt(node, (int)COLUMN.ID);
        this.reference_code = TableParserUtility.GetString(node, (int)COLUMN.ID);

        this.Shop_ID = TableParserUtility.GetString(node, (int)COLUMN.Shop_ID);
        this.Name = TableParserUtility.GetString(node, (int)COLUMN.Name);
        this.Cash_OneStore = TableParserUtility.GetInt(node, (int)COLUMN.Cash_OneStore);
        this.Purchase_Code_OneStore = TableParserUtility.GetString(node, (int)COLUMN.Purchase_Code_OneStore);
        this.Cash_Aos = TableParserUtility.GetInt(node, (int)COLUMN.Cash_Aos);
        this.Purchase_Code_AOS = TableParserUtility.GetString(node, (int)COLUMN.Purchase_Code_AOS);
        // Cash_Ios is read with GetFloat, while the other two prices are read with GetInt.
        this.Cash_Ios = TableParserUtility.GetFloat(node, (int)COLUMN.Cash_Ios);
        this.Purchase_Code_IOS = TableParserUtility.GetString(node, (int)COLUMN.Purchase_Code_IOS);

        return this;
    }

    public override ITableData Parse(System.Xml.XmlNode node)
    {
        return this;
    }

    private enum COLUMN
    {
        ID = 0,
        Shop_ID,
        Name,
        Cash_OneStore,
        Purchase_Code_OneStore,
        Cash_Aos,
        Purchase_Code_AOS,
        Cash_Ios,
        Purchase_Code_IOS,
    }
}
