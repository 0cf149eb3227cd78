/*
 * Runs a PvP arena HUD: a kill-count ranking list, the local player's own rank line, a score
 * label, a member count and a popup listing every participant. Packet handlers such as AllUserinfo
 * and KillCountChanged pass each player's kills into RankDataSetting. RankDataSetting keeps
 * lstRank as a linked list of groups ordered by falling kill count, one group per distinct count.
 * RankUISetting then spreads those groups over reused row objects. SetRightUI and SetCenterUI must
 * run before OnOff_UI(true), which looks up child widgets and then rebuilds the lists, so lstRank
 * stays null until the UI is first opened.
 */
using System;
using System.Linq;
using UnityEngine;
using System.Collections.Generic;
using MMO;

public class UI_PvpArena : MonoBehaviour
{
    /// <summary>
    /// Compared against the notify byte of a score packet; with implicit numbering KILL is 1, DEAD
    /// is 2 and LIVE is 3.
    /// </summary>
    private enum NotifyType
    {
        NONE     = 0,
        KILL,
        DEAD,
        LIVE,
    }

    /// <summary>
    /// One ranking group: every user in Users shares the kill count Cnt and the position Rank.
    /// Ranks are numbered per group, not per user. A group with Rank 0 and Cnt 0 has been emptied
    /// and is waiting to be unlinked.
    /// </summary>
    private class RankInfo
    {
        public int Rank;
        public int Cnt;
        public List<RankUserInfo> Users = new List<RankUserInfo>();
    }

    private class RankUserInfo
    {
        public uint id;
        public string NickName;
    }

    /// <summary>
    /// One reused row in the rank list, with its three labels found once when the row is created.
    /// </summary>
    private class RankUIData
    {
        public GameObject Obj;
        public UILabel Rank;
        public UILabel NickName;
        public UILabel KillCount;
    }

    public UILabel lbMamberCount;
    /// <summary>
    /// These three labels are null-checked before each use in RankUISetting, so the own-rank line
    /// may be left unassigned.
    /// </summary>
    public UILabel lbMyRank;
    public UILabel lbMyNink;
    public UILabel lbMyKill;
    public UILabel lbPopupTitle;

    /// <summary>
    /// Although public, ObjectSetting looks these up again each time the UI opens and overwrites
    /// them.
    /// </summary>
    public UIScrollView Src;
    public UIGrid _Grid;

    public UIScrollView UserSrc;
    public UIGrid UserGrid;

    /// <summary>
    /// Set only by OnOff_UI; Visible_Tween does nothing while it is false.
    /// </summary>
    private bool IsOpen;
    private GameObject RightUI;
    private GameObject RankUI;
    private GameObject CenterUI;
    private GameObject listitemobj;
    private GameObject UserInfolistObj;

    /// <summary>
    /// Starts at 10 and is replaced in Init by the table value; it is only shown in labels and
    /// never limits how many users are ranked.
    /// </summary>
    private int MAX_MEMBER_CNT = 10;
    /// <summary>
    /// Caps the number of groups in lstRank, not users, so more than ten rows can appear when
    /// counts are tied.
    /// </summary>
    private int MAX_RANK_CNT = 10;
    private LinkedList<RankInfo> lstRank;
    /// <summary>
    /// Row pool indexed by flattened user position; rows are hidden rather than destroyed when the
    /// ranking shrinks.
    /// </summary>
    private List<RankUIData> lstRankUI;
    /// <summary>
    /// Popup rows built by AllUserInfoSuccess, destroyed by PopupCloseEvent or ObjInit.
    /// </summary>
    private List<GameObject> lstUserInfoObj;
    private string MyNickName = string.Empty;

    private UILabel Scorelabel;
    private int CurrMemberCount = 0;
    /// <summary>
    /// Frame position captured in SetRightUI and restored on every open, so a half-played tween
    /// cannot leave the frame offset.
    /// </summary>
    private Vector3 tweenBasePosition;
    private TweenPosition tween_position;

    /// <summary>
    /// Zero means the local player's id has not been read yet; RankDataSetting fetches it lazily.
    /// </summary>
    private uint MyObjId = 0;
    private RankInfo myRankinfo;

