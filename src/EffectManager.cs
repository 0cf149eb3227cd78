/*
 * Keeps a queue of inactive, pre-instantiated effect GameObjects for each EffectType and hands
 * them out at a given position and rotation, restarting their particle systems. Each one goes back
 * to its queue on an explicit Release, or when a coroutine has waited out the effect's duration.
 * Awake builds pools from the inspector list, then appends a fixed list of path-only entries whose
 * prefabs are loaded lazily by SetEffetPool on first use. String overloads turn a name into an
 * EffectType through mapping_path_to_effecttype, which is filled from prefab names and from the
 * last segment of PathName. The static instance exists only between Awake and OnDestroy, so
 * callers must not use it outside that window.
 */
#define ENABLE_LOGS2

using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using RENNOTIA;

/// <summary>
/// Pool & Fetch & Release- [Effect]
/// 
/// Pool에 넣은 이펙트를 Release 시 자동으로 관리합니다
/// 현재 풀링과 동시에 사용 된 이펙트들을 볼수 있게 public으로 제작
/// 외부 접근을 막으려면 코드를 재수정 해야 합니다
/// </summary>
public class EffectManager : MonoBehaviour
{
    #region // Singleton
    /// <summary>
    /// Set in Awake and cleared in OnDestroy; if another EffectManager wakes later, it overwrites
    /// this reference.
    /// </summary>
    public static EffectManager instance;
    #endregion

    /// <summary>
    /// Scene root named "Pool_Effects" that holds one "Pool_&lt;name&gt;" subfolder per pool; the
    /// string Fetch and SetEffetPool recreate it if it is null.
    /// </summary>
    GameObject folderParent;

    /// <summary>
    /// Entries are looked up by the first one whose effectType matches. AddMonsterEffectPoolList
    /// appends to this list during Awake, so it must already exist at that point.
    /// </summary>
    public List<EffectPool> effectPools;
    /// <summary>
    /// Inactive instances per type. A type is added here only together with its dic_active_effect
    /// list, so both dictionaries always hold the same keys. A queue grows when Fetch has to create
    /// an extra instance, because Release enqueues every released object.
    /// </summary>
    Dictionary<EffectType, Queue<GameObject>> dic_effectPool = new Dictionary<EffectType, Queue<GameObject>>(new EffectTypeCompare());
    /// <summary>
    /// Maps a name string to a type. Keys are prefab names (from Mapping and SetEffetPool) or names
    /// that matched the last PathName segment. The first mapping for a key is kept.
    /// </summary>
    Dictionary<string, EffectType> mapping_path_to_effecttype = new Dictionary<string, EffectType>();
    /// <summary>
    /// Instances currently handed out. Release only accepts objects listed here, so releasing the
    /// same object twice does nothing the second time.
    /// </summary>
    public Dictionary<EffectType, List<GameObject>> dic_active_effect = new Dictionary<EffectType, List<GameObject>>(new EffectTypeCompare());
    /// <summary>
    /// The pending auto-release coroutine for each handed-out instance, so a manual Release can
    /// stop it before the object is reused.
    /// </summary>
    Dictionary<GameObject, Coroutine> autoReleaseRoutines = new Dictionary<GameObject, Coroutine>();

    /// <summary>
    /// instance 등록, 풀링
    /// </summary>
    #region // UnityEngine Message
    private void Awake()
    {
        instance = this;

        folderParent = new GameObject();
        folderParent.name = "Pool_Effects";

        // The appended entries have effect == null, so the loop below skips them; their pools are
        // built later by SetEffetPool when first requested.
        AddMonsterEffectPoolList();

        // For every entry that has a prefab, creates count inactive copies under "Pool_<prefab
        // name>".
        for (int e = 0; e < effectPools.Count; ++e)
        {
            if(effectPools[e].effect == null)
            {
                continue;
            }

            Queue<GameObject> q = new Queue<GameObject>();
            GameObject subFolder = new GameObject();
            subFolder.name = "Pool_" + effectPools[e].effect.name;
            subFolder.transform.parent = folderParent.transform;

            for (int i = 0; i < effectPools[e].count; ++i)
            {
                GameObject go = Instantiate<GameObject>(effectPools[e].effect);
                if(go != null)
                {
                    q.Enqueue(go);
                    go.SetActive(false);
                     go.transform.parent = subFolder.transform;
                }
                
            }

            // Only the first entry with a given type registers its queue; copies created for a
            // later entry with the same type are not placed in any queue.
            if (dic_effectPool.ContainsKey(effectPools[e].effectType) == false)
            {
                dic_effectPool.Add(effectPools[e].effectType, q);
                dic_active_effect.Add(effectPools[e].effectType, new List<GameObject>());
            }
        }

        // Runs after the pools are built, so each loaded prefab's name resolves to its type.
        Mapping();
    }

