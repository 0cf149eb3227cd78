/// <summary>
/// Index into the values of one attack on a guild war member (dic_attack_point /
/// dic_defence_point: { star, destroy rate }).
/// </summary>
public enum GUildWarAttacker
{
    STAR = 0,
}
