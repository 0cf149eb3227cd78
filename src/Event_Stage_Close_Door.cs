/*
 * Closes an area with a door effect. Start reads the DoorEventInfo for e_doorEventTrigger from
 * DoorManager and hides its door, wall and show-up objects. ActivateEvent runs _CloseDoor, which
 * plays the show-up particles, starts the door animation and a sound, waits the particle duration,
 * shows the wall and then passes control on through CheckFinishEvent.
 */
using System;
using System.Collections;
using UnityEngine;

public class Event_Stage_Close_Door : Event_Stage
{
    public E_DOOR_EVENT_TRIGGER e_doorEventTrigger;
    public float waitTime;
    
    GameObject obj_animatorDoor;
    GameObject obj_wallEffect;
    GameObject obj_showupEffect;
    string effectSound;

    /// <summary>
    /// Integer written to the door Animator's "State" parameter when the door closes.
    /// </summary>
    int animatorState = 2;

    public override void Awake()
    {
        base.Awake();
    }

    public virtual void Start()
    {
        DoorEventInfo eventInfo = DoorManager.instance.GetDoorEventInfo(e_doorEventTrigger);

        // Without info the cached objects stay null and _CloseDoor skips every effect branch.
        if(eventInfo == null)
        {
            LogMgr.LogError(LogEnum.Default, e_doorEventTrigger.ToString() + " door event info is null");
            return;
        }

        obj_animatorDoor = eventInfo.obj_animatorDoor;
        obj_wallEffect = eventInfo.obj_wallEffect;
        obj_showupEffect = eventInfo.obj_showupEffect;
        effectSound = eventInfo.effectSound;


        if(obj_animatorDoor != null)
            obj_animatorDoor.SetActive(false);

        if(obj_wallEffect != null)
            obj_wallEffect.SetActive(false);

        if(obj_showupEffect != null )
            obj_showupEffect.SetActive(false);
    }

    public override void ActivateEvent()
    {
        base.ActivateEvent();

        StartCoroutine("_CloseDoor");
    }

    IEnumerator _CloseDoor()
    {   
        // ShowUp effect록 약간의 시간이 필요함
        if(obj_showupEffect)
        {
            obj_showupEffect.SetActive(true);

            ParticleSystem[] particles = obj_showupEffect.GetComponentsInChildren<ParticleSystem>();
            if(particles != null)
                Array.ForEach(particles, particle => {particle.Play();});
        }

        // closing animation
        if(obj_animatorDoor != null)
        {
            obj_animatorDoor.SetActive(true);

            if (obj_animatorDoor != null)
            {
                obj_animatorDoor.GetComponent<Animator>().SetInteger("State", animatorState);
            }
        }

        SoundManager.instance.PlaySFX(SoundManager.instance.Load(effectSound, false), 0);

        // The wall appears only after the show-up effect's particle duration has passed.
        yield return new WaitForSeconds(GlobalUtil.GetParticleSystemDuration(obj_showupEffect));
        
        // 붉은색 벽

        if(obj_wallEffect)
            obj_wallEffect.SetActive(true);
        
        // Finishes as soon as the wall is shown, moving on to the next event or notifying
        // stageArea.
        CheckFinishEvent();
    }

    public override void CheckFinishEvent(object game_object_ = null)
    {
        this.DeactivateEvent();

        if (nextEventStage != null)
        {
            stageArea.currentActiveEvent = nextEventStage;
            nextEventStage.ActivateEvent();
        }
        else
        {
            stageArea.NotifyFinishEvent();
        }
    }

    public override E_EVENT_TYPE GetEventType()
    {
        return E_EVENT_TYPE.DOOR_CLOSE;
    }

    /// <summary>
    /// Door events never spawn summons, so this does nothing.
    /// </summary>
    public override void _SummonSpawnMonster(int _index, int _count,  MonsterController _con = null)
    {

    }
}