    private void OnDestroy()
    {
        // Drops the prefab reference on every entry and empties the queues and both dictionaries,
        // then clears instance so later callers see null.
        for (int e = 0; e < effectPools.Count; ++e)
        {
            effectPools[e].effect = null;
            if (dic_effectPool.ContainsKey(effectPools[e].effectType) == true)
            {
                for (int i = 0; i < dic_effectPool[effectPools[e].effectType].Count; ++i)
                {
                    GameObject empty_go = dic_effectPool[effectPools[e].effectType].Dequeue();
                    empty_go = null;
                    Destroy(empty_go);
                }
                dic_effectPool[effectPools[e].effectType].Clear();
            }
        }
        dic_effectPool.Clear();
        dic_active_effect.Clear();

        instance = null;
    }
    #endregion

    /// <summary>
    /// Every entry here has a count of 1 and no prefab, only a backslash-separated PathName;
    /// PoolGetEffectType splits on that separator, so the last segment (for example
    /// "FX_Mob_ATK001") is the name string callers can pass.
    /// </summary>
    private void AddMonsterEffectPoolList()
    {   // 이펙트 추가 시 리스트에 추가 해줍니다 (이펙트 명 이별 수정 불필요)
        string rootPath = "Prefabs\\Effect\\";
        effectPools.Add(new EffectPool(EffectType.MOB_CLOUD_DEMIGOD_ATK001_BLAST, null, rootPath + "Fx_Mob_Cloud_Demigod_ATK001_blast", 1));
        effectPools.Add(new EffectPool(EffectType.MOB_CLOUD_DEMIGOD_ATK001_PROJECTILE, null, rootPath + "Fx_Mob_Cloud_Demigod_ATK001_projectile", 1));
        effectPools.Add(new EffectPool(EffectType.MOB_CLOUD_DEMIGOD_SKILL001, null, rootPath + "Fx_Mob_Cloud_Demigod_Skill001", 1));
        effectPools.Add(new EffectPool(EffectType.MOB_CLOUD_DEMIGOD_SKILL002, null, rootPath + "Fx_Mob_Cloud_Demigod_Skill002", 1));

        effectPools.Add(new EffectPool(EffectType.MOB_BIGMOUTH_ATK001, null, rootPath + "Fx_Mob_BigMouth_ATK001", 1));
        effectPools.Add(new EffectPool(EffectType.MOB_BIGMOUTH_SKILL001, null, rootPath + "Fx_Mob_BigMouth_SKill001", 1));

        effectPools.Add(new EffectPool(EffectType.MOB_SCARAB_ATK001, null, rootPath + "FX_Mob_Scarab_ATK001", 1));
        effectPools.Add(new EffectPool(EffectType.MOB_SCARAB_SKILL001, null, rootPath + "FX_Mob_Scarab_Skill001", 1));

        effectPools.Add(new EffectPool(EffectType.MOB_TWINOGRE_ATK001, null, rootPath + "Fx_Mob_TwinOgre_ATK001", 1));
        effectPools.Add(new EffectPool(EffectType.MOB_TWINOGRE_SKILL001, null, rootPath + "Fx_Mob_TwinOgre_SKill001", 1));

        effectPools.Add(new EffectPool(EffectType.MOB_MIRROR_ATK001, null, rootPath + "Fx_Mob_Mirror_ATK001", 1));
        effectPools.Add(new EffectPool(EffectType.MOB_MIRROR_SKILL001, null, rootPath + "Fx_Mob_Mirror_SKill001", 1));

        effectPools.Add(new EffectPool(EffectType.MOB_FLYING_HEAD_ATK001, null, rootPath + "FX_Mob_Flying_Head_ATK001", 1));
        effectPools.Add(new EffectPool(EffectType.MOB_FLYING_HEAD_SKILL001, null, rootPath + "FX_Mob_Flying_Head_Skill001", 1));
        effectPools.Add(new EffectPool(EffectType.MOB_FLYING_HEAD_SKILL002, null, rootPath + "FX_Mob_Flying_Head_Skill002", 1));

        effectPools.Add(new EffectPool(EffectType.MOB_BIGGOATBLUNT_ATK001, null, rootPath + "FX_Mob_Biggoatblunt_ATK001", 1));
        effectPools.Add(new EffectPool(EffectType.MOB_BIGGOATBLUNT_SKILL001, null, rootPath + "FX_Mob_Biggoatblunt_Skill001", 1));

        effectPools.Add(new EffectPool(EffectType.MOB_SKCASTER_ATK001, null, rootPath + "FX_Mob_SkCaster_ATK001", 1));
        effectPools.Add(new EffectPool(EffectType.MOB_SKCASTER_ATK001_PROJECTILE, null, rootPath + "FX_Mob_SkCaster_ATK001_Projectile", 1));
        effectPools.Add(new EffectPool(EffectType.MOB_SKCASTER_SKILL001, null, rootPath + "FX_Mob_SkCaster_Skill001", 1));

        effectPools.Add(new EffectPool(EffectType.MOB_BRIGAND_ATK001, null, rootPath + "Fx_Mob_brigand_ATK001", 1));
        effectPools.Add(new EffectPool(EffectType.MOB_BRIGAND_SKILL001, null, rootPath + "Fx_Mob_brigand_Skill001", 1));

        effectPools.Add(new EffectPool(EffectType.MOB_BANDIT_ATK001, null, rootPath + "Fx_Mob_bandit_ATK001", 1));
        effectPools.Add(new EffectPool(EffectType.MOB_BANDIT_SKILL001, null, rootPath + "Fx_Mob_bandit_SKill001", 1));

        effectPools.Add(new EffectPool(EffectType.MOB_SKAXER_ATK001, null, rootPath + "FX_Mob_SkAxer_ATK001", 1));
        effectPools.Add(new EffectPool(EffectType.MOB_SKAXER_SKILL001, null, rootPath + "FX_Mob_SkAxer_Skill001", 1));

        effectPools.Add(new EffectPool(EffectType.MOB_TREE_DEMIGOD_ATK001, null, rootPath + "Fx_Mob_Tree_Demigod_ATK001", 1));
        effectPools.Add(new EffectPool(EffectType.MOB_TREE_DEMIGOD_SKILL001, null, rootPath + "Fx_Mob_Tree_Demigod_SKill001", 1));
        effectPools.Add(new EffectPool(EffectType.MOB_TREE_DEMIGOD_SKILL002_CASTING, null, rootPath + "Fx_Mob_Tree_Demigod_SKill002_casting", 1));
        effectPools.Add(new EffectPool(EffectType.MOB_TREE_DEMIGOD_SKILL002_BLAST, null, rootPath + "Fx_Mob_Tree_Demigod_SKill002_blast", 1));

        effectPools.Add(new EffectPool(EffectType.MOB_BIGGOATSPEAR_ATK001, null, rootPath + "FX_Mob_Biggoatspear_ATK001", 1));
        effectPools.Add(new EffectPool(EffectType.MOB_BIGGOATSPEAR_SKILL001, null, rootPath + "FX_Mob_Biggoatspear_Skill001", 1));

        effectPools.Add(new EffectPool(EffectType.MOB_BIGGOATAXER_ATK001, null, rootPath + "FX_Mob_Biggoataxer_ATK001", 1));
        effectPools.Add(new EffectPool(EffectType.MOB_BIGGOATAXER_SKILL001, null, rootPath + "FX_Mob_Biggoataxer_Skill001", 1));

        effectPools.Add(new EffectPool(EffectType.MOB_GOLDGHOST_SKILL01_BODY, null, rootPath + "FX_Mob_goldghost_Skill01_Body", 1));
        effectPools.Add(new EffectPool(EffectType.MOB_GOLDGHOST_SKILL02_BODY, null, rootPath + "FX_Mob_goldghost_Skill02_Body", 1));

        effectPools.Add(new EffectPool(EffectType.MOB_RAIDER_ATK001, null, rootPath + "Fx_Mob_raider_ATK001", 1));
        effectPools.Add(new EffectPool(EffectType.MOB_RAIDER_SKILL001, null, rootPath + "Fx_Mob_raider_SKill001", 1));

        effectPools.Add(new EffectPool(EffectType.MOB_GUARDIAN03_ATK001, null, rootPath + "FX_Mob_Guardian03_Atk001", 1));
        effectPools.Add(new EffectPool(EffectType.MOB_GUARDIAN03_ATK002, null, rootPath + "FX_Mob_Guardian03_Atk002", 1));
        effectPools.Add(new EffectPool(EffectType.MOB_GUARDIAN03_SKILL001_BLAST, null, rootPath + "FX_Mob_Guardian03_Skill001_Blast", 1));
        effectPools.Add(new EffectPool(EffectType.MOB_GUARDIAN03_SKILL001_CASTING, null, rootPath + "FX_Mob_Guardian03_Skill001_Casting", 1));
        effectPools.Add(new EffectPool(EffectType.MOB_GUARDIAN03_SKILL002, null, rootPath + "FX_Mob_Guardian03_Skill002", 1));
        effectPools.Add(new EffectPool(EffectType.MOB_GUARDIAN03_SKILL003, null, rootPath + "FX_Mob_Guardian03_Skill003", 1));

        effectPools.Add(new EffectPool(EffectType.MOB_MASK_SKILL02_BODY, null, rootPath + "FX_Mob_mask_Skill02_Body", 1));

        effectPools.Add(new EffectPool(EffectType.MOB_ICE_SION_ATK001, null, rootPath + "Fx_Mob_Ice_Sion_ATK001", 1));
        effectPools.Add(new EffectPool(EffectType.MOB_SNOWDOG_ATK001, null, rootPath +"FX_Mob_Snowdog_ATK001", 1));
        effectPools.Add(new EffectPool(EffectType.MOB_SNOWDOG_SKILL001, null, rootPath + "FX_Mob_Snowdog_SKill001", 1));
        effectPools.Add(new EffectPool(EffectType.MOB_SNOWDOG_SKILL002, null, rootPath + "FX_Mob_Snowdog_SKill002", 1));

        effectPools.Add(new EffectPool(EffectType.MOB_BLACKWING_ATK001, null, rootPath + "Fx_Mob_BlackWing_ATK001", 1));
        effectPools.Add(new EffectPool(EffectType.MOB_BLACKWING_SKILL001, null, rootPath + "Fx_Mob_BlackWing_Skill001", 1));
        effectPools.Add(new EffectPool(EffectType.MOB_BLACKWING_SKILL002, null, rootPath + "Fx_Mob_BlackWing_Skill002", 1));

        effectPools.Add(new EffectPool(EffectType.MOB_COLOSSUS_ATK001, null, rootPath + "FX_Mob_Colossus_ATK001", 1));
        effectPools.Add(new EffectPool(EffectType.MOB_COLOSSUS_SKILL001, null, rootPath + "FX_Mob_Colossus_Skill001", 1));
        effectPools.Add(new EffectPool(EffectType.MOB_COLOSSUS_SKILL002, null, rootPath + "FX_Mob_Colossus_Skill002", 1));

        effectPools.Add(new EffectPool(EffectType.MOB_ICE_MAMMOTH_ATK01, null, rootPath + "Fx_Mob_Ice_Mammoth_ATK01", 1));
        effectPools.Add(new EffectPool(EffectType.MOB_ICE_MAMMOTH_SKILL001, null, rootPath + "Fx_Mob_Ice_Mammoth_SKill001", 1));
        effectPools.Add(new EffectPool(EffectType.MOB_ICE_MAMMOTH_SKILL002, null, rootPath + "Fx_Mob_Ice_Mammoth_SKill002", 1));

        effectPools.Add(new EffectPool(EffectType.MOB_CHIMERA_ATK001_CASTING, null, rootPath + "FX_Mob_Chimera_ATK001_Casting", 1));
        effectPools.Add(new EffectPool(EffectType.MOB_CHIMERA_ATK001_PROJECTILE, null, rootPath + "FX_Mob_Chimera_ATK001_Projectile", 1));
        effectPools.Add(new EffectPool(EffectType.MOB_CHIMERA_SKILL001, null, rootPath + "FX_Mob_Chimera_Skill001", 1));
        effectPools.Add(new EffectPool(EffectType.MOB_CHIMERA_SKILL002, null, rootPath + "FX_Mob_Chimera_Skill002", 1));

        effectPools.Add(new EffectPool(EffectType.MOB_ATK001, null, rootPath + "FX_Mob_ATK001", 1));
        effectPools.Add(new EffectPool(EffectType.MOB_ATK003, null, rootPath + "FX_Mob_ATK003", 1));
    }

