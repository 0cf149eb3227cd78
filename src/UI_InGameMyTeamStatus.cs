/*
 * Lists status items for the active party characters other than the one currently controlled,
 * using the UI_ScrollView base with UnitController data. The Initialize event rebuilds the
 * controller list from CharacterManager, hands it to SetListInfo and calls Reset. The
 * SetTeamStatus event passes the same stored list again.
 */
using UnityEngine;
using System.Collections.Generic;

public class UI_InGameMyTeamStatus : UI_ScrollView<UI_InGameMyTeamStatusItem, UnitController>
{
    private List<UnitController> lst_controller = new List<UnitController>();

    public override void Awake()
    {
        base.Awake();

        this.RegisterEvent();

    }

    public override void Start()
    {
        // Both names are set before base.Start so they are in place when it runs.
        this.scroll_view_name = "ScrollView";
        this.scroll_item_prefab_name = "Prefabs/InGameUIPart/UI_InGameMyTeamStatusItem";
        base.Start();
    }

    private void RegisterEvent()
    {
        EventManager.EventObject event_ = EventManager.instance.CreateEventObject(EventGroup.InGame, EventID.Event_InGame_Initialize, this.gameObject);
        event_.SetEventFunc(typeof(InGameManager).GetHashCode(), 0, new EventManager.EventFunc(EventInitialize), true);
        event_ = EventManager.instance.CreateEventObject(EventGroup.InGame, EventID.Event_InGame_SetTeamStatus, this.gameObject);
        event_.SetEventFunc(typeof(InGameManager).GetHashCode(), 0, new EventManager.EventFunc(EventSetTeamStatus), true);
    }

    private void EventInitialize(EventManager.EventParam param_)
    {
        Dictionary<string, GameObject> parties = CharacterManager.instance.GetActiveCharacters();

        Dictionary<string, GameObject>.Enumerator e = parties.GetEnumerator();
        UnitController controller = null;

        // The list is cleared first so that a repeated Initialize does not duplicate entries.
        this.lst_controller.Clear();
        while (e.MoveNext())
        {
            // The current character is skipped by reference; for example, three active characters
            // with one in control give two items. Objects without a UnitController are left out.
            if (CharacterManager.instance.GetCurrentCharacter() == e.Current.Value)
            {
                continue;
            }

            controller = e.Current.Value.GetComponent<UnitController>();
            if (controller != null)
            {
                this.lst_controller.Add(controller);
            }
        }

        this.SetListInfo(this.lst_controller);
        this.Reset();
    }

    private void EventSetTeamStatus(EventManager.EventParam param_)
    {
        // Reuses the list from the last Initialize without querying CharacterManager again, so
        // party changes show only after the next Initialize.
        this.SetListInfo(this.lst_controller);
    }
}
