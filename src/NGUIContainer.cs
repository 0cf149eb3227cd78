/*
 * Finds components on named descendants of one root Transform and caches them per name and
 * component type. GetNGUI serves cached results first, otherwise checks the root's own name, then
 * searches depth-first with FindTransform, and falls back to UI_Common when nothing matches.
 */
using System.Collections.Generic;
using UnityEngine;

public class NGUIContainer
{
    Transform transform;
    /// <summary>
    /// Keyed by name, then by component type; the inner dictionary for a name is added on its first
    /// request even when that search fails.
    /// </summary>
    Dictionary<string, Dictionary<System.Type, System.Object>> dic_ngui = new Dictionary<string, Dictionary<System.Type, System.Object>>();
    public NGUIContainer(Transform tranform_)
    {
        if (null == tranform_)
            return;

        transform = tranform_;
        Transform child = null;
        int count = transform.childCount;
        for (int i = 0; i < count; ++i)
        {
            child = transform.GetChild(i);
            if (null == child)
                continue;
        }
    }

    public T GetNGUI<T>(string name_) where T : Component
    {
        if (transform == null)
            return null;

        Dictionary<System.Type, System.Object> dic = null;
        if (dic_ngui.ContainsKey(name_))
        {
            dic = dic_ngui[name_];
        }
        else
        {
            dic = new Dictionary<System.Type, System.Object>();
            dic_ngui.Add(name_, dic);            
        }

        if (null == dic)
            return null;

        T result = null;
        if (dic.ContainsKey(typeof(T)))
        {
            result = dic[typeof(T)] as T;
        }
        else
        {
            Transform t = null;
            if (transform.name == name_)
                t = transform;
            else
                t = FindTransform(transform, name_);
            // Misses are not cached, so each later call for the same name and type searches again.
            if (t == null)
                return UI_Common.instance != null ? UI_Common.instance.GetExceptionNGUI<T>() : null;
            
            result = t.GetComponent<T>();
            // Stores whatever GetComponent returned, so a found object lacking T caches null and
            // later calls return null without searching.
            dic.Add(typeof(T), result);
        }

        return result;
    }

    Transform FindTransform(Transform transform_, string name_)
    {
        // Transform.Find checks direct children or a slash path; if it fails, each child's subtree
        // is searched in child order and the first hit wins.
        Transform result = transform_.Find(name_);
        if (result != null)
            return result;

        for (int i = 0; i < transform_.childCount; ++i)
        {
            result = FindTransform(transform_.GetChild(i), name_);
            if (result != null)
                break;
        }

        return result;
    }
}
