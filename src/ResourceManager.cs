/*
 * Caches prefabs loaded through RENNOTIA.AssetBundleManager so that repeated requests skip the
 * load. ResourceLoad keeps one entry per key in a separate static dictionary for each pool type,
 * and ResourceLoad_CharacterSkillPool stores a parent prefab together with its effect prefabs.
 * LoadResource instantiates from a path-keyed cache. Skill and monster entries age out: each
 * ResourceLoad hit resets an entry's counter, and every five seconds in the Lobby or
 * StageSelectTemp4 scene DeletePool counts it down and drops expired entries.
 */
using UnityEngine;
using System.Collections.Generic;

public class ResourceManager : MonoBehaviour{

	//**********************
	//싱글톤
	//**********************
	private static ResourceManager instance_;
	
	/// <summary>
	/// Returns the existing component, searching the scene while none is stored, and otherwise
	/// builds a new GameObject named ResourceManager to hold one.
	/// </summary>
	public static ResourceManager instance{
		get{
			if(instance_ == null){
				instance_ = FindObjectOfType<ResourceManager>();
				if(instance_ == null){
					var obj = new GameObject();
					obj.name = "ResourceManager";
					
					instance_ = obj.gameObject.AddComponent<ResourceManager>();
				}
			}
			return instance_;
		}
	}

	//**********************
	private static Dictionary<int, PoolClass> dic_MonsterPool = new Dictionary<int, PoolClass>();						// Monster Object Pool Save
	private static Dictionary<int, PoolClass> dic_skillPool = new Dictionary<int, PoolClass>();							// Alliance Skill Object Pool Save
	/// <summary>
	/// Keys are unique only within one dictionary, so the same int can name different prefabs in
	/// different pool types.
	/// </summary>
	private static Dictionary<int, PoolClass> dic_EffectPool = new Dictionary<int, PoolClass>();						
	private static Dictionary<int, PoolClass> dic_GadgetPool = new Dictionary<int, PoolClass>();						
	private static Dictionary<int, PoolClass> dic_VehiclePool = new Dictionary<int, PoolClass>();						
	private static Dictionary<int, PoolClass> dic_Character = new Dictionary<int, PoolClass>();						
	//**********************
	private static Dictionary<string, GameObject> dic_prefabs = new Dictionary<string, GameObject>();

	void Awake(){
		// Any extra copy destroys its whole GameObject, so only the resolved instance survives,
		// and that one is kept across scene loads.
		if(this != instance){
			Destroy(gameObject);
			return;
		}

 		DontDestroyOnLoad(transform.gameObject);	
	}

	// Use this for initialization
	void Start () {
	}
	
	private float PoolCheckTime;
	/// <summary>
	/// Value an entry's age counter is reset to on load or hit; with 1, an untouched entry survives
	/// one DeletePool pass and is removed on the second.
	/// </summary>
	private float AddTime = 1;
	// Update is called once per frame
	void Update () {
		// Pressing the 0 key unloads assets that nothing references.
		if(Input.GetKeyDown(KeyCode.Alpha0)){
			Resources.UnloadUnusedAssets();
		}

		// The timer fires every five seconds of frame time and resets either way, but pools are
		// trimmed only while one of these two scenes is loaded.
		if( PoolCheckTime >= 5.0f ){
			if( CommonMethod.GetCurrentSceneName().Equals("Lobby", System.StringComparison.OrdinalIgnoreCase) || 
				CommonMethod.GetCurrentSceneName().Equals("StageSelectTemp4", System.StringComparison.OrdinalIgnoreCase)){
				DeletePool();
			}
			PoolCheckTime = 0;
		}else{
			PoolCheckTime += Time.deltaTime;
		}
	}
	
	/// <summary>
	/// A cached key is returned as it is, ignoring prefabnames and leaving its counter alone.
	/// Otherwise every listed effect prefab is loaded, skipping names equal to "0", and stored with
	/// the shared ParentSkillObject prefab as the instance root.
	/// </summary>
	public PoolClass ResourceLoad_CharacterSkillPool(E_PoolType resourcetype, int _key, List<string> prefabnames ){
		if( dic_skillPool.ContainsKey(_key) )
			return dic_skillPool[_key];
		
		List<GameObject> list_fxs = new List<GameObject>();
		for( int fxCount = 0 ; fxCount < prefabnames.Count ; fxCount++ ){
			if( prefabnames[fxCount] == "0" ) continue;
			var prefab_ = RENNOTIA.AssetBundleManager.instance.Load(prefabnames[fxCount]) as GameObject;
			// One failed load aborts the whole entry, so nothing is cached and the next call
			// retries every load.
			if ( prefab_ == null ) return null;
			
			list_fxs.Add(prefab_);
		}
		var dummyPrafab = RENNOTIA.AssetBundleManager.instance.Load("Prefabs/Skill/ParentSkillObject") as GameObject;

		PoolClass poolobj = new PoolClass();
		poolobj._object = dummyPrafab;	//꼭 더미를 한번 복사해 주는것
		poolobj._fxChilds = list_fxs;
		poolobj._time = AddTime;
		
		dic_skillPool.Add(_key, poolobj);
		
		return dic_skillPool[_key];
	}

