/*
 * Shows one party member's row on the result screen: portrait, level and nickname, level-up mark,
 * and two rows of five reward slots, normal and additional. UpdatePlayerSlot fills the row from a
 * reward packet and sets the empty flags that the result screen reads to decide which reward
 * groups to animate. ResetStartPosition, UpdateNormalItemBox and AddPicture rewrite or replay the
 * NGUI tweeners on these groups at points chosen by the result screen's sequence. CloseTouchInfo
 * lets one slot keep its touch info open while the others close.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Text;

public class UI_Dungeon_Result_Player : MonoBehaviour {

    private const int ITEM_REWARD_MAX = 5;

    private UISprite spt_Empty;
    private UISprite spt_Picture;
    private UISprite spt_Picture2;
    private UILabel lbl_Name;
    private UISprite spt_LevelUP;
    
    private Transform normalBoxParent;
    private Transform addBoxParent;

    /// <summary>
    /// Both flags start true on each UpdatePlayerSlot call and turn false when the packet's
    /// matching list has any entry; a row for a player who is not found keeps both true.
    /// </summary>
    public bool emptyNormalItemBox { get; private set; }
    public bool emptyAddItemBox { get; private set; }

    public uint object_id { get; set; }

    /// <summary>
    /// Y values for the tween endpoints. Index 0 is the resting height of the reward groups and
    /// index 1 the height the normal group moves to when add rewards are shown;
    /// itemBoxStartPosition is where the slide-in starts.
    /// </summary>
    private float[] rewardMovePos = new float[] { -58, 156 };
    private float itemBoxStartPosition = -330f;

    /// <summary>
    /// Index 0 holds the normal slots and index 1 the add slots. UpdateItemBox indexes by the
    /// reward type cast to int, so that cast must give 0 and 1 in this order.
    /// </summary>
    private List<UI_Dungeon_RewardItemSlot[]> itemBoxs = new List<UI_Dungeon_RewardItemSlot[]>();

    // --------------------------------------------------
    // Name : Awake()
    // Desc :
    // --------------------------------------------------
    void Awake() {
        spt_Empty = transform.Find("spt_Empty").GetComponent<UISprite>();
        spt_Picture = transform.Find("spt_Player_Picture").GetComponent<UISprite>();
        spt_Picture2 = transform.Find("spt_Player_Picture2").GetComponent<UISprite>();
        lbl_Name = transform.Find("lbl_Player_Name").GetComponent<UILabel>();
        spt_LevelUP = transform.Find("spt_level_up").GetComponent<UISprite>();

        normalBoxParent = transform.Find("Normal_Reward");
        addBoxParent = transform.Find("Add_Reward");

        itemBoxs.Add(new UI_Dungeon_RewardItemSlot[ITEM_REWARD_MAX]);
        itemBoxs.Add(new UI_Dungeon_RewardItemSlot[ITEM_REWARD_MAX]);

        // Slot children are named spt_Item_Box_01 to spt_Item_Box_05 under each reward group.
        string strItemBoxPath = strItemBoxPath = "Normal_Reward/spt_Item_Box_0{0}";
        for (int i = 0; i < itemBoxs[0].Length; i++) {
            itemBoxs[0][i] = transform.Find(string.Format(strItemBoxPath, i + 1)).GetComponent<UI_Dungeon_RewardItemSlot>();
        }

        strItemBoxPath = strItemBoxPath = "Add_Reward/spt_Item_Box_0{0}";
        for (int i = 0; i < itemBoxs[1].Length; i++) {
            itemBoxs[1][i] = transform.Find(string.Format(strItemBoxPath, i + 1)).GetComponent<UI_Dungeon_RewardItemSlot>();
        }

        UILabel lbl_Normal = transform.Find("Normal_Reward/lbl_Normal").GetComponent<UILabel>();
        if (lbl_Normal != null) {
            lbl_Normal.text = CommonMethod.GetLocalText("IDS_Indun_BasicReward");
        }

        UILabel lbl_Addreward = transform.Find("Add_Reward/lbl_Normal").GetComponent<UILabel>();
        if (lbl_Addreward != null) {
            lbl_Addreward.text = CommonMethod.GetLocalText("IDS_Indun_AddReward");
        }

        UILabel lbl_empty = transform.Find("spt_Empty/spt_Empty_Party").GetComponent<UILabel>();
        if (lbl_empty != null) {
            lbl_empty.text = CommonMethod.GetLocalText("IDS_RaidDungeon_NotParty");
        }

        // The second portrait stays hidden until AddPicture is called.
        spt_Picture2.enabled = false;
    }

    // --------------------------------------------------
    // Name : UpdatePlayerSlot()
    // Desc : 플레이어를 찾지 못할 경우 Slot을 꺼준다.
    // --------------------------------------------------
    public void UpdatePlayerSlot(int _dungeon_id, MMO.CSPACKET_BOSSRAID_REWARD _reward) {
        // Flags are reset first so a reused row does not keep values from an earlier fill.
        emptyNormalItemBox = true;
        emptyAddItemBox = true;

        // Without a field manager the portrait and name are skipped, but the rewards are still
        // filled.
        if (WorldMap_FieldManager.instance != null) {
            WorldMap_PC_Controller playerController = WorldMap_FieldManager.instance.GetPlayerController(_reward.objectID);
            if (playerController == null) {
                // Slot OFF
                PlayerSlotOnOff(false);
                return;
            }
            else {
                object_id = _reward.objectID;

                PlayerSlotOnOff(true);

                SetPlayerSprite(playerController.unitData.unitId);

                // Produces text such as LV 12, then a space and the nickname.
                StringBuilder sbPlayerinfo = new StringBuilder("LV ");
                sbPlayerinfo.Append(_reward.level);
                sbPlayerinfo.Append(" ");
                sbPlayerinfo.Append(playerController.nickName);

                lbl_Name.text = sbPlayerinfo.ToString();


                if (spt_LevelUP != null) {
                    spt_LevelUP.gameObject.SetActive(_reward.isLevelUp);
                }
            }
        }

        // normalReward 아이템 박스 업데이트
        List<MMO.CSPACKET_BOSSRAID_ITEM> normalRewardInfo = RewardSort(_reward.normalReward);
        // All five slots are always filled from the compacted list, so unused slots receive the
        // placeholder item. The flag turns false when the raw packet list has at least one entry,
        // whatever its item IDs.
        for(int i = 0; i < ITEM_REWARD_MAX; i++) {
            UpdateItemBox(_dungeon_id, DUNGEON_RESULT_ITEM_TYPE.NORMAL, normalRewardInfo[i], i);

            if (i >= _reward.normalReward.Count)
                continue;

            emptyNormalItemBox = false;
        }

        // addReward 아이템 박스 업데이트
        List<MMO.CSPACKET_BOSSRAID_ITEM> addRewardInfo = RewardSort(_reward.addReward);
        for (int i = 0; i < ITEM_REWARD_MAX; i++) {
            UpdateItemBox(_dungeon_id, DUNGEON_RESULT_ITEM_TYPE.ADD, addRewardInfo[i], i);

            if (i >= _reward.addReward.Count)
                continue;

            emptyAddItemBox = false;
        }
    }

    /// <summary>
    /// 리스트 정렬
    /// </summary>
    /// <param name="list"></param>
    /// <returns></returns>
    private List<MMO.CSPACKET_BOSSRAID_ITEM> RewardSort(List<MMO.CSPACKET_BOSSRAID_ITEM> list) {
        // Returns exactly five items: entries with a positive item ID move to the front in their
        // original order, and the rest stay as placeholders built with 0. For IDs 0, 7, 3 the
        // result is 7, 3 and three placeholders. At most five entries may have a positive ID,
        // since each is written at the next index of the five-item list.
        List<MMO.CSPACKET_BOSSRAID_ITEM> temp = new List<MMO.CSPACKET_BOSSRAID_ITEM>();
        for(int i = 0; i < ITEM_REWARD_MAX; i++) {
            temp.Add(new MMO.CSPACKET_BOSSRAID_ITEM(0));
        }

        int tempCount = 0;
        for(int i = 0; i < list.Count; i++) {
            if(list[i].itemID > 0) {
                temp[tempCount] = list[i];
                ++tempCount;
            }
        }

        return temp;
    }

    /// <summary>
    /// Restores a reward group's starting tween setup. Alpha fades from 0 to 1. A delayed position
    /// tween bobs from -68 to -48 (index 0 minus and plus 10), while an undelayed one slides from
    /// -330 to -58 and the group is placed at its start vector at once.
    /// </summary>
    private void ResetTween(Transform _target) {
        UITweener[] tweens = _target.GetComponents<UITweener>();

        TweenPosition position = null;
        TweenAlpha alpha = null;

        for (int i = 0; i < tweens.Length; i++) {
            alpha = tweens[i] as TweenAlpha;
            if(alpha != null) {
                alpha.from = 0f;
                alpha.to = 1f;
            }

            position = tweens[i] as TweenPosition;
            if(position != null) {
                // delay time이 있을 경우
                if(position.delay != 0) {
                    position.from.y = rewardMovePos[0] - 10;
                    position.to.y = rewardMovePos[0] + 10;
                }
                // delay time이 없을 경우
                else {
                    position.from.y = itemBoxStartPosition;
                    position.to.y = rewardMovePos[0];
                    _target.position = position.from;
                }
            }
        }
    }

    public void ResetStartPosition() {
        ResetTween(normalBoxParent);
        ResetTween(addBoxParent);
    }

    /// <summary>
    /// Called after the normal group has been replayed alongside add rewards. Alpha is held at 1, a
    /// delayed position tween stays at 156, and an undelayed one moves from -58 to 156; rows
    /// without normal rewards are left alone.
    /// </summary>
    public void UpdateNormalItemBox() {
        if(emptyNormalItemBox == true) {
            return;
        }

        UITweener[] tweens = normalBoxParent.GetComponents<UITweener>();

        TweenPosition position = null;
        TweenAlpha alpha = null;

        for(int i = 0; i < tweens.Length; i++) {
            alpha = tweens[i] as TweenAlpha;
            if(alpha != null) {
                alpha.from = 1;
                alpha.to = 1;
            }

            position = tweens[i] as TweenPosition;
            if(position != null) {
                // delay time이 있을 경우
                if(position.delay != 0) {
                    position.from.y = rewardMovePos[1];
                    position.to.y = rewardMovePos[1];
                }
                // delay time이 없을 경우
                else {
                    position.from.y = rewardMovePos[0];
                    position.to.y = rewardMovePos[1];
                }
            }
        }
    }

    /// <summary>
    /// Shows the second portrait and restarts its fade if it has a TweenAlpha.
    /// </summary>
    public void AddPicture() {
        spt_Picture2.enabled = true;

        TweenAlpha alpha = spt_Picture2.GetComponent<TweenAlpha>();
        if(alpha != null) {
            alpha.ResetToBeginning();
            alpha.PlayForward();
        }
    }

    // --------------------------------------------------
    // Name : PlayerSlotOnOff()
    // Desc : Slot On/Off
    // --------------------------------------------------
    public void PlayerSlotOnOff(bool _on) {
        // The empty placeholder is shown exactly when the content is hidden. The level-up mark is
        // only forced off here and is turned on by UpdatePlayerSlot.
        spt_Empty.gameObject.SetActive(!_on);

        spt_Picture.gameObject.SetActive(_on);
        lbl_Name.gameObject.SetActive(_on);
        if(_on == false) {
            spt_LevelUP.gameObject.SetActive(false);
        }

        normalBoxParent.gameObject.SetActive(_on);
        addBoxParent.gameObject.SetActive(_on);
    }

    // --------------------------------------------------
    // Name : SetPlayerSprite
    // Desc :
    // --------------------------------------------------
    private void SetPlayerSprite(int _characterID) {
        // The portrait is left unchanged when the unit ID has no character row.
        TableDataBaseCharacter playerdata = TableManager.instance.tableBaseCharacter.GetData(_characterID);
        if (playerdata != null) {
            CommonMethod.SetSprite(spt_Picture, playerdata.fath_spritename_long);
        }
    }

    // --------------------------------------------------
    // Name : UpdateItemBox()
    // Desc : 던전종류 / 힉득 타입 / 아이템 박스 정보
    // --------------------------------------------------
    private void UpdateItemBox(int _dungeon_id, DUNGEON_RESULT_ITEM_TYPE _type, MMO.CSPACKET_BOSSRAID_ITEM _itemBoxInfo, int _objectIndex) {
        // Null slots are skipped. The slot receives the dungeon ID, the item's type, ID and
        // amount, and its reward type and index, which CloseTouchInfo later compares.
        if (itemBoxs[(int)_type][_objectIndex] != null) {
            itemBoxs[(int)_type][_objectIndex].InitSlotInfo(_dungeon_id, true, (int)_itemBoxInfo.itemType, (int)_itemBoxInfo.itemID, (int)_itemBoxInfo.itemAmount, (int)_type, _objectIndex, 0);
        }
    }

    // --------------------------------------------------
    // Name : CloseTouchInfo()
    // Desc : 다른 슬롯 터치 허용
    // --------------------------------------------------
    public void CloseTouchInfo(uint _objectId, int _reward_type, int _slotIndex) {
        // The keep-open exception applies only in the row whose object_id matches; in every other
        // row all slots close.
        for(int j = 0; j < itemBoxs.Count; j++) {
            for(int k = 0; k < itemBoxs[j].Length; k++) {
                if(itemBoxs[j][k] == null) {
                    continue;
                }
                if(object_id == _objectId) {
                    if(itemBoxs[j][k].reward_type == _reward_type && itemBoxs[j][k].slot_index == _slotIndex) {
                        continue;
                    }
                }
                itemBoxs[j][k].EnableTouchInfo(false);
            }
        }
    }
}
