/// <summary>
/// Scene kinds of TableDataSceneInfo.sceneType as the chat screen names them; the numbers are
/// those of E_SceneType (the guild war scene is GUILD, the boss battle GUILD_RAID), and BATTLE
/// takes the next free number.
/// </summary>
public enum SceneType
{
    LOBBY = (int)E_SceneType.LOBBY,
    FIELD = (int)E_SceneType.FIELD,
    DUNGEON = (int)E_SceneType.DUNGEON,
    GUILDBATTLE = (int)E_SceneType.GUILD,
    BOSSBATTLE = (int)E_SceneType.GUILD_RAID,
    BATTLE = (int)E_SceneType.GUILD_RAID + 1,
}
