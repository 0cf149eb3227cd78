/*
 * Runs a scene-persistent object pool with two working queues, immediate and fast, each with its
 * own parent node under this object. CreateObject first asks FindObject for a queued object of the
 * right pool type and resource name and reactivates it. Only when none is found does it
 * instantiate the resource, attaching a PoolObject tagged Immediate if the prefab has none.
 * DestroyObject is the return path: it deactivates the object, parents it under its pool's node,
 * moves it to the origin and enqueues it. Update holds a keyboard- and frame-driven test harness
 * that only runs when testAutoCreate is set.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PoolObjectManager : MonoBehaviour
{
    public static PoolObjectManager _instance;
    public static PoolObjectManager instance
    {
        get
        {
            // On first access this finds a manager already in the scene and marks it to survive
            // scene loads; when none exists it logs an error and returns null.
            if (_instance == null)
            {
                _instance = FindObjectOfType(typeof(PoolObjectManager)) as PoolObjectManager;
                if (_instance == null)
                {
                    LogMgr.LogError(LogEnum.Default, "Not Found ObjectPool !!");
                }
                else
                {
                    DontDestroyOnLoad(_instance.gameObject);
                }
            }

            return _instance;
        }
    }

    private Transform _tm;

    private Transform immediateNode;
    private Transform fastNode;

    public Queue<GameObject> defaultPool = new Queue<GameObject>();
    public Queue<GameObject> immediatePool = new Queue<GameObject>();
    public Queue<GameObject> fastPool = new Queue<GameObject>();

    public int defaultPoolSize = 5;
    public int immediatePoolSize = 10;
    public int fastPoolSize = 10;

    public List<GameObject> defaultResources;

    /// <summary>
    /// POOL TEST
    /// </summary>
    public List<GameObject> testResources;
    public List<GameObject> testObjectList;
    public bool testAutoCreate = false;

    void Awake()
    {
        if (_instance == null)
        {
            _instance = this;
        }
        else if (instance != this)
        {
            // Destroy takes effect at the end of the frame, so the rest of Awake still runs on the
            // duplicate.
            Destroy(gameObject);
        }

        _tm = transform;

        GameObject defaultNode = new GameObject("DefaultPoolNode");
        defaultNode.transform.SetParent(_tm);

        GameObject immediateNode = new GameObject("ImmediatePoolNode");
        immediateNode.transform.SetParent(_tm);
        this.immediateNode = immediateNode.transform;

        GameObject fastNode = new GameObject("FastNode");
        fastNode.transform.SetParent(_tm);
        this.fastNode = fastNode.transform;

        DontDestroyOnLoad(gameObject);

        // Replaces the three queues with empty ones, so nothing queued before Awake survives.
        defaultPool = new Queue<GameObject>();
        immediatePool = new Queue<GameObject>();
        fastPool = new Queue<GameObject>();
        _tm.SetAsFirstSibling();
    }

    // Use this for initialization
    void Start ()
    {
	}

    // Update is called once per frame
    void Update ()
    {
        if (!testAutoCreate)
            return;

        if (Input.GetKeyDown(KeyCode.Insert))
        {
            // Test objects are grouped under a GameObject named root, found by name or created,
            // and parented to this manager.
            GameObject rootObj = GameObject.Find("root");
            rootObj = (rootObj != null) ? rootObj : new GameObject("root");
            rootObj.transform.SetParent(_tm);

            // Random.Range with int arguments excludes the upper bound, so the index stays within
            // testResources.
            int randResIndex = Random.Range(0, testResources.Count);
            GameObject resource = testResources[randResIndex];
            GameObject obj = CreateObject(resource, 0);
            testObjectList.Add(obj);
            obj.transform.SetParent(rootObj.transform);
            obj.transform.position = new Vector3(Random.Range(-5.0f, 5.0f), 0, 0);
        }

        if (Input.GetKeyDown(KeyCode.Delete))
        {
            if (testObjectList.Count > 0)
            {
                // Takes the most recently created test object and returns it through DestroyObject
                // instead of destroying it.
                GameObject obj = testObjectList[testObjectList.Count - 1];
                testObjectList.Remove(obj);
                DestroyObject(obj);
            }
        }

        // Every 200th frame the newest test object is hidden, lifted and returned to the pool, and
        // every 300th frame a new one is created, so frame 600 does both.
        if (Time.frameCount % 200 == 0)
        {
            if (testObjectList.Count > 0)
            {
                GameObject obj = testObjectList[testObjectList.Count - 1];
                obj.transform.position = Vector3.up * 20.0f;
                obj.SetActive(false);
                testObjectList.Remove(obj);
                DestroyObject(obj);
            }
        }

        if (Time.frameCount % 300 == 0)
        {
            GameObject rootObj = GameObject.Find("root");
            rootObj = (rootObj != null) ? rootObj : new GameObject("root");
            rootObj.transform.SetParent(_tm);

            int randResIndex = Random.Range(0, testResources.Count);
            GameObject resource = testResources[randResIndex];
            GameObject obj = CreateObject(resource, 0);
            testObjectList.Add(obj);
            obj.transform.SetParent(rootObj.transform);
            obj.transform.position = new Vector3(Random.Range(-5.0f, 5.0f), 0, 0);
        }
	}

    void OnDestroy()
    {
    }

    private void CreateImmediateObject(GameObject resource, PoolObject poolObject)
    {
    }

    private void CreateDelayObject(GameObject resource, PoolObject poolObject)
    {
    }

    public GameObject CreateObject(GameObject resource, uint objectId, PoolObject pool_object = null)
    {
        LogMgr.Log(LogEnum.Default, "<color=cyan>PoolObjectManager CreateObject( {0} ), ObjectID ( {1} ) </color>", resource.name, objectId);

        GameObject go = null;
        // Without a PoolObject argument the lookup uses the Immediate pool and the resource's own
        // name, matching what the fallback below writes onto fresh instances.
        PoolObjectType poolType = (pool_object == null) ? PoolObjectType.Immediate : pool_object.property.poolType;
        string resourceName = (pool_object == null) ? resource.name : pool_object.property.resourceName;

        // A pooled object is taken out of its queue and reactivated; it keeps its parent.
        go = FindObject(poolType, objectId, resourceName);
        if (go != null)
        {
            go.SetActive(true);
            return go;
        }

        {
            // Instantiate names the copy after the resource with (Clone) appended, so resourceName
            // is taken from resource.name rather than go.name. For a resource named Orc, the clone
            // is Orc(Clone) but its property reads Orc, so a later CreateObject of Orc finds it in
            // the queue.
            go = Instantiate(resource) as GameObject;

            // A prefab that already carries PoolObject keeps its serialized property, so its pool
            // type may be Fast and its id is not set to objectId.
            if (go.GetComponent<PoolObject>() == null)
            {
                PoolObject poolObject = go.AddComponent<PoolObject>();
                poolObject.property = new PoolObjectProperty();
                poolObject.property.poolType = PoolObjectType.Immediate;
                poolObject.property.id = objectId;
                poolObject.property.resourceName = resource.name;
                poolObject.property.lifeTime = 1000;
            }
        }

        return go;
    }


    public void DestroyObject(GameObject go)
    {
        // Objects without a PoolObject component are left untouched, neither deactivated nor
        // queued.
        PoolObject poolObj = go.GetComponent<PoolObject>();
        if (poolObj == null)
            return;

        LogMgr.Log(LogEnum.Default, "<color=yellow>PoolObjectManager DestroyObject( {0} ) ObjectID ( {1} )</color>", go.name, poolObj.property.id);

        PoolObjectProperty property = poolObj.property;
        int poolSize = 0;
        Transform node = null;
        Queue<GameObject> pool = null;
        // The pool type decides which queue receives the object and which node becomes its parent.
        switch (property.poolType)
        {
            case PoolObjectType.Immediate:
                pool = immediatePool;
                node = immediateNode;
                poolSize = immediatePoolSize;
                break;
            case PoolObjectType.Fast:
                pool = fastPool;
                node = fastNode;
                poolSize = fastPoolSize;
                break;
        }

        // The object is deactivated; poolSize is worked out but no cap is applied.
        go.SetActive(false);
        // SetParent keeps the world position, and the next line then resets it to the world
        // origin.
        go.transform.SetParent(node);
        go.transform.position = Vector3.zero;
        pool.Enqueue(poolObj.gameObject);
    }

    GameObject FindObject(PoolObjectType poolType, uint objectId, string resourceName)
    {
        Queue<GameObject> pool = null;
        switch (poolType)
        {
            case PoolObjectType.Immediate:
                pool = immediatePool;
                break;
            case PoolObjectType.Fast:
                pool = fastPool;
                break;
        }

        GameObject pooledObj = null;
        // Both passes walk a snapshot array, so the queue is not changed while it is being
        // searched.
        GameObject[] objList = pool.ToArray();
        foreach (GameObject go in objList)
        {
            PoolObject poolObj = go.GetComponent<PoolObject>();
            if (poolObj == null)
                continue;

            // A match on both id and resource name wins over a name-only match.
            if (poolObj.property.id == objectId && poolObj.property.resourceName == resourceName)
            {
                pooledObj = go;
                LogMgr.Log(LogEnum.Default, "<color=green>PoolObjectManager FindObject( {0} ) </color>", objectId);
                break;
            }
        }
        if (pooledObj == null)
        {
            foreach (GameObject go in objList)
            {
                PoolObject poolObj = go.GetComponent<PoolObject>();
                if (poolObj == null)
                    continue;

                // As a fallback, any queued object from the same resource is reused and relabeled
                // with the requested id, so a later exact lookup for that id hits it.
                if (poolObj.property.resourceName == resourceName)
                {
                    poolObj.property.id = objectId;
                    pooledObj = go;
                    LogMgr.Log(LogEnum.Default, "<color=green>PoolObjectManager FindObject( {0} ) </color>", resourceName);
                    break;
                }
            }
        }

        if (pooledObj != null)
        {
            // Removes the chosen object by cycling the queue once and re-enqueueing every other
            // element, which keeps their order: a queue of A, B, C with B chosen leaves A, C.
            int count = pool.Count;
            for (int i = 0; i < count; i++)
            {
                GameObject queued = pool.Dequeue();
                if (queued != pooledObj)
                    pool.Enqueue(queued);
            }
        }

        return pooledObj;
    }
}
