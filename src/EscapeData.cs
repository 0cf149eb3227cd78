/*
 * Pairs a UI state and popup state with two close callbacks.
 */
using UnityEngine;

public class EscapeData
{
    public UI_STATE _uiState;
    public UI_POPUP_STATE _uiPopupState;
    public EventDelegate closeEvent;
    public EventDelegate subcloseEvent;
    
}
