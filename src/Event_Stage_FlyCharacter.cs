/*
 * Sends the stage target a FlyWalk message with this object's parent transform, then finishes at
 * once. In story stages the swap character's AI is stopped during the flight, and FinishCutscene,
 * hooked to the FLYCHARACTER cutscene, moves a live swap character onto the current character's
 * position and restarts its AI.
 */
using UnityEngine;

public class Event_Stage_FlyCharacter : Event_Stage
{
    GameObject flyWalkTriggerEffect;

    public override void Awake()
    {
        base.Awake();
    }

    public void Start()
    {
        CutSceneInfo info = CutSceneManager.instance.GetCutSceneInfo(E_EVENT_CUT_SCENE_TYPE.FLYCHARACTER);

        if (info != null)
        {
            info.cutScene.CutsceneFinished += FinishCutscene;
        }
    }

    public override void ActivateEvent()
    {
        base.ActivateEvent();

        StageManager.instance.isShowEvent = true;
        StageManager.instance.activate_cutscene = true;
        // Only story stages stop the swap character's AI; FinishCutscene restarts it.
        if (Main.stageType == E_StageEventType.STORY && CharacterManager.instance != null )
        {
            CharacterManager.instance.StopAI(CharacterManager.instance.GetSwapCharacter());
        }
        // DontRequireReceiver keeps the call from raising an error when the target has no FlyWalk
        // handler.
        stageArea.targetObject.SendMessage("FlyWalk", this.transform.parent, SendMessageOptions.DontRequireReceiver);
        // Finishes in the same call, so DeactivateEvent clears the two StageManager flags set just
        // above right away.
        CheckFinishEvent();
    }

    public override void DeactivateEvent()
    {
        base.DeactivateEvent();

        StageManager.instance.isShowEvent = false;
        StageManager.instance.activate_cutscene = false;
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
            stageArea.targetObject = null;
        }
    }

    public override E_EVENT_TYPE GetEventType()
    {
        return E_EVENT_TYPE.FLYWALK;
    }

    public override void _SummonSpawnMonster(int _index, int _count,  MonsterController _con = null)
    {
    }

    public void FinishCutscene(System.Object sender, CinemaDirector.CutsceneEventArgs e)
    {
        LogMgr.LogWarning(LogEnum.Default, "FinishCutscene Fly");

        if (Main.stageType == E_StageEventType.STORY && CharacterManager.instance != null)
        {
            //E지형으로 이동을 끝났을때 스왑캐릭터 위치 변경
            GameObject current = CharacterManager.instance.GetCurrentCharacter();
            GameObject swap = CharacterManager.instance.GetSwapCharacter();
            if (swap != null)
            {
                PlayerUnitController2 playerCon2 = swap.GetComponent<PlayerUnitController2>();
                if(playerCon2 != null)
                {
                    if (!playerCon2.IsDie)
                    {
                        // A dead swap character is left where it is, but its AI is still restarted
                        // below.
                        swap.transform.localPosition = new Vector3(current.transform.localPosition.x,
                                                                   current.transform.localPosition.y,
                                                                   current.transform.localPosition.z);
                    }

                    CharacterManager.instance.PlayAI(swap);
                }
            }
        }
    }
}
