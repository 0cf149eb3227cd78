/// <summary>
/// Event keys named PanelSmithyType by the screens that use them.
/// Numbers as in EventManager.Keys.cs.
/// </summary>
public enum PanelSmithyType
{
    SuccessPanel = 491,
    ItemProduceResultEquip = 492,
    SetSuccessPanel = 493,
    OpenAnimationEnd = 494,
    CloseAnimationEnd = 495,
    ItemWillBeComplete = 496,
    ItemCompleteWaitingInput = 497,
    ItemCtrlAction = 498,
    SpecialBurnerEnter = 499,
    SpecialItemLogoForward = 500,
    SpecialItemLogoReverse = 501,
}
