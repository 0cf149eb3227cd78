/*
 * Builds a character's visible outfit from four slots (head, armor, cloak, weapon). It loads each
 * slot's part object and merges their meshes, materials and bones into one SkinnedMeshRenderer on
 * this object. Awake finds the four group transforms and records each group's first child as that
 * slot's default part, whose local transform and bones later parts reuse. InitCharacterParts,
 * UpdateChangeParts and ChangeParts fill currentParts from item ids through the item table, then
 * call ChangeCurrentParts to rebuild the combined mesh. A separate demon-form part set is prepared
 * by InitCharacterDemonform, shown by ChangeDemonform and left by EndDemonform, and
 * ChangeCurrentParts does nothing while that form is active.
 */
using System;
using System.IO;
using System.Collections.Generic;
using UnityEngine;
using RENNOTIA;

///<summary>
/// PlayerParts
/// Setup functions for a player built from parts
///</summary>
public class PlayerParts : MonoBehaviour
{
	/// <summary>
	/// Set by InitCharacterParts; InitCharacterDemonform compares it against four fixed ids to
	/// choose demon-form prefab names.
	/// </summary>
	private int characterId;

	/// <summary>
	/// One entry per slot, indexed 0..3 by slot, holding the item id, prefab name, slot index and
	/// equip type that ChangeCurrentParts renders.
	/// </summary>
	PartsInfo[] currentParts;
	/// <summary>
	/// First child of each group transform, used as the fallback part and as the source of local
	/// position, rotation, scale and bones for any part placed in that slot.
	/// </summary>
	GameObject[] defaultList;
	/// <summary>
	/// Group transforms in head, armor, cloak, weapon order; InitPartData indexes this list with
	/// (int)ItemKind, so the add order in Awake must match those enum values.
	/// </summary>
	List<Transform> GroupList = new List<Transform>();

	/// <summary>
	/// Slot data for the demon form, built from currentParts by InitCharacterDemonform and read by
	/// ChangeCurrentDemonformParts.
	/// </summary>
	PartsInfo[] defaultDemonParts;

	//list
	List<GameObject> tempDemonParts = new List<GameObject>();

	/// <summary>
	/// Number of equipment slots; every slot-indexed array and the ids[0..3] reads assume exactly
	/// four.
	/// </summary>
	private const int CHANGE_PARTS_MAX = 4;

	/// <summary>
	/// While true, ChangeCurrentParts returns immediately so a normal outfit rebuild can't
	/// overwrite the demon-form mesh.
	/// </summary>
	bool isDemonform;

	#region Life Cycle
	// Use this for initialization
	void Awake ()
	{
		// Sized for eight entries, but InitPartData fills only indices 0..3 of defaultList, and
		// each Init/ChangeParts(uint[]) call replaces currentParts with a four-entry array.
		currentParts = new PartsInfo[CHANGE_PARTS_MAX * 2];
		defaultList = new GameObject[CHANGE_PARTS_MAX * 2];

		// Each Find must succeed: InitPartData enumerates these transforms' children, and a
		// missing group leaves a null entry in the list.
		GroupList.Add(transform.Find("HeadGroup"));
		GroupList.Add(transform.Find("ArmorGroup"));
		GroupList.Add(transform.Find("CloakGroup"));
		GroupList.Add(transform.Find("WeaponGroup"));

		// Runs after GroupList is filled, because each call reads GroupList[(int)kind].
		InitPartData(ItemKind.HEAD);
		InitPartData(ItemKind.ARMOR);
		InitPartData(ItemKind.CLOAK);
		InitPartData(ItemKind.WEAPON);

		isDemonform = false;
	}

	/// <summary>
	/// Walks defaultList, GroupList and tempDemonParts when this component is destroyed.
	/// </summary>
	void OnDestroy()
	{
		//default objects
		for(int i = 0; i < defaultList.Length; i++)
		{
			defaultList[i] = null;
			Destroy(defaultList[i]);
		}

		//list
		for(int i = 0; i < GroupList.Count; i++)
		{
			GroupList[i] = null;
			Destroy(GroupList[i]);
		}

		for(int i = 0; i < tempDemonParts.Count; i++)
		{
			tempDemonParts[i] = null;
			Destroy(tempDemonParts[i]);
		}
	}
	#endregion

	#region Init
	//Lobby, Gacha, Raid
	public void InitCharacterParts(List<BaseEquipItem> _itemInfos, int _characterid)
	{
		// Kept so InitCharacterDemonform can later pick the matching demon-form prefab set.
		characterId = _characterid;

		//default
		currentParts = new PartsInfo[CHANGE_PARTS_MAX];

		uint[] itemid = new uint[CHANGE_PARTS_MAX];

		// Each EquipType 0..3 maps to the slot with the same index; the first match wins, and a
		// missing slot stays 0, which means the default part. Example: a single item with
		// EquipType 2 and ItemID 5001 gives {0, 0, 5001, 0}.
		BaseEquipItem resultItem = _itemInfos.Find(x => x.EquipType == 0);
		if(resultItem != null)
			itemid[0] = (uint)resultItem.ItemID;

		resultItem = _itemInfos.Find(x => x.EquipType == 1);
		if(resultItem != null)
			itemid[1] = (uint)resultItem.ItemID;

		resultItem = _itemInfos.Find(x => x.EquipType == 2);
		if(resultItem != null)
			itemid[2] = (uint)resultItem.ItemID;

		resultItem = _itemInfos.Find(x => x.EquipType == 3);
		if(resultItem != null)
			itemid[3] = (uint)resultItem.ItemID;

		// Delegates to the uint[] overload, which does the table lookups and the mesh rebuild.
		InitCharacterParts(itemid, _characterid);
	}

