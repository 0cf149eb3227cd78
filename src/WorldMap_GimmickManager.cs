/*
 * Pairs catapult gimmick packets (gimmickType 1) with turret game objects by owner, keeps matched
 * turrets by object ID, and sends strikes and die notices to them. AddGimmickInfo puts a packet in
 * the pending list. GimmickDistribution parks turrets that have no pending packet for their owner
 * in that owner's queue. Whichever side arrives second makes the match, which removes the packet
 * and registers the turret in dic_catapult. Initialize must run before the static instance can be
 * used.
 */
using System.Collections;
using System.Collections.Generic;
using MMO;
using UnityEngine;

public class WorldMap_GimmickManager : UnityEngine.MonoBehaviour
{
    /// <summary>
    /// Keyed by gimmick object ID. Attack and both ReleaseGimmick overloads look turrets up here.
    /// </summary>
    private Dictionary<uint, Bow_SkillTurretObj> dic_catapult = new Dictionary<uint, Bow_SkillTurretObj>(); // 게임 오브젝트가 있는 것
    /// <summary>
    /// Packets still waiting for a turret. A match removes the earliest packet with the same owner
    /// ID.
    /// </summary>
    private List<CSPACKET_OBJINFO_GIMMICK> lst_gimmickPacket = new List<CSPACKET_OBJINFO_GIMMICK>(); // 패킷만 있는 것

    /// <summary>
    /// Turrets that arrived before any packet for their owner, kept per owner in arrival order.
    /// </summary>
    private Dictionary<uint, Queue<Bow_SkillTurretObj>> dic_tempCatapult = new Dictionary<uint, Queue<Bow_SkillTurretObj>>();
    /// <summary>
    /// Skill IDs queued per owner by AddOwnerInfo. This class only checks whether the queue exists
    /// and is non-empty, and never dequeues from it.
    /// </summary>
    private Dictionary<uint, Queue<int>> dic_ownerSkillId = new Dictionary<uint, Queue<int>>();
    public static WorldMap_GimmickManager instance = null;

    public void Initialize()
    {
        // Each call overwrites the static reference, so the last manager initialized wins.
        instance = this;
    }

    public bool CheckGimmickObject(uint _objectID)
    {
        return dic_catapult.ContainsKey(_objectID);
    }

    #region AppearObject

    #region InstallCatapult
    /// <summary>
    /// Already-registered object IDs and types other than 1 are logged and dropped. Otherwise the
    /// packet is queued, and the owner's oldest waiting turret goes to GimmickDistribution. That
    /// call matches the turret with the earliest pending packet for the owner, which is not
    /// necessarily this packet.
    /// </summary>
    public void AddGimmickInfo(CSPACKET_OBJINFO_GIMMICK _gimmick)
    {
        // 이미 등록된 기믹인지 체크
        if (dic_catapult.ContainsKey(_gimmick.objectID))
        {

            LogMgr.LogWarning(LogEnum.Default, "[WorldMap_GimmickManager : AddGimmickInfo] Already Gimmick. ObjectID = {0}", _gimmick.objectID);
            return;
        }

        // 기믹 종류 확인
        if (_gimmick.gimmickType != 1)
        {
            LogMgr.LogWarning(LogEnum.Default, "Not Equal Gimmick Type");
            return;
        }        

        // 정보 들어옴
        lst_gimmickPacket.Add(_gimmick);
        
        // GameObject 존재 여부 확인.
        if(dic_tempCatapult.ContainsKey(_gimmick.ownerId) && dic_tempCatapult[_gimmick.ownerId].Count > 0)
        {
            LogMgr.LogWarning(LogEnum.Default, "[WorldMap_GimmickManager : AddGimmickInfo] Ready Gimmick GameObject. ObjectID = {0}", _gimmick.objectID);
            GimmickDistribution(_gimmick.ownerId, dic_tempCatapult[_gimmick.ownerId].Dequeue());
        }
        else //게임오브젝트 아직 없음
        {
            LogMgr.LogWarning(LogEnum.Default, "FAIL STRUK");
        }
    }
    #endregion

