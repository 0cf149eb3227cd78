/*
 * Button handlers for one entry of a collection-book list. Each handler reads the entry's index
 * from its GameObject name and registers an event for the Inventory FSM state. The event code and
 * payload depend on which button was pressed and on TYPE. ButtonClick and LevelupButtonClick also
 * advance a running tutorial by one step.
 */
using UnityEngine;


#region 제목 없음
public class UI_CollectionBookListItem : MonoBehaviour
{
	/// <summary>
	/// Selects the event ButtonClick sends: AREA sends 102 and SUB_AREA sends 103. InfoButtonClick
	/// sends 184 only for MONSTER. Any other value sends nothing from those two handlers.
	/// </summary>
	public UI_CollectionBook.CollectionBookItemType TYPE;
	public void ButtonClick()
	{
		// The object's name holds the list index, so an entry named "3" sends 3; a non-numeric
		// name makes int.Parse throw a FormatException before any event is created.
		int idx = int.Parse(transform.name);
		if(TYPE.Equals(UI_CollectionBook.CollectionBookItemType.AREA))
		{

			EventManager.Event toServer = EventManager.instance.CreateEventRegister<EventManager.EventParam>(
			(int)FSMState.Inventory , 102 , EventManager.eEventDisseminate.None);
			toServer.event_param.param = idx;
			
		}
		else if(TYPE.Equals(UI_CollectionBook.CollectionBookItemType.SUB_AREA))
		{
            EventManager.Event toServer = EventManager.instance.CreateEventRegister<EventManager.EventParam>(
			(int)FSMState.Inventory , 103 , EventManager.eEventDisseminate.None);
			toServer.event_param.param = idx;
		}

// TUTORIAL BEG
		if(TutorialManager.instance != null && TutorialManager.instance.IsTutorial())
		{
			// This runs whether or not TYPE matched a branch, so any click advances the tutorial
			// while one is active.
			TutorialManager.instance.TouchTutorialNextStep();
		}
// TUTORIAL END

	}
	
	public void MoveButtonClick()
	{
        
        // Code 105 is sent for every TYPE, with no check on the entry kind.
        int idx = int.Parse(transform.name);
        EventManager.Event toServer = EventManager.instance.CreateEventRegister<EventManager.EventParam>(
            (int)FSMState.Inventory , 105 , EventManager.eEventDisseminate.None);
        toServer.event_param.param = idx;
		
	}
	
	public void LevelupButtonClick()
	{
		int idx = int.Parse(transform.name);
        EventManager.Event toServer = EventManager.instance.CreateEventRegister<EventManager.EventParam>(
            (int)FSMState.Inventory , 106 , EventManager.eEventDisseminate.None);
        toServer.event_param.param = idx;
// TUTORIAL BEG
		if(TutorialManager.instance != null && TutorialManager.instance.IsTutorial())
		{
			TutorialManager.instance.TouchTutorialNextStep();
		}
// TUTORIAL END      
	}
	
	public void CreateEventItemClicked()
	{
		
		int Idx = int.Parse(transform.name);
        // Press and release both send code 104 and differ only in the value flag: true here, false
        // in CreateEventItemRelease.
        UI_CollectionBook.ItemInfoParam item_info_param = new UI_CollectionBook.ItemInfoParam();
        item_info_param.idx = Idx;
        item_info_param.value = true;
        EventManager.Event toServer = EventManager.instance.CreateEventRegister<EventManager.EventParam>(
            (int)FSMState.Inventory , 104 , EventManager.eEventDisseminate.None);
        toServer.event_param.param = item_info_param;
	}
	
	public void CreateEventItemRelease()
	{
		
		int Idx = int.Parse(transform.name);
        UI_CollectionBook.ItemInfoParam item_info_param = new UI_CollectionBook.ItemInfoParam();
        item_info_param.idx = Idx;
        item_info_param.value = false;
        EventManager.Event toServer = EventManager.instance.CreateEventRegister<EventManager.EventParam>(
            (int)FSMState.Inventory , 104 , EventManager.eEventDisseminate.None);
        toServer.event_param.param = item_info_param;
	}
	
	public void InfoButtonClick()
	{
		int idx = int.Parse(transform.name);
		// Entries of other types still parse their name, but they send no event.
		if(TYPE.Equals(UI_CollectionBook.CollectionBookItemType.MONSTER))
		{
            EventManager.Event toServer = EventManager.instance.CreateEventRegister<EventManager.EventParam>(
            (int)FSMState.Inventory , 184 , EventManager.eEventDisseminate.None);
            toServer.event_param.param = idx;
		}
		
	}
}
#endregion