	public void InitCharacterParts(uint[] ids, int _characterid)
	{
		// A null or empty array becomes four zeros, so every slot shows its default part; a
		// non-empty array must still hold at least four entries.
		if(ids == null || ids.Length == 0)
		{
			ids = new uint[CHANGE_PARTS_MAX];
			for(int i = 0; i < ids.Length; ++i)
			{
				ids[i] = 0;
			}
		}

		characterId = _characterid;

		//change
		currentParts = new PartsInfo[CHANGE_PARTS_MAX];

		// Each slot is resolved through the item table; ids missing from the table produce an
		// empty default slot.
		InitCurrentPart (ids[0], 0, ePARTS_EQUIP_TYPE.CHANGE);
		InitCurrentPart (ids[1], 1, ePARTS_EQUIP_TYPE.CHANGE);
		InitCurrentPart (ids[2], 2, ePARTS_EQUIP_TYPE.CHANGE);
		InitCurrentPart (ids[3], 3, ePARTS_EQUIP_TYPE.CHANGE);

		// Rebuilds the combined mesh unless the demon form is active.
		ChangeCurrentParts();
	}

	public void InitCharacterDemonform()
	{
		// Starts from the current outfit, so InitCharacterParts or ChangeParts must have filled
		// currentParts first; the four known character ids then override every slot's prefab name,
		// and any other id keeps the current names.
		defaultDemonParts = new PartsInfo[currentParts.Length];
		Array.Copy(currentParts, defaultDemonParts, currentParts.Length);

		if(characterId == 10101001)
		{
			defaultDemonParts[(int)ItemKind.HEAD].prefabName = "Warrior_Head_003";
			defaultDemonParts[(int)ItemKind.ARMOR].prefabName = "Warrior_Armor_003";
			defaultDemonParts[(int)ItemKind.CLOAK].prefabName = "Warrior_Cloak_003";
			defaultDemonParts[(int)ItemKind.WEAPON].prefabName = "Warrior_Weapon_003";
		}
		else if(characterId == 10103001)
		{
			defaultDemonParts[(int)ItemKind.HEAD].prefabName = "Archer_Head_001";
			defaultDemonParts[(int)ItemKind.ARMOR].prefabName = "Archer_Armor_001";
			defaultDemonParts[(int)ItemKind.CLOAK].prefabName = "Archer_Cloak_001";
			defaultDemonParts[(int)ItemKind.WEAPON].prefabName = "Archer_Weapon_001";
		}
		else if(characterId == 10102001)
		{
			defaultDemonParts[(int)ItemKind.HEAD].prefabName = "Macho_Head_000";
			defaultDemonParts[(int)ItemKind.ARMOR].prefabName = "Macho_Armor_001";
			defaultDemonParts[(int)ItemKind.CLOAK].prefabName = "Macho_Cloak_001";
			defaultDemonParts[(int)ItemKind.WEAPON].prefabName = "Macho_Weapon_001";
		}
		else if(characterId == 10104001)
		{
			defaultDemonParts[(int)ItemKind.HEAD].prefabName = "Sorcerer_Head_003";
			defaultDemonParts[(int)ItemKind.ARMOR].prefabName = "Sorcerer_Armor_003";
			defaultDemonParts[(int)ItemKind.CLOAK].prefabName = "Sorcerer_Cloak_003";
			defaultDemonParts[(int)ItemKind.WEAPON].prefabName = "Sorcerer_Weapon_003";
		}

		//find
		GameObject newObj = null;
		// Demon-form variants live under a child named Demonform; without it nothing is created.
		Transform demonformTM = gameObject.transform.Find("Demonform");
		if(demonformTM == null)
		{
			return;
		}

		//default
		for(int i = 0; i < defaultDemonParts.Length; i++)
		{
			//item
			if(defaultDemonParts[i].item_id > 0)
			{
				//find variations
				string find_name = defaultDemonParts[i].prefabName+"_Demonform";
				// An existing child with the "_Demonform" suffix is reused; otherwise the variant
				// is loaded from the folder chosen by the item's type.
				Transform foundTM = demonformTM.Find(find_name);
				if(foundTM == null)
				{
					// The equipped item's type, not the slot index, selects the asset folder in
					// LoadResourceParts_Demonform.
					int type = NetworkData.UserInfo.instance.GetEquipItemType(defaultDemonParts[i].item_id);

					newObj = LoadResourceParts_Demonform(type, find_name, defaultDemonParts[i].equipType);
					if(newObj != null)
					{
						newObj.name = find_name;

						// Loaded variants are tracked in tempDemonParts.
						tempDemonParts.Add(newObj);
					}
				}
				else
				{
					newObj = foundTM.gameObject;
				}
			}
			//Default
			else
			{
				// A slot with no item and equip type ATTACH has no default variant to prepare.
				if(defaultDemonParts[i].equipType == ePARTS_EQUIP_TYPE.ATTACH)
				{
					continue;
				}

				//find variations
				string find_name = defaultDemonParts[i].prefabName+"_Demonform";
				Transform foundTM = demonformTM.Find(find_name);
				if(foundTM == null)
				{
					newObj = LoadResourceParts_Demonform(defaultDemonParts[i].partsType, find_name, defaultDemonParts[i].equipType);
					if(newObj != null)
					{
						newObj.name = find_name;
						
						tempDemonParts.Add(newObj);
					}
				}
				else
				{
					newObj = foundTM.gameObject;
				}
			}

			//parenet
			if(newObj != null)
			{
				// Each variant is parented under Demonform with the slot default part's local
				// transform and left hidden until ChangeCurrentDemonformParts combines it.
				newObj.transform.parent = demonformTM;
				newObj.transform.localPosition = defaultList[defaultDemonParts[i].partsType].transform.localPosition;
				newObj.transform.localRotation = defaultList[defaultDemonParts[i].partsType].transform.localRotation;
				newObj.transform.localScale = defaultList[defaultDemonParts[i].partsType].transform.localScale;
				newObj.SetActive(false);
			}
		}

	}