    #region 
    /// <summary>
    /// Applies the same filters silently, then queues the packet. It does not use parked turrets.
    /// It asks the owner's controller to fetch the skill object, but only when that owner has at
    /// least one queued skill ID.
    /// </summary>
    public void AddGimmickInfo(Receive_SectorNewGimmick _gimmick)
    {
        if (dic_catapult.ContainsKey(_gimmick.info.objectID))
        {
            return;
        }

        if (_gimmick.info.gimmickType != 1)
        {
            return;
        }

        // 정보 대기
        lst_gimmickPacket.Add(_gimmick.info);

        // GameObject 존재 여부 확인.
        if (dic_ownerSkillId.ContainsKey(_gimmick.info.ownerId))
        {
            // 플레이어 컨트롤러 찾기
            WorldMap_PC_Controller playerController = WorldMap_FieldManager.instance.GetPlayerController(_gimmick.info.ownerId);
            if (playerController != null)
            {
                // 설치형 스킬 존재 확인
                if (dic_ownerSkillId[_gimmick.info.ownerId].Count > 0)
                {
                    playerController.pcState.allSkill.FetchSkillObject(_gimmick.info.objectID);
                }                
            }
        }
    }
    #endregion

    /// <summary>
    /// The _objectID argument is ignored. The key is the turret's own catapultObjectID, and any
    /// entry already under that key is replaced.
    /// </summary>
    public void AddGimmickObject(uint _objectID, Bow_SkillTurretObj _obj)
    {
        if (dic_catapult.ContainsKey(_obj.catapultObjectID))
        {
            dic_catapult.Remove(_obj.catapultObjectID);
        }

        dic_catapult.Add(_obj.catapultObjectID, _obj);
    }
    #endregion

    #region ReleaseObject
    /// <summary>
    /// Unknown IDs are ignored. Otherwise the turret receives its die notice before its entry is
    /// dropped.
    /// </summary>
    public void ReleaseGimmick(uint _releaseObjectID)
    {
        if (dic_catapult.ContainsKey(_releaseObjectID) == false)
        {
            return;
        }

        dic_catapult[_releaseObjectID].ReceiveDiePacket();
        dic_catapult.Remove(_releaseObjectID);
    }
    /// <summary>
    /// 모든 기믹 폭파 시킨다.
    /// </summary>
    public void ReleaseGimmick()
    {
        // Keys are copied first because removing from a Dictionary while enumerating it throws.
        List<uint> lst_removeKey = new List<uint>();
        foreach (KeyValuePair<uint, Bow_SkillTurretObj> catapult in dic_catapult)
        {
            lst_removeKey.Add(catapult.Key);
        }

        for (int i = 0; i < lst_removeKey.Count; i++)
        {
            dic_catapult[lst_removeKey[i]].ReceiveDiePacket();
            dic_catapult.Remove(lst_removeKey[i]);
        }
    }
    #endregion

    #region
    /// <summary>
    /// A strike whose attacker is not a registered turret is handled by AttackForce instead.
    /// </summary>
    public void Attack(Receive_SkillStrike _strike)
    {
        // Catapult 공격 확인.
        if (dic_catapult.ContainsKey(_strike.attackerID) == false)
        {
            AttackForce(_strike);
            return;
        }

        dic_catapult[_strike.attackerID].Attack(_strike);
    }

