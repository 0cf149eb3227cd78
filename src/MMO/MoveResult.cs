namespace MMO
{
    /// <summary>
    /// Move answers. ResultCode numbers are those of WorldMap_PC_Controller.BattleStateMessage:
    /// WARP_KEY_INVALID 1 shows "cannot move".
    /// </summary>
    public static class MoveResult
    {
        public enum ResultCode
        {
            WARP_KEY_INVALID = 1,
        }
    }
}