	#endregion

	#region Update Parts
	//character outfit changed
	public void UpdateChangeParts(int _charId)
	{
		//char info
		CharacterStatus charStatusInfo = NetworkData.UserInfo.instance.Character;
		// Without character data the outfit is left unchanged.
		if (charStatusInfo == null) {
			return;
		}

		//set equipitem
		uint[] equipIDs = new uint[CHANGE_PARTS_MAX];

		// Reads the character's current Equip list with the same EquipType-to-slot mapping as
		// InitCharacterParts, but writes into the existing currentParts array instead of
		// reallocating it.
		BaseEquipItem resultItem = charStatusInfo.Equip.Find(x => x.EquipType == 0);
		if(resultItem != null)
			equipIDs[0] = (uint)resultItem.ItemID;

		resultItem = charStatusInfo.Equip.Find(x => x.EquipType == 1);
		if(resultItem != null)
			equipIDs[1] = (uint)resultItem.ItemID;

		resultItem = charStatusInfo.Equip.Find(x => x.EquipType == 2);
		if(resultItem != null)
			equipIDs[2] = (uint)resultItem.ItemID;

		resultItem = charStatusInfo.Equip.Find(x => x.EquipType == 3);
		if(resultItem != null)
			equipIDs[3] = (uint)resultItem.ItemID;


		InitCurrentPart (equipIDs[0], 0, ePARTS_EQUIP_TYPE.CHANGE);
		InitCurrentPart (equipIDs[1], 1, ePARTS_EQUIP_TYPE.CHANGE);
		InitCurrentPart (equipIDs[2], 2, ePARTS_EQUIP_TYPE.CHANGE);
		InitCurrentPart (equipIDs[3], 3, ePARTS_EQUIP_TYPE.CHANGE);

		ChangeCurrentParts();
	}

	/// <summary>
	/// Slot indices 4 and above are ignored. Only the item id and prefab name change, so the slot
	/// keeps its previous equip type.
	/// </summary>
	public void ChangeParts(int partsType, int _item_id)
	{
		if(partsType < CHANGE_PARTS_MAX)
		{
			SetPart_ItemID(_item_id, partsType);

			ChangeCurrentParts();
		}
	}

	public void ChangeParts(List<CommonClass.ItemInfo> _items)
	{
		// Every slot is cleared to the default part first, so slots absent from _items fall back
		// to their defaults.
		for(int i=0; i<currentParts.Length; ++i)
		{
			SetPart_ItemID(0, i);
		}

		for(int i=0; i<_items.Count; ++i)
		{
			// item_kind is used directly as the slot index; if two items share a kind, the later
			// one wins.
			SetPart_ItemID(_items[i].table_id, (int)_items[i].item_kind);
		}

		ChangeCurrentParts();
	}

	/// <summary>
	/// Same as the uint[] InitCharacterParts overload except that characterId is left unchanged.
	/// </summary>
	public void ChangeParts(uint[] ids)
	{
		if(ids == null || ids.Length == 0)
		{
			ids = new uint[CHANGE_PARTS_MAX];
			for(int i = 0; i < ids.Length; ++i)
			{
				ids[i] = 0;
			}
		}

		//change
		currentParts = new PartsInfo[CHANGE_PARTS_MAX];
		
		InitCurrentPart (ids[0], 0, ePARTS_EQUIP_TYPE.CHANGE);
		InitCurrentPart (ids[1], 1, ePARTS_EQUIP_TYPE.CHANGE);
		InitCurrentPart (ids[2], 2, ePARTS_EQUIP_TYPE.CHANGE);
		InitCurrentPart (ids[3], 3, ePARTS_EQUIP_TYPE.CHANGE);
		
		ChangeCurrentParts();
	}

	public void ChangeDemonform()
	{
		// Set before the rebuild so later ChangeCurrentParts calls are blocked until EndDemonform.
		isDemonform = true;
		ChangeCurrentDemonformParts();
	}

	public void EndDemonform()
	{
		isDemonform = false;
		// Clearing the flag first is required, because ChangeCurrentParts returns at once while it
		// is set.
		ChangeCurrentParts();
	}
	#endregion

