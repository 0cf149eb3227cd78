/*
 * Builds skill GameObjects for characters, monsters and turrets from skill table data, loads their
 * prefabs through ResourceManager and parks the instances under scene containers. init must run
 * first: it creates the m_SkillObject container and, for types 2 and 3, stores m_Parent, whose
 * SkillEffectParent child holds passive and body-following effects. Released world-map skill
 * objects wait in per-skill queues on the world player manager and are handed out again before
 * anything new is built.
 */
using UnityEngine;
using RENNOTIA;
using System;
using System.Collections;
using System.Collections.Generic;

public class SkillManager {

	/// <summary>
	/// Owner of the SkillEffectParent child; only init types 2 and 3 set it.
	/// </summary>
	public GameObject m_Parent;
	public GameObject m_SkillObject;

	/// <summary>
	/// Names of turret instances handed out by FetchTurretObject, oldest first, shared by every
	/// prefab passed in.
	/// </summary>
	private Queue<string> que_turret = new Queue<string>();
	public SkillManager(){}				

	/// <summary>
	/// Runs once per manager. Type 1 names the container after the parent without storing the
	/// parent, type 2 also stores it, and type 3 additionally nests the container under it. Any
	/// other type leaves a container with the default name and no parent.
	/// </summary>
	public void init(GameObject parent_ , int objectype){
		if( m_SkillObject != null )
			return;
		
		m_SkillObject = new GameObject();
		switch  (objectype ){
			case 1:
				m_SkillObject.name = "PC_Skill_" + parent_.name;
				break;
			case 2:
				m_SkillObject.name = "MON_Skill_" + parent_.name;
				m_Parent = parent_;
				break;
			case 3:
				m_SkillObject.name = parent_.name;
				m_Parent = parent_;
				m_SkillObject.transform.parent = m_Parent.transform;
				break;
			default:
				return;
		}
	}
	
	/// <summary>
	/// Destroying the container also destroys every skill instance parented under it.
	/// </summary>
	public void Destroy(){
		if( m_SkillObject == null )
			return;

		GameObject.Destroy(m_SkillObject);
	}

	// Character Skill Data Load
	public GameObject LoadSkillPrefabs_Character(int id, bool isWorld = false){
		// On the world map, a queued instance is reused without being reactivated; otherwise a new
		// one is built.
		if(isWorld && WorldMap_FieldManager.instance != null){
			WorldMap_PlayerManager playerMgr = WorldMap_FieldManager.instance.GetPlayerMgr();
			if(playerMgr.dic_skillPool.ContainsKey(id) && playerMgr.dic_skillPool[id].Count>0){
				return playerMgr.dic_skillPool[id].Dequeue();	
			}
		}
		GameObject Prefab = CreateSkillObject_Character( id, isWorld);
		return Prefab;
	}

	// Character Skill Object Pooling
	public GameObject LoadSkillPrefabs_Turret(int _id, GameObject _prefab){
		// Uses a released instance if one is queued, otherwise instantiates _prefab, and activates
		// the result either way.
		GameObject Prefab = null;
		if(WorldMap_FieldManager.instance != null){
			WorldMap_PlayerManager playerMgr = WorldMap_FieldManager.instance.GetPlayerMgr();
			if(playerMgr.dic_skillPool.ContainsKey(_id) && playerMgr.dic_skillPool[_id].Count>0){
				Prefab = playerMgr.dic_skillPool[_id].Dequeue();	
			}
		}
		
		if(Prefab == null){
			Prefab = CreateTurretObject(_id, _prefab);
		}
		Prefab.SetActive(true);
		
		return Prefab;
	}

	// Character Skill Object Pooling
	public void ReleaseSkillPrefab( int _skillID, GameObject _obj){
		
		// Without a world field manager the object is neither queued nor deactivated.
		if( WorldMap_FieldManager.instance == null )
			return;
		
		WorldMap_PlayerManager playerMgr = WorldMap_FieldManager.instance.GetPlayerMgr();
		if(!playerMgr.dic_skillPool.ContainsKey(_skillID)){
			playerMgr.dic_skillPool.Add(_skillID, new Queue<GameObject>());
		}
		playerMgr.dic_skillPool[_skillID].Enqueue(_obj);
	}

