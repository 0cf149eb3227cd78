using UnityEngine;

/// <summary>
/// A place to walk to that is no quest: the scene it lies in and the position in it.
/// PathGuideManager.NextPathPoint treats an empty scene name or a zero position as nothing to do.
/// </summary>
public class PathGoTo
{
    public string destSceneName = string.Empty;
    public Vector3 position = Vector3.zero;
}