	#region Parts Data Parsing (PartsData.csv)
	/// <summary>
	/// Sort bone list by part name
	/// </summary>
	private Transform[] SortBoneList(Transform[] defaultList, string partName)
	{
		// Reorders a default part's bones to the column order listed for partName in PartsData.
		// The result has the input's length; a listed name with no matching bone, or a position
		// past that length, leaves a null slot. Example: bones [A, B, C] and row names [C, A] give
		// [C, A, null]. With no matching row the input array is returned unchanged. Callers drop
		// the nulls.
		if(partName == null)
		{
			partName = string.Empty;
		}

		string[] sortBone;

		sortBone = ReadPartsParse(partName);

		if (sortBone != null)
		{
			Transform[] tempBone = new Transform[defaultList.Length];

			for (int i = 0; i < sortBone.Length; ++i)
			{
				for (int j = 0; j < defaultList.Length; ++j)
				{
					if (sortBone[i] == defaultList[j].name)
					{
						if (i < tempBone.Length)
						{
							tempBone[i] = defaultList[j];
						}
						break;
					}
				}
			}
			return tempBone;
		}
		else
		{
			return defaultList;
		}
	}
	#endregion

	#region Parts Control

	//Init Parts Data
	private void InitPartData(ItemKind partsType)
	{
		// The group's first child becomes the slot default; an empty group stores null, and later
		// code that reads that slot's transform would then fail.
		List<GameObject> tmp = new List<GameObject>();
		foreach (Transform child in GroupList[(int)partsType])
		{
			tmp.Add(child.gameObject);
		}

		if(tmp.Count > 0)
			defaultList[(int)partsType] = tmp[0];
		else
			defaultList[(int)partsType] = null;
	}

	//Init Current Parts
	public void InitCurrentPart(uint ids, int parts, ePARTS_EQUIP_TYPE changeType)
	{
		//id, partsType, prefab
		TableDataBaseItem table = TableManager.instance.tableBaseItemInfo.GetData((int)ids);

		//default
		if(table == null)
		{
			// An id not in the table, including 0, makes an empty default slot whose prefab name
			// is blank.
			currentParts[parts].item_id = 0;
			currentParts[parts].partsType = parts;
			currentParts[parts].equipType = changeType;
			currentParts[parts].prefabName = string.Empty;
			return;
		}
		//[DB]char info
		else
		{
			// The stored item id is the row's reference_id, not the id passed in.
			currentParts[parts].item_id = table.reference_id;
			currentParts[parts].prefabName = table.prefabname;
			currentParts[parts].partsType = parts;
			currentParts[parts].equipType = changeType;
		}

		// Looks up the table again with reference_id and replaces prefabName with that row's
		// prefabname, or blanks it when reference_id is 0 or less. Example: id 7 with reference_id
		// 3 ends with item_id 3 and row 3's prefab name.
		SetPart_ItemID(currentParts[parts].item_id, parts);
		
	}

	/// <summary>
	/// Linear search that returns the first item whose EquipType equals parts, or null.
	/// </summary>
	public BaseEquipItem GetEquipmentInfo(List<BaseEquipItem> infos, int parts)
	{
		for(int i=0; i<infos.Count; ++i)
		{
			if(infos[i].EquipType == parts)
			{
				return infos[i];
			}
		}

		return null;
	}

	/// <summary>
	/// Maps a slot kind (item kind or default part index) to an asset folder and instantiates the
	/// variant from it. Example: WEAPON with "Warrior_Weapon_003_Demonform" loads
	/// "Model/Item/Parts/Weapon/Warrior_Weapon_003_Demonform". Any other kind returns null. The
	/// caller owns the returned instance.
	/// </summary>
	private GameObject LoadResourceParts_Demonform(int partsType, string partsPrefabName, ePARTS_EQUIP_TYPE equipType)
	{
		string file_path = string.Empty;
		
		switch (partsType)
		{
		case (int)ItemKind.WEAPON:
		case (int)ePARTS_INDEX.DEFAULT_WEAPON:
			file_path = "Weapon";
			break;
		case (int)ItemKind.HEAD:
		case (int)ePARTS_INDEX.DEFAULT_HEAD:
			file_path = "Head";
			break;
		case (int)ItemKind.CLOAK:
		case (int)ePARTS_INDEX.DEFAULT_CLOAK:
			file_path = "Cloak";
			break;
		case (int)ItemKind.ARMOR:
		case (int)ePARTS_INDEX.DEFAULT_ARMOR:
			file_path = "Armor";
			break;
		default:
			return null;
		}
		
		string resName = string.Format("Model/Item/Parts/{0}/{1}", file_path, partsPrefabName);

		GameObject newObj = null;

		GameObject loadObj = AssetBundleManager.instance.Load(resName, false) as GameObject;

		if(loadObj != null)
		{
			newObj = Instantiate(loadObj) as GameObject;
		}

		return newObj;
	}

	private GameObject LoadResourceParts(int partsType, string partsPrefabName, ePARTS_EQUIP_TYPE equipType)
	{
		GameObject newObj = null;

		// The prefab name is used as the full asset path, with no folder prefix.
		GameObject loadObj = AssetBundleManager.instance.Load(partsPrefabName, false) as GameObject;
		if(loadObj != null)
		{
			newObj = Instantiate(loadObj) as GameObject;
		}

		return newObj;
	}

