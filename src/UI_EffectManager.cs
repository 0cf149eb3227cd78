/*
 * Generic registry of UI effect objects keyed by T. Awake copies the inspector list into a lookup
 * dictionary and caches each effect's particle duration. Callers can fetch a registered effect,
 * reparent it, and show or hide it in place. PlayEffect instead plays a fresh clone and calls back
 * once its longest particle duration has passed.
 */
using UnityEngine;

public class UI_EffectManager<T> : MonoBehaviour
{
    /// <summary>
    /// Static fields of a generic class exist once per constructed type, so each T has its own
    /// instance; the most recent Awake for that T wins.
    /// </summary>
    public static UI_EffectManager<T> instance = null;

    [System.Serializable]
    public struct EffectInfo
    {
        public T type;
        public Transform effect;
    }

    public System.Collections.Generic.List<EffectInfo> lst_effectInfo = new System.Collections.Generic.List<EffectInfo>();

    //for performance
    public System.Collections.Generic.Dictionary<T, Transform> dic_Effects = new System.Collections.Generic.Dictionary<T, Transform>();
    public System.Collections.Generic.Dictionary<T, float> dic_waitTime = new System.Collections.Generic.Dictionary<T, float>();

    public virtual void Awake()
    {
        instance = this;
        for (int i = 0; i < lst_effectInfo.Count; ++i)
        {
            // Dictionary.Add throws on a duplicate type, which stops the loop and leaves later
            // entries unregistered.
            dic_Effects.Add(lst_effectInfo[i].type, lst_effectInfo[i].effect);
            // Durations are computed once here; GetEffectWaitTime returns this cached value and 0
            // for unknown types.
            dic_waitTime.Add(lst_effectInfo[i].type, GlobalUtil.GetParticleSystemDuration(lst_effectInfo[i].effect.gameObject));
        }        
    }

    public Transform GetEffect(T type)
    {
        if (dic_Effects.ContainsKey(type) == false)
            return null;
        return dic_Effects[type];
    }

    /// <summary>
    /// This moves the registered object itself, not a copy, so it can sit under only one parent at
    /// a time. Debug.Break only pauses the editor, and execution continues.
    /// </summary>
    public Transform GetEffect(T type, Transform t)
    {
        if (t == null)
        {
            LogMgr.LogError(LogEnum.Default, "[UI_StageEffectList : GetEffect(T, Transform)] Transform Is Null");
            Debug.Break();
        }
        Transform temp = GetEffect(type);
        temp.parent = t;
        temp.localScale = Vector3.one;
        temp.localPosition = Vector3.zero;
        temp.localRotation = Quaternion.identity;
        return temp;
    }

    public float GetEffectWaitTime(T type)
    {
        if (dic_waitTime.ContainsKey(type) == false)
            return 0.0f;
        return dic_waitTime[type];
    }

    public bool GetEffectActive(T type)
    {
        if (dic_Effects.ContainsKey(type) == false)
            return false;
        return dic_Effects[type].gameObject.activeSelf;
    }

    /// <summary>
    /// Only the registered objects are hidden; clones made by PlayEffect are not tracked here.
    /// </summary>
    public void AllDeactivate()
    {
        System.Collections.Generic.Dictionary<T, Transform>.Enumerator itor = dic_Effects.GetEnumerator();
		while(itor.MoveNext())
			itor.Current.Value.gameObject.SetActive(false);
    }

    // 이펙트 간단하게 재생하기(targetParent에 이펙트를 생성)
    public void PlayEffect(Transform targetParent, T type, VoidVoidDelegate finish_ = null)
    {
        Transform target = GetEffect(type);
        if (target == null)
        {
            LogMgr.LogError(LogEnum.Default, string.Format("[UI_StageEffectList : PlayEffect] Not Found Target Effect : {0}", type.ToString()));
            return;
        }
        // A clone is played, so several plays can overlap and the registered object stays where it
        // was.
        target = (GameObject.Instantiate(target.gameObject) as GameObject).transform;
        target.parent = targetParent;
        target.localPosition = Vector3.zero;
        target.localRotation = Quaternion.identity;
        target.localScale = Vector3.one;
        target.gameObject.SetActive(true);

        // waitTime ends as the largest main.duration found. For example, systems lasting 1.5 s and
        // 2.0 s give 2.0; with no particle systems it stays 0.
        float waitTime = 0.0f;
        ParticleSystem ps = target.GetComponent<ParticleSystem>();
        if(ps != null)
        {
            ps.Play(true);
            if (waitTime < ps.main.duration)
                waitTime = ps.main.duration;
        }
        // GetComponentsInChildren also returns the root's own component, so the root is checked
        // twice, which does not change the maximum.
        ParticleSystem[] ps_list = target.GetComponentsInChildren<ParticleSystem>();
        if(ps_list != null)
        {
            for (int i = 0; i < ps_list.Length; ++i)
            {
                ps_list[i].Play(true);
                if (waitTime < ps_list[i].main.duration)
                    waitTime = ps_list[i].main.duration;
            }
        }

        // Each play waits on its own timer and fires its own callback, so overlapping plays
        // do not replace each other's callbacks.
        StartCoroutine(FinishAfter(finish_, waitTime));
    }

    /// <summary>
    /// This only waits and calls back; it does not touch the clone.
    /// </summary>
    private System.Collections.IEnumerator FinishAfter(VoidVoidDelegate finish_, float waitTime)
    {
        yield return new WaitForSeconds(waitTime);
        if (finish_ != null)
            finish_();
    }

    // hierarchy 조건에 맞춰 이펙트 재생하기(path : Tab/Root/Canvas_Icon )(t : Tab , type : enum : active)
    public void PlayEffect(string path, Transform t, T type, bool active)
    {
        // The path is relative to t, for example "Tab/Root/Canvas_Icon" under a tab transform.
        Transform parent = t.Find(path);
        if (parent == null)
        {
            LogMgr.LogError(LogEnum.Default, string.Format("[UI_StageEffectList : PlayEffect] Not Found Target Trarnsform : {0}, {1}", path, t.name));
            Debug.Break();
            return;
        }
        // Like GetEffect(type, t), this moves the shared registered object rather than a clone.
        Transform target = GetEffect(type);
        if (active)
        {
            target.parent = parent;
            target.localScale = Vector3.one;
            target.localPosition = Vector3.zero;
            target.localRotation = Quaternion.identity;
            target.gameObject.SetActive(true);
        }
        else if(target.gameObject.activeSelf && !active)
        {
            // Hiding leaves the effect under the parent it was last moved to.
            target.gameObject.SetActive(false);
        }
    }

    // 해당 이펙트 끄기
    public void StopEffect(T type, bool active)
    {
        Transform target = GetEffect(type);
        // Despite the name, this sets the effect to whatever active state is passed.
        target.gameObject.SetActive(active);
    }
}
