/*
 * Holds seven Vector2 values, a size, four offsets and area bounds, which init sets together in
 * one call and Reset returns to zero.
 */
using UnityEngine;

public class MiniMapInfo
{
    public Vector2 Size;
    public Vector2 Offset_Axis;
    public Vector2 Offset_Image;
    public Vector2 Offset_UV;
    public Vector2 OffsetIcon_UV;
    public Vector2 AreaMin;
    public Vector2 AreaMax;

    public MiniMapInfo()
    {
    }

    /// <summary>
    /// Copies each argument to its field in parameter order without checking, so AreaMin is not
    /// required to lie below AreaMax.
    /// </summary>
    public void init(Vector2 _size, Vector2 _offset_axis, Vector2 _offset_image, Vector2 _offset_uv, Vector2 _offsetIcon_uv,
                     Vector2 _areaMin, Vector2 _areaMax)
    {
        Size = _size;
        Offset_Axis = _offset_axis;
        Offset_Image = _offset_image;
        Offset_UV = _offset_uv;
        OffsetIcon_UV = _offsetIcon_uv;
        AreaMin = _areaMin;
        AreaMax = _areaMax;
    }

    /// <summary>
    /// Zeroes all seven fields, the same state a new instance has.
    /// </summary>
    public void Reset()
    {
        Size = Vector2.zero;
        Offset_Axis = Vector2.zero;
        Offset_Image = Vector2.zero;
        Offset_UV = Vector2.zero;
        OffsetIcon_UV = Vector2.zero;
        AreaMin = Vector2.zero;
        AreaMax = Vector2.zero;
    }
}
