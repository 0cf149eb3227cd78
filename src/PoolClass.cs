using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One cached prefab of ResourceManager: the prefab, the effect prefabs put under each copy of a
/// skill, and the checks it has left before DeletePool drops it.
/// </summary>
public class PoolClass
{
    public GameObject _object;
    public List<GameObject> _fxChilds = new List<GameObject>();
    public float _time;
}
