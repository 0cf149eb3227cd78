namespace MMO
{
    /// <summary>
    /// State of a sector object as the server sends it (objectState, stateNew of
    /// SM_FIELD_SECTOR_STATECHANGE). Numbers follow e_StateWorldGadget_Object (NONE 0, 1 idle,
    /// ACTIVE 2, DISAPPEAR 4).
    /// </summary>
    public enum eSECTOR_OBJECT_STATE
    {
        NONE = 0,
        IDLE = 1,
        ACTIVATED = 2,
        DESTROYED = 4,
    }
}
