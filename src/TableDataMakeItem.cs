/// <summary>
/// Reads a row by moving a single counter. Column 0 gives both reference_code and reference_id, and
/// each later field pre-increments the counter, so fields take consecutive columns in declaration
/// order. The layout is: name in 1, output fields in 2–4, cost in 5–7, base_item_product_type in 8,
/// seven base item ids in 9–15, and four triples of product type, id and value in 16–27. Then come
/// unclock_level in 28, base_prob in 29, attribute_id in 30 and is_special in 31. Because each
/// position follows from line order, inserting or moving a line shifts every later field.
/// </summary>
public class TableDataMakeItem : ITableData
{
	public override string reference_code { get; set; }
	
	//KEY
	public override int reference_id { get; set; }

	// reference_value
	public string name;
	public int output_product_type;
	public int output_id;
	public int output_type;
	public int cost_type;
	public int cost_id;
	public int cost_value;
	public int base_item_product_type;
	public int base_item_id_1;
	public int base_item_id_2;
	public int base_item_id_3;
	public int base_item_id_4;
	public int base_item_id_5;
	public int base_item_id_6;
	public int base_item_id_7;
	public int material_product_type_1;
	public int material_id_1;
	public int material_value_1;
	public int material_product_type_2;
	public int material_id_2;
	public int material_value_2;
	public int material_product_type_3;
	public int material_id_3;
	public int material_value_3;
	public int material_product_type_4;
	public int material_id_4;
	public int material_value_4;
	public int unclock_level;
	public int base_prob;
	public int attribute_id;
	public int is_special;


	public override ITableData Parse(string[] node)
	{
		int index			= 0;
		reference_code		= TableParserUtility.GetString	(node,	index);
		reference_id		= TableParserUtility.GetInt		(node,	index);
		name				= TableParserUtility.GetString	(node,	++index);
		output_product_type	= TableParserUtility.GetInt		(node,	++index);
		output_id			= TableParserUtility.GetInt		(node,	++index);
		output_type			= TableParserUtility.GetInt		(node,	++index);

		cost_type			= TableParserUtility.GetInt		(node,	++index);
		cost_id				= TableParserUtility.GetInt		(node,	++index);
		cost_value			= TableParserUtility.GetInt		(node,	++index);
		
		base_item_product_type	= TableParserUtility.GetInt (node, ++index);
		base_item_id_1		= TableParserUtility.GetInt(node,	++index);
		base_item_id_2		= TableParserUtility.GetInt(node,	++index);
		base_item_id_3		= TableParserUtility.GetInt(node,	++index);
		base_item_id_4		= TableParserUtility.GetInt(node,	++index);
		base_item_id_5		= TableParserUtility.GetInt(node,	++index);
		base_item_id_6		= TableParserUtility.GetInt(node,	++index);
		base_item_id_7		= TableParserUtility.GetInt(node,	++index);

		material_product_type_1	= TableParserUtility.GetInt(node,	++index);
		material_id_1		= TableParserUtility.GetInt(node,	++index);
		material_value_1	= TableParserUtility.GetInt(node,	++index);

		material_product_type_2	= TableParserUtility.GetInt(node,	++index);
		material_id_2		= TableParserUtility.GetInt(node,	++index);
		material_value_2	= TableParserUtility.GetInt(node,	++index);

		material_product_type_3	= TableParserUtility.GetInt(node,	++index);
		material_id_3		= TableParserUtility.GetInt(node,	++index);
		material_value_3	= TableParserUtility.GetInt(node,	++index);

		material_product_type_4	= TableParserUtility.GetInt(node,	++index);
		material_id_4		= TableParserUtility.GetInt(node,	++index);
		material_value_4	= TableParserUtility.GetInt(node,	++index);

		unclock_level		= TableParserUtility.GetInt(node,	++index);
		base_prob			= TableParserUtility.GetInt(node,	++index);
		attribute_id		= TableParserUtility.GetInt(node,	++index);
		is_special			= TableParserUtility.GetInt(node,	++index);

		return this;
	}
	public override ITableData Parse(System.Xml.XmlNode node)
	{
		return this;
	}
}
