using System.Text;
using UnityEngine;

/// <summary>
/// As a struct it is copied on assignment and when passed by value. Changing a field on a copy
/// leaves the original untouched, and a new instance starts with false and 0 in its bool and int
/// fields.
/// </summary>
public struct FindPathResult
{
    public bool bResult_TargetNPC;
    public DirectWarp direct_warp;
    public int region_code;
    public E_FIELDSCENE_SUBTYPE dest_sub_type;
}

public interface ITuple
{
    /// <summary>
    /// This is an overload that takes a StringBuilder, separate from object.ToString(). Callers
    /// must pass the builder to reach it.
    /// </summary>
    string ToString(System.Text.StringBuilder sb);
    int Size { get; }
}