    void Start()
    {
        Init();
    }

    void Update()
    {

    }

    bool Init()
    {
        // Both row prefabs are loaded once here and only cloned later with NGUITools.AddChild.
        listitemobj = RENNOTIA.AssetBundleManager.instance.Load("Prefabs/OutGame/PVP/UI_PvpRankListItem", true, false) as GameObject;
        UserInfolistObj = RENNOTIA.AssetBundleManager.instance.Load("Prefabs/OutGame/PVP/UI_PvpUserListItem", true, false) as GameObject;
        // Only table row 1 is read; if it is missing, MAX_MEMBER_CNT keeps its default.
        var data = TableManager.instance.tableDataFreeBattleBaseInfo.GetData(1);
        if (data != null)
        {
            MaxMamberCountSetting(data.max_user_cnt);
        }
        return true;
    }

    public void ObjInit()
    {
        // Resets all ranking state for a fresh session; it is called on every open, so a reopened
        // arena starts with an empty board.
        CurrMemberCount = 0;

        MyObjId = 0;
        myRankinfo = new RankInfo();

        lstRank = new LinkedList<RankInfo>();

        // The old row objects are destroyed, not reused, so the first RankUISetting after an open
        // builds new rows.
        if (lstRankUI != null)
        {
            for (var i = 0; i < lstRankUI.Count; i++)
            {
                Destroy(lstRankUI[i].Obj);
            }
            lstRank.Clear();
            lstRankUI.Clear();
        }
        else
        {
            lstRankUI = new List<RankUIData>();
        }

        if (lstUserInfoObj != null)
        {
            for (var i = 0; i < lstUserInfoObj.Count; i++)
            {
                Destroy(lstUserInfoObj[i]);
            }
            lstUserInfoObj.Clear();
        }
        else
        {
            lstUserInfoObj = new List<GameObject>();
        }
    }

    public void SetRightUI(GameObject obj)
    {
        RightUI = obj;
        // The Frame paths are relative to this component's own transform, and the base position is
        // taken once here.
        RankUI = transform.Find("Frame/RankInfo").gameObject;
        tween_position = transform.Find("Frame").GetComponent<TweenPosition>();
        tweenBasePosition = tween_position.transform.localPosition;
    }

    public Transform GetRightUI()
    {
        return RightUI.transform;
    }

    public void SetCenterUI(GameObject obj)
    {
        // The centre panel stays hidden until AllUserInfoSuccess shows the user list.
        CenterUI = obj;
        CenterUI.SetActive(false);
    }

    public void OnOff_UI(bool value)
    {
        // Without SetRightUI having run, RankUI and tween_position are unset, so opening is
        // skipped entirely.
        if (RightUI != null)
        {
            transform.gameObject.SetActive(value);
            RightUI.SetActive(value);
            RankUI.SetActive(value);
            IsOpen = value;
            if (value) // IsOpen
            {
                // Outgame 초기화안되있는 버그 방지
                tween_position.transform.localPosition = tweenBasePosition;
                // ObjectSetting must come first because it reads CenterUI and the scroll views
                // that later calls fill in.
                ObjectSetting();
                ObjInit();
            }
        }
    }

    void ObjectSetting()
    {
        Src = RankUI.transform.Find("Scroll View").GetComponent<UIScrollView>();
        _Grid = Src.transform.Find("Grid").GetComponent<UIGrid>();
        UserSrc = CenterUI.transform.Find("Body/ScrollBG/Scroll View").GetComponent<UIScrollView>();
        UserGrid = UserSrc.transform.Find("Grid").GetComponent<UIGrid>();
        Scorelabel = transform.Find("Frame/PvpPoint/Label").gameObject.GetComponent<UILabel>();
    }

    public void RankUIOnOff(bool value)
    {
        if (RankUI != null)
        {
            RankUI.SetActive(value);
        }

        // Reposition lays out the grid children, and ResetPosition returns the scroll view to its
        // start after the panel becomes visible again.
        if (value)
        {
            if (_Grid != null)
            {
                _Grid.Reposition();
            }
            if (Src != null)
            {
                Src.ResetPosition();
            }
        }
    }