    /// <summary>
    /// When the type has no pool yet, loads name_ through AssetBundleManager and builds a
    /// one-instance pool under "Pool_&lt;name_&gt;". It then records the prefab on the matching
    /// effectPools entry, or adds a new entry with count 1 and PathName name_. If the load returns
    /// null, it returns null without registering the type.
    /// </summary>
    public GameObject Fetch(EffectType effect_type_, string name_, Vector3 pos_, Quaternion rot_, bool is_auto_release_ = true)
    {
        if (dic_effectPool.ContainsKey(effect_type_) == false)
        {
            if(folderParent == null)
            {
                folderParent = new GameObject();
                folderParent.name = "Pool_Effects";
            }

            Queue<GameObject> q = new Queue<GameObject>();
            GameObject subFolder = new GameObject();

            GameObject go_ = AssetBundleManager.instance.Load(name_, false, false) as GameObject;
            if(go_ == null)
            {
                return null;
            }

            subFolder.name = "Pool_" + name_;
            subFolder.transform.parent = folderParent.transform;

            GameObject go = Instantiate<GameObject>(go_);
            if (go != null)
            {
                q.Enqueue(go);
                go.SetActive(false);
                go.transform.parent = subFolder.transform;
            }

            dic_effectPool.Add(effect_type_, q);
            dic_active_effect.Add(effect_type_, new List<GameObject>());

            EffectPool ep = effectPools.Find(pool => effect_type_ == pool.effectType);
            if (ep != null)
            {
                // An entry that already has a prefab keeps it; only an empty slot is filled with
                // the loaded asset.
                if(ep.effect == null)
                {
                    ep.effect = go_;
                }
            }
            else
            {
                ep = new EffectPool();
                ep.effect = go_;
                ep.effectType = effect_type_;
                ep.count = 1;
                ep.PathName = name_;
                effectPools.Add(ep);
            }
        }

        // The pool now exists, so the main overload fetches from it without calling SetEffetPool.
        return Fetch(effect_type_, pos_, rot_, is_auto_release_);
    }

