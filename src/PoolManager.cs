/*
 * Keeps one queue of inactive GameObjects per E_PoolObjectType, built in Awake from the
 * inspector-filled objectPool list. Fetch hands out a queued object, or instantiates the
 * configured prefab when that type's queue is empty. Release deactivates an object and queues it
 * for the next Fetch of its type. In the scene types listed in Awake nothing is set up, so
 * instance stays unassigned and every Fetch on this component returns null.
 */
using System.Collections.Generic;
using UnityEngine;

public class PoolManager : MonoBehaviour {

	[System.Serializable]
	public class PoolObjectInfo
	{
		public E_PoolObjectType	 type;
		public GameObject obj;
		public int count;
	}

	/// <summary>
	/// Compares types by enum value and hashes by the enum's integer value, for the dictionary
	/// below.
	/// </summary>
	private class PoolObjectComplare : IEqualityComparer<E_PoolObjectType>
	{
		public bool Equals(E_PoolObjectType a, E_PoolObjectType b)
		{
            return a == b;
        }

		public int GetHashCode(E_PoolObjectType obj)
		{
            return (int)obj;
        }
	}

	public List<PoolObjectInfo>	objectPool;
	Dictionary<E_PoolObjectType, Queue<GameObject>> dic_objectPool = new Dictionary<E_PoolObjectType, Queue<GameObject>>(new PoolObjectComplare());

	public static PoolManager instance { get; set; }

	void Awake()
	{
		E_SceneType now_scene = GlobalUtil.GetApplicationLoaded_SceneType();
		// Returning here leaves dic_objectPool empty, which also makes OnDestroy skip its draining
		// loop.
		if ( now_scene == E_SceneType.GUILDLOBBY ||now_scene == E_SceneType.GUILD || now_scene == E_SceneType.LOBBY || now_scene == E_SceneType.BASE )
		{
			return;
		}

		instance = this;
		GameObject pool_object = new GameObject();
		pool_object.name = "Pool_Object";

		for ( int i = 0; i < objectPool.Count; ++i )
		{
			PoolObjectInfo info = objectPool[i];
			if ( info == null )
				continue;

            Queue<GameObject> queue = new Queue<GameObject>();

            GameObject root_object = new GameObject();
            root_object.name = "Pool_Object_" + info.obj.name;
            root_object.transform.parent = pool_object.transform;

			// Each entry's type must be unique, because Dictionary.Add throws on a repeated key.
			dic_objectPool.Add(info.type, queue);
        }
	}

	void OnDestroy()
	{
		if ( dic_objectPool.Count != 0 )
		{
			for ( int i = 0; i < objectPool.Count; ++i )
			{
				PoolObjectInfo info = objectPool[i];
				if ( info == null )
					continue;

				// Only objects sitting in a queue are destroyed here; objects handed out by Fetch
				// and not released are not tracked.
				while ( dic_objectPool[info.type].Count > 0 )
				{
					GameObject obj = dic_objectPool[info.type].Dequeue();
					Destroy( obj );
					obj = null;
				}
			}
		}
		Destroy(GameObject.Find("Pool_Object"));

		instance = null;
	}

	public GameObject Fetch( E_PoolObjectType objectType )
	{
		return Fetch( objectType, Vector3.zero, Quaternion.identity );
	}

	public GameObject Fetch( E_PoolObjectType objectType, Vector3 pos, Quaternion rot )
	{
		if ( !dic_objectPool.ContainsKey( objectType ) )
			return null;

		Queue<GameObject> queue = dic_objectPool[objectType];

		GameObject obj = null;
		if ( queue.Count <= 0 )
		{
			PoolObjectInfo info = null;
			//find obj
            for (int i = 0; i < objectPool.Count; ++i)
            {
                // There is no break, so when several entries share a type, the last one supplies
                // the prefab.
                if (objectPool[i].type == objectType)
                {
					info = objectPool[i];
                }
            }

			if (info == null)
			{
				return null;
			}

			obj = Instantiate( info.obj, pos, rot );
            obj.SetActive(true);
        }
        else
        {
            obj = queue.Dequeue();
            obj.transform.position = pos;
            obj.transform.rotation = rot;
            obj.SetActive(true);
        }

        return obj;
	}

	public void Release( E_PoolObjectType objectType, GameObject obj )
	{
		if ( obj == null )
			return;

		obj.SetActive( false );

		if ( !dic_objectPool.ContainsKey( objectType ) )
		{
			// A type not configured in objectPool gets a queue on its first Release, so later
			// Fetch calls for it reuse released objects.
			dic_objectPool.Add( objectType, new Queue<GameObject>() );
		}

		dic_objectPool[objectType].Enqueue( obj );
	}
}
