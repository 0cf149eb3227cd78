/*
 * Pools Aggro objects in one static list shared by all callers. GetAggro takes the first pooled
 * entry, or allocates a new one, and overwrites all three fields. SetAggro appends, so entries are
 * reused first-in, first-out.
 */
using System.Collections.Generic;
using UnityEngine;

public static class AggroSystem
{
    private static List<Aggro> lst_aggro = new List<Aggro>();

    public static Aggro GetAggro(eAggroType type_, Transform transform_, float value_)
    {
        Aggro result = null;
        if (lst_aggro.Count >= 1)
        {
            result = lst_aggro[0];
            lst_aggro.RemoveAt(0);
        }
        else
        {
            result = new Aggro();
        }

        result.type = type_;
        result.transform = transform_;
        result.value = value_;
        return result;
    }

    public static void SetAggro(Aggro aggro_)
    {
        lst_aggro.Add(aggro_);
    }
}
