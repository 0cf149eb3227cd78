/*
 * Runs the friend popup's request flows: approving or rejecting pending requests, sending requests
 * from the search or recommend pages, and searching by nickname. Click handlers send packets
 * through WorldMap_PacketManager when it exists, and the Success methods refresh list pages and
 * labels on friendPopupObject. Reject and apply share SELECT_FRIEND_LIST_ITEM_IDX, so the click
 * handler must store the index before the send or result handler reads it. InitFriend creates or
 * empties the four per-page lists that these handlers index into.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using RENNOTIA;

public partial class SupportManager : MonoBehaviour 
{
    #region <기능>
    public void ApproveButtonClick(int Idx)
    {
        // When the friend count has reached the cap, the player sees a tooltip.
        if (CURR_FRIEND_COUNT >= MAX_FRIEND_COUNT)
        {
            string str = CommonMethod.GetLocalText("IDS_Friend_Message_05");
            CommonMethod.CreateEventOpenTooltip(str);
        }

        if (WorldMap_PacketManager.instance != null)
        {
            // Idx indexes lstWaitFriendData, so it must be a position in the wait list as
            // currently built.
            WorldMap_PacketManager.instance.SendPacket(new MMO.Request_FriendAccept
                                                                    (MMO.WorldMap_CM_Protocol.CM_FRIEND_ACCEPT, lstWaitFriendData[Idx].Data.Nickname));
        }
    }

    public void ApproveSuccess(List<FriendSimpleInfo> lst)
    {
        ListClear(FriendPage.WAIT_LIST);

		FriendUIPageSetting(FriendPage.WAIT_LIST);

        int Num = lst.Count;
        // The friend count is taken from the size of the returned list, not incremented, so the
        // label matches whatever the list holds.
        CURR_FRIEND_COUNT = lst.Count;
        friendPopupObject.FriendCount.text = string.Format("{0}/{1}", Num, MAX_FRIEND_COUNT);

        friendPopupObject.MyFriendNotice.SetActive(true);
    }

    public void MMOApproveSuccess()
    {
        ListClear(FriendPage.WAIT_LIST);

		FriendUIPageSetting(FriendPage.WAIT_LIST);

        // The count is read back from the label's "current/max" text, so the label must keep that
        // format for the Split and int.Parse to work.
        string CurCountStr = friendPopupObject.FriendCount.text;
        string[] CutStr = CurCountStr.Split('/');
        int CurCount = int.Parse(CutStr[0]);
        // The count goes up only while the result stays below the cap: with MAX_FRIEND_COUNT 50,
        // "48/50" becomes 49, but "49/50" stays at 49.
        if (CurCount + 1 < MAX_FRIEND_COUNT)
        {
            CurCount++;
        }
        friendPopupObject.FriendCount.text = string.Format("{0}/{1}", CurCount, MAX_FRIEND_COUNT);

        friendPopupObject.MyFriendNotice.SetActive(true);
    }

    public void RejectButtonClick(int Idx)
    {
        // The index is stored here because the reject confirmation popup runs RejectFriendSend
        // later, and that method reads this field instead of taking a parameter.
        SELECT_FRIEND_LIST_ITEM_IDX = Idx;

        FriendSubPopupOpen(FriendSubPopupType.Reject);
    }

    private void RejectFriendSend()
    {
        if (WorldMap_PacketManager.instance != null)
        {
            WorldMap_PacketManager.instance.SendPacket(new MMO.Request_FriendReject
                                                                    (MMO.WorldMap_CM_Protocol.CM_FRIEND_REJECT, lstWaitFriendData[SELECT_FRIEND_LIST_ITEM_IDX].Data.Nickname));
        }
    }    

    /// <summary>
    /// The list argument is optional and unused here; the wait page is rebuilt and the reject
    /// sub-popup closed either way.
    /// </summary>
    public void RejectSuccess(List<FriendSimpleInfo> lst = null)
    {
        ListClear(FriendPage.WAIT_LIST);

		FriendUIPageSetting(FriendPage.WAIT_LIST);

		FriendSubPopupClese();
    }    

    public void ApplyButtonClick(int Idx, FriendPage type)
    {
        // The index is stored for ApplySuccess, which hides the matching recommend entry once the
        // request succeeds.
        SELECT_FRIEND_LIST_ITEM_IDX = Idx;
        
        if (CURR_FRIEND_COUNT >= MAX_FRIEND_COUNT)
        {
            string str = CommonMethod.GetLocalText("IDS_Friend_Message_05");
            CommonMethod.CreateEventOpenTooltip(str);
        }

        if (WorldMap_PacketManager.instance != null)
        {
            // ApplyType records which page the request came from, so ApplySuccess knows whether to
            // clear the search page or hide one recommend entry.
            ApplyType = type;

            if (type.Equals(FriendPage.SEARCH_LIST))
            {
                WorldMap_PacketManager.instance.SendPacket(new MMO.Request_FriendRequest
                                                                    (MMO.WorldMap_CM_Protocol.CM_FRIEND_REQUEST, lstSearchFriendData[Idx].Data.Nickname));
            }
            else if (type.Equals(FriendPage.RECOMMEND_LIST))
            {
                WorldMap_PacketManager.instance.SendPacket(new MMO.Request_FriendRequest
                                                                    (MMO.WorldMap_CM_Protocol.CM_FRIEND_REQUEST, lstRecommendFriendData[Idx].Data.Nickname));
            }

        }
    }

    public void ApplyFriend(string NickName)
    {
        if (string.IsNullOrEmpty(NickName))
        {
            return;
        }

        if (WorldMap_PacketManager.instance != null)
        {
            WorldMap_PacketManager.instance.SendPacket(new MMO.Request_FriendRequest(MMO.WorldMap_CM_Protocol.CM_FRIEND_REQUEST, NickName));
        }
    }

    public void ApplySuccess(bool success)
    {
        // The page cleanup runs only while IsFriend is set, whatever the value of success.
        if (IsFriend)
        {
            if (ApplyType.Equals(FriendPage.SEARCH_LIST))
            {
                ListClear(FriendPage.SEARCH_LIST);
            }
            else if (ApplyType.Equals(FriendPage.RECOMMEND_LIST))
            {
                // The entry is hidden rather than removed, so the indices of the other recommend
                // entries stay valid for later clicks.
                lstRecommendFriendData[SELECT_FRIEND_LIST_ITEM_IDX].ItemObj.SetActive(false);

                // The grid is repositioned and scroll view 3 is reset so that the hidden entry
                // leaves no gap.
                friendPopupObject.RecommendListGrid.Reposition();
                friendPopupObject.ListScrollView[3].ResetPosition();
            }
        }


        if (success)
        {
            string str = CommonMethod.GetLocalText("IDS_Friend_Message_06");
            CommonMethod.CreateEventOpenTooltip(str);
        }
    }

    private void FriendSearchInputLabelClick()
    {
        // The input starts out holding placeholder text, so only the first click clears it.
        if (isFriendSearchFirstInput)
        {
            friendPopupObject.FriendFindInput.value = string.Empty;

            isFriendSearchFirstInput = false;
        }
    }

    private void FriendFindButtonClick()
    {
        // FriendButtonCh blocks searching after a send was attempted without a packet manager,
        // until FriendButtonOn sets it again.
        if (FriendButtonCh == false)
        {
            return;
        }

        string NickName = friendPopupObject.FriendFindInput.value;

        string forCompare = CommonMethod.GetLocalText("IDS_Guild_Search_InputText");
        // An input still equal to the localized placeholder text counts as empty.
        if (NickName.Equals(forCompare) || string.IsNullOrEmpty(NickName))
        {
            string desc = CommonMethod.GetLocalText("IDS_Friend_Message_08");
            CommonMethod.CreateEventOpenTooltip(desc);

            return;
        }

        // Searching for the player's own nickname is refused with a tooltip.
        if (NetworkManager.instance.session_entity.nickname.Equals(NickName))
        {
            string str = CommonMethod.GetLocalText("IDS_Friend_Message_10");
            CommonMethod.CreateEventOpenTooltip(str);

            return;
        }

        if (WorldMap_PacketManager.instance == null)
        {
            FriendButtonCh = false;
        }
        else
        {
            WorldMap_PacketManager.instance.SendPacket(new MMO.Request_FriendFind
                                                                (MMO.WorldMap_CM_Protocol.CM_FRIEND_FIND, NickName));

        }
    }

    public void FriendButtonOn()
    {
        FriendButtonCh = true;
    }

    public void FriendFindSuccess(string Nickname, int Leader, int CharacterLv, int IsApply = 0)
    {
        ListClear(FriendPage.SEARCH_LIST);

        // A search yields at most one player, so the loop below builds one list item.
        int Num = 1; 

        if (Num > 0)
        {						            
            friendPopupObject.Descript[2].gameObject.SetActive(false);

            GameObject parent = friendPopupObject.SearchListGrid.gameObject;
            // The prefab is shared with the wait list, and TYPE marks the new item as a search
            // result.
            GameObject prefab = RENNOTIA.AssetBundleManager.instance.Load("Prefabs/OutGame/OutGameEtc/UI_FriendWaitListItem", true, false) as GameObject;

            for (int i=0; i<Num;++i)
            {
                GameObject obj = NGUITools.AddChild(parent, prefab);
                obj.transform.localPosition = Vector3.zero;  
			    obj.transform.localScale = Vector3.one;
                obj.GetComponent<UI_FriendListItem>().TYPE = FriendPage.SEARCH_LIST;
                // The item drags the search page's scroll view, index 2, so the page scrolls when
                // the user drags over the item.
                obj.GetComponent<UIDragScrollView>().scrollView = friendPopupObject.ListScrollView[2];
			    obj.name = i.ToString();

				MyFriendData tmpClass = new MyFriendData();
				tmpClass.ItemObj = obj;
				tmpClass.ItemCom = obj.transform.GetComponent<UI_FriendListItem>();			

				FriendListItemData LData = new FriendListItemData();
				// Two records are filled: LData feeds the item's display through UIDataSetting,
				// and Info is kept as tmpClass.Data, whose Nickname ApplyButtonClick sends.
				LData.NickName = Nickname; 
				LData.Level = CharacterLv; 
				LData.CharacterId = Leader; 
                LData.IsApply = IsApply;

                FriendSimpleInfo Info = new FriendSimpleInfo();
                Info.Nickname = Nickname;
                Info.Leader = Leader;
                Info.CharacterLv = CharacterLv; 

				tmpClass.Data = Info; 

				tmpClass.ItemCom.UIDataSetting(LData);                

				lstSearchFriendData.Add(tmpClass);
            }
            friendPopupObject.ListScrollView[2].ResetPosition();
            // repositionNow asks the grid to lay its children out again on its next update, which
            // places the newly added item.
            friendPopupObject.SearchListGrid.repositionNow = true;
        }
        else
        {
            friendPopupObject.Descript[2].gameObject.SetActive(true);
        }
    }

    #endregion

    #region <초기 세팅>
	private void TopinfoSetting()
    {
        if(NetworkData.UserInfo.instance.data != null)
        {
            // Each label is null-checked on its own, so a popup variant without some currency
            // labels still fills in the rest.
            if (friendPopupObject.Gold != null) friendPopupObject.Gold.text = CommonMethod.GetCommaText(NetworkData.UserInfo.instance.GetGoods(WealthType.Gold));
            if (friendPopupObject.Cash != null) friendPopupObject.Cash.text = CommonMethod.GetCommaText(NetworkData.UserInfo.instance.GetGoods(WealthType.Crystal));
            if (friendPopupObject.Cash2 != null) friendPopupObject.Cash2.text = CommonMethod.GetCommaText(NetworkData.UserInfo.instance.GetGoods(WealthType.Cash));
        } 
    }

	private void InitFriend()
	{
		// Each list is created once and cleared on later calls, so the same instances are reused
		// across openings.
		if (lstMyFriendData == null)
		{
			lstMyFriendData = new List<MyFriendData>();	
		}
		else
		{
			lstMyFriendData.Clear();
		}

        if (lstWaitFriendData == null)
		{
			lstWaitFriendData = new List<MyFriendData>();	
		}
		else
		{
            lstWaitFriendData.Clear();
		}

		if (lstSearchFriendData == null)
		{
			lstSearchFriendData = new List<MyFriendData>();	
		}
		else
		{
            lstSearchFriendData.Clear();
		}

		if(lstRecommendFriendData == null)
		{
			lstRecommendFriendData = new List<MyFriendData>();	
		}
		else
		{
            lstRecommendFriendData.Clear();
		}
		// The animation state flag is reset along with the lists.
		ANI_STATE = false;
	}
    #endregion
}
