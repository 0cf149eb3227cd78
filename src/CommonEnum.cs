/// <summary>
/// Event keys named CommonEnum by the unit controller.
/// Numbers as in EventManager.Keys.cs; words that file lacks are numbered from 2001.
/// </summary>
public class CommonEnum
{
    public enum Event_Type
    {
        UI = 16,
    }

    public enum Event_Code
    {
        UI_FixedAnimationObj_Play_Ini = 2058,
    }
}