	/// <summary>
	/// Demon-form counterpart of ChangeCurrentParts. It needs InitCharacterDemonform to have built
	/// defaultDemonParts, and it writes into an existing SkinnedMeshRenderer only; it never adds
	/// one.
	/// </summary>
	void ChangeCurrentDemonformParts()
	{
		//find
		Transform demonformTM = gameObject.transform.Find("Demonform");
		if(demonformTM == null)
		{
			return;
		}

		List<CombineInstance> combineList = new List<CombineInstance>();
		List<Material> materialList = new List<Material>();
		List<Transform> boneList = new List<Transform>();

		GameObject loadObj = null;
		for(int i = 0; i < defaultDemonParts.Length; i++)
		{
			//None
			if(defaultDemonParts[i].equipType == ePARTS_EQUIP_TYPE.NONE)
			{
				continue;
			}

			//item
			if(defaultDemonParts[i].item_id > 0)
			{
				//find variations
				string find_name = defaultDemonParts[i].prefabName+"_Demonform";
				Transform foundTM = demonformTM.Find(find_name);
				if(foundTM == null)
				{
					int type = NetworkData.UserInfo.instance.GetEquipItemType(defaultDemonParts[i].item_id);
					
					loadObj = LoadResourceParts_Demonform(type, find_name, defaultDemonParts[i].equipType);
					if(loadObj != null)
					{
						loadObj.name = find_name;
					}

					// The result is recorded in tempDemonParts even when the load returned null.
					tempDemonParts.Add(loadObj);
				}
				else
				{
					loadObj = foundTM.gameObject;
				}
			}
			//Default
			else
			{
				if(defaultDemonParts[i].equipType == ePARTS_EQUIP_TYPE.ATTACH)
				{
					continue;
				}

				//find variations
				string find_name = defaultDemonParts[i].prefabName+"_Demonform";
				Transform foundTM = demonformTM.Find(find_name);
				if(foundTM == null)
				{
					loadObj = LoadResourceParts_Demonform(defaultDemonParts[i].partsType, find_name, defaultDemonParts[i].equipType);
					if(loadObj != null)
					{
						loadObj.name = find_name;
					}
					
					tempDemonParts.Add(loadObj);
				}
				else
				{
					loadObj = foundTM.gameObject;
				}
			}

			// A slot whose variant could not be found or loaded adds no mesh, material or bones.
			if(loadObj == null)
			{
				continue;
			}

			#region set
			//set mesh
			SkinnedMeshRenderer smr = loadObj.GetComponent<SkinnedMeshRenderer>();
			
			//set materail
			materialList.AddRange(smr.materials);
			
			//set combine mesh
			for(int k=0; k<smr.sharedMesh.subMeshCount; ++k)
			{
				CombineInstance combineTmp;
				combineTmp = new CombineInstance();
				combineTmp.mesh = smr.sharedMesh;
				combineTmp.subMeshIndex = k;
				
				combineList.Add(combineTmp);
			}
			
			//position
			loadObj.transform.parent = demonformTM;
			// Placed exactly like the slot's default part so its skinning lines up with the shared
			// skeleton.
			loadObj.transform.localPosition = defaultList[defaultDemonParts[i].partsType].transform.localPosition;
			loadObj.transform.localRotation = defaultList[defaultDemonParts[i].partsType].transform.localRotation;
			loadObj.transform.localScale = defaultList[defaultDemonParts[i].partsType].transform.localScale;
			
			//set bones
			SkinnedMeshRenderer pMesh = defaultList[defaultDemonParts[i].partsType].GetComponent<SkinnedMeshRenderer>();
			// Bones come from the slot's default part, reordered for this prefab name, so the
			// combined bone list follows slot order.
			Transform[] sortTMList = SortBoneList(pMesh.bones, defaultDemonParts[i].prefabName);
			if (sortTMList != null)
			{
				for (int k = 0; k < sortTMList.Length; ++k)
				{
					if (null != sortTMList[k])
					{
						boneList.Add(sortTMList[k]);
					}
				}
			}
		
			//Disable
			loadObj.SetActive(false);
			#endregion
		}

		//Combine
		SkinnedMeshRenderer combinedMesh = gameObject.GetComponent<SkinnedMeshRenderer>();
		if(combinedMesh != null)
		{
			//clear mesh
			if(combinedMesh.sharedMesh)
				combinedMesh.sharedMesh.Clear();
			else
				combinedMesh.sharedMesh = new Mesh();
			
			//combine Mesh
			combinedMesh.sharedMesh.CombineMeshes(combineList.ToArray(), false, false);
			// With mergeSubMeshes false, every source submesh stays its own submesh, so the
			// submeshes line up with the materials appended in the same slot order.
			combinedMesh.bones = boneList.ToArray();
			
			//save materials
			combinedMesh.materials = materialList.ToArray();
			
			combinedMesh.receiveShadows = false;
		}

	}