	/// <summary>
	/// Returns null when the skill has no table row or no effect ids. A non-projectile skill
	/// becomes a ParentSkillObject copy with one inactive child per effect prefab, plus a
	/// CommonSkill or CommonSkill_World component and a SphereCollider. A projectile skill
	/// instantiates its first effect prefab alone.
	/// </summary>
	public GameObject CreateSkillObject_Character(int skillId, bool isWorld ){

		TableDataSkillInfo tdata = TableManager.instance.tableDataSkillInfo.GetData(skillId);
		if( tdata == null )
			return null;
		
		if(tdata.prefabs.Count<= 0 )
			return null;

		string strName = skillId.ToString();
		PoolClass poolobject = null;
		GameObject skillobj = null;
		if( tdata.TypeProjectile == (int)E_ProjectileType.PROJECTILE_NONE){
			List<string> prefabnames = new List<string>();
			for( int index = 0 ; index < tdata.prefabs.Count ; index++ ){
				// Effect id 0 marks an empty slot, so the name list can be shorter than
				// tdata.prefabs.
				if( tdata.prefabs[index] == 0 ) continue;
				TableDataBaseInfoSkillEffect tb_skillEffect = TableManager.instance.tableDataInfoSkillEffect.GetData(tdata.prefabs[index]);
				prefabnames.Add(tb_skillEffect.prefab_path);
			}
			poolobject = ResourceManager.instance.ResourceLoad_CharacterSkillPool( E_PoolType.TYPE_SKILL, skillId, prefabnames );
			if( poolobject == null ) return null;
			
			if( poolobject._object == null ) return null;
			skillobj = MonoBehaviour.Instantiate(poolobject._object) as GameObject;
			
			//이펙트 객체 를 자식에게 등록///////////////////////////////////////////////////
			for( int fxIndex = 0 ; fxIndex < poolobject._fxChilds.Count ; fxIndex++ ){
				if( poolobject._fxChilds[fxIndex] == null ) continue;
				GameObject fxChildObject = MonoBehaviour.Instantiate(poolobject._fxChilds[fxIndex]) as GameObject;
				fxChildObject.transform.parent = skillobj.transform;
				fxChildObject.SetActive(false);
			}

			if (!isWorld) {
				skillobj.AddComponent<CommonSkill> ();
			} else {
				skillobj.AddComponent<CommonSkill_World> ();
			}

			skillobj.AddComponent<SphereCollider>();
		}else{
			TableDataBaseInfoSkillEffect tb_skillEffect = TableManager.instance.tableDataInfoSkillEffect.GetData(tdata.prefabs[0]);

			GameObject prefab = ResourceManager.instance.ResourceLoad( E_PoolType.TYPE_SKILL, skillId, tb_skillEffect.prefab_path );
			if( prefab == null ) return null;
			skillobj = MonoBehaviour.Instantiate(prefab) as GameObject;
		}
		skillobj.name = strName;
		
		// A passive character skill is shown at once under m_Parent's SkillEffectParent, so
		// m_Parent must have been set by init. If a child with this skill's name is already there,
		// that child is reactivated instead.
		if ( tdata.type.Equals( "passive_character", System.StringComparison.OrdinalIgnoreCase ) ){
			Transform effectRoot = m_Parent.transform.Find("SkillEffectParent");
			Transform childCheck = effectRoot.Find( strName );
			if( childCheck == null ){
				skillobj.transform.position = effectRoot.position;
				skillobj.transform.rotation = effectRoot.rotation;
				
				skillobj.transform.parent = effectRoot;
				
				GlobalUtil.GetParticleSystemDuration(skillobj);
				skillobj.gameObject.SetActive(true);
			}else{
				GlobalUtil.GetParticleSystemDuration(childCheck.gameObject);
				childCheck.gameObject.SetActive(true);
			}
		}else{
			SkillObject disableSO = skillobj.GetComponent<SkillObject>();
			if(disableSO != null){
				disableSO.Initialize(tdata);
			}
			if( tdata.TypeProjectile == (int)E_ProjectileType.PROJECTILE_NONE){
				skillobj.gameObject.SetActive(false);
			}else{
				skillobj.gameObject.SetActive(false);
			}

			// World-map instances go to a shared Pool_Player_Skill object, created on first need,
			// instead of to this manager's container.
			if(isWorld){
				GameObject poolObj = GameObject.Find("Pool_Player_Skill");
				if(poolObj == null){
					poolObj = new GameObject();
					poolObj.name = "Pool_Player_Skill";
				}
				skillobj.transform.parent = poolObj.transform;
			}
			else{
				skillobj.transform.parent = m_SkillObject.transform;
			}
		}
		return skillobj;
	}
	
