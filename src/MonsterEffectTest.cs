/*
 * Test harness that plays a monster's animation state in isolation. On Start it disables the
 * world-map components that would otherwise drive the object, writes AniState into the Animator's
 * State parameter, and starts a coroutine that waits for the state to finish before setting its
 * clip to loop. Effect names passed to AniEventTestEffectSetting all resolve to EffectObject,
 * whose Animator is restarted from its current state.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MonsterEffectTest : MonoBehaviour
{
    public GameObject EffectObject;

    public E_MonsterState AniState = E_MonsterState.IDLE;
    private Dictionary<string, GameObject> effectDataDic = new Dictionary<string, GameObject>();

    // Use this for initialization
    void Start()
    {
        // Without an effect object nothing is set up, and the monster keeps its world-map
        // components enabled.
        if (null == EffectObject)
        {
            return;
        }
        ObjectSetting();
        PlayMonster();

    }

    void ObjectSetting()
    {
        if (null != this.gameObject.GetComponent<WorldMap_UnitData>())
        {
            this.gameObject.GetComponent<WorldMap_UnitData>().enabled = false;
        }

        if (null != this.gameObject.GetComponent<WorldMap_Monster_Controller>())
        {
            this.gameObject.GetComponent<WorldMap_Monster_Controller>().enabled = false;

        }

        if (null != this.gameObject.GetComponent<WorldMap_Monster_State>())
        {
            this.gameObject.GetComponent<WorldMap_Monster_State>().enabled = false;

        }
    }

    void PlayMonster()
    {
        Animator animator = this.gameObject.GetComponent<Animator>();
        SetAnimation(animator);
        StartCoroutine(CheckFinish(animator));

    }

    private void SetAnimation(Animator animator)
    {
        if (null != animator)
        {
            animator.SetInteger("State", (int)AniState);
        }
    }

    private void AnimationPlay(Animator animator)
    {
        if (null != animator)
        {
            animator.gameObject.SetActive(true);

            AnimatorStateInfo currentClip = animator.GetCurrentAnimatorStateInfo(0);
            // Playing the current state's hash restarts that state from its beginning.
            animator.Play(currentClip.fullPathHash);
        }
    }

    public void AniEventTestEffectSetting(string effectName)
    {
        // Every new name is mapped to the same EffectObject, so all names end up playing that one
        // object.
        if(!effectDataDic.ContainsKey(effectName))
        {
            effectDataDic.Add(effectName, EffectObject);
        }

        Animator animator = effectDataDic[effectName].gameObject.GetComponent<Animator>();
        AnimationPlay(animator);
    }

    IEnumerator CheckFinish(Animator animator)
    {
        while (true)
        {
            // Polls once a second while the state's length in seconds exceeds its normalized time.
            // Example: with length 2.0 it keeps waiting until normalizedTime reaches 2.0.
            if (animator.GetCurrentAnimatorStateInfo(0).length > animator.GetCurrentAnimatorStateInfo(0).normalizedTime)
            {
                yield return new WaitForSeconds(1.0f);
                continue;
            }
            else
            {
                break;
            }
        }

        animator.GetCurrentAnimatorClipInfo(0)[0].clip.wrapMode = WrapMode.Loop;
        yield break;
    }
}
