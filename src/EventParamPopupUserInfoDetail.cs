/*
 * Event payload carrying a confirm callback and another hero's info result.
 */
using MMO;
using UnityEngine;


public class EventParamPopupUserInfoDetail : EventManager.EventParam
{
    public UICommonEvent.OnClickConfirm onConfirmMethod;

    public Receive_HeroOtherHeroInfo result_data_tcp = null;
}
