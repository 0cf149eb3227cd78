/*
 * A world gadget that links itself to the local player while that player is inside its trigger and
 * runs the hold-to-interact flow. On completion it either releases itself through the field
 * manager or, on first completion, switches to DIE and, for Collect_Cage gimmicks, shows an NPC
 * speech bubble. The localPlayer flag ties the enter and exit handlers together. speech_bubbleKey
 * ties CageInteraction to Finish. The expected order is Activate, trigger enter, GadgetReady, then
 * GadgetComplete, which may be called twice.
 */
using UnityEngine;
using LitJson;
using MMO;


public class WorldMap_BoxObject : WorldMap_Gadget
{
    public float releaseTime;

    Animator    animator;
    /// <summary>
    /// This is true only between an accepted local-player enter and the matching exit, so exits
    /// from other players do nothing.
    /// </summary>
    bool        localPlayer;
    uint        userObjectID;

    /// <summary>
    /// 말풍선 키
    /// </summary>
    private int                         speech_bubbleKey    = -1;
   
    /// <summary>
    /// The cached Animator is what IsGadgetComplete inspects for cage gimmicks.
    /// </summary>
    public override void Awake()
    {
        animator    = GetComponent<Animator>();
    }

    void OnDisable()
    {
        StopAllCoroutines();
    }

    /// <summary>
    /// Entry is ignored when there is no gadget controller, the gadget is dead, the collider has no
    /// PC controller, or the player is not local. Otherwise the player and gadget are linked and
    /// the field manager is notified.
    /// </summary>
    public override void OnTriggerEnter(Collider col)
    {
        if (col.CompareTag(TargetName))
        {
            WorldMap_Gaget_Controller ctrl = GetComponent<WorldMap_Gaget_Controller>();
            if (ctrl == null || ctrl.stateMgr.curState == e_StateWorldGadget.DIE)
            {
                return;
            }

            WorldMap_PC_Controller pcCtrl = col.GetComponent<WorldMap_PC_Controller>();
            if(pcCtrl == null)
            {
                return;
            }

            if (!WorldMap_FieldManager.instance.CheckLocalPlayer(pcCtrl.objectID))
            {
                return;
            }
            localPlayer = true;

            pcCtrl.gadgetController = ctrl;
            WorldMap_FieldManager.instance.GadgetTriggerOn(ctrl.objectID, pcCtrl.objectID);
            CreateInteractionButton();
        }
    }

    public override void OnTriggerExit(Collider col)
    {
        if (col.CompareTag(TargetName))
        {
            WorldMap_PC_Controller pcCtrl = col.GetComponent<WorldMap_PC_Controller>();
            if (pcCtrl == null)
            {
                return;
            }

            // While the player is activating a gadget, leaving the trigger keeps the link and the
            // interaction button in place.
            if(pcCtrl.pcState.curState == E_PC_State.ACTIVATE_GADGET)
            {
                Debug.LogWarning("Collecting");
                return;
            }

            if (!localPlayer || !WorldMap_FieldManager.instance.CheckLocalPlayer(pcCtrl.objectID))
            {
                return;
            }

            localPlayer = false;
            pcCtrl.gadgetController = null;
            WorldMap_FieldManager.instance.GadgetTriggerOff(objectID, pcCtrl.objectID);
            RemoveInteractionButton();
        }
    }

    /// <summary>
    /// Resetting the state to IDLE lets a gadget that previously reached DIE be used again.
    /// </summary>
    public override void Activate(uint _gimmickID, uint _objectID, int _count)
    {
        base.Activate(_gimmickID, _objectID, _count);

        gameObject.SetActive(true);

        WorldMap_Gaget_Controller ctrl = GetComponent<WorldMap_Gaget_Controller>();

        if (ctrl != null)
        {
            ctrl.stateMgr.ChangeState(e_StateWorldGadget.IDLE);
        }
    }

    public override void GadgetRun(Transform _target)
    {
        base.GadgetRun(_target);
    }

    public override void GadgetReady(GameObject _obj, float _holdTime, uint _userObjectID)
    {
        base.GadgetReady(_obj, _holdTime, _userObjectID);

        // Clears completion from any earlier interaction. The hold-progress UI is started only for
        // the local user.
        isComplete = false;
        userObjectID = _userObjectID;

        if (WorldMap_FieldManager.instance.CheckLocalPlayer(userObjectID))
        {
            UI_Gadget_ActionButton.instance.GadgetInteractionStart(_holdTime);
        }
    }

    /// <summary>
    /// Completion has two stages. From any state other than DIE or ON, the first call only switches
    /// to DIE, plus a speech bubble for cages. A later call in DIE or ON runs base completion and
    /// Finish. For example, IDLE becomes DIE on the first call, and the gadget is released on the
    /// second.
    /// </summary>
    public override void GadgetComplete()
    {
        WorldMap_Gaget_Controller ctrl = GetGadgetController();

        if (ctrl == null)
        {
            return;
        }

        if (ctrl.stateMgr.curState == e_StateWorldGadget.DIE || ctrl.stateMgr.curState == e_StateWorldGadget.ON)
        {
            base.GadgetComplete();
            Finish();
        }
        else
        {
            ctrl.stateMgr.ChangeState(e_StateWorldGadget.DIE);

            TableDataWorld_Gimmick data = TableManager.instance.tableDataWorldGimmick.GetData((int)gimmickID);
            if (data == null)
                return;
            // The gimmick type must match exactly, including case.
            if(data.gimmick_type.Equals("Collect_Cage"))
            {

                CageInteraction();
             
            }
        }
    }

    /// <summary>
    /// Release only hides the object; the speech bubble is cleared by Finish, not here.
    /// </summary>
    public override void Release()
    {
        gameObject.SetActive(false);
    }
    public override void GadgetCancel()
    {
        base.GadgetCancel();
    }

    /// <summary>
    /// For cages, completion means animator layer 0 is currently in the "Die" state. Other types
    /// use the isComplete flag that GadgetReady resets.
    /// </summary>
    public override bool IsGadgetComplete()
    {
        TableDataWorld_Gimmick data = TableManager.instance.tableDataWorldGimmick.GetData((int)gimmickID);
        if (data == null)
            return false;

        if(data.gimmick_type.Equals("Collect_Cage"))
        {
            
            if (!animator.GetCurrentAnimatorStateInfo(0).IsName("Die"))
                return false;

            return true;
        }
        
        return isComplete;
    }

    void Finish()
    {
        WorldMap_FieldManager.instance.Release_Gaget(objectID);
        // 말풍선을 없앤다.
        if (speech_bubbleKey >= 0)
        {
            UI_SpeechBubbleManager.instance.UnRegistUseBubble(speech_bubbleKey);
        }

        // Resetting the key keeps a repeated Finish from unregistering the same bubble again.
        speech_bubbleKey = -1;
    }

    /// <summary>
    /// 케이지 전용!!!!
    /// </summary>
    void CageInteraction()
    {
        // Without a slash in the path, Find looks only at direct children. The result is passed as
        // the bubble's anchor, together with the localized chat text in white.
        Transform gadget = transform.Find("NPC_01");
        //말풍선 만들기
        speech_bubbleKey = UI_SpeechBubbleManager.instance.AssignSpeechBubble();
        UI_SpeechBubbleManager.instance.RegistUseBubble(speech_bubbleKey, this.gameObject, gadget, CommonMethod.GetLocalText("IDS_NPC_Chat_001"), Color.white, true);
    }
}