	/// <summary>
	/// The key must already be in dic_skillPool, because the dictionary indexer throws for a
	/// missing key. A prefab that fails to load is returned as null and not added.
	/// </summary>
	public GameObject ResourceAdd_CharacterSkillfx( int _key, string prefabname ){
		GameObject prefab_ = null;
		if( dic_skillPool[_key] != null ){
			prefab_ = RENNOTIA.AssetBundleManager.instance.Load(prefabname) as GameObject;
			if ( prefab_ != null ){
				dic_skillPool[_key]._fxChilds.Add(prefab_);
			}
		}
		return prefab_;
	}

	/// <summary>
	/// Each case does the same on its own dictionary. A hit returns the cached prefab and resets
	/// its counter, while a miss loads the prefab, caches it only on success and logs the name
	/// otherwise. A type with no case returns null. TYPE_SKILL shares dic_skillPool with
	/// ResourceLoad_CharacterSkillPool, so whichever caches a key first decides the entry both see.
	/// </summary>
	public GameObject ResourceLoad( E_PoolType resourcetype, int _key, string prefabname ){
		GameObject TempObject = null;

		switch(resourcetype){
			case E_PoolType.TYPE_SKILL:
				if( dic_skillPool.ContainsKey(_key) ){
					TempObject = dic_skillPool[_key]._object;
					dic_skillPool[_key]._time = AddTime;
				}else{
					TempObject = RENNOTIA.AssetBundleManager.instance.Load(prefabname) as GameObject;
					if (TempObject) {
						PoolClass poolobj = new PoolClass();
						poolobj._object = TempObject;
						poolobj._time = AddTime;
						
						dic_skillPool.Add(_key, poolobj);	
					}else{
						LogMgr.LogError(LogEnum.Default, "NO SKILL PREFAPS NAME : {0}", prefabname);
					}
				}
				break;
			case E_PoolType.TYPE_MONSTER:
				if( dic_MonsterPool.ContainsKey(_key) ){
					TempObject = dic_MonsterPool[_key]._object;
					dic_MonsterPool[_key]._time = AddTime;
				}else{
					TempObject = RENNOTIA.AssetBundleManager.instance.Load(prefabname) as GameObject;
					if (TempObject) {
						PoolClass poolobj = new PoolClass();
						poolobj._object = TempObject;
						poolobj._time = AddTime;
						
						dic_MonsterPool.Add(_key, poolobj);
					}else{
						LogMgr.LogError(LogEnum.Default, "NO MONSTER PREFAPS NAME : {0}", prefabname);
					}
				}
				break;			
			case E_PoolType.TYPE_STATEEFFECT:
				if( dic_EffectPool.ContainsKey(_key) ){
					TempObject = dic_EffectPool[_key]._object;
					dic_EffectPool[_key]._time = AddTime;
				}else{
					TempObject = RENNOTIA.AssetBundleManager.instance.Load(prefabname) as GameObject;
					if (TempObject) {
						PoolClass poolobj = new PoolClass();
						poolobj._object = TempObject;
						poolobj._time = AddTime;					
						dic_EffectPool.Add(_key, poolobj);
					}else{
						LogMgr.LogError(LogEnum.Default, "NO EFFEECT PREFAPS NAME : {0}", prefabname);
					}
				}
				break;
			case E_PoolType.TYPE_GADGET:
				if( dic_GadgetPool.ContainsKey(_key) ){
					TempObject = dic_GadgetPool[_key]._object;
					dic_GadgetPool[_key]._time = AddTime;
				}else{
					TempObject = RENNOTIA.AssetBundleManager.instance.Load(prefabname) as GameObject;
					if (TempObject) {
						PoolClass poolobj = new PoolClass();
						poolobj._object = TempObject;
						poolobj._time = AddTime;
						
						dic_GadgetPool.Add(_key, poolobj);
					}else{
						LogMgr.LogError(LogEnum.Default, "NO GADGET PREFAPS NAME : {0}", prefabname);
					}
				}
				break;
			case E_PoolType.TYPE_VEHICLE:
				if( dic_VehiclePool.ContainsKey(_key) ){
					TempObject = dic_VehiclePool[_key]._object;
					dic_VehiclePool[_key]._time = AddTime;
				}else{
					TempObject = RENNOTIA.AssetBundleManager.instance.Load(prefabname) as GameObject;
					if (TempObject) {
						PoolClass poolobj = new PoolClass();
						poolobj._object = TempObject;
						poolobj._time = AddTime;
						
						dic_VehiclePool.Add(_key, poolobj);
					}else{
						LogMgr.LogError(LogEnum.Default, "NO VEHICLE PREFAPS NAME : {0}", prefabname);
					}
				}
				break;
			case E_PoolType.TYPE_CHARACTER:
				if( dic_Character.ContainsKey(_key) ){
					TempObject = dic_Character[_key]._object;
					dic_Character[_key]._time = AddTime;
				}else{
					TempObject = RENNOTIA.AssetBundleManager.instance.Load(prefabname) as GameObject;
					if (TempObject) {
						PoolClass poolobj = new PoolClass();
						poolobj._object = TempObject;
						poolobj._time = AddTime;

						dic_Character.Add(_key, poolobj);
					}else{
						LogMgr.LogError(LogEnum.Default, "NO CHARACTER PREFAPS NAME : {0}", prefabname);
					}
				}

				break;			
		}
		return TempObject;
	}