	/// <summary>
	/// fxChildIndex indexes tdata.prefabs directly, zero entries included. The loaded prefab is
	/// appended to the skill's pool entry, and the copy is added as an inactive child of
	/// ParentObject.
	/// </summary>
	public GameObject AddSkillObjectFxChild_Character(GameObject ParentObject, int skillId, int fxChildIndex)
	{
		GameObject prefab = null;

		TableDataSkillInfo tdata = TableManager.instance.tableDataSkillInfo.GetData(skillId);
		if( tdata != null )
		{
			TableDataBaseInfoSkillEffect tb_skillEffect = TableManager.instance.tableDataInfoSkillEffect.GetData(tdata.prefabs[fxChildIndex]);
			
			GameObject dummyPrefab = ResourceManager.instance.ResourceAdd_CharacterSkillfx(skillId, tb_skillEffect.prefab_path);
			if(dummyPrefab != null)
			{
				prefab = MonoBehaviour.Instantiate(dummyPrefab) as GameObject;
				prefab.transform.parent = ParentObject.transform;
				prefab.name = "test11";
				prefab.SetActive(false);
			}
		}
		
		return prefab;
	}

	// Monster Skill Data Load
	public GameObject LoadSkillPrefabs( int id ){
		GameObject Prefab = CreateSkillObject( id );
		return Prefab;
	}
	
	/// <summary>
	/// Reuses an instance named by the skill id, looking first under SkillEffectParent and then
	/// under the container, and instantiates only when neither holds one.
	/// </summary>
	public GameObject CreateSkillObject( int skillId ){

		TableDataSkillInfo tdata = TableManager.instance.tableDataSkillInfo.GetData(skillId);
		if( tdata == null ) {
			if( Application.platform == RuntimePlatform.WindowsEditor ){
				LogMgr.LogWarning(LogEnum.Default, "[SkillManager : CreateSkillObject] Not Found SkillObject Table {0}", skillId);
			}
			return null;
		}

		if( tdata.prefabs[0].Equals("0") )
			return null;
		
		if( tdata.prefabs[0] == 0 )
			return null;

		TableDataBaseInfoSkillEffect tb_skillEffect = TableManager.instance.tableDataInfoSkillEffect.GetData(tdata.prefabs[0]);

		if ( tb_skillEffect == null )
		{
			UnityEngine.Debug.LogWarning( string.Format("Not Found Monster Skill Effect = {0}", skillId) );
			return null;
		}

		string strName = skillId.ToString();

		Transform effectRoot = m_Parent.transform.Find("SkillEffectParent");
		Transform effectChildCheck = effectRoot.Find( strName );
		
		if( effectChildCheck != null ){
			GlobalUtil.GetParticleSystemDuration(effectChildCheck.gameObject);
			effectChildCheck.gameObject.SetActive(true);
			return effectChildCheck.gameObject;
		}else{
			Transform childCheck = m_SkillObject.transform.Find( strName );
			if( childCheck != null ){
				GlobalUtil.GetParticleSystemDuration(childCheck.gameObject);
				childCheck.gameObject.SetActive(true);
				return childCheck.gameObject;
			}
		}

		GameObject spawendobj = MonoBehaviour.Instantiate(ResourceManager.instance.ResourceLoad( E_PoolType.TYPE_SKILL, skillId, tb_skillEffect.prefab_path)) as GameObject;


		spawendobj.name = strName;
		Vector3 posstem = Vector3.zero;
		Vector3 Scalestem = Vector3.one;
		
		// Setting transform.parent keeps the world pose, so the prefab's own local position and
		// scale are saved here and written back after reparenting.
		posstem = spawendobj.transform.localPosition;
		Scalestem = spawendobj.transform.localScale;
		
		// Passive effects start active under SkillEffectParent. Effects that do not follow the
		// body get SkillObject setup and start inactive under the container. Body-following
		// effects start inactive under SkillEffectParent with no local rotation.
		if( tdata.type.Equals( "passive_character", System.StringComparison.OrdinalIgnoreCase ) ){
			if( effectChildCheck == null ){
				spawendobj.transform.rotation = effectRoot.rotation;
				spawendobj.transform.parent = effectRoot;
				spawendobj.transform.localPosition = posstem;
				spawendobj.transform.localScale = Scalestem;
				GlobalUtil.GetParticleSystemDuration(spawendobj);
				spawendobj.gameObject.SetActive(true);
			}
		}else if(tb_skillEffect.body_follow == false){
			SkillObject disableSO = spawendobj.GetComponent<SkillObject>();
			if(disableSO != null){
				disableSO.Initialize(tdata);
			}

			spawendobj.gameObject.SetActive(false);
			spawendobj.transform.parent = m_SkillObject.transform;

			spawendobj.transform.localPosition = posstem;
			spawendobj.transform.localScale = Scalestem;
		}else{
			spawendobj.transform.parent = effectRoot;
			spawendobj.transform.localPosition = posstem;
			spawendobj.transform.localRotation = Quaternion.identity;
			spawendobj.transform.localScale = Scalestem;
			GlobalUtil.GetParticleSystemDuration(spawendobj);
			spawendobj.gameObject.SetActive(false);
		}

		return spawendobj;
	}