    // 애니메이션
    public void Visible_Tween(bool bVisible)
    {
        if (IsOpen == true)
        {
            if (bVisible == true)
            {
                tween_position.PlayForward();
            }
            else
            {
                tween_position.PlayReverse();
            }
        }
    }

    /// <summary>
    /// Looks for the local player's id in lstRank. On the first match it only creates the
    /// myRankinfo entry with rank 0. Later matches copy that group's Rank and Cnt. If the player is
    /// absent, myRankinfo keeps its previous values.
    /// </summary>
    void MyDataSetting()
    {
        var MyID = (uint)0;
        var bCheck = false;

        if (WorldMap_FieldManager.instance != null)
        {
            MyID = WorldMap_FieldManager.instance.GetPlayerMgr().GetLocalPlayerObjId();
        }

        foreach (var item in lstRank)
        {
            if (item.Users.Count > 0)
            {
                for (int i = 0; i < item.Users.Count; i++)
                {
                    if (item.Users[i].id.Equals(MyID))
                    {
                        // On this first match Rank stays 0, so RankUISetting shows "-" until the
                        // next refresh finds the player again.
                        if (myRankinfo.Users.Count.Equals(0))
                        {
                            var myInfo = new RankUserInfo();
                            myInfo.id = MyID;
                            myInfo.NickName = MyNickName;
                            myRankinfo.Users.Add(myInfo);
                            myRankinfo.Rank = 0;
                        }
                        else
                        {
                            myRankinfo.Rank = item.Rank;
                            myRankinfo.Cnt = item.Cnt;
                        }
                        bCheck = true;
                        break;
                    }
                }
            }
            if (bCheck)
            {
                break;
            }
        }
    }

    /// <summary>
    /// Records the local player with zero or negative kills, who never enters lstRank: the count is
    /// stored and the rank stays 0.
    /// </summary>
    private void MyDataSettingFirst(uint id, int count, string NickName)
    {
        myRankinfo.Cnt = count;

        if (myRankinfo.Users.Count.Equals(0))
        {
            var myInfo = new RankUserInfo();
            myInfo.id = id;
            myInfo.NickName = NickName;
            myRankinfo.Users.Add(myInfo);
            myRankinfo.Rank = 0;
        }
    }

