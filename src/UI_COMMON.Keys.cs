/// <summary>
/// Event keys named UI_COMMON by the screens that use them.
/// The CommonEvent ids that CommonMethod sends the popups and tooltips (main key eEventType.EVENT_UI_COMMON).
/// </summary>
public enum UI_COMMON
{
    TITLEPOPUPONEBUTTON_OPEN = (int)UI_Common.CommonEvent.OpenTitlePopupOneBtn,
    TITLEPOPUPONEBUTTON_CLOSE = (int)UI_Common.CommonEvent.CloseTitlePopupOneBtn,
    TITLEPOPUPTWOBUTTON_OPEN = (int)UI_Common.CommonEvent.OpenTitlePopupTwoBtn,
    TITLEPOPUPTWOBUTTON_CLOSE = (int)UI_Common.CommonEvent.CloseTitlePopupTwoBtn,
    TITLEPOPUP_TWO_BUTTON_WITH_ITEM_OPEN = (int)UI_Common.CommonEvent.OpenTitlePopupTwoBtnWithItem,
    TITLEPOPUP_TWO_BUTTON_WITH_ITEM_CLOSE = (int)UI_Common.CommonEvent.CloseTitlePopupTwoBtnWithItem,
    TOOLTIP_OPEN = (int)UI_Common.CommonEvent.OpenTooltip,
    TOOLTIP_CLOSE = (int)UI_Common.CommonEvent.CloseTooltip,
    TOOLTIP_MANUAL_OPEN = (int)UI_Common.CommonEvent.OpenToolTip_Manual,
    TOOLTIP_MANUAL_CLOSE = (int)UI_Common.CommonEvent.CloseToolTip_Manual,
}
