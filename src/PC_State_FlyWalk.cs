/*
 * Runs the player character's scripted flying move. FlyWalk stores a target transform and switches
 * the state manager into FLYWALK. Activation then hides the cutscene title, disables the
 * CharacterController, starts the FLYCHARACTER cutscene and snaps the character onto the target.
 * UpdateCustom returns to IDLE once "Base Layer.Fly_Walk" has played through, and leaving the
 * state re-enables the controller and sets the fly-collider hide flag back to true. FlyWalk has to
 * run before activation, because ActivateState reads targetT.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;
using CinemaDirector;

public class PC_State_FlyWalk : PC_AbstractState
{
    /// <summary>
    /// Set by FlyWalk just before the state switch; ActivateState copies its rotation and position
    /// onto the character.
    /// </summary>
    private Transform targetT;
    private Transform uiBossTitle;

    private void Awake()
    {
        GameObject obj = GameObject.FindGameObjectWithTag("CutsceneUI");
        if (obj != null)
        {
            // The Title child of the object tagged CutsceneUI. It stays null when no such object
            // exists, and every use checks for that.
            uiBossTitle = obj.transform.Find("Title");
        }
    }
    public override void ActivateState()
    {
        base.ActivateState();
        
        animator.SetInteger(hashData.paramMainState, 130);

        if (uiBossTitle != null) uiBossTitle.gameObject.SetActive(false);

        con.controller.enabled = false;
        CutSceneManager.instance.SetFlyColHide(false);

        CutSceneInfo cinfo = CutSceneManager.instance.GetCutSceneInfo(E_EVENT_CUT_SCENE_TYPE.FLYCHARACTER);
        // FlyComplete shows the title again when the cutscene reports it has finished.
        cinfo.cutScene.CutsceneFinished += FlyComplete;
        CutSceneManager.instance.PlayCutScene(E_EVENT_CUT_SCENE_TYPE.FLYCHARACTER);

        transform.rotation = targetT.rotation;
        transform.position = new Vector3(targetT.position.x, targetT.position.y, targetT.position.z);

        EffectManager.instance.Fetch(EffectType.WARRIOR_FLYWORK, unitData.skillEffectParent.position, unitData.skillEffectParent.rotation);
        List<Transform> cols = CutSceneManager.instance.GetFlyCol();
        if (cols != null)
        {
            for (int i = 0; i < cols.Count; i++)
            {
                Physics.IgnoreCollision(cols[i].GetComponent<BoxCollider>(), con.controller, false);
            }
        }

    }

    public override void DeactivateState()
    {
        base.DeactivateState();
        con.controller.enabled = true;
        CutSceneManager.instance.SetFlyColHide(true);
        List<Transform> cols = CutSceneManager.instance.GetFlyCol();
        if (cols != null)
        {
            for (int i = 0; i < cols.Count; i++)
            {
                Physics.IgnoreCollision(cols[i].GetComponent<BoxCollider>(), con.controller, false);
            }
        }

    }
    public override void UpdateCustom()
    {
        AnimatorStateInfo info = animator.GetCurrentAnimatorStateInfo(0);

        CheckPlayingAniMotion(info.IsName("Base Layer.Fly_Walk"), info.normalizedTime);

        // The switch needs both the state name and a normalizedTime of at least 1, so IDLE waits
        // until one full play of Fly_Walk has ended.
        if (info.IsName("Base Layer.Fly_Walk") && info.normalizedTime >= 1f)
        {
            stateMgr.SetState(E_PC_State.IDLE);
        }

    }

    public override void Move()
    {

    }

    public void FlyWalk(Transform t)
    {
        targetT = t;
        stateMgr.SetState(E_PC_State.FLYWALK);
    }

    /// <summary>
    /// Waits one frame at a time until the state is IDLE or MOVE, then enters FLYWALK.
    /// </summary>
    IEnumerator StartFlyWalk()
    {
        while (stateMgr.state != E_PC_State.IDLE && stateMgr.state != E_PC_State.MOVE)
        {
            yield return null;
        }
        stateMgr.SetState(E_PC_State.FLYWALK);
        yield return null;
    }

    private void FlyComplete(object sender, CutsceneEventArgs e)
    {
        if (uiBossTitle != null) uiBossTitle.gameObject.SetActive(true);
    }
}
