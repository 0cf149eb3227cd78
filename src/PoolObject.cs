/*
 * Holds the per-object pool data (pool type, id, resource name, lifetime) that PoolObjectManager
 * reads from the PoolObject component to pick a queue and to match pooled objects on reuse.
 */
using UnityEngine;

[System.Serializable]
public class PoolObjectProperty
{
    public PoolObjectType poolType;
    public uint id;
    public string resourceName;

    public float lifeTime;
    public PoolObjectProperty() { }
    public PoolObjectProperty(PoolObjectType type, uint objectId, string name, float time)
    {
        poolType = type;
        id = objectId;
        resourceName = name;
        lifeTime = time;
    }
}

public class PoolObject : MonoBehaviour
{
    public PoolObjectProperty property;

    void Awake()
    {

    }

    void Start()
    {
    }

    void Update()
    {
    }

    void OnDestroy()
    {
    }
}
