/*
 * Keeps a registry of name plates for world-map objects, keyed by object ID, and shows a plate
 * only while its object is near the local player. The Register methods store a Common_NickName, or
 * its monster subtype, without creating any visual. Update calls UpdateShowState each frame, which
 * measures each target's distance to the local player. It passes out-of-range IDs to
 * ReleaseNickName and in-range IDs that have no plate to CreateNickName. Released plates are
 * deactivated and queued per type, and the create methods take from those queues before fetching
 * or instantiating new objects.
 */
using MMO;
using Network;
using RENNOTIA;
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using UnityEngine;

/// <summary>
/// One registry entry per object: nickObj is the shown plate and stays null while the object is out
/// of range or has no plate yet, and nickNameTarget is the transform whose position decides
/// visibility.
/// </summary>
public class Common_NickName
{
	public uint objectID;

	public GameObject nickObj;

	public Transform nickNameTarget;

	public E_NICKNAME_TYPE nickNameType;

	public string nickName;

	public string title;
}
/// <summary>
/// Monster entry carrying the extra fields that are copied into UI_WorldMapMonsterNickName.Info
/// when a plate is built.
/// </summary>
public class Common_Monster_NickName : Common_NickName
{
	public string spriteName;

	public int mainClass;

	public int subClass;

	public string tribe_text;
}
public class WorldMap_NickNameManager
{
	/// <summary>
	/// Compares and hashes E_NICKNAME_TYPE by its integer value, so each enum member gets its own
	/// hash.
	/// </summary>
	private class NickNameTypeCompare : IEqualityComparer<E_NICKNAME_TYPE>
	{
		public bool Equals(E_NICKNAME_TYPE a, E_NICKNAME_TYPE b)
		{
			return a == b;
		}

		public int GetHashCode(E_NICKNAME_TYPE obj)
		{
			return (int)obj;
		}
	}

	/// <summary>
	/// Deactivated plates returned by ReleaseNickName, one queue per type; the create methods
	/// dequeue from these before making new objects.
	/// </summary>
	private Queue<GameObject> que_MonsterNick = new Queue<GameObject>();

	private Queue<GameObject> que_NpcNick = new Queue<GameObject>();

	private Queue<GameObject> que_PcNick = new Queue<GameObject>();

	private Dictionary<E_NICKNAME_TYPE, Transform> dic_nickPool = new Dictionary<E_NICKNAME_TYPE, Transform>(new NickNameTypeCompare());

	/// <summary>
	/// Every registered object by ID; an entry lives from a Register call until UnRegisterNickInfo
	/// or Destroy, whether or not its plate is shown.
	/// </summary>
	private Dictionary<uint, Common_NickName> dic_objectNick = new Dictionary<uint, Common_NickName>(new ObjectIDCompare());

	private List<Common_NickName> lst_activateNickName = new List<Common_NickName>();

	private Transform nickParent;

	private const float nickNameShowDistance = 5f;

	public void Initialize()
	{
		nickParent = UI_WorldMap.instance.GetTranNickName();
	}

	public void Destroy()
	{
		// Keys are copied first because UnRegisterNickInfo removes from dic_objectNick, which must
		// not change while it is being enumerated.
		List<uint> list = new List<uint>();
		Dictionary<uint, Common_NickName>.Enumerator enumerator = dic_objectNick.GetEnumerator();
		while (enumerator.MoveNext())
		{
			list.Add(enumerator.Current.Key);
		}
		for (int i = 0; i < list.Count; i++)
		{
			UnRegisterNickInfo(list[i]);
		}
	}

	public void Update()
	{
		UpdateShowState();
	}

	private void RegisterNickInfo(Common_NickName _nick)
	{
		// A duplicate ID is ignored, so the first registration's data is kept until the object is
		// unregistered.
		if (!dic_objectNick.ContainsKey(_nick.objectID))
		{
			dic_objectNick.Add(_nick.objectID, _nick);
		}
	}

	public void RegisterPlayerNickInfo(uint _objectID, Transform _target, int _titleID, string _guildName, int _guildMark)
	{
		Common_NickName _nick = new Common_NickName
		{
			objectID = _objectID,
			nickNameTarget = _target,
			nickNameType = E_NICKNAME_TYPE.PLAYER
		};
		RegisterNickInfo(_nick);
	}

	public void RegisterMonsterNickInfo(uint _objectID, Transform _target, string _targetName, int _levelGap, TableDataWorldMonster _info)
	{
		Common_Monster_NickName common_Monster_NickName = new Common_Monster_NickName();
		common_Monster_NickName.objectID = _objectID;
		common_Monster_NickName.nickNameTarget = _target;
		common_Monster_NickName.nickNameType = E_NICKNAME_TYPE.MONSTER;
		common_Monster_NickName.mainClass = _info.monsterclass;
		common_Monster_NickName.subClass = _info.monstersubclass;
		// The level and name are joined behind an LV prefix and then colored by the level gap; for
		// level 12 and name Wolf the text before coloring is LV12Wolf.
		common_Monster_NickName.nickName = GlobalUtil.GetApplyColorName(_levelGap, string.Format("{0}{1}{2}", "LV", _info.level, _targetName));
		common_Monster_NickName.spriteName = _info.element_sprite_name;
		common_Monster_NickName.tribe_text = _info.tribe_text;
		Common_Monster_NickName _nick = common_Monster_NickName;
		RegisterNickInfo(_nick);
	}

