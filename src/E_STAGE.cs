/// <summary>
/// Sub keys of the stage events. RESET_UI_TEMP_COUNT_STAGE goes with the main key
/// eEventType.RESET_UI_TEMP_COUNT; no other key uses that main key.
/// </summary>
public enum E_STAGE
{
    RESET_UI_TEMP_COUNT_STAGE = 906,
}
