/// <summary>
/// Common popup kinds. Type holds the close kinds SupportManager.CloseUI takes (an int): 0 runs
/// the popup's close event (the cancel callback given to OpenUIPopup), 1 its sub close event (the
/// confirm callback), any other number only takes the popup off the stack.
/// </summary>
public static class UI_Popup_CommonType
{
    public static class Type
    {
        public const int CANCEL = 0;
        public const int CONFIRM = 1;
        public const int COST_TWO_BTN = 2;
    }
}
