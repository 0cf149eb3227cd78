/*
 * Keeps per-type free lists of reusable objects in one static dictionary keyed by the type's
 * simple name. CreateObject hands back the most recently released instance or makes a new one, and
 * ReleaseObject puts one back, so both calls of a pair must use the same T.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public static class MemoryPool {

	private static Dictionary<string, List<object>> objects = new Dictionary<string, List<object>>();

	
	public static T CreateObject<T>() where T : class, new() {
        
        List<object> object_list;

		Type type = typeof(T);

		// Creating the empty list here is what lets a later ReleaseObject with this T be accepted
		// rather than logged as an error.
		if ( objects.ContainsKey(type.Name) ) {

            object_list = objects[type.Name];
		}
		else {

            object_list = new List<object>();
			objects.Add(type.Name, object_list);
		}

        T return_object;

        if (object_list.Count > 0)
        {
            return_object = object_list[object_list.Count - 1] as T;
            object_list.Remove(return_object);
        }
        else
        {
            return_object = new T();
        }
		
		return return_object;
	}

	public static GameObject CreateObject<T>( UnityEngine.Object prefab_ ) where T : class, new() {

        if (prefab_ == null)
        {
            return null;
        }

        Type type = typeof( T );
		GameObject return_object;

		List<object> object_list;
		if ( objects.ContainsKey(type.Name) ) {

			object_list = objects[type.Name];
		}
		else {
			object_list = new List<object>();
			objects.Add(type.Name, object_list);
		}

		// The list is chosen by T alone, so a pooled GameObject comes back whatever prefab is
		// passed; prefab_ is instantiated only when the list is empty.
		if ( object_list.Count > 0 ) {

			return_object = object_list[object_list.Count - 1] as GameObject;
			object_list.Remove( return_object );
		}
		else {
			return_object = UnityEngine.Object.Instantiate(prefab_) as GameObject;
		}
		return_object.SetActive( true );
		
		return return_object;
	}

	public static void ReleaseObject<T>(object release_object_) {

		Type type = typeof(T);

		if (!objects.ContainsKey(type.Name)) {
            LogMgr.LogError(LogEnum.Default, "List that put the releasing object don't exist");
			return;
		}

		// Rejecting a duplicate keeps one instance from being handed to two callers later.
		if ( objects[type.Name].Contains( release_object_ ) == true ) {
            LogMgr.LogError(LogEnum.Default, "Releasing object is aleady exist in the list");
			return;
		}

		GameObject game_object = release_object_ as GameObject;
		if (game_object != null)
		{
			game_object.SetActive( false );
		}

		objects[ type.Name ].Add( release_object_ );
        release_object_ = null;
    }
}
