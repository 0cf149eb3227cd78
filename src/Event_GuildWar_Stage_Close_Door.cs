/*
 * Sets up a guild war stage's door event, turning on the door animation object at Start.
 */
using UnityEngine;

public class Event_GuildWar_Stage_Close_Door : Event_Stage_Close_Door
{
    public Event_GuildWar_Stage_Close_Door()
    {

    }

    public override void Start()
    {
        base.Start();

        DoorEventInfo info = DoorManager.instance.GetDoorEventInfo(e_doorEventTrigger);

        if (info.obj_animatorDoor != null)
        {
            info.obj_animatorDoor.SetActive(true);
        }
    }

    public override void ActivateEvent()
    {
        // The end area target is set up before the base event is activated.
        StageManager.instance.InitTarget_EndArea();
        base.ActivateEvent();
    }
}