	public void RegisterNPCInfo(uint _npcID, Transform _target, string _targetName, string _title)
	{
		Common_NickName _nick = new Common_NickName
		{
			objectID = _npcID,
			nickNameTarget = _target,
			nickName = _targetName,
			title = _title,
			nickNameType = E_NICKNAME_TYPE.NPC
		};
		RegisterNickInfo(_nick);
	}

	public void UnRegisterNickInfo(uint _objectID)
	{
		if (dic_objectNick.ContainsKey(_objectID))
		{
			// A shown plate goes back to its type's queue first, since ReleaseNickName reads the
			// entry that is removed next.
			if (dic_objectNick[_objectID].nickObj != null)
			{
				ReleaseNickName(_objectID);
			}
			dic_objectNick.Remove(_objectID);
		}
	}

	private void UpdateShowState()
	{
		// IDs are gathered during enumeration and acted on afterwards, since ReleaseNickName
		// writes back into dic_objectNick, which must not change while it is enumerated.
		List<uint> releaseIds = new List<uint>();
		List<uint> createIds = new List<uint>();
		float distance = 0f;
		Vector3 localPlayerPosition = CommonMethod.GetLocalPlayerPosition();
		Dictionary<uint, Common_NickName>.Enumerator enumerator = dic_objectNick.GetEnumerator();
		while (enumerator.MoveNext())
		{
			// Every registered target must still exist: a null or destroyed nickNameTarget makes
			// this line throw.
			distance = Vector3.Distance(localPlayerPosition, enumerator.Current.Value.nickNameTarget.position);
			// Above 5 units a shown plate is released; at 5 or less an entry without a plate asks
			// for one. For example, a target 4.2 units away with no plate goes into createIds, and
			// one 6 units away with a plate goes into releaseIds.
			if (distance > 5f)
			{
				if (enumerator.Current.Value.nickObj != null)
				{
					releaseIds.Add(enumerator.Current.Value.objectID);
				}
			}
			else if (enumerator.Current.Value.nickObj == null)
			{
				createIds.Add(enumerator.Current.Value.objectID);
			}
		}
		for (int i = 0; i < releaseIds.Count; i++)
		{
			ReleaseNickName(releaseIds[i]);
		}
		for (int j = 0; j < createIds.Count; j++)
		{
			CreateNickName(createIds[j]);
		}
	}

	private void CreateNickName(uint _objectID)
	{
		if (!dic_objectNick.ContainsKey(_objectID))
		{
			return;
		}
		// PLAYER goes to CreatePlayerNickName, which does nothing, so player entries keep a null
		// plate and are listed for creation again on each update while in range.
		switch (dic_objectNick[_objectID].nickNameType)
		{
		case E_NICKNAME_TYPE.MONSTER:
			CreateMonsterNickName(_objectID);
			break;
		case E_NICKNAME_TYPE.PLAYER:
			CreatePlayerNickName(_objectID);
			break;
		case E_NICKNAME_TYPE.NPC:
			CreateNPCNickName(_objectID);
			break;
		}
	}

	private void CreateMonsterNickName(uint _objectID)
	{
		if (!dic_objectNick.ContainsKey(_objectID))
		{
			return;
		}
		GameObject plate = null;
		// A queued plate is reused when one exists; otherwise a new one is fetched from
		// PoolManager.
		if (que_MonsterNick.Count <= 0)
		{
			plate = PoolManager.instance.Fetch(E_PoolObjectType.UI_NICKNAME, Vector3.zero, Quaternion.identity);
		}
		else
		{
			plate = que_MonsterNick.Dequeue();
		}
		if (plate != null)
		{
			plate.SetActive(true);
			plate.transform.parent = UI_WorldMap.instance.GetTranNickName();
			UI_WorldMapMonsterNickName monsterNick = plate.GetComponent<UI_WorldMapMonsterNickName>();
			if (monsterNick == null)
			{
				return;
			}
			Common_Monster_NickName common_Monster_NickName = dic_objectNick[_objectID] as Common_Monster_NickName;
			UI_WorldMapMonsterNickName.Info _info = new UI_WorldMapMonsterNickName.Info
			{
				main_class = common_Monster_NickName.mainClass,
				sub_class = common_Monster_NickName.subClass,
				nick_name = common_Monster_NickName.nickName,
				element_sprite_name = common_Monster_NickName.spriteName,
				tribe_text = common_Monster_NickName.tribe_text
			};
			monsterNick.SetInfo(_info, true);
			// The plate follows the child named TargetMark under the target; Find returns null if
			// that child is missing, and .gameObject then throws.
			monsterNick.SetTargetPos(common_Monster_NickName.nickNameTarget.Find("TargetMark").gameObject);
			monsterNick.transform.localPosition = Vector3.zero;
			monsterNick.transform.localScale = Vector3.one;
			WorldMap_Monster_Controller monsterController = WorldMap_FieldManager.instance.GetMonsterController(_objectID);
			if (monsterController != null)
			{
				UpdateNickHP(_objectID, monsterController.unitData.hp, monsterController.unitData.maxHp);
			}
		}
		// Set even when plate is null, which leaves the entry without a plate so it is
		// retried next frame.
		dic_objectNick[_objectID].nickObj = plate;
	}

