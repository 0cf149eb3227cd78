/*
 * Pools reusable class instances by type: Fetch returns a queued instance or a new one, and
 * Release puts an instance back into its type's queue and nulls the caller's reference. A type's
 * queue is created only by its first Fetch, so releasing an instance of a type never fetched just
 * nulls the reference. Wrapper objects run their own Release, which returns their contents to the
 * pool, before they are queued.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class WrapBase 
{
    public virtual void Release()
    {
    }
}

public class Wrap<T> : WrapBase
{
    public T resource = default(T);
}

public class WrapString : Wrap<string>
{
}

public class WrapList<T> : Wrap<List<T>> where T : class
{
    public WrapList()
    {
        resource = new List<T>();
    }

    /// <summary>
    /// Returns each list element to the pool under its static type T, then clears the list so a
    /// reused wrapper starts empty.
    /// </summary>
    public override void Release()
    {
        foreach (T data in resource)
        {
            var noused = data;
            ClassManager.Release(ref noused);
        }

        resource.Clear();
    }
}

public static class ClassManager
{
    static Dictionary<Type, Queue<object>> dic_class = new Dictionary<Type, Queue<object>>();

    public static T Fetch<T>() where T : class, new()
    {
        Type type = typeof(T);

        if (!dic_class.ContainsKey(type))
        {
            dic_class.Add(type, new Queue<object>());
        }

        Queue<object> queue = dic_class[type];

        T object_;

        if (queue.Count > 0)
        {
            object_ = queue.Dequeue() as T;
        }
        else
        {
            object_ = new T();
        }

        return object_;
    }
    
    public static void Release<T>(ref T object_) where T : class
    {
        if (dic_class.ContainsKey(typeof(T)))
        {
            if (object_ is WrapBase)
            {
                (object_ as WrapBase).Release();
            }

            dic_class[typeof(T)].Enqueue(object_);
        }

        object_ = null;
    }

    /// <summary>
    /// Finds the queue by the object's runtime type rather than its declared type, so an object
    /// passed as object still reaches its own type's queue.
    /// </summary>
    public static void Release(ref object object_)
    {
        Type type = object_.GetType();

        if (dic_class.ContainsKey(type))
        {
            if (object_ is WrapBase)
            {
                (object_ as WrapBase).Release();
            }

            dic_class[type].Enqueue(object_);
        }

        object_ = null;
    }
}
