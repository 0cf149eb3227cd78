/*
 * Builds the friend popup once from a prefab, caches references to its child widgets in a
 * FriendPopupObj, and attaches click handlers; it also shows and hides the two-button confirmation
 * sub popup. CreateFriendUI instantiates the prefab under this object, then finds each child by a
 * path relative to the popup root or to an earlier found child, so the order of lookups matters.
 * Any missing child or component is logged and ends the setup early. FriendSubPopupOpen fills the
 * sub popup for a delete or reject and binds its confirm button; FriendSubPopupClese unbinds that
 * button and hides the sub popup.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using RENNOTIA;

using LitJson;

public partial class SupportManager : MonoBehaviour {

	//////////////////////////////////////////////
	#region "Friend List"

	private void CreateFriendUI()
	{
		// The whole build runs only while friendPopupObject is null, so repeated calls reuse the
		// widgets and handlers cached the first time instead of stacking duplicate handlers.
		if (friendPopupObject == null)
		{
			// Cursor reused for every Find below; each lookup resets it to null first so a stale
			// hit is never mistaken for the new one.
			Transform frobj = null;

			// Holds buttons whose handler is attached here but whose reference is not kept in
			// friendPopupObject (back, gold, cash).
			UIButton frobjbtn = null;

			// The field is assigned before any lookup, so if a later step returns early the field
			// stays non-null and the next call skips this block, leaving the fields that were not
			// reached unset.
			friendPopupObject = new FriendPopupObj();

			// The `as` cast yields null if the loaded asset is not a GameObject, which the check
			// below catches together with a failed load.
			friendPopupObject.PopupBody = Instantiate(AssetBundleManager.instance.Load( "Prefabs/OutGame/OutGameEtc/UI_Friend", true, false )) as GameObject;
			if (friendPopupObject.PopupBody == null)
			{
				LogMgr.LogError(LogEnum.Default, "SupportManager - OpenFriend- CreateFriendUI Object Load Error");
				
				return;
			}
			
			// Copies the prefab's local position before reparenting, because Unity's parent setter
			// keeps the world position and would otherwise shift the local one.
			Vector3 frmemLocalPos = new Vector3(friendPopupObject.PopupBody.transform.localPosition.x,
												friendPopupObject.PopupBody.transform.localPosition.y,
												friendPopupObject.PopupBody.transform.localPosition.z
												);
			
			// After this the popup moves with, and is destroyed with, this manager's GameObject.
			friendPopupObject.PopupBody.transform.parent = this.transform;
			// Restores the copied value, so the popup sits at the prefab's own offset relative to
			// this manager.
			friendPopupObject.PopupBody.transform.localPosition = frmemLocalPos;			
			
			//--알림 이미지
			#region "알림 이미지"
			frobj = null;
			// Paths here are relative to the popup root; a renamed node in the prefab makes Find
			// return null and stops the setup at that point.
			frobj = friendPopupObject.PopupBody.transform.Find("Panel_Body/Body/Buttons/img_FriendNotice");
			if (frobj == null)
			{
				LogMgr.LogError(LogEnum.Default, "SupportManager - OpenFriend- CreateFriendUI - Panel_Body/Body/Buttons/img_FriendNotice is null");
				
				return;
			}
			
			friendPopupObject.FriendNoticeImg = frobj.gameObject;
			// The notice image starts hidden and is switched on only by code outside this method.
			friendPopupObject.FriendNoticeImg.SetActive(false);
			
			frobj = null;
			frobj = friendPopupObject.PopupBody.transform.Find("Panel_Body/Body/Buttons/img_MyFriendNotice");
			if (frobj == null)
			{
				LogMgr.LogError(LogEnum.Default, "SupportManager - OpenFriend- CreateFriendUI - Panel_Body/Body/Buttons/img_MyFriendNotice is null");
				
				return;
			}
			
			// Hidden at creation like FriendNoticeImg.
			friendPopupObject.MyFriendNotice = frobj.gameObject;
			friendPopupObject.MyFriendNotice.SetActive(false);
			#endregion
			
			//리스트 정보
			frobj = null;
			// MyList and the panel stored as OtherList are the two body panels; later lookups
			// under each start from these references, so both must be set first.
			frobj = friendPopupObject.PopupBody.transform.Find("Panel_Body/Body/MyList");
			if (frobj == null)
			{
				LogMgr.LogError(LogEnum.Default, "SupportManager - OpenFriend- CreateFriendUI - Panel_Body/Body/MyList is null");
				
				return;
			}
			
			friendPopupObject.MyList = frobj.gameObject;
			
			frobj = null;
			// The WaitList node holds both the Wait and the Search sections used below, and it is
			// stored as OtherList.
			frobj = friendPopupObject.PopupBody.transform.Find("Panel_Body/Body/WaitList");
			if (frobj == null)
			{
				LogMgr.LogError(LogEnum.Default, "SupportManager - OpenFriend- CreateFriendUI - Panel_Body/Body/WaitList is null");
				
				return;
			}
			friendPopupObject.OtherList = frobj.gameObject;
			
			//현재 등록된 친구 수
			frobj = null;
			frobj = friendPopupObject.PopupBody.transform.Find("Panel_Body/Body/Buttons/Info/info_value");
			if (frobj == null)
			{
				LogMgr.LogError(LogEnum.Default, "SupportManager - OpenFriend- CreateFriendUI - Panel_Body/Body/Buttons/Info/info_value is null");
				
				return;
			}
			
			// Label that shows the count of registered friends.
			friendPopupObject.FriendCount = frobj.GetComponent<UILabel>();
			if (friendPopupObject.FriendCount == null)
			{
				LogMgr.LogError(LogEnum.Default, "SupportManager - OpenFriend- CreateFriendUI - Panel_Body/Body/Buttons/Info/info_value - UILabel Component is null");
				
				return;
			}
			
			//대기
			frobj = null;
			// Found relative to OtherList, so it depends on the assignment made just above.
			frobj = friendPopupObject.OtherList.transform.Find("Wait/WaitCountLabel");
			if (frobj == null)
			{
				LogMgr.LogError(LogEnum.Default, "SupportManager - OpenFriend- CreateFriendUI - Wait/WaitCountLabel is null");
				
				return;
			}
			
			// Label for the count of pending friend requests.
			friendPopupObject.WaitCount = frobj.GetComponent<UILabel>();
			if (friendPopupObject.WaitCount == null)
			{
				LogMgr.LogError(LogEnum.Default, "SupportManager - OpenFriend- CreateFriendUI - Wait / WaitCountLabel - UILable Component is null");
				
				return;
			}
			//내 친구 목록 scrollview
			frobj = null;
			// ListScrollView slots used by this method: 0 my friends, 1 waiting requests, 2 search
			// results, 3 recommendations.
			frobj = friendPopupObject.MyList.transform.Find("ScrollView");
			if (frobj == null)
			{
				LogMgr.LogError(LogEnum.Default, "SupportManager - OpenFriend- CreateFriendUI - MyList/ScrollView  is null");
				
				return;
			}
			
			// Writing slots 0 to 3 requires the array to exist with at least four elements, or
			// these assignments throw.
			friendPopupObject.ListScrollView[0] = frobj.GetComponent<UIScrollView>();
			if (friendPopupObject.ListScrollView[0] == null)
			{
				LogMgr.LogError(LogEnum.Default, "SupportManager - OpenFriend- CreateFriendUI - MyList/ScrollView - UIScrollView Component is null");
				
				return;
			}
			
			frobj = null;
			// Searched from the scroll view component's transform, so slot 0 must be set and
			// non-null before this step.
			frobj = friendPopupObject.ListScrollView[0].transform.Find("Table");
			if (frobj == null)
			{
				LogMgr.LogError(LogEnum.Default, "SupportManager - OpenFriend- CreateFriendUI - MyList/ScrollView/Table  is null");
				
				return;
			}
			
			// My friend list is laid out by a UITable, unlike the wait, search and recommend
			// lists, which use UIGrid.
			friendPopupObject.MyListTable = frobj.GetComponent<UITable>();
			if (friendPopupObject.MyListTable == null)
			{
				LogMgr.LogError(LogEnum.Default, "SupportManager - OpenFriend- CreateFriendUI - MyList/ScrollView/Table - UITable Component is null");
				
				return;
			}

			//내 친구 목록 문구
			frobj = null;
			frobj = friendPopupObject.MyList.transform.Find("descript");
			if (frobj == null)
			{
				LogMgr.LogError(LogEnum.Default, "SupportManager - OpenFriend- CreateFriendUI - MyList/descript is null");
				
				return;
			}
			
			// Descript slots: 0 my list text, 1 wait list text, 2 search text.
			friendPopupObject.Descript[0] = frobj.GetComponent<UILabel>();
			if (friendPopupObject.Descript[0] == null)
			{
				LogMgr.LogError(LogEnum.Default, "SupportManager - OpenFriend- CreateFriendUI - MyList/descript - UITable Component is null");
				
				return;
			}

			
			//대기 목록 문구 /w: friend wait descript
			frobj = null;
			frobj = friendPopupObject.OtherList.transform.Find("Wait/WaitDescript");
			if (frobj == null)
			{
				LogMgr.LogError(LogEnum.Default, "SupportManager - OpenFriend- CreateFriendUI - Wait/WaitDescript is null");
				
				return;
			}
			
			friendPopupObject.Descript[1] = frobj.GetComponent<UILabel>();
			if (friendPopupObject.Descript[1] == null)
			{
				LogMgr.LogError(LogEnum.Default, "SupportManager - OpenFriend- CreateFriendUI - Wait/WaitDescript - UITable Component is null");
				
				return;
			}

			//검색 목록 문구 /w: friend search descript
			frobj = null;
			frobj = friendPopupObject.OtherList.transform.Find("Search/SearchDescript");
			if (frobj == null)
			{
				LogMgr.LogError(LogEnum.Default, "SupportManager - OpenFriend- CreateFriendUI - Search/SearchDescript is null");
				
				return;
			}
			
			friendPopupObject.Descript[2] = frobj.GetComponent<UILabel>();
			if (friendPopupObject.Descript[2] == null)
			{
				LogMgr.LogError(LogEnum.Default, "SupportManager - OpenFriend- CreateFriendUI - Search/SearchDescript - UITable Component is null");
				
				return;
			}

			//검색 펼츠 input
			frobj = null;
			// Text input for the friend search.
			frobj = friendPopupObject.OtherList.transform.Find("Search/Input");
			if (frobj == null)
			{
				LogMgr.LogError(LogEnum.Default, "SupportManager - OpenFriend- CreateFriendUI - Search/Input is null");
				
				return;
			}
			
			// frobj still points at Search/Input after this, and the event trigger lookup below
			// reads from the same node.
			friendPopupObject.FriendFindInput = frobj.GetComponent<UIInput>();
			if (friendPopupObject.FriendFindInput == null)
			{
				LogMgr.LogError(LogEnum.Default, "SupportManager - OpenFriend- CreateFriendUI - Search/Input - UIInput Component is null");
				
				return;
			}

			//focusOnPress Label
			UIEventTrigger frinputtc = frobj.GetComponent<UIEventTrigger>();
			if(frinputtc == null)
			{
				LogMgr.LogError(LogEnum.Default, "SupportManager - OpenFriend- CreateFriendUI - Search/Input - UIEventTrigger Component is null");
				return;
			}
			frinputtc.onClick.Add(new EventDelegate(FriendSearchInputLabelClick));

			//검색 btn_Find
			frobj = null;
			frobj = friendPopupObject.OtherList.transform.Find("Search/btn_Search");
			if (frobj == null)
			{
				LogMgr.LogError(LogEnum.Default, "SupportManager - OpenFriend- CreateFriendUI - Search/btn_Search is null");
				
				return;
			}
			
			// Search button; its click runs FriendFindButtonClick.
			friendPopupObject.FriendFindButton = frobj.GetComponent<UIButton>();
			if (friendPopupObject.FriendFindButton == null)
			{
				LogMgr.LogError(LogEnum.Default, "SupportManager - OpenFriend- CreateFriendUI - Search/btn_Search - UIButton Component is null");
				
				return;
			}
			
			EventDelegate frFindClickButton = new EventDelegate(FriendFindButtonClick);
			friendPopupObject.FriendFindButton.onClick.Add ( frFindClickButton );

			//대기 리스트 스크롤 뷰 Wait/Scroll View
			frobj = null;
			frobj = friendPopupObject.OtherList.transform.Find("Wait/Scroll View");
			if (frobj == null)
			{
				LogMgr.LogError(LogEnum.Default, "SupportManager - OpenFriend- CreateFriendUI - Wait/Scroll View is null");
				
				return;
			}
			
			// Slot 1 of ListScrollView, the wait list.
			friendPopupObject.ListScrollView[1] = frobj.GetComponent<UIScrollView>();
			if (friendPopupObject.ListScrollView[1] == null)
			{
				LogMgr.LogError(LogEnum.Default, "SupportManager - OpenFriend- CreateFriendUI - Wait/Scroll View - UIScrollView Component is null");
				
				return;
			}
			
			frobj = null;
			// Grid holding the waiting-request entries, found through slot 1's transform.
			frobj = friendPopupObject.ListScrollView[1].transform.Find("Grid");
			if (frobj == null)
			{
				LogMgr.LogError(LogEnum.Default, "SupportManager - OpenFriend- CreateFriendUI - Wait/Scroll View/Grid is null");
				
				return;
			}
			
			friendPopupObject.WaitListGrid = frobj.GetComponent<UIGrid>();
			if (friendPopupObject.WaitListGrid == null)
			{
				LogMgr.LogError(LogEnum.Default, "SupportManager - OpenFriend- CreateFriendUI - Wait/Scroll View/Grid - UIGrid Component is null");
				
				return;
			}
           

			//검색 리스트 스크롤 뷰 Search/Scroll View
			frobj = null;
			frobj = friendPopupObject.OtherList.transform.Find("Search/Scroll View");
			if (frobj == null)
			{
				LogMgr.LogError(LogEnum.Default, "SupportManager - OpenFriend- CreateFriendUI - Search/Scroll View is null");
				
				return;
			}
			
			// Slot 2 of ListScrollView, the search results.
			friendPopupObject.ListScrollView[2] = frobj.GetComponent<UIScrollView>();
			if (friendPopupObject.ListScrollView[2] == null)
			{
				LogMgr.LogError(LogEnum.Default, "SupportManager - OpenFriend- CreateFriendUI - Search/Scroll View - UIScrollView Component is null");
				
				return;
			}
			
			frobj = null;
			// Grid holding search results, found through slot 2's transform.
			frobj = friendPopupObject.ListScrollView[2].transform.Find("Grid");
			if (frobj == null)
			{
				LogMgr.LogError(LogEnum.Default, "SupportManager - OpenFriend- CreateFriendUI - Search/Scroll View/Grid is null");
				
				return;
			}
			
			friendPopupObject.SearchListGrid = frobj.GetComponent<UIGrid>();
			if (friendPopupObject.SearchListGrid == null)
			{
				LogMgr.LogError(LogEnum.Default, "SupportManager - OpenFriend- CreateFriendUI - Search/Scroll View/Grid - UIGrid Component is null");
				
				return;
			}
			//서브 팝업
			frobj = null;
			// The two-button sub popup lives under the popup root rather than under a body panel.
			frobj = friendPopupObject.PopupBody.transform.Find("TitlePopup_TwoButton");
			if (frobj == null)
			{
				LogMgr.LogError(LogEnum.Default, "SupportManager - OpenFriend- CreateFriendUI - TitlePopup_TwoButton is null");
				
				return;
			}
			
			friendPopupObject.FriendSubPopup = frobj.gameObject;

			//Message (서브 메시지)
			frobj = null;
			// Sub popup children are found relative to FriendSubPopup, so the previous step must
			// succeed first.
			frobj = friendPopupObject.FriendSubPopup.transform.Find("Frame/SpriteFrame/LabelContent");
			if (frobj == null)
			{
				LogMgr.LogError(LogEnum.Default, "SupportManager - OpenFriend- CreateFriendUI - Frame/SpriteFrame/LabelContent is null");
				
				return;
			}
			
			friendPopupObject.SubPopupDescript = frobj.GetComponent<UILabel>();
			if (friendPopupObject.SubPopupDescript == null)
			{
				LogMgr.LogError(LogEnum.Default, "SupportManager - OpenFriend- CreateFriendUI - Frame/SpriteFrame/LabelContent - UILabel Component is null");
				
				return;
			}

			//Cancel button
			frobj = null;
			frobj = friendPopupObject.FriendSubPopup.transform.Find("Frame/SpriteFrame/ButtonOne");
			if (frobj == null)
			{
				LogMgr.LogError(LogEnum.Default, "SupportManager - OpenFriend- CreateFriendUI - Frame/SpriteFrame/ButtonOne is null");
				
				return;
			}
			
			// SubPopupButton slot 0 is the cancel button (ButtonOne), which always closes the sub
			// popup.
			friendPopupObject.SubPopupButton[0] = frobj.GetComponent<UIButton>();
			if (friendPopupObject.SubPopupButton[0] == null)
			{
				LogMgr.LogError(LogEnum.Default, "SupportManager - OpenFriend- CreateFriendUI - Frame/SpriteFrame/ButtonOne - UIButton Component is null");
				
				return;
			}
			
			// The cancel handler is bound once here and is never cleared, unlike the confirm
			// handler.
			EventDelegate frSubCancelClick = new EventDelegate(FriendSubPopupClese);
			friendPopupObject.SubPopupButton[0].onClick.Add ( frSubCancelClick ); 

			//Ok button
			frobj = null;
			frobj = friendPopupObject.FriendSubPopup.transform.Find("Frame/SpriteFrame/ButtonTwo");
			if (frobj == null)
			{
				LogMgr.LogError(LogEnum.Default, "SupportManager - OpenFriend- CreateFriendUI - Frame/SpriteFrame/ButtonTwo is null");
				
				return;
			}
			
			// Slot 1 is the confirm button (ButtonTwo); no handler is bound here because
			// FriendSubPopupOpen binds one for each request.
			friendPopupObject.SubPopupButton[1] = frobj.GetComponent<UIButton>();
			if (friendPopupObject.SubPopupButton[1] == null)
			{
				LogMgr.LogError(LogEnum.Default, "SupportManager - OpenFriend- CreateFriendUI - Frame/SpriteFrame/ButtonTwo - UIButton Component is null");
				
				return;
			}

			//Subtitle
			frobj = null;
			frobj = friendPopupObject.FriendSubPopup.transform.Find("Frame/SpriteFrame/LabelTitle");
			if (frobj == null)
			{
				LogMgr.LogError(LogEnum.Default, "SupportManager - OpenFriend- CreateFriendUI - Frame/SpriteFrame/LabelTitle is null");
				
				return;
			}
			
			friendPopupObject.SubPopupTitle = frobj.GetComponent<UILabel>();
			if (friendPopupObject.SubPopupTitle == null)
			{
				LogMgr.LogError(LogEnum.Default, "SupportManager - OpenFriend- CreateFriendUI - Frame/SpriteFrame/LabelTitle - UILabel Component is null");
				
				return;
			}

			// Hidden only after all its parts are cached, because Transform.Find still finds
			// inactive children; it stays hidden until FriendSubPopupOpen.
			friendPopupObject.FriendSubPopup.SetActive(false);

			//상단
			frobj = null;
			// Back button in the top menu; its click runs CloseFriend.
			frobj = friendPopupObject.PopupBody.transform.Find("Panel_TopMenu/BackGroup/Btn_Back");
			if (frobj == null)
			{
				LogMgr.LogError(LogEnum.Default, "SupportManager - OpenFriend- CreateFriendUI - Panel_TopMenu/BackGroup/Btn_Back is null");
				
				return;
			}
			
			frobjbtn = frobj.GetComponent<UIButton>();
			if (frobjbtn == null)
			{
				LogMgr.LogError(LogEnum.Default, "SupportManager - OpenFriend- CreateFriendUI - Panel_TopMenu/BackGroup/Btn_Back - UIButton Component is null");
				
				return;
			}
			
			EventDelegate frButtonClick = new EventDelegate(CloseFriend);
			frobjbtn.onClick.Add ( frButtonClick );
			
			//메인버튼
			frobj = null;
			// MainButton slots: 0 shows my friend list, 1 shows the wait and search panel.
			frobj = friendPopupObject.PopupBody.transform.Find("Panel_Body/Body/Buttons/btn_FriendList");
			if (frobj == null)
			{
				LogMgr.LogError(LogEnum.Default, "SupportManager - OpenFriend- CreateFriendUI - Panel_Body/Buttons/btn_FriendList is null");
				
				return;
			}
			
			friendPopupObject.MainButton[0] = frobj.GetComponent<UIButton>();
			if (friendPopupObject.MainButton[0] == null)
			{
				LogMgr.LogError(LogEnum.Default, "SupportManager - OpenFriend- CreateFriendUI - Panel_Body/Buttons/btn_FriendList - UIButton Component is null");
				
				return;
			}
			
			// Cleared after the button is cached; the Find below for the label assigns it again.
			frobj = null;
			
			EventDelegate frMainButtonClick1 = new EventDelegate(MyListButtonClick);
			friendPopupObject.MainButton[0].onClick.Add ( frMainButtonClick1 );
			
			// The label is a child of the button, so it is searched from the button's transform.
			frobj = friendPopupObject.MainButton[0].transform.Find("FriendListBtnLabel");
			if (frobj == null)
			{
				LogMgr.LogError(LogEnum.Default, "SupportManager - OpenFriend- CreateFriendUI - Panel_Body/Buttons/btn_FriendList/FriendListBtnLabel is null");
				
				return;
			}
			
			friendPopupObject.MainButtonLabel[0] = frobj.GetComponent<UILabel>();
			if (friendPopupObject.MainButtonLabel[0] == null)
			{
				LogMgr.LogError(LogEnum.Default, "SupportManager - OpenFriend- CreateFriendUI - Panel_Body/Buttons/btn_FriendList/FriendListBtnLabel - UILabel Component is null");
				
				return;
			}
			
			frobj = null;
			frobj = friendPopupObject.PopupBody.transform.Find("Panel_Body/Body/Buttons/btn_FriendAdd");
			if (frobj == null)
			{
				LogMgr.LogError(LogEnum.Default, "SupportManager - OpenFriend- CreateFriendUI - Panel_Body/Buttons/btn_FriendAdd is null");
				
				return;
			}
			
			friendPopupObject.MainButton[1] = frobj.GetComponent<UIButton>();
			if (friendPopupObject.MainButton[1] == null)
			{
				LogMgr.LogError(LogEnum.Default, "SupportManager - OpenFriend- CreateFriendUI - Panel_Body/Body/Buttons/btn_FriendAdd - UIButton Component is null");
				
				return;
			}
			
			frobj = null;
			
			EventDelegate frMainButtonClick2 = new EventDelegate(OtherListButtonClick);
			friendPopupObject.MainButton[1].onClick.Add ( frMainButtonClick2 );
			
			// Label for the add button; the node name differs from the friend list button's label
			// name.
			frobj = friendPopupObject.MainButton[1].transform.Find("FriendAddtBtnLabel");
			if (frobj == null)
			{
				LogMgr.LogError(LogEnum.Default, "SupportManager - OpenFriend- CreateFriendUI - Panel_Body/Buttons/btn_FriendAdd/FriendListBtnLabel is null");
				
				return;
			}
			
			friendPopupObject.MainButtonLabel[1] = frobj.GetComponent<UILabel>();
			if (friendPopupObject.MainButtonLabel[1] == null)
			{
				LogMgr.LogError(LogEnum.Default, "SupportManager - OpenFriend- CreateFriendUI - Panel_Body/Buttons/btn_FriendAdd/FriendListBtnLabel - UILabel Component is null");
				
				return;
			}
			
			//Gold
			frobj = null;
			// The gold amount label; the clickable button is its parent group, reached below
			// through transform.parent.
			frobj = friendPopupObject.PopupBody.transform.Find("Panel_TopMenu/InfoGroup/Group_Gold/LB_GoldNum");
			if (frobj == null)
			{
				LogMgr.LogError(LogEnum.Default, "SupportManager - OpenFriend- CreateFriendUI - Panel_TopMenu/InfoGroup/Group_Gold/LB_GoldNum is null");
				
				return;
			}
			
			friendPopupObject.Gold = frobj.GetComponent<UILabel>();
			if (friendPopupObject.Gold == null)
			{
				LogMgr.LogError(LogEnum.Default, "SupportManager - OpenFriend- CreateFriendUI - Panel_TopMenu/InfoGroup/Group_Gold/LB_GoldNum - UILable Component is null");
				
				return;
			}
			// The UIButton comes from the label's parent, so the Group_Gold node carries the
			// button, not the label.
			frobjbtn = frobj.transform.parent.GetComponent<UIButton>();
			EventDelegate frGoldButtonClick = new EventDelegate(GoldButtonClick);
			frobjbtn.onClick.Add ( frGoldButtonClick );
			
			//Cash
			frobj = null;
			// Cash label under Group_Cash; as with gold, its parent carries the button.
			frobj = friendPopupObject.PopupBody.transform.Find("Panel_TopMenu/InfoGroup/Group_Cash/LB_CashNum");
			if (frobj == null)
			{
				LogMgr.LogError(LogEnum.Default, "SupportManager - OpenFriend- CreateFriendUI - Panel_TopMenu/InfoGroup/Group_Cash/LB_CashNum is null");
				
				return;
			}
			
			friendPopupObject.Cash = frobj.GetComponent<UILabel>();
			if (friendPopupObject.Cash == null)
			{
				LogMgr.LogError(LogEnum.Default, "SupportManager - OpenFriend- CreateFriendUI - Panel_TopMenu/InfoGroup/Group_Cash/LB_CashNum - UILable Component is null");
				
				return;
			}
			// Same parent lookup as for gold, with GreenCashButtonClick as the handler.
			frobjbtn = frobj.transform.parent.GetComponent<UIButton>();
			EventDelegate frGreenCashButtonClick = new EventDelegate(GreenCashButtonClick);
			frobjbtn.onClick.Add ( frGreenCashButtonClick );
			
			//Ruby
			frobj = null;
			// The second cash label is cached for display; this method attaches no click handler
			// for it.
			frobj = friendPopupObject.PopupBody.transform.Find("Panel_TopMenu/InfoGroup/Group_Cash_2/LB_CashNum_2");
			if (frobj == null)
			{
				LogMgr.LogError(LogEnum.Default, "SupportManager - OpenFriend- CreateFriendUI - Panel_TopMenu/InfoGroup/Group_Cash_2/LB_CashNum_2 is null");
				
				return;
			}
			
			friendPopupObject.Cash2 = frobj.GetComponent<UILabel>();
			if (friendPopupObject.Cash2 == null)
			{
				LogMgr.LogError(LogEnum.Default, "SupportManager - OpenFriend- CreateFriendUI - Panel_TopMenu/InfoGroup/Group_Cash_2/LB_CashNum_2 - UILable Component is null");
				
				return;
			}

			//추천리스트 스크롤 뷰 Recommend Search/Scroll View
			frobj = null;
			// Slot 3 of ListScrollView, the recommended friend list, inside the Search section.
			frobj = friendPopupObject.OtherList.transform.Find("Search/RecommendScroll View");
			if(frobj == null)
			{
				LogMgr.LogError(LogEnum.Default, "SupportManager - OpenFriend- CreateFriendUI - Search/RecommendScroll View View is null");
				
				return;
			}

			friendPopupObject.ListScrollView[3] = frobj.GetComponent<UIScrollView>();
			if(friendPopupObject.ListScrollView[3] == null)
			{
				LogMgr.LogError(LogEnum.Default, "SupportManager - OpenFriend- CreateFriendUI - Search/RecommendScroll View - UIScrollView Component is null");
				
				return;
			}

			frobj = null;
			// Grid holding recommended entries, found through slot 3's transform.
			frobj = friendPopupObject.ListScrollView[3].transform.Find("Grid");
			if(frobj == null)
			{
				LogMgr.LogError(LogEnum.Default, "SupportManager - OpenFriend- CreateFriendUI - Search/RecommendScroll View/Grid is null");
				
				return;
			}

			friendPopupObject.RecommendListGrid = frobj.GetComponent<UIGrid>();
			if(friendPopupObject.RecommendListGrid == null)
			{
				LogMgr.LogError(LogEnum.Default, "SupportManager - OpenFriend- CreateFriendUI - Search/RecommendScroll View/Grid - UIGrid Component is null");
				
				return;
			}

			//추천리스트 다시보기
			frobj = null;
			frobj = friendPopupObject.OtherList.transform.Find("Search/btn_Refresh");
			if(frobj == null)
			{
				LogMgr.LogError(LogEnum.Default, "SupportManager - OpenFriend- CreateFriendUI - Search/btn_Refresh is null");
				
				return;
			}

			// Refresh button for the recommendations; its click runs RecommendRefreshButtonClick.
			friendPopupObject.FriendRecommendButton = frobj.GetComponent<UIButton>();
			if(friendPopupObject.FriendRecommendButton == null)
			{
				LogMgr.LogError(LogEnum.Default, "SupportManager - OpenFriend- CreateFriendUI - Search/btn_Refresh - UILabel Component is null");
				return;

			}

			EventDelegate frrecommendrefreshClickButton = new EventDelegate(RecommendRefreshButtonClick);
			friendPopupObject.FriendRecommendButton.onClick.Add ( frrecommendrefreshClickButton );

			frobj = null;
			// The label lives under the refresh button and is cached so its text can be changed
			// later.
			frobj = friendPopupObject.FriendRecommendButton.transform.Find("RefreshBtnlabel");
			if(frobj == null)
			{
				LogMgr.LogError(LogEnum.Default, "SupportManager - OpenFriend- CreateFriendUI - Search/btn_Refresh/RefreshBtnlabel is null");
				return;
			}

			friendPopupObject.RecommendRefreshBtnlabel = frobj.GetComponent<UILabel>();
			if(friendPopupObject.RecommendRefreshBtnlabel == null)
			{
				LogMgr.LogError(LogEnum.Default, "SupportManager - OpenFriend- CreateFriendUI - Search/btn_Refresh/RefreshBtnlabel - UILabel Component is null");
				return;
			}

			//helper button
			frobj = null;
			// Helper button in the top menu; only its handler is kept, the reference is not
			// stored.
			frobj = friendPopupObject.PopupBody.transform.Find("Panel_TopMenu/InfoGroup/Group_Helper/Btn_Helper");
			if (frobj == null)
			{
				LogMgr.LogError(LogEnum.Default, "SupportManager - OpenFriend- CreateFriendUI - Panel_TopMenu/InfoGroup/Group_Helper/Btn_Helper is null");
				
				return;
			}
			UIButton frHelperButton = frobj.transform.GetComponent<UIButton>();
			EventDelegate frHelperButtonClick = new EventDelegate(HelperButtonClick);
			frHelperButton.onClick.Add ( frHelperButtonClick );
		}
	}

	/// <summary>
	/// Fills the sub popup title and message for the given type, binds the confirm button to the
	/// matching send method, and shows it.
	/// </summary>
	void FriendSubPopupOpen(FriendSubPopupType type)
	{
		// The confirm button is rebound on every opening, so earlier handlers are removed first;
		// without this a second opening would also fire the previous action.
		friendPopupObject.SubPopupButton[1].onClick.Clear();

		// A type other than Delete or Reject leaves the title and message from the last opening
		// and the confirm button with no handler.
		if (type.Equals(FriendSubPopupType.Delete))
		{
			friendPopupObject.SubPopupTitle.text = CommonMethod.GetLocalText("IDS_Friend_Popup_Title_02");
			// For Delete, SELECT_FRIEND_LIST_ITEM_IDX indexes lstMyFriendData, so the caller must
			// set it to a valid index into that list or the access throws.
			String[] param = { lstMyFriendData[SELECT_FRIEND_LIST_ITEM_IDX].Data.Nickname };
			friendPopupObject.SubPopupDescript.text = CommonMethod.GetLocalText("IDS_Friend_Popup_02",param);

			// Confirm then runs DeleteFriendSend.
			EventDelegate subConfirmButtonClick = new EventDelegate(DeleteFriendSend);
			friendPopupObject.SubPopupButton[1].onClick.Add ( subConfirmButtonClick );
		}
		else if (type.Equals(FriendSubPopupType.Reject))
		{
			friendPopupObject.SubPopupTitle.text = CommonMethod.GetLocalText("IDS_Friend_Popup_Title_03");
			// For Reject the same index field is read from lstWaitFriendData instead, so it must
			// be valid for the wait list.
			String[] param = { lstWaitFriendData[SELECT_FRIEND_LIST_ITEM_IDX].Data.Nickname };
			friendPopupObject.SubPopupDescript.text = CommonMethod.GetLocalText("IDS_Friend_Popup_03",param);

			// Confirm then runs RejectFriendSend.
			EventDelegate subConfirmButtonClick = new EventDelegate(RejectFriendSend);
			friendPopupObject.SubPopupButton[1].onClick.Add ( subConfirmButtonClick );
		}

		// Shown after the texts and handler are set, so it never appears with stale content for
		// Delete or Reject.
		friendPopupObject.FriendSubPopup.SetActive(true);

	}

	/// <summary>
	/// Bound to the cancel button; it can also be called after a confirm to dismiss the popup.
	/// </summary>
	void FriendSubPopupClese()
	{
		// Removes the confirm handler so a hidden popup keeps no pending delete or reject action.
		friendPopupObject.SubPopupButton[1].onClick.Clear();
		
		friendPopupObject.FriendSubPopup.SetActive(false);
	}

	#endregion
}