    public GameObject Fetch(EffectType effectType, bool isAutoRelease = true)
    { // 위치 회전값이 없는 경우 원점에 생성
        return Fetch(effectType, Vector3.zero, Quaternion.identity, isAutoRelease);
    }

    public GameObject Fetch(string path_, bool isAutoRelease = true)
    { // 위치 회전값이 없는 경우 원점에 생성
        return Fetch(path_, Vector3.zero, Quaternion.identity, isAutoRelease);
    }

    /// <summary>
    /// Builds the pool through SetEffetPool when it is missing, then takes a queued instance or
    /// creates a new one. With count 1 and two effects live at once, the second is a fresh
    /// Instantiate; after both are released, the queue holds 2, so a pool grows to its peak
    /// concurrent use.
    /// </summary>
    public GameObject Fetch(EffectType effectType, Vector3 pos, Quaternion rot, bool isAutoRelease = true)
    {
        if (dic_effectPool.ContainsKey(effectType) == false)
        {
            if(SetEffetPool(effectType) == false)
            {
                return null;
            }
        }

        Queue<GameObject> q = dic_effectPool[effectType];
        GameObject go;

        if (q.Count <= 0)
        {
            EffectPool ep = effectPools.Find(pool => effectType == pool.effectType);
            if (ep == null)
            {
                return null;
            }

            go = Instantiate<GameObject>(ep.effect, pos, rot);
            go.SetActive(true);

            if (go != null)
            {
                string poolName = "Pool_" + ep.effect.name;
                // GameObject.Find matches active objects by name, and pool subfolders stay active.
                // If none is found, the new instance stays at the scene root.
                GameObject subFolder = GameObject.Find(poolName);
                if(subFolder != null)
                {
                    go.transform.parent = subFolder.transform;
                }
            }
        }
        else
        {
            // A queued object that was destroyed elsewhere compares equal to null; in that case
            // Fetch returns null and the dead entry has already left the queue.
            go = q.Dequeue();
            if (go == null)
            {
                return null;
            }

            go.transform.position = pos;
            go.transform.rotation = rot;
            go.SetActive(true);
        }

        // Registered as active before anything else, so a Release issued at any later point is
        // accepted.
        dic_active_effect[effectType].Add(go);

        ParticleSystem[] pss = go.GetComponentsInChildren<ParticleSystem>();

        if(pss != null)
        {
            for (int i = 0; i < pss.Length; ++i)
            {
                // Play(true) restarts each system together with its children, so a reused instance
                // replays from the start instead of resuming.
                pss[i].Play(true);
            }
        }

        if (isAutoRelease)
        {
            // The indexer replaces any earlier entry for this object, so only one routine is
            // tracked per instance.
            autoReleaseRoutines[go] = StartCoroutine(_Release(effectType, go));
        }

        return go;
    }

