/// <summary>
/// Field type of a warp point (the WP tables' fieldtype column): 0 normal field, 1 safety zone.
/// The column is an int compared with Equals, so these are int constants.
/// </summary>
public static class E_FieldType
{
	public const int NONE = 0;
	public const int SAFETY = 1;
}
