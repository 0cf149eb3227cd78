/// <summary>
/// Ids of the system variable table (TableDataSystemVariable). The chat variables are 5018 (level
/// limit) and 5020 (send delay); position sharing's move cost and safe time follow them.
/// </summary>
public enum e_system_variable
{
    POSITION_SHARING_MOVE_COST = 5021,
    POSITION_SHARING_MOVE_SAFE = 5022,
}
