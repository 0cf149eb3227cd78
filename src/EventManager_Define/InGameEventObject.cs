namespace EventManager_Define
{
    /// <summary>
    /// In-game events under the main key EventManager.RootEventObject.InGame, by the names the
    /// in-game UI uses; the numbers are InGameManager.InGameEvent's.
    /// </summary>
    public enum InGameEventObject
    {
        Timer = 13,    // InGameManager.InGameEvent.SetTimer
        Swap = 20,    // InGameManager.InGameEvent.Swap
        VisibleSwap = 21,    // InGameManager.InGameEvent.SetSwapVisible
        EnableSwapButton = 22,    // InGameManager.InGameEvent.SetEnableSwapButton
        SetCurrentUnitInfoData = 23,    // InGameManager.InGameEvent.SetCurrentUnitInfoData
        SetHP = 24,    // InGameManager.InGameEvent.SetUserInfoHP
        SetHP_Sub = 25,    // InGameManager.InGameEvent.SetUserInfoHP_Sub
        RegisterBuffIcon = 26,    // InGameManager.InGameEvent.RegisterBuff
        UnRegisterBuffIcon = 27,    // InGameManager.InGameEvent.UnRegisterBuff
        ChangeProfile = 28,    // InGameManager.InGameEvent.ChangeProfile
        ChangeProfileDemonForm = 29,    // InGameManager.InGameEvent.ChangeProfileDemonForm
        UpdateBattlePower = 30,    // InGameManager.InGameEvent.UpdateBattlePower
    }
}
