/*
 * Lists the items that can be reacquired and counts down each item's remaining time once per
 * second. Open must run first. It stores the list, subscribes to the out-game removal event, finds
 * child widgets, fills the top menu, builds the list view, starts the countdown coroutine and
 * registers Close with SupportManager. The list view reads its rows through OnGetItemCount and
 * OnUpdateItem, both backed by RestoreAllItemList. A removal, whether from the event or from
 * expiry, rebuilds the view.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using RENNOTIA;

public class UI_PopupRestore : MonoBehaviour {

    private UILabel RestoreDescLabel;
    private UIScrollView RestoreScrollView;
    private CUIListView RestoreListView = new CUIListView();
    private List<MMO.CSPACKET_RESTOREBOX_ITEM_INFO> RestoreAllItemList = new List<MMO.CSPACKET_RESTOREBOX_ITEM_INFO>();

	//팝업창이 나타나며 현재 재획득 가능한 아이템을 읽어들입니다
	public void Open(List<MMO.CSPACKET_RESTOREBOX_ITEM_INFO> itemList)
    {
        // The caller's list is kept by reference, so the countdown and removals change that same
        // list.
        RestoreAllItemList = itemList;
        
		// InitObjectLink must run before SetScrollListView, which needs the scroll view, and
		// before RestoreDescLabel is written below.
		EventObjectSetting ();
		InitObjectLink ();
		SetTopMenu ();
		SetScrollListView ();

		StartCoroutine("UpdateItemTime");

        RestoreDescLabel.text = CommonMethod.GetLocalText("IDS_NPC_Moru_Menu_Desc");

        SupportManager.instance.OpenUI(UI_STATE.RESTORE, new EventDelegate(this.Close));
	}

    public void OnClickBack()
    {
        SupportManager.instance.CloseUI();
        Close();
    }

	//창을닫습니다.
	public void Close()
	{
        StopCoroutine("UpdateItemTime");

        GameObject.Destroy (this.transform.gameObject);
	}

	//이벤트 추가
	private void EventObjectSetting()
	{
		EventManager.EventObject eo = EventManager.instance.CreateEventObject(
			(int)EventManager.EventType.ET_OUTGAME,
			(int)EventManager.OutGameEvent.OE_REMOVE_RESTORE_ITEM,
			gameObject);

		eo.SetEventFunc (typeof(UI_Common).GetHashCode(), (int)UI_Common.UI_COMMON_EVENT.BACK_BUTTON ,RemoveRestoreListItem, true);
	}

	//각종 오브젝트 할당
	private void InitObjectLink()
	{
		Transform findTransform = this.transform.Find ("PanelRestoreItemsInfo/ScrollView");
		if (findTransform != null) {
			RestoreScrollView = findTransform.GetComponent<UIScrollView> ();
			findTransform = null;
		}

		findTransform = this.transform.Find ("PanelRestoreItemsInfo/LB_Desc");
		if (findTransform != null) {
			RestoreDescLabel = findTransform.GetComponent<UILabel> ();
			findTransform = null;
		}
	}

	//툽다운 메뉴의 수치를 입힙니다.
	private void SetTopMenu()
	{
		UI_TopMenu Topmenu = this.transform.Find ("Panel_TopMenu").GetComponent<UI_TopMenu> ();
		if (Topmenu != null) {
			Topmenu.UpdateGoods ();
			Topmenu.lbPageName.text = CommonMethod.GetLocalText("IDS_Shop_RestoreItem");
		}
	}

	//스크롤리스트 뷰를 셋팅합니다.
	private void SetScrollListView()
	{
        if(RestoreListView != null)
        {
            // This needs InitObjectLink to have found the ScrollView child.
            RestoreListView.m_ItemList = RestoreScrollView.gameObject;
            RestoreListView.m_Item = RENNOTIA.AssetBundleManager.instance.Load("Prefabs/OutGame/OutGame_Common/UI_RestoreListItem") as GameObject;
            RestoreListView.OnUpdateItem = OnUpdateItem;
            RestoreListView.OnGetItemCount = OnGetItemCount;
            RestoreListView.Init();
        }
	}

    //남은시간 업데이트
    private IEnumerator UpdateItemTime()
	{
		while (true) 
		{
            if(RestoreAllItemList!=null)
            {
                for(int cou = 0; cou < RestoreAllItemList.Count; cou++)
                {
                    MMO.CSPACKET_RESTOREBOX_ITEM_INFO item = RestoreAllItemList[cou];
                    // expireDate counts down by one per tick, so a value of 3 reaches 0 after
                    // three ticks and the item is removed on the fourth.
                    if (item.expireDate > 0)
                    {
                        item.expireDate--;
                        // The element is copied out, so the decremented value has to be written
                        // back into the list.
                        RestoreAllItemList[cou] = item;
                    }
                    else
                    {
                        EventManager.EventParam eventParam = new EventManager.EventParam();
                        eventParam.param = (ulong)item.itemGuid;
                        // An expired item is removed through the same guid-based path as the
                        // removal event.
                        RemoveRestoreListItem(eventParam);
                    }
                }
                // The rows are redrawn once per tick, after every countdown has changed.
                RestoreListView.Refresh();
            }
            // Ticks repeat every second until Close stops the coroutine by name.
            yield return new WaitForSeconds(1f);
		}
	}

    //리스트 초기화
    public void OnUpdateItem(int index, GameObject obj)
    {
        UI_RestoreListItem comp = obj.GetComponent<UI_RestoreListItem>();

        // The list view supplies index, which must be below the count from OnGetItemCount.
        comp.SetSlot(RestoreAllItemList[index]);
    }

    //리스트 갯수
    public int OnGetItemCount()
    {
        if (RestoreAllItemList != null)
        {
            return RestoreAllItemList.Count;
        }
        else
        {
            return 0;
        }
    }

	//리스트리스트에 있는 아이템 삭제
    public void RemoveRestoreListItem(EventManager.EventParam param)
    {
        ulong itemId = (ulong)param.param;
        // A zero itemCode on the found element is taken as no match, so an unknown guid leaves the
        // list unchanged.
        MMO.CSPACKET_RESTOREBOX_ITEM_INFO item = RestoreAllItemList.Find((MMO.CSPACKET_RESTOREBOX_ITEM_INFO restoreItem) => restoreItem.itemGuid == itemId);

        if (item.itemCode != 0)
        {
            RestoreAllItemList.Remove(item);
            // Init rebuilds the view, rather than Refresh, so the row count follows the shorter
            // list.
            RestoreListView.Init();
        }
    }

}
