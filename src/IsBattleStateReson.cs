/// <summary>
/// Why a player in battle is refused (WorldMap_PC_Controller.BattleStateMessage: 1 cannot move,
/// 2 cannot use); entering a limited dungeon is refused with 2, as UI_SingleDungeon_Slot does.
/// </summary>
public enum IsBattleStateReson
{
    RESON_ENTER_LIMITDUNGEON = 2,
}
