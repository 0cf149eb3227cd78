/*
 * Carries the button type and NPC index for any-buttons popup events.
 */
using UnityEngine;
using RENNOTIA;

public class EventParamUICommonAnyButtons : EventManager.EventParam
{
    // 버튼타입
    public UI_CommonAnyButtons.ButtonType type;
    // NPC 인댁스
    public int npc_id;
}