    /// <summary>
    /// Moves user id into the group for count and renumbers every group in one pass; callers must
    /// call RankUISetting afterwards to show the change.
    /// </summary>
    public void RankDataSetting(uint id, int count, string NickName, bool newUser = false)
    {
        var check = false;

        // If WorldMap_FieldManager is missing, MyObjId stays 0 and is looked up again on the next
        // call.
        if (MyObjId.Equals(0) && WorldMap_FieldManager.instance != null)
        {
            MyObjId = WorldMap_FieldManager.instance.GetPlayerMgr().GetLocalPlayerObjId();
        }

        if (MyObjId.Equals(id))
        {
            MyNickName = NickName;
            check = true;
        }

        // Players with no kills are kept out of the ranking; only the local player's own line
        // records them.
        if (count <= 0)
        {
            if (check)
            {
                MyDataSettingFirst(id, count, NickName);
            }
            return;
        }

        // Example: with groups 5 kills (A,B) at rank 1 and 3 kills (C) at rank 2, D arriving with
        // 4 kills sets 5-kill to rank 1, marks the 3-kill node as the insert point with NewObjRank
        // 2 and renumbers it to 3. The new 4-kill group then goes before it.
        if (lstRank.Count > 0)
        {
            var first = true;
            var remove = false;
            var NewObjCheck = true;
            var initRank = 1;
            var NewObjRank = 0;
            var enumerator = lstRank.GetEnumerator();
            LinkedListNode<RankInfo> node = null;
            LinkedListNode<RankInfo> removeNode = null;
            while (enumerator.MoveNext())
            {
                // A tie joins the existing group, which stops a new group being made, and clears
                // first so no insert point is taken later.
                if (enumerator.Current.Cnt.Equals(count))
                {
                    var User = new RankUserInfo();
                    User.id = id;
                    User.NickName = NickName;
                    enumerator.Current.Users.Add(User);
                    first = false;
                    NewObjCheck = false;
                }
                else if (count > enumerator.Current.Cnt)
                {
                    // The first group with fewer kills is where a new group goes, so it takes this
                    // rank and every group from here on moves down one.
                    if (first)
                    {
                        node = lstRank.Find(enumerator.Current);
                        NewObjRank = initRank;
                        initRank++;
                        first = false;
                    }
                    enumerator.Current.Rank = initRank;

                    // The user is removed from every group other than the one matching count,
                    // which drops their old entry when their kills change.
                    var popIndex = enumerator.Current.Users.FindIndex(item => item.id.Equals(id));
                    if (popIndex.Equals(-1) == false)
                    {
                        enumerator.Current.Users.RemoveAt(popIndex);
                    }

                    // If C rises from 3 to 5 kills, C joins the 5-kill group and the 3-kill group
                    // empties. It gets Rank 0, which stops initRank advancing, so later groups
                    // close the gap.
                    if (enumerator.Current.Users.Count.Equals(0))
                    {
                        enumerator.Current.Rank = 0;
                        enumerator.Current.Cnt = 0;
                        removeNode = lstRank.Find(enumerator.Current);
                        remove = true;
                    }
                }
                else
                {
                    enumerator.Current.Rank = initRank;

                    var popIndex = enumerator.Current.Users.FindIndex(item => item.id.Equals(id));
                    if (popIndex.Equals(-1) == false)
                    {
                        enumerator.Current.Users.RemoveAt(popIndex);
                    }

                    if (enumerator.Current.Users.Count.Equals(0))
                    {
                        enumerator.Current.Rank = 0;
                        enumerator.Current.Cnt = 0;
                        removeNode = lstRank.Find(enumerator.Current);
                        remove = true;
                    }
                }


                // Emptied groups with Rank 0 are skipped, so numbering stays continuous.
                if (enumerator.Current.Rank.Equals(0) == false)
                {
                    initRank++;
                }
            }

            // A node of null here means every group has more kills, and addNewRank then appends at
            // the end.
            if (NewObjCheck)
            {
                addNewRank(NewObjRank, count, id, NickName, node);
            }

            // Unlinking is deferred because changing a LinkedList during enumeration makes the
            // enumerator throw; removeNode holds the most recently emptied group.
            if (remove)
            {
                lstRank.Remove(removeNode);
                remove = false;
            }

            // One call adds at most one group, so dropping the last group once keeps the list
            // within MAX_RANK_CNT when it started there.
            if (lstRank.Count > MAX_RANK_CNT)
            {
                lstRank.RemoveLast();
            }
        }
        else
        {
            // The first ranked user starts the list at rank 1.
            addNewRank(1, count, id, NickName, null);
        }

    }

    /// <summary>
    /// Removes a user and renumbers the groups 1, 2, 3 in order. It keeps searching until a group
    /// empties; after that, groups are only renumbered. Example: deleting A from 5 kills (A), 3
    /// kills (B,C), 1 kill (D) leaves the 3-kill group at rank 1 and the 1-kill group at rank 2.
    /// </summary>
    public void DeleteUserRank(uint id)
    {
        LinkedListNode<RankInfo> removeNode = null;
        var remove = false;
        var RankCount = 0;
        var enumerator = lstRank.GetEnumerator();
        while (enumerator.MoveNext())
        {
            if (remove == false)
            {
                var popIndex = enumerator.Current.Users.FindIndex(item => item.id.Equals(id));
                if (popIndex.Equals(-1) == false)
                {
                    enumerator.Current.Users.RemoveAt(popIndex);
                }

                if (enumerator.Current.Users.Count.Equals(0))
                {
                    removeNode = lstRank.Find(enumerator.Current);
                    remove = true;
                }
                else
                {
                    RankCount++;
                    enumerator.Current.Rank = RankCount;
                }
            }
            else
            {
                RankCount++;
                enumerator.Current.Rank = RankCount;
            }
        }

        if (remove)
        {
            lstRank.Remove(removeNode);
            remove = false;
        }

        RankUISetting();
    }