	/// <summary>
	/// Rebuilds the normal outfit. Each slot resolves to an object: an item slot reuses a group
	/// child named after its prefab or loads one, and a default slot reuses the group's default
	/// child or clones it. Each object's materials, submeshes and reordered bones are gathered and
	/// the object is hidden. Everything is then combined into this object's SkinnedMeshRenderer,
	/// and the objects collected in removeTempList are destroyed.
	/// </summary>
	public void ChangeCurrentParts()
	{
		//Demon 
		if(isDemonform == true)
			return;

		List<CombineInstance> combineList = new List<CombineInstance>();
		List<Material> materialList = new List<Material>();
		List<Transform> boneList = new List<Transform>();
		List<GameObject> removeTempList = new List<GameObject>();

		GameObject newObj = null;

		for(int i=0; i<currentParts.Length; ++i)
		{
			//None
			if(currentParts[i].equipType == ePARTS_EQUIP_TYPE.NONE)
			{
				continue;
			}

			int itemid = currentParts[i].item_id;
			//[DB]char info
			if(itemid > 0)
			{
				// GroupList is indexed by partsType, which InitCurrentPart sets to the slot index.
				Transform foundTM = GroupList[(int)currentParts[i].partsType].Find(currentParts[i].prefabName);
				if(foundTM == null)
				{
					int type = NetworkData.UserInfo.instance.GetEquipItemType(currentParts[i].item_id);
					
					newObj = LoadResourceParts(type, currentParts[i].prefabName, currentParts[i].equipType);
					
					tempDemonParts.Add(newObj);
					removeTempList.Add(newObj);
				}
				else
				{
					newObj = foundTM.gameObject;

					// Reused item children are queued for removal too, so after the rebuild no
					// item part object stays in its group.
					removeTempList.Add(newObj);
				}

				if(newObj != null)
				{
					newObj.name = currentParts[i].prefabName;
				}
			}
			//Default
			else
			{
				if(currentParts[i].equipType == ePARTS_EQUIP_TYPE.ATTACH)
				{
					continue;
				}

				//default item
				Transform foundTM = GroupList[(int)currentParts[i].partsType].Find(defaultList[i].name);
				if(foundTM == null)
				{
					newObj = Instantiate(defaultList[i]) as GameObject;

					tempDemonParts.Add(newObj);
					removeTempList.Add(newObj);
				}
				else
				{
					// A default child found in the group is not queued, so it survives the rebuild
					// and can be found again next time.
					newObj = foundTM.gameObject;
				}

				if(newObj != null)
				{
					newObj.name = defaultList[i].name;
				}
			}

			if(newObj == null)
			{
				continue;
			}

			//Fixed Material
			SkinnedMeshRenderer smr = newObj.GetComponent<SkinnedMeshRenderer>();
			Material[] materials = smr.materials;
			if(itemid > 0)
			{
				TableDataBaseItem itemData = TableManager.instance.tableBaseItemInfo.GetData(itemid);
				// An item_material of "0" (any case) keeps the prefab's own material; any other
				// value names an asset that replaces the first material, and a failed load is
				// logged and leaves a null entry.
				if(!itemData.item_material.ToLower().Equals("0"))
				{
					materials[0] = AssetBundleManager.instance.Load(itemData.item_material, false) as Material;
					if(materials[0] == null)
						LogMgr.LogWarning(LogEnum.Default, "Variations Resourse material Load Fail = {0}", itemData.item_material);
				}
			}

			//set materail
			materialList.AddRange(materials);

			//set combine mesh
			for(int k=0; k<smr.sharedMesh.subMeshCount; ++k)
			{
				CombineInstance combineTmp;
				combineTmp = new CombineInstance();
				combineTmp.mesh = smr.sharedMesh;
				combineTmp.subMeshIndex = k;
				
				combineList.Add(combineTmp);
			}

			//set position
			newObj.transform.parent = GroupList[(int)currentParts[i].partsType].transform;
			newObj.transform.localPosition = defaultList[currentParts[i].partsType].transform.localPosition;
			newObj.transform.localRotation = defaultList[currentParts[i].partsType].transform.localRotation;
			newObj.transform.localScale = defaultList[currentParts[i].partsType].transform.localScale;

			//set bones
			SkinnedMeshRenderer pMesh = defaultList[currentParts[i].partsType].GetComponent<SkinnedMeshRenderer>();
			Transform[] sortTMList = SortBoneList(pMesh.bones, currentParts[i].prefabName);
			if (sortTMList != null)
			{
				for (int k = 0; k < sortTMList.Length; ++k)
				{
					if (null != sortTMList[k])
					{
						boneList.Add(sortTMList[k]);
					}
				}
			}

			newObj.SetActive(false);
		
			//default: a little confused. default is always 0.
			defaultList[currentParts[i].partsType].SetActive(false);
		}

		//Combine
		SkinnedMeshRenderer combinedMesh = GetComponent<SkinnedMeshRenderer>();
		if(combinedMesh == null)
		{
			// A renderer is added on first use, so later rebuilds clear and reuse its mesh instead
			// of allocating a new one.
			combinedMesh = gameObject.AddComponent<SkinnedMeshRenderer>();
		}

		//clear mesh
		if(combinedMesh.sharedMesh)
			combinedMesh.sharedMesh.Clear();
		else
			combinedMesh.sharedMesh = new Mesh();

		//combine Mesh
		combinedMesh.sharedMesh.CombineMeshes(combineList.ToArray(), false, false);
		// Bones are appended in the same slot order as the submeshes.
		combinedMesh.bones = boneList.ToArray();

		//save materials
		combinedMesh.materials = materialList.ToArray();

		combinedMesh.receiveShadows = false;

		//destroy
		for(int k=0; k<removeTempList.Count; ++k)
		{
			// The combined mesh already holds the geometry, so the per-part objects collected
			// above are removed.
			Destroy(removeTempList[k]);
		}
	}


