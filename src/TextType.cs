/// <summary>
/// How a status value is written (TableDataStatusID.sec_type): PER_TEN 1 is shown at 0.001 per
/// unit instead of 0.01, as CommonMethod.GetOptionText treats sec_type 1.
/// </summary>
public enum TextType
{
    PER_TEN = 1,
}
