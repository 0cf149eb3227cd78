/*
 * Each row remembers a list type and an index, set by SetlistItem. Tapping the row or its info
 * button raises an out-game event that carries that pair in a MakeListItemData. SetlistItem must
 * run first; otherwise both buttons send the enum default and 0.
 */
using UnityEngine;

public class UI_NormalMakeItemListItem : MonoBehaviour {

    private int num;
    private UI_NormalMakeItem.NORMAL_MAKEITEM_LIST_TYPE type;


    //리스트에 있는 버튼을 누를시 실행되는 함수
    public void ButtonClick() 
    {
        UI_NormalMakeItem.MakeListItemData data = new UI_NormalMakeItem.MakeListItemData();
        data.type = type;
        data.num = num;
        EventManager.Event e = EventManager.instance.CreateEventRegister<EventManager.EventParam>(
            (int)EventManager.EventType.ET_OUTGAME,
            (int)EventManager.OutGameEvent.OE_OPEN_BIG_UI,
            EventManager.eEventDisseminate.None);
        // The payload is attached only after the event has been created; both buttons send the
        // same data shape, and only the event id differs.
        e.event_param.param = data;

        // The tutorial advances only while one is active, and only after the open event has been
        // raised.
        if(TutorialManager.instance != null && TutorialManager.instance.IsTutorial())
        {
            TutorialManager.instance.TouchTutorialNextStep();
        }
    }

    //리스트 아이템의 정보를 설정합니다.
    public void SetlistItem(UI_NormalMakeItem.NORMAL_MAKEITEM_LIST_TYPE _type, int _num) 
    {
        type = _type;
        num = _num;
    }

	//아이템의 디테일 정보를 띄웁니다.
    public void ItemInfoButton()
    {
        UI_NormalMakeItem.MakeListItemData data = new UI_NormalMakeItem.MakeListItemData();
        data.type = type;
        data.num = num;
        EventManager.Event e = EventManager.instance.CreateEventRegister<EventManager.EventParam>(
            (int)EventManager.EventType.ET_OUTGAME,
            (int)EventManager.OutGameEvent.OE_OPEN_DETAIL_INFO_POPUP,
            EventManager.eEventDisseminate.None);

        e.event_param.param = data;
    }
}
