/// <summary>
/// Scene names; a member's name is the scene that CommonMethod.LoadLevel loads.
/// </summary>
public static class Level
{
    public enum Scene_Inside
    {
        TowerOfOrdeal,
    }
}
