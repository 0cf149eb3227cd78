/*
 * While an object tagged "Player" is inside this trigger, the animator bool named paramName is
 * true; it is set back to false when that object leaves.
 */
using UnityEngine;

/// <summary>
/// Npc 애니메이션 컨트롤.
/// WorldMapLobby
/// 테이블 X
/// </summary>
public class NpcAniamatorController : MonoBehaviour
{
    public Animator animator;
    public string paramName;
    
    void OnTriggerEnter(Collider col)
    {
        if (col.tag != "Player")
        {
            return;
        }

        animator.SetBool(paramName, true);
    }

    void OnTriggerExit(Collider col)
    {
        if (col.tag != "Player")
        {
            return;
        }

        animator.SetBool(paramName, false);
    }
}