    /// <summary>
    /// Resolves the name to a type and caches the mapping. A name that matches no PathName returns
    /// null; unlike the name_ overload above, this one never loads an asset for an unknown type.
    /// </summary>
    public GameObject Fetch(string path_, Vector3 pos, Quaternion rot, bool isAutoRelease = true)
    {
        if (mapping_path_to_effecttype.ContainsKey(path_) == false)
        {
            EffectType pool_effect_type = PoolGetEffectType(path_);
            if (pool_effect_type != EffectType.NONE)
            {
                MappingPathToEffectType(path_, pool_effect_type);
            }
            else
            {
                return null;
            }
        }

        return Fetch(mapping_path_to_effecttype[path_], pos, rot, isAutoRelease);
    }

    /// <summary>
    /// The returned value always comes from a fresh scan of effectPools through PoolGetEffectType,
    /// not from the mapping dictionary. The first successful lookup also records the mapping.
    /// Returns NONE when no PathName ends with _path.
    /// </summary>
    public EffectType GetEffectType(string _path)
    {
        EffectType effecttype = EffectType.NONE;

        if (mapping_path_to_effecttype.ContainsKey(_path) == false)
        { 
            effecttype = PoolGetEffectType(_path);
            if (effecttype != EffectType.NONE)
            {
                MappingPathToEffectType(_path, effecttype);
            }
            else
            { 
                return EffectType.NONE;
            }
        }
        else
        {
            effecttype = PoolGetEffectType(_path);
        }

        return PoolGetEffectType(_path);
    }