	#region SetPart
	void SetPart (int partsType)
	{
		// Fills a slot from the user's equipped item for partsType; an item id above 0 must exist
		// in the item table, because its prefab name is read.
		BaseEquipItem wearingEquipItem = NetworkData.UserInfo.instance.GetEquipItem_PartsType (partsType);

		if (wearingEquipItem == null) {
			wearingEquipItem = new BaseEquipItem ();
			wearingEquipItem.ID = 0;
		}

		currentParts[partsType].item_id = wearingEquipItem.ItemID;

		if (wearingEquipItem.ItemID > 0) {
			TableDataBaseItem table = TableManager.instance.tableBaseItemInfo.GetData(wearingEquipItem.ItemID);
			currentParts [partsType].prefabName = table.prefabname;
		} else {
			currentParts[partsType].prefabName = string.Empty;
		}
	}

	void SetPart_ItemID (int _item_id, int partsType)
	{
		// Indices past the current array are ignored, so a four-entry currentParts accepts only
		// slots 0..3.
		if (partsType >= currentParts.Length) {
			return; 
		}

		currentParts[partsType].item_id = _item_id;

		if (_item_id > 0) {
			// The table must hold a row for any positive id; its prefab name becomes the slot's
			// part name.
			TableDataBaseItem table = TableManager.instance.tableBaseItemInfo.GetData(_item_id);
			currentParts [partsType].prefabName = table.prefabname;
		} else {
			currentParts[partsType].prefabName = string.Empty;
		}
	}
	#endregion
	#endregion

	//Parts Text File
	private string[] ReadPartsParse(string partsName)
	{
		if(partsName == null)
		{
			partsName = string.Empty;
		}

		// Loads and scans the whole PartsData CSV on every call, returning the columns after the
		// name for the first row that matches.
		TextAsset textAssetFile = AssetBundleManager.instance.Load("Model/Item/Parts/PartsData/PartsData", typeof(TextAsset), false) as TextAsset;
		StringReader csvReader = new StringReader(textAssetFile.text);
		
		string firstLine = csvReader.ReadLine();

		//Search Data
		while (firstLine != null)
		{
			string[] lines = firstLine.Split(',');
			
			//line chk
			if (lines.Length == 0)
			{
				csvReader.Close();
				return null;
			}
			
			//Check Name
			string[] sPartsName = partsName.Split('/');
			// Only the text after the last '/' is compared, case-insensitively. Example:
			// "Parts/Head/Warrior_Head_003" matches a row starting "warrior_head_003".
			if (lines[0].ToLower() == sPartsName[sPartsName.Length - 1].ToLower())
			{
				/*
				* structure =>
				* [0] : name
				* [1] : radar - empty
				* [2] : spine - empty
				* [3] : spine1
				* ...
				*/
				csvReader.Close();
				// Drops the name column so the result holds only bone names in order.
				string[] str = new string[lines.Length - 1];
				for (int i = 0; i < str.Length; ++i)
				{
					str[i] = lines[i + 1];
				}
				return str;
			}
			
			//Read Next
			firstLine = csvReader.ReadLine();
		}

		return null;
	}

	#region Old Parts Functions
	/// <summary>
	/// Shows a visible clone of each slot's default part that reuses the default's bones and mesh,
	/// without combining.
	/// </summary>
	void ChangeCurrentParts_Test()
	{
		GameObject newObj = null;
		
		for(int i=0; i<currentParts.Length; ++i)
		{
			//None
			if(currentParts[i].equipType == ePARTS_EQUIP_TYPE.NONE)
			{
				continue;
			}

			newObj = Instantiate(defaultList[i]) as GameObject;
			newObj.SetActive(true);

			if(newObj == null)
			{
				continue;
			}
			
			newObj.transform.parent = GroupList[(int)currentParts[i].partsType].transform;
			newObj.transform.localPosition = defaultList[currentParts[i].partsType].transform.localPosition;
			newObj.transform.localRotation = defaultList[currentParts[i].partsType].transform.localRotation;
			newObj.transform.localScale = defaultList[currentParts[i].partsType].transform.localScale;

			SkinnedMeshRenderer nSMesh = newObj.GetComponent<SkinnedMeshRenderer>();
			nSMesh.bones = defaultList[currentParts[i].partsType].GetComponent<SkinnedMeshRenderer>().bones;
			nSMesh.sharedMesh = defaultList[currentParts[i].partsType].GetComponent<SkinnedMeshRenderer>().sharedMesh;
			
			//default: a little confused. default is always 0.
			defaultList[currentParts[i].partsType].SetActive(false);
		}


	}