	/// <summary>
	/// Ages only the skill and monster pools. For example, an entry at 1 drops to 0 on one pass and
	/// is removed on the next, unless ResourceLoad resets it in between.
	/// </summary>
	public void DeletePool(){
		Dictionary<int , PoolClass>.Enumerator enumerator =  dic_skillPool.GetEnumerator();
		List<int> list_keys = new List<int>();
		
		while( enumerator.MoveNext() ){
			if( enumerator.Current.Value._time <= 0 ){
				list_keys.Add(enumerator.Current.Key);
			}else{
				enumerator.Current.Value._time--;
			}
		}
		
		// Removal waits until enumeration ends because changing a dictionary while enumerating it
		// makes MoveNext throw.
		for( int i = 0 ; i < list_keys.Count ; i++ ){
			dic_skillPool.Remove(list_keys[i]);
		}
		// The key list is reused for the monster pool, so it must be emptied first.
		list_keys.Clear();

		enumerator =  dic_MonsterPool.GetEnumerator();
		while( enumerator.MoveNext() ){
			if( enumerator.Current.Value._time <= 0 ){
				list_keys.Add(enumerator.Current.Key);
			}else{
				enumerator.Current.Value._time--;
			}
		}
		
		for( int i = 0 ; i < list_keys.Count ; i++ ){
			dic_MonsterPool.Remove(list_keys[i]);
		}
	}

	/// <summary>
	/// Empties five pool dictionaries regardless of age; dic_Character and the path cache are left
	/// as they are.
	/// </summary>
	public void AllDeletePool(){
		dic_MonsterPool.Clear();
		dic_skillPool.Clear();
		dic_EffectPool.Clear();
		dic_GadgetPool.Clear();
		dic_VehiclePool.Clear();
	}

	/// <summary>
	/// Loaded prefabs are kept by path until ClearRes. Failed loads are logged and not cached, so
	/// they are retried on the next call.
	/// </summary>
	GameObject LoadPrefabWithAssets(string path)
	{
		if(dic_prefabs.ContainsKey(path))
			return dic_prefabs[path];

		var obj = RENNOTIA.AssetBundleManager.instance.Load(path) as GameObject;
		if(obj != null)
		{
			dic_prefabs.Add(path, obj);
			return obj;
		}
		else
		{
			LogMgr.Log(LogEnum.Default, "ResourceManager - LoadPrefabWithAssets - Prefab Load Failed : {0}", path);
		}
		
		return null;
	}
	
	/// <summary>
	/// Each call returns a separate new scene object copied from the cached prefab, or null if the
	/// prefab could not be loaded.
	/// </summary>
	public GameObject LoadResource(string path){
		
		LogMgr.Log(LogEnum.Default, "ResourceManager LoadResource : {0}", path);
		GameObject prefab = LoadPrefabWithAssets(path);
		if(prefab != null)
		{
			GameObject go = GameObject.Instantiate(prefab) as GameObject;
			
			if(go != null)
			{
				return go;
			}
		}
		else
		{	
			LogMgr.Log(LogEnum.Default, "ResourceManager - LoadPrefabWithAssets - Prefab Load Failed : {0}", path);
		}
		
		return null;
	}

	/// <summary>
	/// The path cache is cleared first so that its references no longer hold prefabs when unused
	/// assets are unloaded.
	/// </summary>
	public void ClearRes(){
		dic_prefabs.Clear();
		Resources.UnloadUnusedAssets();
	}
}