	private void CreatePlayerNickName(uint _objectID)
	{
	}

	private void CreateNPCNickName(uint _objectID)
	{
		if (!dic_objectNick.ContainsKey(_objectID))
		{
			return;
		}
		Common_NickName common_NickName = dic_objectNick[_objectID];
		if (que_NpcNick.Count <= 0)
		{
			// With no queued NPC plate, a new one is instantiated from the loaded prefab; a result
			// that is not a GameObject leaves nickObj null, and the rest of the setup is skipped.
			common_NickName.nickObj = (UnityEngine.Object.Instantiate(AssetBundleManager.instance.Load("Prefabs/OutGame/CommonLobby/NPCNickName", false, false), Vector3.zero, Quaternion.identity) as GameObject);
		}
		else
		{
			common_NickName.nickObj = que_NpcNick.Dequeue();
		}
		if (!(common_NickName.nickObj == null))
		{
			common_NickName.nickObj.SetActive(true);
			common_NickName.nickObj.transform.parent = UI_WorldMap.instance.GetTranNickName();
			common_NickName.nickObj.transform.localScale = Vector3.one;
			common_NickName.nickObj.transform.localPosition = Vector3.one;
			UI_WorldMapNickName npcNick = common_NickName.nickObj.GetComponent<UI_WorldMapNickName>();
			if (!(npcNick != null))
			{
				return;
			}
			UI_WorldMapNickName.NpcInfo info = new UI_WorldMapNickName.NpcInfo
			{
				nick_name = common_NickName.nickName,
				title = common_NickName.title
			};
			npcNick.SetInfo(info);
			if (common_NickName.nickNameTarget != null)
			{
				// NPC plates follow the target's child named NickName rather than the target
				// itself.
				npcNick.SetTargetPos(common_NickName.nickNameTarget.Find("NickName"));
			}
		}
	}

	public void ReleaseNickName(uint _objectID)
	{
		// The ID must be registered, and MONSTER and NPC entries must have a non-null nickObj: the
		// indexer throws on an unknown ID and SetActive throws on a null plate. PLAYER entries
		// pass through unchanged.
		Common_NickName common_NickName = dic_objectNick[_objectID];
		switch (common_NickName.nickNameType)
		{
		case E_NICKNAME_TYPE.MONSTER:
			common_NickName.nickObj.SetActive(false);
			que_MonsterNick.Enqueue(common_NickName.nickObj);
			common_NickName.nickObj = null;
			break;
		case E_NICKNAME_TYPE.NPC:
			common_NickName.nickObj.SetActive(false);
			que_NpcNick.Enqueue(common_NickName.nickObj);
			common_NickName.nickObj = null;
			break;
		}
		dic_objectNick[_objectID] = common_NickName;
	}

	public void UpdatePlayerTitleInfo(uint _objectID, string _title)
	{
	}

	public void UpdateNickHP(uint _objectID, int _curHp, int _maxHP)
	{
		// Only entries with a shown monster plate are updated; unknown IDs, hidden plates and
		// other types are ignored.
		if (dic_objectNick.ContainsKey(_objectID) && !(dic_objectNick[_objectID].nickObj == null))
		{
			E_NICKNAME_TYPE nickNameType = dic_objectNick[_objectID].nickNameType;
			if (nickNameType == E_NICKNAME_TYPE.MONSTER)
			{
				UI_WorldMapMonsterNickName monsterNick = dic_objectNick[_objectID].nickObj.GetComponent<UI_WorldMapMonsterNickName>();
				if (monsterNick != null)
				{
					// A full bar goes through RecoveryHP and any other value through SetHp; 100 of
					// 100 calls RecoveryHP, and 40 of 100 calls SetHp.
					if (_curHp == _maxHP)
					{
						monsterNick.RecoveryHP(_curHp, _maxHP);
					}
					else
					{
						monsterNick.SetHp(_curHp, _maxHP);
					}
				}
			}
		}
	}

	public void UdpateRecoveryHP(uint _objectID, int _hp, int _maxHP)
	{
		UpdateNickHP(_objectID, _hp, _maxHP);
	}

	public void UpdateGuildName(uint _objectID, string _guildName)
	{
	}

	public void UpdateGuildMark(uint _objectID, string _spriteName)
	{
	}

	public void UpdatePKState(uint _objectID, int _pkState)
	{
	}

	public Common_Monster_NickName GetNickInfo(uint _objectID)
	{
		if (!dic_objectNick.ContainsKey(_objectID))
		{
			return null;
		}
		// Returns null both for unknown IDs and for entries that are not Common_Monster_NickName,
		// such as NPC entries.
		return dic_objectNick[_objectID] as Common_Monster_NickName;
	}
}