    /// <summary>
    /// Only sends the enter request for the PvP zone; no local state changes here.
    /// </summary>
    public void FakeDoorClose()
    {
        if (WorldMap_PacketManager.instance != null)
        {
            WorldMap_PacketManager.instance.SendPacket(
                new Request_FreeBattle_Enter_PvpZone(
                    WorldMap_CM_Protocol.CM_FREEBATTLE_ENTER_PVPZONE));
        }
    }

    /// <summary>
    /// Refreshes the own-rank data first, then writes one row per user in list order, each showing
    /// its group's rank and count.
    /// </summary>
    public void RankUISetting()
    {
        MyDataSetting();

        var ArrayCount = 0;
        var enumerator = lstRank.GetEnumerator();
        while (enumerator.MoveNext())
        {
            for (int i = 0; i < enumerator.Current.Users.Count; i++)
            {
                // Rows are created only when the pool runs short; existing rows are refilled and
                // shown again.
                if (ArrayCount >= lstRankUI.Count)
                {
                    var tmp = new RankUIData();
                    tmp.Obj = NGUITools.AddChild(_Grid.gameObject, listitemobj);
                    tmp.Rank = tmp.Obj.transform.Find("txt_Rank").GetComponent<UILabel>();
                    tmp.NickName = tmp.Obj.transform.Find("txt_Name").GetComponent<UILabel>();
                    tmp.KillCount = tmp.Obj.transform.Find("txt_Point").GetComponent<UILabel>();
                    tmp.Rank.text = CommonMethod.GetLocalText("IDS_FightPlate_3", enumerator.Current.Rank.ToString());
                    tmp.NickName.text = enumerator.Current.Users[i].NickName;
                    tmp.KillCount.text = CommonMethod.GetLocalText("IDS_FightPlate_4", enumerator.Current.Cnt.ToString());
                    ArrayCount++;
                    lstRankUI.Add(tmp);
                }
                else
                {
                    lstRankUI[ArrayCount].Rank.text = CommonMethod.GetLocalText("IDS_FightPlate_3", enumerator.Current.Rank.ToString());
                    lstRankUI[ArrayCount].NickName.text = enumerator.Current.Users[i].NickName;
                    lstRankUI[ArrayCount].KillCount.text = CommonMethod.GetLocalText("IDS_FightPlate_4", enumerator.Current.Cnt.ToString());
                    lstRankUI[ArrayCount].Obj.SetActive(true);
                    ArrayCount++;
                }
            }
        }

        // Surplus rows from a larger earlier ranking are hidden but kept for reuse.
        for (int i = ArrayCount; i < lstRankUI.Count; i++)
        {
            lstRankUI[i].Obj.SetActive(false);
        }

        if (_Grid != null)
        {
            _Grid.Reposition();
        }
        if (Src != null)
        {
            Src.ResetPosition();
        }

        // Nothing is written until the local player has an entry, and rank 0 is shown as "-".
        if (myRankinfo.Users.Count > 0)
        {
            if (myRankinfo.Rank.Equals(0))
            {
                if (lbMyRank != null)
                {
                    lbMyRank.text = "-";
                }
            }
            else
            {
                if (lbMyRank != null)
                {
                    lbMyRank.text = CommonMethod.GetLocalText("IDS_FightPlate_3", myRankinfo.Rank.ToString());
                }
            }

            if (lbMyNink != null)
            {
                lbMyNink.text = myRankinfo.Users[0].NickName;
            }

            if (lbMyKill != null)
            {
                lbMyKill.text = CommonMethod.GetLocalText("IDS_FightPlate_4", myRankinfo.Cnt.ToString());
            }
        }
    }