	/// <summary>
	/// Gives each slot its own renderer that reuses the default part's root bone, mesh and bones,
	/// and renders it even when off screen.
	/// </summary>
	void ChangeCurrentParts_NotComnbine()
	{
		GameObject newObj = null;
		
		for(int i=0; i<currentParts.Length; ++i)
		{
			//None
			if(currentParts[i].equipType == ePARTS_EQUIP_TYPE.NONE)
			{
				continue;
			}

			//[DB]char info
			if(currentParts[i].item_id > 0)
			{
				int type = NetworkData.UserInfo.instance.GetEquipItemType(currentParts[i].item_id);
				newObj = LoadResourceParts(type, currentParts[i].prefabName, currentParts[i].equipType);
			}
			//Default
			else
			{
				if(currentParts[i].equipType == ePARTS_EQUIP_TYPE.ATTACH)
				{
					continue;
				}

				//default item
				newObj = Instantiate(defaultList[i]) as GameObject;
			}
			
			if(newObj == null)
			{
				continue;
			}
			
			newObj.transform.parent = GroupList[(int)currentParts[i].partsType].transform;
			newObj.transform.localPosition = defaultList[currentParts[i].partsType].transform.localPosition;
			newObj.transform.localRotation = defaultList[currentParts[i].partsType].transform.localRotation;
			newObj.transform.localScale = defaultList[currentParts[i].partsType].transform.localScale;
			
			SkinnedMeshRenderer defaultObj = defaultList[currentParts[i].partsType].GetComponent<SkinnedMeshRenderer>();
			
			//Renderer
			SkinnedMeshRenderer nSMesh = newObj.GetComponent<SkinnedMeshRenderer>();
			nSMesh = newObj.GetComponent<SkinnedMeshRenderer>();
			nSMesh.rootBone = defaultObj.rootBone;
			nSMesh.sharedMesh = defaultObj.sharedMesh;
			nSMesh.bones = defaultObj.bones;
			nSMesh.updateWhenOffscreen = true;
			
			//default: a little confused. default is always 0.
			defaultList[currentParts[i].partsType].SetActive(false);
		}

		
	}

	/// <summary>
	/// Keeps one renderer per slot and assigns each one its reordered bones. For default slots it
	/// first tries an asset named Macho_Head_000 and falls back to the group's default child; the
	/// default is hidden only when the part was not found among the group's children.
	/// </summary>
	void ChangeCurrentParts_newTest()
	{
		//List
		List<Material> materialList = new List<Material>();
		List<Transform> boneList = new List<Transform>();


		GameObject newObj = null;
		for(int i=0; i<currentParts.Length; ++i)
		{
			//None
			if(currentParts[i].equipType == ePARTS_EQUIP_TYPE.NONE)
			{
				continue;
			}

			bool isFound = false;

			//item
			if(currentParts[i].item_id > 0)
			{
				//fixed
				Transform foundTM = GroupList[(int)currentParts[i].partsType].Find(currentParts[i].prefabName);
				if(foundTM == null)
				{
					int type = NetworkData.UserInfo.instance.GetEquipItemType(currentParts[i].item_id);

					newObj = LoadResourceParts(type, currentParts[i].prefabName, currentParts[i].equipType);
				}
				else
				{
					isFound = true;
					newObj = foundTM.gameObject;
				}

				if(newObj != null)
				{
					newObj.name = currentParts[i].prefabName;
				}
			}

			//Default
			else
			{
				if(currentParts[i].equipType == ePARTS_EQUIP_TYPE.ATTACH)
				{
					continue;
				}

				newObj = LoadResourceParts(currentParts[i].partsType, "Macho_Head_000", currentParts[i].equipType);
				if (newObj == null) {
					//fixed
					Transform foundTM = GroupList[(int)currentParts[i].partsType].Find(defaultList[i].name);
					if (foundTM == null) {
						newObj = Instantiate (defaultList [i]) as GameObject;
					} else {
						isFound = true;
						newObj = foundTM.gameObject;
						newObj.SetActive (true);
					}

					if(newObj != null)
					{
						newObj.name = defaultList[i].name;
					}
				}
			}
			
			if(newObj == null)
			{
				continue;
			}
			
			newObj.transform.parent = GroupList[(int)currentParts[i].partsType].transform;
			newObj.transform.localPosition = defaultList[currentParts[i].partsType].transform.localPosition;
			newObj.transform.localRotation = defaultList[currentParts[i].partsType].transform.localRotation;
			newObj.transform.localScale = defaultList[currentParts[i].partsType].transform.localScale;
			
			SkinnedMeshRenderer pMesh = defaultList[currentParts[i].partsType].GetComponent<SkinnedMeshRenderer>();
			Transform[] sortTMList = SortBoneList(pMesh.bones, currentParts[i].prefabName);
			if (sortTMList != null)
			{
				for (int k = 0; k < sortTMList.Length; ++k)
				{
					if (null != sortTMList[k])
					{
						boneList.Add(sortTMList[k]);
					}
				}
			}

			SkinnedMeshRenderer smr = newObj.GetComponent<SkinnedMeshRenderer>();
			//set materail
			materialList.AddRange(smr.materials);

			smr.bones = sortTMList;
			smr.updateWhenOffscreen = true;

			//default: a little confused. default is always 0.
			if(isFound == false)
			{
				defaultList[currentParts[i].partsType].SetActive(false);
			}
		}
	}
	#endregion
}
