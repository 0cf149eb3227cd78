using UnityEngine;

/// <summary>
/// 버튼 하나짜리 팝업.
/// </summary>
public class EventParamTitlePopupOneBtn : EventManager.EventParam
{
    public string title;
    /// <summary>
    /// Whether the cancel button is shown; it defaults to hidden.
    /// </summary>
    public bool visibleCancelButton = false;
    /// <summary>
    /// A null label presumably leaves the button's default text.
    /// </summary>
    public string label_button = null;
    public UICommonEvent.OnClickConfirm onConfirmMethod = null;		//< 이벤트 발생 시 날림
    public UICommonEvent.OnClickCancel onCancelMethod = null;

}