    /// <summary>
    /// Builds a one-user group. It is inserted before node with the given rank, or appended when
    /// node is null.
    /// </summary>
    void addNewRank(int rankCount, int count, uint id, string NickName, LinkedListNode<RankInfo> node)
    {
        var tmpData = new RankInfo();
        tmpData.Rank = rankCount;
        tmpData.Cnt = count;

        var User = new RankUserInfo();
        User.id = id;
        User.NickName = NickName;
        tmpData.Users.Add(User);

        // When appending to a non-empty list, the rank is one past the last group's, so the
        // rankCount argument is ignored.
        if (node == null)
        {
            if (lstRank.Count > 0)
            {
                var LastNum = lstRank.Last.Value.Rank;
                tmpData.Rank = LastNum + 1;
            }
            lstRank.AddLast(tmpData);
        }
        else
        {
            lstRank.AddBefore(node, tmpData);
        }
    }

    /// <summary>
    /// Applies the full user snapshot one entry at a time and redraws once at the end. data.count
    /// bounds the loop and also fills the member label. Scorelabel comes from ObjectSetting, so the
    /// UI must have been opened first.
    /// </summary>
    public void AllUserinfo(Receive_FreeBattle_AllUserInfo data)
    {
        if (data != null)
        {
            for (var i = 0; i < data.count; i++)
            {
                RankDataSetting(data.m_listInfo[i].nObjectId, (int)data.m_listInfo[i].nKillCount, data.m_listInfo[i].wstrNickName, true);
            }

            Scorelabel.text = CommonMethod.GetLocalText("IDS_FightPlate_1", data.m_nScore.ToString());
            lbMamberCount.text = CommonMethod.GetLocalText("IDS_FightPlate_2", data.count.ToString(), MAX_MEMBER_CNT.ToString());
            RankUISetting();
        }
    }

    /// <summary>
    /// The ranking is redrawn even when data is null.
    /// </summary>
    public void KillCountChanged(Receive_FreeBattle_KillCount_Changed data)
    {
        if (data != null)
        {
            RankDataSetting(data.m_sInfo.nObjectId, (int)data.m_sInfo.nKillCount, data.m_sInfo.wstrNickName, false);
        }
        RankUISetting();
    }

    /// <summary>
    /// Updates the total score and queues a system chat notice whatever the notify type is.
    /// </summary>
    public void ScoreChanged(Receive_FreeBattle_Score_Changed data)
    {
        if (data != null)
        {
            Scorelabel.text = CommonMethod.GetLocalText("IDS_FightPlate_1", data.m_nTotalScore.ToString());
            var chat_message = string.Empty;
            if (data.m_nNotifyType.Equals((byte)NotifyType.LIVE))
            {
                chat_message = CommonMethod.GetLocalText("IDS_FreeBattle_HoldingPoint", data.m_nSurviveTime.ToString(), data.m_nChangeScore.ToString());
            }
            else if (data.m_nNotifyType.Equals((byte)NotifyType.KILL))
            {
                // The killer and dead names are passed in opposite orders for KILL and DEAD
                // notices.
                chat_message = CommonMethod.GetLocalText("IDS_FreeBattle_KillPoint", data.m_strKiller, data.m_strDead, data.m_nChangeScore.ToString());
            }
            else if (data.m_nNotifyType.Equals((byte)NotifyType.DEAD))
            {
                chat_message = CommonMethod.GetLocalText("IDS_FreeBattle_DeathPoint", data.m_strDead, data.m_strKiller, data.m_nChangeScore.ToString());
            }
            ChatMessage message = UI_Chatting.instance.chat_manager.CreateChatData_SystemNotice(chat_message, e_chat_notice_alarm_type.SYSTEM_NOTICE);
            UI_Chatting.instance.chat_manager.RegisterQueueChatMessage(message);
        }
    }

    public void AllUserInfoButtonClick()
    {
        if (WorldMap_PacketManager.instance != null)
        {
            WorldMap_PacketManager.instance.SendPacket(
                new Request_FreeBattle_User_Info_List(
                    WorldMap_CM_Protocol.CM_FREEBATTLE_USER_INFO_LIST));
        }
    }

    /// <summary>
    /// Stored so the popup title later shows the same current count.
    /// </summary>
    public void CurUserCountSetting(int UserCount)
    {
        CurrMemberCount = UserCount;
        lbMamberCount.text = CommonMethod.GetLocalText("IDS_FightPlate_2", CurrMemberCount.ToString(), MAX_MEMBER_CNT.ToString());
    }