	/// <summary>
	/// Names the copy by id and parks it under the same Pool_Player_Skill object used for world-map
	/// skills.
	/// </summary>
	public GameObject CreateTurretObject(int _id, GameObject _prefab){
		GameObject obj = MonoBehaviour.Instantiate(_prefab) as GameObject;
		GameObject poolObj = GameObject.Find("Pool_Player_Skill");
		if(poolObj == null){
			poolObj = new GameObject();
			poolObj.name = "Pool_Player_Skill";
		}
		obj.transform.parent = poolObj.transform;
		obj.name = _id.ToString();

		return obj;
	}

	/// <summary>
	/// Uses two name slots per prefab, with suffixes 0 and 1, under the container. For example,
	/// with prefab Turret the first two calls create Turret0 and Turret1. If both are still active
	/// on the third call, Turret0 is hidden, then reactivated and returned, leaving the queue as
	/// Turret1, Turret0. Returns null if both slots stay active.
	/// </summary>
	public GameObject FetchTurretObject(GameObject prefab_)
	{
		string strName = prefab_.name;
		GameObject findobj = null;

		List<string> tempQue = new List<string>();
		string temp = null;
		// Drains the queue and refills it below with only names whose object still exists and is
		// active, so hidden or destroyed turrets stop counting.
		while(que_turret.Count>0 && (temp = que_turret.Dequeue())!=null){
			tempQue.Add(temp);
		}
		for(int i=0; i<tempQue.Count; i++){
			findobj = CheckSkillObject(tempQue[i]);
			if(findobj != null && findobj.activeSelf){
				que_turret.Enqueue(tempQue[i]);
			}
		}
		// Because the queue is shared, the oldest active turret of any prefab is hidden once two
		// are active.
		if(que_turret.Count>=2){
			string findobj_name = que_turret.Dequeue();
			findobj = CheckSkillObject(findobj_name);
			if(findobj != null){
				findobj.SetActive(false);
			}
		}
		GameObject skillobj = null;
		for( int count = 0; count < 2 ; count++ ){
			if( skillobj != null )
				break;
			string findname = prefab_.name+count.ToString();
			skillobj = CheckSkillObject(findname);
			if( skillobj == null ){
				skillobj = MonoBehaviour.Instantiate(prefab_) as GameObject;
				skillobj.name = findname;
				SetParent(skillobj);
			}else if(!skillobj.gameObject.activeSelf){
				skillobj.SetActive(true);
			}else{
				skillobj = null;
			}
		}
		if(skillobj != null){
			que_turret.Enqueue(skillobj.name);
		}

		return skillobj;
	}

	/// <summary>
	/// With a plain name, Transform.Find looks only at direct children of the container.
	/// </summary>
	public GameObject CheckSkillObject(string _name){
		Transform childCheck = m_SkillObject.transform.Find( _name );
		if( childCheck != null ){
			return childCheck.gameObject;
		}
		return null;
	}

	public void SetParent(GameObject _obj){
		_obj.transform.parent = m_SkillObject.transform;
	}
}