    /// <summary>
    /// Uses only the first hit entry of the strike. It returns without effect when the field
    /// manager is missing, the hit list is empty, or the target type is -1. The attacker's
    /// transform comes from GetPlayer in both the player and monster branches.
    /// </summary>
    private void AttackForce(Receive_SkillStrike _strike)
    {
        if (WorldMap_FieldManager.instance == null)
        {
            return; 
        }
        if (_strike.lst_info.Count <= 0)
        {
            return;
        }

        // 오브젝트에 맞는지 확인
        int objectType = WorldMap_FieldManager.instance.GetObjectIDType(_strike.lst_info[0].objectID);
        if (objectType == -1)
        {
            return;
        }

        if (objectType == 0) // 플레이어
        {
            WorldMap_PC_Controller player = WorldMap_FieldManager.instance.GetPlayerController(_strike.lst_info[0].objectID);

            if (player == null)
            {
                player = WorldMap_FieldManager.instance.GetPlayerController(_strike.lst_info[0].objectID);
            }

            if (player != null)
            {
                Transform trans = WorldMap_FieldManager.instance.GetPlayer(_strike.attackerID);
                // The new position keeps the hit entry's x and z but sets y to 0.
                player.BaseHit(
                trans,
                (int)_strike.lst_info[0].damageType,
                _strike.lst_info[0].damage,
                (int)_strike.lst_info[0].hp,
                (int)_strike.lst_info[0].actionType,
                new Vector3(_strike.lst_info[0].newPos.x, 0, _strike.lst_info[0].newPos.z),
                _strike.lst_info[0].lstElementDamage);
            }
        }
        else if (objectType == 1) // 몬스터
        {
            WorldMap_Monster_Controller controller = WorldMap_FieldManager.instance.GetMonsterController(_strike.lst_info[0].objectID);

            if (controller == null)
            {
                controller = WorldMap_FieldManager.instance.GetMonsterController(_strike.lst_info[0].objectID);
            }

            if (controller != null)
            {
                Transform trans = WorldMap_FieldManager.instance.GetPlayer(_strike.attackerID);
                // Unlike the player branch, the action type is fixed at 1 here.
                controller.Hit(trans, _strike.lst_info[0].objectID, _strike.lst_info[0].damageType, _strike.lst_info[0].damage, _strike.lst_info[0].hp, 1, _strike.lst_info[0].lstElementDamage, true);
            }
        }
    }
    #endregion    

    public void DeleteGameobject()
    {
    }

    /// <summary>
    /// Drops the entry without sending ReceiveDiePacket, unlike ReleaseGimmick. A missing key
    /// changes nothing.
    /// </summary>
    public void RemoveGimmick(uint _objectID)
    {
        dic_catapult.Remove(_objectID);
    }

    // 정보와 오브젝트 매칭
    public void GimmickDistribution(uint _ownerID, Bow_SkillTurretObj _catapult)
    {
        // When no packet is pending at all, the turret is parked in its owner's queue, which is
        // created on first use.
        if (lst_gimmickPacket.Count == 0)
        {
            LogMgr.LogWarning(LogEnum.Default, "[WorldMap_GimmickManager : GimickDistribution] Distribution Fail. Not Yet Receive Packet");
            if (dic_tempCatapult.ContainsKey(_ownerID) == false)
            {
                dic_tempCatapult.Add(_ownerID, new Queue<Bow_SkillTurretObj>());
            }

            dic_tempCatapult[_ownerID].Enqueue(_catapult);
            return;
        }

        // If no packet matches the owner, the object waits in its owner's queue.
        int findIndex = -1;
        // The linear scan takes the earliest packet for this owner, so packets pair with turrets
        // in arrival order. For example, with pending owners [5, 7, 5], a turret for owner 5 takes
        // index 0 and leaves [7, 5].
        for (int i = 0; i < lst_gimmickPacket.Count; i++)
        {
            if (lst_gimmickPacket[i].ownerId == _ownerID)
            {
                findIndex = i;
                break;
            }
        }

        if (findIndex < 0)
        {
            if (dic_tempCatapult.ContainsKey(_ownerID) == false)
            {
                dic_tempCatapult.Add(_ownerID, new Queue<Bow_SkillTurretObj>());
            }

            dic_tempCatapult[_ownerID].Enqueue(_catapult);
            return;
        }

        CSPACKET_OBJINFO_GIMMICK temp = lst_gimmickPacket[findIndex];
        lst_gimmickPacket.RemoveAt(findIndex);

        // Dictionary.Add throws if this object ID is already registered, for example through
        // AddGimmickObject.
        dic_catapult.Add(temp.objectID, _catapult);
        // The ID is stored on the turret, and AddGimmickObject later keys the dictionary by it.
        _catapult.catapultObjectID = temp.objectID;
        LogMgr.LogWarning(LogEnum.Default, "[WorldMap_GimmickManager : GimmickDistribution] Success Gimmick Distribution");
    }

    // 스킬 오브젝트에 대한 정보가 있는지 체크
    #region SkillInfo
    public void AddOwnerInfo(uint _ownerID, int _skillID)
    {
        if (dic_ownerSkillId.ContainsKey(_ownerID) == false)
        {
            dic_ownerSkillId.Add(_ownerID, new Queue<int>());
        }

        dic_ownerSkillId[_ownerID].Enqueue(_skillID);
    }
    #endregion
}