    /// <summary>
    /// Returns the prefab itself, not a pooled instance, loading the pool first if needed.
    /// </summary>
    public GameObject GetEffect(EffectType effectType)
    {
        if (dic_effectPool.ContainsKey(effectType) == false)
        {
            if (SetEffetPool(effectType) == false)
            {
                return null;
            }
        }

        // Every path that registers a pool also ensures an effectPools entry for that type, so the
        // search finds one here.
        EffectPool ep = effectPools.Find(pool => effectType == pool.effectType);

        return ep.effect;
    }

    /// <summary>
    /// Same name resolution as the string Fetch, then delegates to the type overload.
    /// </summary>
    public GameObject GetEffect(string path_)
    {
        if (mapping_path_to_effecttype.ContainsKey(path_) == false)
        {
            EffectType pool_effect_type = PoolGetEffectType(path_);
            if (pool_effect_type != EffectType.NONE)
            {
                MappingPathToEffectType(path_, pool_effect_type);
            }
            else
            {
                return null;
            }
        }

        return GetEffect(mapping_path_to_effecttype[path_]);
    }

    /// <summary>
    /// The type must already be pooled: the dic_active_effect indexer throws KeyNotFoundException
    /// for an unknown type. Null objects and objects not currently active are ignored.
    /// </summary>
    public void Release(EffectType effectType, GameObject obj)
    {
        if(obj == null)
        {
            return;
        }

        if (dic_active_effect[effectType].Remove(obj) == false)
        {
            return;
        }

        // The pending auto-release routine is stopped before the object is deactivated and queued;
        // otherwise it could fire later and release the object after it has been fetched again.
        Coroutine routine;
        if (autoReleaseRoutines.TryGetValue(obj, out routine))
        {
            autoReleaseRoutines.Remove(obj);
            if (routine != null)
            {
                StopCoroutine(routine);
            }
        }

        obj.SetActive(false);
        dic_effectPool[effectType].Enqueue(obj);

        obj = null;
    }

