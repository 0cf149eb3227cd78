/*
 * Turns reward packets from the field into queued on-screen drop effects and the matching
 * character-state updates. Monster rewards go into que_reward, and ShowReward works them off one
 * per frame. Each one feeds item drops into que_dropItem and experience into que_getWealth, turns
 * gold and ruby into system notices, and applies level-ups. PK and collect rewards feed the same
 * item and wealth queues directly. _DropItem and _DropExp each drain their queue one entry per
 * frame into the first free UI from the pools built in Awake; the showItem and showExp flags keep
 * a second copy of either coroutine from starting. While the object is inactive, AddReward takes
 * the DontDirection path instead, and DropItem discards its queue.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;
using MMO;

//맵위에 떨어지는 WealthBonus 아이템 데이터 => 골드 수량표시, 레드루비 수량 표시
public struct WorldMap_DropWealth
{
    /// <summary>
    /// Which currency or experience the entry carries; _DropExp hands the whole entry to a pooled
    /// exp UI.
    /// </summary>
    public WealthType wealth_type;
    public long value;

    public WorldMap_DropWealth(WealthType _wealth_type, long _value)
    {
        this.wealth_type = _wealth_type;
        this.value = _value;
    }
}

/// <summary>
/// One queued item effect: the item, its client type and the world position it is shown from.
/// </summary>
public struct WorldMap_DropItem
{
    //클라이언트 아이템 타입
    public int itemType;

    public int itemID;

    //나의 드랍인지 아닌지 체크
    public bool isMyPosition;

    //아이템을 특정인물이 획득 하면 출력한다.
    public WorldMap_DropItem(int _itemType, int _itemID, Vector3 _monsterPosition, bool _isMyPosition = false)
    {
        this.itemType = _itemType;
        this.itemID = _itemID;
        monsterPosition = _monsterPosition;
        // Callers pass true when the position is the local player's rather than a monster's, as
        // ShowReward does when the monster is no longer found.
        this.isMyPosition = _isMyPosition;
    }

    //몬스터 위치
    public Vector3 monsterPosition;
}

public class UI_WorldMap_FieldDrop : MonoBehaviour
{
    /// <summary>
    /// Holds whichever instance ran Awake last.
    /// </summary>
    public static UI_WorldMap_FieldDrop instance;

    //드랍 아이템 show 체크
    private bool showItem = false;
    //exp show 체크
    private bool showExp = false;

    //경험치 얻으면 출력하는 시간
    public float showItemTime = 3f;

    /// <summary>
    /// Experience entries waiting for a free exp UI. Unlike que_dropItem, this queue is kept while
    /// the object is inactive.
    /// </summary>
    Queue<WorldMap_DropWealth> que_getWealth = new Queue<WorldMap_DropWealth>();
    //캐시 UI(경험치)
    List<UI_WorldMap_FieldDrop_Exp> lst_poolDropExp = new List<UI_WorldMap_FieldDrop_Exp>();

    //드랍 아이템 표시
    Queue<WorldMap_DropItem> que_dropItem = new Queue<WorldMap_DropItem>();

    /// <summary>
    /// Item UIs under Drop_Item, reused by _DropItem; an entry is free while its isAction is false.
    /// </summary>
    List<UI_WorldMap_FieldDrop_Item> lst_poolDropItem = new List<UI_WorldMap_FieldDrop_Item>();

    //한몬스터 처치시 저장하는 값 => 몬스터가 여러마리 일경우 리워드를 저장하도록 합니다.
    Queue<Receive_Monster_Reward_Info> que_reward = new Queue<Receive_Monster_Reward_Info>();


    /// <summary>
    /// Both pools are built once from children found here. GetComponentsInChildren is called
    /// without includeInactive, so only children active at this point are pooled, and when all are
    /// busy the drop coroutines wait frame by frame.
    /// </summary>
    void Awake()
    {
        instance = this;

        var transform = this.transform.Find("Drop_Exp");
        var expUis = transform.GetComponentsInChildren<UI_WorldMap_FieldDrop_Exp>();
        for (int i = 0; i < expUis.Length; i++)
        {
            this.lst_poolDropExp.Add(expUis[i]);
        }

        var itemTransform = this.transform.Find("Drop_Item");
        var items = itemTransform.GetComponentsInChildren<UI_WorldMap_FieldDrop_Item>();
        for (int i = 0; i < items.Length; i++)
        {
            // These indices are overwritten by _DropItem, which assigns 0 to 5 in turn.
            items[i].SetIndex(i);
            this.lst_poolDropItem.Add(items[i]);
        }
    }

    /// <summary>
    /// Stopping the coroutines would otherwise leave showItem and showExp stuck true, so they are
    /// reset here so that DropItem and DropWealth can start new ones; the queues are kept.
    /// </summary>
    void OnDisable()
    {
        StopAllCoroutines();
        showItem = false;
        showExp = false;
    }

    /// <summary>
    /// Does the same reset as OnDisable and also hides every pooled exp and item UI.
    /// </summary>
    public void ReleaseAllReward()
    {
        StopAllCoroutines();
        showItem = false;
        showExp = false;
        //reward 정보 모두 초기화
        for (int i = 0; i < lst_poolDropExp.Count; i++)
        {
            if (this.lst_poolDropExp[i] != null)
            {
                this.lst_poolDropExp[i].DeacitiveInfo();
            }
        }

        for (int i = 0; i < lst_poolDropItem.Count; i++)
        {
            if (this.lst_poolDropItem[i] != null)
            {
                this.lst_poolDropItem[i].DeactiveItemInfo();
            }
        }
    }

    /// <summary>
    /// 1. 골드 획득하면 UI상단 재화 창을 변경(현재 risk, 경험치, 획득, 드랍 조건으로 표시)
    /// => 풀 돌리는 방식으로 1000ms로 한개씩 표시
    /// 
    /// 2. 아이템 경우 아이템 아이콘 대신  시작 연출과 Nextpos 연출을 추가합니다. => 연출 요구사항
    /// </summary>
    public void AddReward(Receive_Monster_Reward_Info _reward)
    {
        // Queued first, so ShowReward, which works from the queue head, includes this reward.
        this.que_reward.Enqueue(_reward);

        //라운드 끝나고 하나씩 ui 출력
        GameItem.instance.AddInventoryItemData(_reward.lst_equip_item);
        // Both item lists enter the inventory at once, whether or not the drop effect is shown.
        // The open inventory is refreshed only if either list is non-empty.
        GameItem.instance.AddInventoryItemData(_reward.lst_skillbook_item);
        bool bSetNotice = false;
        if (_reward.lst_equip_item != null && _reward.lst_equip_item.Count > 0)
        {
            bSetNotice = true;
        }
        if (_reward.lst_skillbook_item != null && _reward.lst_skillbook_item.Count > 0)
        {
            bSetNotice = true;
        }

        if (bSetNotice && UI_CharManagement.instance != null && UI_CharManagement.instance.IsInventory == true)
            UI_CharManagement.instance.invenPanel.UpdateInventory(INVEN_SCROLL_UPDATE_TYPE.REFRESH);

        // Gold is set to the reward's finalGold total, while the addGold amount is only announced
        // as a notice.
        NetworkData.UserInfo.instance.SetGoods(WealthType.Gold, (long)_reward.finalGold);

        // An inactive object cannot start coroutines, so the DontDirection path applies the
        // results directly.
        if (this.gameObject.activeInHierarchy == true)
        {
            // Unity runs the coroutine up to its first yield during this call, so the head of
            // que_reward is processed in this frame. _bLevelup and _level come from this reward.
            StartCoroutine(ShowReward(_reward.isLevelUp, _reward.level));

        }
        else
        {
            //애니메이션 출력 차단
            DontDirection(_reward);
        }

    }

    //Pk모드 => 제주오라리 캐릭터가 쓰러져도 monster의 dropitem을 출력합니다.
    public void AddItem(Receive_PK_DropItem_Get _getItem)
    {
        // bSetNotice starts true when the shortcut panel already reports an equipment upgrade,
        // which skips the ability check below.
        bool bSetNotice = false;
        if (UI_Shortcut_MMO.instance != null)
        {
            bSetNotice = UI_Shortcut_MMO.instance.GetUp_Equipment();
        }
        // PK drops are all shown at the local player's position and flagged as the player's own.
        Vector3 myPos = WorldMap_FieldManager.instance.GetLocalPlayerPosition();
        // Each of the three item slots counts only with a positive ID, so a reply can carry any
        // combination of them.
        if (_getItem.info.equipItemInfo.itemID > 0)
        {
            //Equp
            CommonClass.ItemInfo _item = new CommonClass.ItemInfo(_getItem.info.equipItemInfo);
            GameItem.instance.AddInventoryItemData(_item, true);
            ProductType _itemtype = GameItem.instance.GetItemType_ProductType((int)_getItem.info.equipItemInfo.itemID);
            DropItem((int)_getItem.info.equipItemInfo.itemID, (int)_itemtype, myPos, true);
            // The ability check runs only for an Equip-type item, and only while no upgrade notice
            // is set.
            if (!bSetNotice && _itemtype == ProductType.Equip)
            {
                ItemKind kind = GameItem.instance.GetItemKind(_itemtype, (int)_getItem.info.equipItemInfo.itemID);
                bSetNotice = CommonMethod.CheckAbilityUP(new BaseEquipItem(0, (int)_getItem.info.equipItemInfo.itemID, 0, 0, (int)kind));
                if (bSetNotice == true)
                    NoticeManager.instance.RefreshUpNotice(NoticeType.ITEM, true);
            }
        }

        // The consumable is only shown; this method adds it to no inventory.
        if (_getItem.info.consumeItemInfo.item_id > 0)
        {
            ProductType _itemtype = GameItem.instance.GetItemType_ProductType((int)_getItem.info.consumeItemInfo.item_id);
            DropItem((int)_getItem.info.consumeItemInfo.item_id, (int)_itemtype, myPos, true);
        }

        if (_getItem.info.skillbookItemInfo.nID > 0)
        {
            //Skill
            CommonClass.ItemInfo _item = new CommonClass.ItemInfo(_getItem.info.skillbookItemInfo);
            GameItem.instance.AddInventoryItemData(_item, true);
            // The skill book is typed and shown by nSkillBookIdx, not by nID.
            ProductType _itemtype = GameItem.instance.GetItemType_ProductType((int)_getItem.info.skillbookItemInfo.nSkillBookIdx);
            DropItem((int)_getItem.info.skillbookItemInfo.nSkillBookIdx, (int)_itemtype, myPos, true);
        }
    }

    //획득이 별도로 처리 되는 Event 확인
    //버프, 레이드획등
    public void AddReward(Receive_CollectReward _collectReward)
    {
        // Without a local player controller, nothing is shown or updated.
        var player = WorldMap_FieldManager.instance.GetLocalPlayerController();
        if (player == null)
        {
            return;
        }

        //레이드 획득만 표시 그외에는 일반 몬스터 출력
        Vector3 _temp = player.transform.position;
        //collection Item
        if (_collectReward.lst_ItemList.Count > 0)
        {
            for (int i = 0; i < _collectReward.lst_ItemList.Count; i++)
            {
                ProductType _itemtype = GameItem.instance.GetItemType_ProductType((int)_collectReward.lst_ItemList[i].item_id);
                DropItem((int)_collectReward.lst_ItemList[i].item_id, (int)_itemtype, _temp, true);
            }
        }

        //collection Wealth
        if (_collectReward.addExp > 0)
        {
            DropWealth(WealthType.EXP, (long)_collectReward.addExp);
        }

        if (UI_PanelEXP.instance != null)
        {
            // The level must be at least 1, because it indexes lst_levelExp at level - 1. The
            // gauge gets the experience within the level: totalExp 1500 at level 3 with
            // lst_levelExp[2] = 1200 gives 300.
            int inex = _collectReward.level - 1;
            long _exp = (long)(ulong)_collectReward.totalExp - TableManager.instance.lst_levelExp[inex];
            UI_PanelEXP.instance.SetEXPGauge(_exp, player.unitData.unitId, (int)_collectReward.level);
        }

    }

    //동시에 너무 많은 애니메이션 출력 방지를 위한 함수
    public IEnumerator ShowReward(bool _bLevelup, int _level)
    {
        // Handles one queued reward per pass, peeking first and dequeuing only after all of its
        // effects are sent.
        Receive_Monster_Reward_Info rewardInfo = null;
        WorldMap_Monster_Controller targetCon = null;
        bool _setst = false;
        if (UI_Shortcut_MMO.instance != null)
        {
            _setst = UI_Shortcut_MMO.instance.GetUp_Equipment();
        }


        while (que_reward.Count > 0)
        {
            rewardInfo = que_reward.Peek();

            targetCon = WorldMap_FieldManager.instance.GetMonsterController(rewardInfo.targetObjectID);
            bool myPos = true;
            Vector3 _temp = WorldMap_FieldManager.instance.GetLocalPlayerPosition();
            // When the monster is no longer found, effects start at the local player and are
            // flagged as the player's own.
            if (targetCon != null)
            {
                _temp = targetCon.transform.position;
                myPos = false;
            }
            //장비
            for (int i = 0; i < rewardInfo.lst_equip_item.Count; i++)
            {
                ProductType _itemtype = GameItem.instance.GetItemType_ProductType((int)rewardInfo.lst_equip_item[i].itemID);
                DropItem((int)rewardInfo.lst_equip_item[i].itemID, (int)_itemtype, _temp, myPos);

                // _setst carries across every reward in this run, so once one upgrade notice is
                // raised, no further equipment is checked.
                if (!_setst && _itemtype == ProductType.Equip)
                {
                    ItemKind kind = GameItem.instance.GetItemKind(_itemtype, (int)rewardInfo.lst_equip_item[i].itemID);
                    _setst = CommonMethod.CheckAbilityUP(new BaseEquipItem(0, (int)rewardInfo.lst_equip_item[i].itemID, 0, 0, (int)kind));
                    if (_setst == true)
                        NoticeManager.instance.RefreshUpNotice(NoticeType.ITEM, true);
                }
            }

            //자원
            for (int i = 0; i < rewardInfo.lst_count_item.Count; i++)
            {
                ProductType _itemtype = GameItem.instance.GetItemType_ProductType((int)rewardInfo.lst_count_item[i].item_id);
                DropItem((int)rewardInfo.lst_count_item[i].item_id, (int)_itemtype, _temp, myPos);
            }

            
            for (int i = 0; i < rewardInfo.lst_skillbook_item.Count; i++)
            {
                ProductType _itemtype = GameItem.instance.GetItemType_ProductType((int)rewardInfo.lst_skillbook_item[i].nID);
                DropItem((int)rewardInfo.lst_skillbook_item[i].nID, (int)_itemtype, _temp, myPos);
            }


            //드랍 경험치
            DropWealth(WealthType.EXP, (long)rewardInfo.addExp);

            //복구 되기 전 드랍 Gold
            DropGold((int)rewardInfo.addGold);

            //피버 보너스 드랍 루비
            DropRedRuby((int)rewardInfo.addRedCash);

            int characterID = WorldMap_FieldManager.instance.GetLocalPlayerController().unitData.unitId;

            if (UI_PanelEXP.instance != null)
            {
                int inex = rewardInfo.level - 1;
                // Same gauge calculation as for collect rewards, with finalExp as the total.
                long _exp = (long)rewardInfo.finalExp - TableManager.instance.lst_levelExp[inex];
                UI_PanelEXP.instance.SetEXPGauge(_exp, characterID, (int)rewardInfo.level);
            }

            //level up
            if (rewardInfo.isLevelUp)
            {
                // Level-up order: header level, saved status, a 0.5 second input limitation, the
                // alarm, then the quest updates.
                UI_UserInfo_mmo.instance.SetLevel(rewardInfo.level);

                //레벨업 저장
                SaveCharacterLevelInfo(rewardInfo.level, (long)rewardInfo.finalExp);

                //블랙커튼
                CommonMethod.CreateEventControllInputLimitation(true, 0.5f);

                //경고 메세지 출력
                AlarmMessageManager.instance.Start_Alarm(eAlarmGroup.CENTER_LEVELUP, eDialogType.ONLY_TIME);

                //퀘스트 변경
                QuestGuideManager.instance.GuestPalyer_LevelUP(rewardInfo.level);

                if (QuestGuideManager.instance != null)
                {
                    // _bLevelup and _level are the values this coroutine was started with, which
                    // can belong to a different reward than rewardInfo when several are queued.
                    if (_bLevelup)
                    {
                        QuestGuideManager.instance.Call_UnlockMessage(0, _level);
                    }

                    QuestGuideManager.instance.Refresh_LocalPlayerLevel(_level);

                }
            }

            //Event List clear
            que_reward.Dequeue();
            // Yielding after each reward spreads several kills over consecutive frames.
            yield return null;
        }

    }

    /// <summary>
    /// Calls the input limitation with false and 0.1, the counterpart of the true call made on
    /// level-up.
    /// </summary>
    public void CloseBlackCurtain()
    {
        CommonMethod.CreateEventControllInputLimitation(false, 0.1f);

    }

    /// <summary>
    /// _exp is total experience. The status gets it as TotalExp, the part above lst_levelExp[_level
    /// - 1] as Exp, and levelList[_level - 1] from table row 0 as NextLevelExp. The status is then
    /// written back through Character and the field player's level is updated.
    /// </summary>
    public void SaveCharacterLevelInfo(int _level, long _exp)
    {
        //Level up
        CharacterStatus character = NetworkData.UserInfo.instance.GetCurrentCharacterStatus();

        TableDataLevelExp exp = TableManager.instance.tableLevelExp.GetData(0);
        if (exp != null)
        {
            character.NextLevelExp = exp.levelList[_level - 1];
        }

        long currentExp = _exp - TableManager.instance.lst_levelExp[_level - 1];
        //하락 하면 현재 exp에 대한 값처리는?, 
        //dounleup까지 계산 레벨업 이후값 출력
        character.Exp = currentExp;
        character.Level = _level;
        character.TotalExp = _exp;

        NetworkData.UserInfo.instance.Character = character;

        if (WorldMap_FieldManager.instance != null)
        {
            WorldMap_PC_Controller player = WorldMap_FieldManager.instance.GetLocalPlayerController();
            if (player != null)
            {
                player.SetLevel(_level);
            }
        }
    }

    /// <summary>
    /// Starts _DropItem only when none is running; a running one also drains entries added later.
    /// While inactive, the whole queue is discarded.
    /// </summary>
    public void DropItem(int _itemID, int _itemType, Vector3 _position, bool _myPos)
    {
        que_dropItem.Enqueue(new WorldMap_DropItem(_itemType, _itemID, _position, _myPos));

        if (showItem == false)
        {
            if (this.gameObject.activeInHierarchy == true)
            {
                StartCoroutine("_DropItem");
            }
            else
            {
                que_dropItem.Clear();
            }

        }
    }



    ////수신 패킷 감지
    public void DropWealth(WealthType _type, long _value)
    {
        // Zero amounts are skipped, so a reward with addExp 0 queues nothing.
        if (_value == 0)
            return;

        this.que_getWealth.Enqueue(new WorldMap_DropWealth(_type, _value));

        if (showExp == false)
        {
            // Unlike DropItem, an inactive object keeps the entry queued until a later _DropExp
            // run or a clear.
            if (this.gameObject.activeInHierarchy == true)
            {
                StartCoroutine("_DropExp");
            }

        }

    }
    /// <summary>
    /// Applies a reward without effects: experience and level through ForceDropExp plus the gold
    /// notice, then clears all three queues, including entries other rewards left. Item drops and
    /// the ruby notice are not shown.
    /// </summary>
    void DontDirection(Receive_Monster_Reward_Info _rewardInfo)
    {

        ForceDropExp((long)_rewardInfo.finalExp, _rewardInfo.level, _rewardInfo.isLevelUp);
        DropGold((int)_rewardInfo.addGold);

        que_reward.Clear();
        que_dropItem.Clear();
        que_getWealth.Clear();
    }

    /// <summary>
    /// Gold and ruby amounts only produce a system notice; neither changes any stored currency
    /// here.
    /// </summary>
    public void DropGold(int _gold)
    {
        if (_gold == 0)
            return;

        string _value = _gold.ToString();

        string _format = CommonMethod.GetLocalText("IDS_Notice2_GetGold", _value);
        CommonMethod.CreateEventOpenSystemNotice(_format);
    }

    public void DropRedRuby(int _ruby)
    {
        if (_ruby == 0)
            return;

        string _value = _ruby.ToString();
        //puls redName + value
        //red name 
        //IDS_Drop_RedRuby
        string _format = CommonMethod.GetLocalText("IDS_Drop_RedRuby", _value);
        CommonMethod.CreateEventOpenSystemNotice(_format);    
    }
    IEnumerator _DropExp()
    {
        // showExp stays true until the queue is empty, so DropWealth starts no second copy in the
        // meantime.
        showExp = true;
        UI_WorldMap_FieldDrop_Exp tempGetExp = null;
        //count이 동일하면 하나 더 추가로 돌도록 합니다.
        while (this.que_getWealth.Count > 0)
        {
            // If every exp UI is still animating, the loop waits a frame and tries again without
            // dequeuing.
            tempGetExp = GetExpUI();
            if (tempGetExp == null)
            {
                yield return null;
                continue;
            }

            tempGetExp.SetWealthPoint(que_getWealth.Dequeue());

            // After each assignment, ActionStart is called on every pooled UI that has data set or
            // a nonzero animationSequence.
            for (int i = 0; i < lst_poolDropExp.Count; i++)
            {
                if (lst_poolDropExp[i].setExpData || lst_poolDropExp[i].animationSequence > 0)
                {
                    lst_poolDropExp[i].ActionStart();
                }
            }
            yield return null;
        }
        showExp = false;
        yield return null;
    }

    /// <summary>
    /// Sets the gauge, and on level-up the level, directly from total experience, then drops all
    /// pending experience effects.
    /// </summary>
    void ForceDropExp(long _exp, int _level, bool _bLevelUp)
    {
        int character = WorldMap_FieldManager.instance.GetLocalPlayerController().unitData.unitId;

        if (UI_PanelEXP.instance != null)
        {
            int inex = _level - 1;
            long currentExp = _exp - TableManager.instance.lst_levelExp[inex];
            UI_PanelEXP.instance.SetEXPGauge(currentExp, character, _level);
        }

        if (_bLevelUp)
        {
            if (UI_UserInfo_mmo.instance != null)
            {
                UI_UserInfo_mmo.instance.SetLevel(_level);

            }
            SaveCharacterLevelInfo(_level, _exp);
        }

        que_getWealth.Clear();
    }
    /// <summary>
    /// A UI is free when its animationSequence is 0; returns null when none is free.
    /// </summary>
    UI_WorldMap_FieldDrop_Exp GetExpUI()
    {
        for (int i = 0; i < this.lst_poolDropExp.Count; i++)
        {
            if (lst_poolDropExp[i].animationSequence == 0)
            {
                return lst_poolDropExp[i];
            }
        }
        return null;
    }
    IEnumerator _DropItem()
    {
        showItem = true;
        UI_WorldMap_FieldDrop_Item temp = null;
        int index = 0;
        while (this.que_dropItem.Count > 0)
        {
            temp = GetDropItemUI();
            if (temp == null)
            {
                yield return null;
                continue;
            }

            // index cycles through six slots: after 0 to 5 it reaches 6 and resets, so the seventh
            // item reuses slot 0.
            if (index > 5)
            {
                index = 0;
            }

            temp.SetIndex(index);
            temp.SetItemData(que_dropItem.Dequeue(), showItemTime);
            temp.ShowDropItem();
            index++;
            yield return null;
        }

        showItem = false;
        yield return null;
    }

    /// <summary>
    /// Returns the first pooled item UI whose isAction is false, or null when all are busy.
    /// </summary>
    UI_WorldMap_FieldDrop_Item GetDropItemUI()
    {
        for (int i = 0; i < this.lst_poolDropItem.Count; i++)
        {
            if (lst_poolDropItem[i].isAction)
                continue;

            return lst_poolDropItem[i];


        }

        return null;
    }
}