    /// <summary>
    /// Builds a fresh row for each participant under UserGrid, shows the panel, pauses chat and
    /// opens the popup with PopupCloseEvent as its close callback.
    /// </summary>
    public void AllUserInfoSuccess(Receive_FreeBattle_User_Info_List data)
    {
        if (data == null)
        {
            return;
        }
        lbPopupTitle.text = CommonMethod.GetLocalText("IDS_Battle_PersonTitle", CurrMemberCount.ToString(), MAX_MEMBER_CNT.ToString());

        var strPower = string.Format("{0} : ", CommonMethod.GetLocalText("IDS_Status_Power"));
        if (data.m_list.Count > 0)
        {
            for (int i = 0; i < data.m_list.Count; i++)
            {
                var obj = NGUITools.AddChild(UserGrid.gameObject, UserInfolistObj);
                var txt_Level = obj.transform.Find("txt_Level").GetComponent<UILabel>();
                CSPACKET_FREEBATTLE_USER_DETAIL_INFO packet = data.m_list[i];
                txt_Level.text = packet.nChaLevel.ToString();
                obj.transform.Find("txt_Name").GetComponent<UILabel>().text = data.m_list[i].wstrNickName;
                obj.transform.Find("txt_BattleTitle").GetComponent<UILabel>().text = strPower;
                // With this custom format, a power of 1234567 shows as 1,234,567 and a power of 0
                // shows as an empty label.
                obj.transform.Find("txt_BattleValue").GetComponent<UILabel>().text = string.Format("{0:#,###}", data.m_list[i].nBattlePower);
                var icon = obj.transform.Find("CharacterBG/CharacterIcon").GetComponent<UISprite>();
                MAINCHA_TYPEID type = (MAINCHA_TYPEID)data.m_list[i].nCharType;
                // Character types not listed here keep the prefab's default sprite.
                if (type.Equals(MAINCHA_TYPEID.ENEMYCIA_A_MAIN))
                {
                    icon.spriteName = "ingame_character_face_02";
                }
                else if (type.Equals(MAINCHA_TYPEID.ENEMYCIA_B_MAIN))
                {
                    icon.spriteName = "ingame_character_face_03";
                }
                else if (type.Equals(MAINCHA_TYPEID.ENEMYCIA_C_MAIN))
                {
                    icon.spriteName = "ingame_character_face_04";
                }
                else if (type.Equals(MAINCHA_TYPEID.HUMAN_A_MAIN))
                {
                    icon.spriteName = "ingame_character_face_01";
                }
                lstUserInfoObj.Add(obj);
            }
        }

        CenterUI.SetActive(true);
        if (UserGrid != null)
        {
            UserGrid.Reposition();
        }
        if (UserSrc != null)
        {
            UserSrc.ResetPosition();
        }
        // chatting Off
        UI_Chatting.instance.StopChat_UI();
        // new 팝업
        SupportManager.instance.OpenUIPopup(UI_POPUP_STATE.PVP_USER_LIST, new EventDelegate(PopupCloseEvent));
    }

    /// <summary>
    /// Restarts chat for the active scene and asks SupportManager to close the current popup.
    /// </summary>
    public void PopupClose()
    {
        // chatting On
        UI_Chatting.instance.StartChat_UI(UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
        // new 팝업 끄기
        SupportManager.instance.CloseUI();
    }

    /// <summary>
    /// Popup rows are destroyed rather than pooled, so each opening rebuilds them from the packet.
    /// </summary>
    private void PopupCloseEvent()
    {
        if (lstUserInfoObj != null)
        {
            for (var i = 0; i < lstUserInfoObj.Count; i++)
            {
                Destroy(lstUserInfoObj[i]);
            }
            lstUserInfoObj.Clear();
        }
        CenterUI.SetActive(false);
    }

    /// <summary>
    /// Called only from Init with the table's max_user_cnt.
    /// </summary>
    private void MaxMamberCountSetting(int num)
    {
        MAX_MEMBER_CNT = num;
    }
}