    /// <summary>
    /// Uses only an existing mapping and does not fall back to PoolGetEffectType, so a name that
    /// was never mapped is ignored.
    /// </summary>
    public void Release(string path_, GameObject obj)
    {
        if (mapping_path_to_effecttype.ContainsKey(path_) == false)
        {
            return;
        }

        Release(mapping_path_to_effecttype[path_], obj);
    }

    /// <summary>
    /// The wait starts at GlobalUtil.GetParticleSystemDuration. When the object has an Animator,
    /// any layer-0 clip longer than the current wait replaces it with its length plus 1s. Example:
    /// particles last 2s; a 3s clip gives 4s, while a 1.5s clip leaves 2s. The clips are read in
    /// the same frame the object was activated.
    /// </summary>
    IEnumerator _Release(EffectType effectType, GameObject obj)
    {
        float waitTime = GlobalUtil.GetParticleSystemDuration(obj);
        Animator ani = obj.GetComponent<Animator>();
        if (ani != null)
        {
            AnimatorClipInfo[] clips = ani.GetCurrentAnimatorClipInfo(0);
            for (int i = 0; i < clips.Length; i++)
            {
                if (clips[i].clip.length > waitTime)
                    waitTime = clips[i].clip.length + 1.0f;
            }
        }

        yield return new WaitForSeconds(waitTime);
        // Removes its own entry first, so Release finds no routine and does not try to stop the
        // coroutine that is calling it.
        autoReleaseRoutines.Remove(obj);
        Release(effectType, obj);
    }

    /// <summary>
    /// The first mapping for a key wins; later calls with the same key change nothing.
    /// </summary>
    public void MappingPathToEffectType(string path_, EffectType effect_type_)
    {
        if (mapping_path_to_effecttype.ContainsKey(path_) == false)
        {
            mapping_path_to_effecttype[path_] = effect_type_;
        }
    }

    /// <summary>
    /// Resolves the name as the other string overloads do; returns null when the name matches no
    /// entry.
    /// </summary>
    public List<GameObject> GetActiveEffectList(string path_)
    {
        if (mapping_path_to_effecttype.ContainsKey(path_) == false)
        {
            EffectType pool_effect_type = PoolGetEffectType(path_);
            if (pool_effect_type != EffectType.NONE)
            {
                MappingPathToEffectType(path_, pool_effect_type);
            }
            else
            {
                return null;
            }
        }

        return GetActiveEffectList(mapping_path_to_effecttype[path_]);
    }

    /// <summary>
    /// Returns the dictionary's own list, so callers that modify it change what Release and
    /// CompulsionRelease see. Returns null for a type with no pool.
    /// </summary>
    public List<GameObject> GetActiveEffectList(EffectType effect_type_)
    {
        if(dic_active_effect.ContainsKey(effect_type_) == false)
        {
            return null;
        }

        return dic_active_effect[effect_type_];
    }

    /// <summary>
    /// The key is the loaded prefab's name, not PathName; entries without a prefab are skipped.
    /// </summary>
    public void Mapping()
    {
        for (int i = 0; i < effectPools.Count; ++i)
        {
            if (effectPools[i].effect != null)
            {
                MappingPathToEffectType(effectPools[i].effect.name, effectPools[i].effectType);
            }
        }
    }

