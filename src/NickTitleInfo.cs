/// <summary>
/// Holds one title's display text, grade, equip and ownership flags, and fixed-size arrays: five
/// slots for conditions, counts and progress, ten for options.
/// </summary>
public class NickTitleInfo
{
	public int id;

	public string name;

	public int grade;

	public bool isEquip;

	public bool isGet;

	public string title_desc;

	public string title_get_desc;

	public int type_get_desc;

	public int[] Title_Type_Job_Condition = new int[5];

	public int[] Title_Type_Condition = new int[5];

	public int[] Title_Type_Count = new int[5];

	public int[] option_type = new int[10];

	public int[] option_value = new int[10];

	public uint[] nProgressValue = new uint[5];
}
