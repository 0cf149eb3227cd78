/// <summary>
/// Sub keys of the in-game store events (main key EventManager.eInGame.STORE): content init, tab
/// selection, package mission clear and the package look-in list. No other key uses this main key.
/// </summary>
public enum inGameStore
{
    InitStoreContent = 1,
    SelectType = 2,
    PackageMissionClear = 3,
    OpenLookInPackageScollView = 4,
    CloseLookInPackageScollView = 5,
}
