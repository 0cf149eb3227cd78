namespace EventManager_Define
{
    /// <summary>
    /// In-game events under the main key EventManager.RootEventObject.InGame, by the names the
    /// in-game UI uses; the numbers are InGameManager.InGameEvent's.
    /// </summary>
    public enum InGameEventObject
    {
        Timer = (int)InGameManager.InGameEvent.SetTimer,
        Swap = (int)InGameManager.InGameEvent.Swap,
        VisibleSwap = (int)InGameManager.InGameEvent.SetSwapVisible,
        EnableSwapButton = (int)InGameManager.InGameEvent.SetEnableSwapButton,
        SetCurrentUnitInfoData = (int)InGameManager.InGameEvent.SetCurrentUnitInfoData,
        SetHP = (int)InGameManager.InGameEvent.SetUserInfoHP,
        SetHP_Sub = (int)InGameManager.InGameEvent.SetUserInfoHP_Sub,
        RegisterBuffIcon = (int)InGameManager.InGameEvent.RegisterBuff,
        UnRegisterBuffIcon = (int)InGameManager.InGameEvent.UnRegisterBuff,
        ChangeProfile = (int)InGameManager.InGameEvent.ChangeProfile,
        ChangeProfileDemonForm = (int)InGameManager.InGameEvent.ChangeProfileDemonForm,
        UpdateBattlePower = (int)InGameManager.InGameEvent.UpdateBattlePower,
    }
}
