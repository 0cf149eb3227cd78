using UnityEngine;

/// <summary>
/// Cubic Bezier curve from p0 to p3 with the control points p1 and p2. The end point can be moved
/// while the curve is followed (Soul keeps it on its target).
/// </summary>
public class Bezier
{
    public Vector3 p0;
    public Vector3 p1;
    public Vector3 p2;
    public Vector3 p3;

    public Bezier(Vector3 _p0, Vector3 _p1, Vector3 _p2, Vector3 _p3)
    {
        p0 = _p0;
        p1 = _p1;
        p2 = _p2;
        p3 = _p3;
    }

    public void SetTargetPos(Vector3 _target)
    {
        p3 = _target;
    }

    /// <summary>
    /// Point of the curve at t; t is held between 0 and 1, so from 1 on it is the end point.
    /// </summary>
    public Vector3 GetPointAtTime(float t)
    {
        t = Mathf.Clamp01(t);
        float u = 1f - t;
        return (u * u * u) * p0 + (3f * u * u * t) * p1 + (3f * u * t * t) * p2 + (t * t * t) * p3;
    }
}
