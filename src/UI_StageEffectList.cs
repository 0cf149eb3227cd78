/*
 * Keeps one reusable effect Transform per E_UIStageSelectEffect and plays it by moving it under a
 * requested parent. Awake publishes the component through the static instance and builds the
 * lookup and duration dictionaries from the inspector list. Each type has a single object, so
 * playing a type again moves it away from its previous parent rather than making a copy.
 * AllDeactivate and StopEffect hide effects without reparenting them.
 */
using System.Collections.Generic;
using UnityEngine;

public class UI_StageEffectList : MonoBehaviour
{
    public static UI_StageEffectList instance;

    public List<StageSelectEffectInfo> lst_effectInfo = new List<StageSelectEffectInfo>();         // 이펙트 이미지 리스트
    public Dictionary<E_UIStageSelectEffect, Transform> dic_Effects = new Dictionary<E_UIStageSelectEffect, Transform>();     // EffectType별 이펙트 이미지 캐싱
    public Dictionary<E_UIStageSelectEffect, float> dic_waitTime = new Dictionary<E_UIStageSelectEffect, float>();          // 이펙트 재생시간

    void Awake()
    {
        instance = this;

        for (int i = 0; i < lst_effectInfo.Count; ++i)
        {
            // Dictionary.Add throws on a repeated type, so each type may appear only once in
            // lst_effectInfo; the wait time is the particle duration, measured once here.
            dic_Effects.Add(lst_effectInfo[i].type, lst_effectInfo[i].effect);
            dic_waitTime.Add(lst_effectInfo[i].type, GlobalUtil.GetParticleSystemDuration((lst_effectInfo[i].effect).gameObject));
        }
    }

    // 원하는 Effect Transform 반환
    public Transform GetEffect(E_UIStageSelectEffect type)
    {
        if (!dic_Effects.ContainsKey(type))
        {
            return null;
        }

        return dic_Effects[type];
    }

    // 원하는 Effect Transform 반환 (변경할 Parent 추가)
    public Transform GetEffect(E_UIStageSelectEffect type, Transform t)
    {
        if (t == null)
        {
            LogMgr.LogError(LogEnum.Default, "[UI_StageEffectList : GetEffect(E_UIStageSelectEffect, Transform)] Transform Is Null");
            // Debug.Break pauses the editor but does not return, so execution goes on and the
            // effect is placed with a null parent; the type must be registered for the lines below
            // to work.
            Debug.Break();
        }

        Transform effect = GetEffect(type);
        effect.parent = t;
        // Resetting local scale, position and rotation puts the effect at the parent's origin,
        // wherever it was attached before.
        effect.localScale = Vector3.one;
        effect.localPosition = Vector3.zero;
        effect.localRotation = Quaternion.identity;

        return effect;
    }

    // 원하는 Effect의 대기시간 반환
    public float GetEffectWaitTime(E_UIStageSelectEffect type)
    {
        // An unregistered type reports zero, so a caller waiting on this time does not wait at
        // all.
        if ( dic_waitTime.ContainsKey(type) == false )
            return 0.0f;

        return dic_waitTime[type];
    }

    // 원하는 Effect의 실행 유무 반환
    public bool GetEffectActive(E_UIStageSelectEffect type)
    {
        if (!dic_Effects.ContainsKey(type))
        {
            return false;
        }
        return dic_Effects[type].gameObject.activeSelf;
     
    }

    // 현재 SetActive한 모든 Effect를 Reset
    public void AllDeactivate()
    {
        var itr = dic_Effects.GetEnumerator();

        while (itr.MoveNext())
        {
            // Hides every cached effect but leaves each one under its last parent.
            itr.Current.Value.gameObject.SetActive(false);
        }
    }

    // 원하는 Effect를 SetActive
    public void PlayEffect(Transform targetParent, E_UIStageSelectEffect type)
    {
        Transform effect = GetEffect(type);

        if (effect == null)
        {
            LogMgr.LogError(LogEnum.Default, "[UI_StageEffectList : PlayEffect] Not Found Target Effect : {0}", type.ToString());
            return;
        }

        effect.parent = targetParent;
        effect.localPosition = Vector3.zero;
        effect.localRotation = Quaternion.identity;
        effect.localScale = Vector3.one;

        effect.gameObject.SetActive(true);
    }

    // 타겟 경로를 찾아간 후 원하는 Effect를 SetActive
    public void PlayEffect(string path, Transform t, E_UIStageSelectEffect type, bool active)
    {
        // path is looked up under t, and the effect is attached to the Transform that is found.
        Transform tr = t.Find(path);

        if ( tr == null)
        {
            LogMgr.LogError(LogEnum.Default, "[UI_StageEffectList : PlayEffect] Not Found Target Trarnsform : {0}, {1}", path, t.name);
            Debug.Break();
            return;
        }

        Transform effect = GetEffect(type);

        if (active == true)
        {
            effect.parent = tr;
            effect.localScale = Vector3.one;
            effect.localPosition = Vector3.zero;
            effect.localRotation = Quaternion.identity;

            effect.gameObject.SetActive( true );
        }  
        else
        {
            // When active is false the effect is only hidden and stays under its current parent.
            if (effect.gameObject.activeSelf == true && active == false)
            {
                effect.gameObject.SetActive( false );
            }
        }
    }

    // 원하는 Effect를 Reset
    public void StopEffect(E_UIStageSelectEffect type, bool active)
    {
        Transform tr = GetEffect(type);
        // active is applied as given, so passing true shows the effect where it is, without
        // reparenting; the type must be registered.
        tr.gameObject.SetActive( active );
    }
}
