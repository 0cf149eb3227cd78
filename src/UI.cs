/// <summary>
/// Sub keys of the UI event module (main key EventManager.eEventModule_Connect.UI) that the
/// monster sends: the boss info switch (InGameManager.InGameEvent.MonsterHit, which
/// UI_InGameSwtichMonsterInfo hears) and the damage/item objects moved by the UI.
/// </summary>
public static class UI
{
    public enum Task
    {
        UI_MonsterSwitch_InGameBoss = 10,
        Item_MoveObject = 902,
    }
}