    /// <summary>
    /// Uses the first effectPools entry for the type, loads its PathName, and stores the prefab on
    /// that entry. It reuses a scene subfolder "Pool_&lt;prefab name&gt;" if one exists, otherwise
    /// creates one, and adds one inactive instance. Logs a warning and returns false when there is
    /// no entry or path, or when the load fails. The type must not already be pooled, because
    /// Dictionary.Add throws on a duplicate key; every caller checks ContainsKey first.
    /// </summary>
    public bool SetEffetPool(EffectType _effecttype)
    {
        if (folderParent == null)
        {
            folderParent = new GameObject();
            folderParent.name = "Pool_Effects";
        }

        string effectPathName = null;
        int _idx = -1;

        for (int i = 0; i < effectPools.Count; ++i)
        {
            if (effectPools[i].effectType == _effecttype)
            {
                effectPathName = effectPools[i].PathName;
                _idx = i;
                break;
            }
        }

        if (_idx == -1 || effectPathName == null)
        {
            LogMgr.LogWarning(LogEnum.Default, "EFFECTPOOLS EFFECTPATHNAME == null ==== type {0}", _effecttype);
            return false;
        }

        GameObject go_ = AssetBundleManager.instance.Load(effectPathName, false, false) as GameObject;
        if (go_ == null)
        {
            LogMgr.LogWarning(LogEnum.Default, "EFFECTPOOLS None Gameobject ==== {0}, path : {1}", _effecttype, effectPathName);
            return false;
        }

        effectPools[_idx].effect = go_;

        Queue<GameObject> q = new Queue<GameObject>();
        string poolName = "Pool_" + effectPools[_idx].effect.name;
        GameObject go2_ = GameObject.Find(poolName);

        if (go2_ == null)
        {
            go2_ = new GameObject();
            go2_.name = "Pool_" + go_.name;
            go2_.transform.parent = folderParent.transform;
        }

        GameObject go = Instantiate<GameObject>(go_);
        if (go != null)
        {
            q.Enqueue(go);
            go.SetActive(false);
            go.transform.parent = go2_.transform;
        }

        dic_effectPool.Add(_effecttype, q);
        dic_active_effect.Add(_effecttype, new List<GameObject>());

        MappingPathToEffectType(go_.name, _effecttype);
        return true;
    }

    /// <summary>
    /// Compares _name exactly (case-sensitive) with the last backslash segment of each PathName,
    /// and the first match wins. Example: "Prefabs\\Effect\\FX_Mob_ATK001" matches "FX_Mob_ATK001",
    /// but "fx_mob_atk001" does not.
    /// </summary>
    public EffectType PoolGetEffectType(string _name)
    {
        for (int i = 0; i < effectPools.Count; ++i)
        {
            string[] sPath = effectPools[i].PathName.Split('\\');
            if (sPath[sPath.Length - 1] != null && sPath[sPath.Length - 1].Equals(_name))
            {
                return effectPools[i].effectType;
            }
        }
        return EffectType.NONE;
    }

    /// <summary>
    /// Returns the largest main.duration among the object's particle systems and their children, or
    /// 0 when there are none.
    /// </summary>
    public float GetEffectPlayTime(GameObject _effect)
    {
        ParticleSystem[] pss = _effect.GetComponentsInChildren<ParticleSystem>();
        float _time = 0;
        for (int i = 0; i < pss.Length; ++i)
        {
            if (pss[i].main.duration > _time)
            {
                _time = pss[i].main.duration;
            }
        }
        return _time;
    }

    /// <summary>
    /// Walks backwards because each Release removes the object from this same list; a forward loop
    /// would skip every other element.
    /// </summary>
    public void CompulsionRelease(EffectType _effecttype)
    {
        List<GameObject> list = GetActiveEffectList(_effecttype);

        if(list == null)
        {
            return;
        }

        for(int i = list.Count - 1; i >= 0; --i)
        {
            Release(_effecttype, list[i]);
        }
    }

    /// <summary>
    /// Resolves the name and caches the mapping; an unknown name does nothing.
    /// </summary>
    public void CompulsionRelease(string path_)
    {
        if (mapping_path_to_effecttype.ContainsKey(path_) == false)
        {
            EffectType pool_effect_type = PoolGetEffectType(path_);
            if (pool_effect_type != EffectType.NONE)
            {
                MappingPathToEffectType(path_, pool_effect_type);
            }
            else
            {
                return;
            }
        }

        CompulsionRelease(mapping_path_to_effecttype[path_]);
    }

    /// <summary>
    /// One pool definition. count is used only for prewarming in Awake; PathName is what
    /// SetEffetPool loads and what PoolGetEffectType matches against.
    /// </summary>
    [System.Serializable]
    public class EffectPool
    {
        public EffectType effectType;
        public GameObject effect;
        public string PathName;
        public int count;

        public EffectPool() { }
        public EffectPool(EffectType type, GameObject obj, string path, int cnt)
        {
            this.effectType = type;
            this.effect = obj;
            this.PathName = path;
            this.count = cnt;
        }
    }

    /// <summary>
    /// Compares EffectType values with == and hashes each one as its underlying value cast to int.
    /// </summary>
    private class EffectTypeCompare : IEqualityComparer<EffectType>
    {
        public bool Equals(EffectType a, EffectType b)
        {
            return a == b;
        }

        public int GetHashCode(EffectType obj)
        {
            return (int)obj;
        }
    }
}
