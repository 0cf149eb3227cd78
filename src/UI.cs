/// <summary>
/// Sub keys of the UI event module (main key EventManager.eEventModule_Connect.UI) that the
/// monster sends: the boss info switch and the damage/item objects moved by the UI. The numbers
/// are above those of EventManager.Keys.cs so they meet no other key.
/// </summary>
public static class UI
{
    public enum Task
    {
        UI_MonsterSwitch_InGameBoss = 901,
        Item_MoveObject = 902,
    }
}
