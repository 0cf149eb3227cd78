/*
 * Drives a seven-day attendance event panel: it binds NGUI widgets under the Frame hierarchy,
 * fills seven daily rewards into a recycled list view plus one large all-clear reward item, and
 * updates their statuses from attendance and completion packets. initUI must run first, since it
 * binds the widgets, clears old slots, applies the packet's texts and rewards, and then shows the
 * panel. The list view pulls its content through OnGetRewardCount and OnUpdateReward, which both
 * read _list_rewardSlot, so calling Refresh after changing that list is what redraws the slots.
 */
using System.Collections.Generic;
using UnityEngine;
using MMO;

public class UI_EventBoard_Day7 : MonoBehaviour
{
   #region Member variables
   private UITexture tex_bg;
   private UILabel lbl_text_top_title;
   private UILabel lbl_text_top_date;

   private UILabel lbl_text_center_description;
   private UILabel lbl_text_center_countday;
   private UILabel lbl_text_center_addtext;

   private UIScrollView scroll_day;
   private UIGrid grid_day;
   private Transform tran_itemBig;
   private GameObject obj_itemBig;

   private Texture texture_bg;

   public CUIListView listSV_Event;
   /// <summary>
   /// Backs the list view and holds the daily rewards in insertion order, day 1 at index 0.
   /// </summary>
   private readonly List<EventRewardInfo> _list_rewardSlot = new List<EventRewardInfo>();

   private const string SLOT_EVENT_REWARD_ITEMBIG = "Prefabs/OutGame/EventBoard/Reward_Item_Big";

   public CSPACKET_TABLE_EVENT_ATTEND_7DAY _receivedParam_attend_7day;

   public int event_subID;
   #endregion

   #region Methods
   /// <summary>
   /// Each lookup runs only while its field is null, so repeated calls keep earlier bindings; the
   /// panel ends hidden until initUI shows it.
   /// </summary>
   public void initWidget()
   {
      if (tex_bg == null)
      {
         tex_bg = transform.Find("Frame/spt_bg").GetComponent<UITexture>();
      }
      if (lbl_text_top_title == null)
      {
         lbl_text_top_title = transform.Find("Frame/Top/lbl_text").GetComponent<UILabel>();
      }
      if (lbl_text_top_date == null)
      {
         lbl_text_top_date = transform.Find("Frame/Top/lbl_date").GetComponent<UILabel>();
      }

      if (lbl_text_center_description == null)
      {
         lbl_text_center_description = transform.Find("Frame/Center/lbl_text").GetComponent<UILabel>();
      }
      if (lbl_text_center_countday == null)
      {
         lbl_text_center_countday = transform.Find("Frame/Center/lbl_count").GetComponent<UILabel>();
      }
      if (lbl_text_center_addtext == null)
      {
         lbl_text_center_addtext = transform.Find("Frame/Center/lbl_add_text").GetComponent<UILabel>();
      }

      if (scroll_day == null)
      {
         scroll_day = transform.Find("Frame/Reward_Day").GetComponent<UIScrollView>();
      }
      if (grid_day == null)
      {
         grid_day = transform.Find("Frame/Reward_Day/Grid").GetComponent<UIGrid>();
      }
      if (tran_itemBig == null)
      {
         tran_itemBig = transform.Find("Frame/Reward_Final").GetComponent<Transform>();
      }

      Reset_QuestList();

      gameObject.SetActive(false);
   }

   /// <summary>
   /// Besides clearing data, it destroys the large reward instance and nulls the field, so the next
   /// SetRewardFinal creates a new one.
   /// </summary>
   public void Release()
   {
      Reset_QuestList();

      listSV_Event.Clear();

      _list_rewardSlot.Clear();
      Object.Destroy(obj_itemBig);
      obj_itemBig = null;
   }

   /// <summary>
   /// Clears the old slots and reattaches both data callbacks before Init, so the list view sizes
   /// itself from the now-empty slot list.
   /// </summary>
   private void Reset_QuestList()
   {
      listSV_Event.Clear();

      _list_rewardSlot.Clear();

      if (listSV_Event != null)
      {
         listSV_Event.OnUpdateItem = OnUpdateReward;
         listSV_Event.OnGetItemCount = OnGetRewardCount;
         listSV_Event.Init(false);
      }
   }

   /// <summary>
   /// Runs whenever the panel is activated, as by SetVisible(true) at the end of initUI, so the
   /// layout is done after the content is set; the list view is reset only when it has slots.
   /// </summary>
   private void OnEnable()
   {
      if (grid_day != null)
      {
         grid_day.repositionNow = true;
         grid_day.Reposition();
      }

      if (scroll_day != null)
      {
         scroll_day.ResetPosition();
      }

      if (listSV_Event != null && _list_rewardSlot.Count > 0)
      {
         listSV_Event.Reset();
      }
   }

   private void Destroy()
   {
      listSV_Event.Clear();

      _list_rewardSlot.Clear();
      Object.Destroy(obj_itemBig);
      obj_itemBig = null;
   }

   public void initUI(int _eventID, CSPACKET_TABLE_EVENT_ATTEND_7DAY _receivedPacket)
   {
      initWidget();

      _receivedParam_attend_7day = _receivedPacket;
      // event_subID comes from the packet, while the reward entries below are tagged with the
      // _eventID argument.
      event_subID = (int)_receivedPacket.eventID;

      SetBG(_receivedPacket.str_Popup_Desc_BG);
      SetTop(CommonMethod.GetLocalText(_receivedPacket.str_Popup_TitleID)
         , CommonMethod.GetLocalText(_receivedPacket.str_Event_Time));
      // The attendance counter starts at 1 here; Received_UpdateUI later replaces it with the
      // server's day count.
      SetCenter(CommonMethod.GetLocalText("IDS_EventBoard_Day7_AttendCount")
         , "1"
         , CommonMethod.GetLocalText(_receivedPacket.str_Addition_TextID));

      var temp = new List<EventRewardInfo>();
      // Reads day_rewardInfo entries 0 to 6 and numbers them as days 1 to 7, so the packet must
      // hold at least seven entries.
      for (int i = 0; i < 7; i++)
      {
         temp.Add(new EventRewardInfo(_receivedPacket.day_rewardInfo[i], i + 1, _eventID, eEventRewardType.NONE));
      }
      // The all-clear reward uses day 0, which no daily slot has, and the BIG display type.
      var finalReward = new EventRewardInfo(_receivedPacket.allclear_rewardInfo, 0, _eventID, eEventRewardType.BIG);

      SetRewardDay(temp);
      SetRewardFinal(finalReward);

      SetVisible(true);
   }

   /// <summary>
   /// Marks the daily slots up to dayCount as received and then sets the large reward. It becomes
   /// RECEIVED when isReward is nonzero; otherwise it is READY_ACTIVE only on day 7 and
   /// READY_INACTIVE before that. For example, dayCount 5 with isReward 0 leaves days 1 to 5
   /// received and the large reward inactive.
   /// </summary>
   public void Received_UpdateUI(CSPACKET_EVENT_ATTEND eventAttend)
   {
      var action = eventAttend;

      Update_CurrentDay(action.dayCount);

      if (obj_itemBig != null)
      {
         var itemBig = obj_itemBig.GetComponent<UI_EventBoard_RewardItem>();
         if (itemBig != null)
         {
            // 마지막 Day는 별도로 보상을 받지 못한다.
            if (action.isReward == 0)
            {
               if (action.dayCount == 7)
               {
                  itemBig.Update_UI(eEventRewardStatus.READY_ACTIVE, 0);
               }
               else
               {
                  itemBig.Update_UI(eEventRewardStatus.READY_INACTIVE, 0);
               }
            }
            else
            {
               itemBig.Update_UI(eEventRewardStatus.RECEIVED, 0);
            }
         }
      }
      SetCenter_DayCount(action.dayCount);
   }

   // 이벤트 완료
   public void Received_CompleteUI(Receive_Event_Complete _packet)
   {
      // Only the large reward is updated, and only when the packet's event id is positive and
      // equals the id the item reports.
      if (_packet.eventID > 0 && obj_itemBig != null)
      {
         var itemBig = obj_itemBig.GetComponent<UI_EventBoard_RewardItem>();
         if (itemBig != null && itemBig.GetEventID() == (int)_packet.eventID)
         {
            itemBig.Update_UI(eEventRewardStatus.RECEIVED, 0);
         }
      }
   }

   public void SetVisible(bool _visible)
   {
      gameObject.SetActive(_visible);
   }

   private void SetBG(string strPath)
   {
      // When loading fails, the method returns early and the previously shown background stays.
      texture_bg = RENNOTIA.AssetBundleManager.instance.Load(strPath, false, false) as Texture;
      if (texture_bg == null)
      {
         return;
      }
      tex_bg.mainTexture = texture_bg;
   }

   private void SetTop(string strTitle, string strDate)
   {
      lbl_text_top_title.text = strTitle;
      lbl_text_top_date.text = strDate;
   }

   private void SetCenter(string strTitle, string strDayCount, string strAddText)
   {
      lbl_text_center_description.text = strTitle;
      lbl_text_center_addtext.text = strAddText;
      lbl_text_center_countday.text = CommonMethod.GetLocalText("IDS_EventBoard_Day7_Count", strDayCount);
   }

   private void SetCenter_DayCount(int strDayCount)
   {
      lbl_text_center_countday.text = CommonMethod.GetLocalText("IDS_EventBoard_Day7_Count", strDayCount.ToString());
   }

   private void SetRewardFinal(EventRewardInfo _info)
   {
      if (_info == null)
      {
         return;
      }

      // The prefab is instantiated only once under the Reward_Final node; later calls reuse that
      // instance and just reinitialize it with the new reward.
      if (obj_itemBig == null)
      {
         var itemBigObj = RENNOTIA.AssetBundleManager.instance.Load(SLOT_EVENT_REWARD_ITEMBIG, true, false) as GameObject;
         if (itemBigObj == null)
         {
            return;
         }

         obj_itemBig = NGUITools.AddChild(tran_itemBig.gameObject, itemBigObj);

         if(obj_itemBig != null)
         {
            var item = obj_itemBig.GetComponent<UI_EventBoard_RewardItem>();
            if (item != null)
            {
               item.initUI(_info);
            }
         }
      }
      else
      {
         if (obj_itemBig != null)
         {
            var item = obj_itemBig.GetComponent<UI_EventBoard_RewardItem>();
            if(item != null)
            {
               item.initUI(_info);
            }
         }
      }
   }

   private void SetRewardDay(List<EventRewardInfo>  _rewardList)
   {
      if (_rewardList != null)
      {
         for (int i = 0; i < _rewardList.Count; i++)
         {
            // A null entry ends the method at once, so the entries after it are not added and the
            // list view is not refreshed.
            if (_rewardList[i] == null)
            {
               LogMgr.Log(LogEnum.Default, "[EventBoard_Day7] Add EventRewardInfo Null");
               return;
            }

            SetSlot_Reward(_rewardList[i]);
         }

         listSV_Event.Refresh();
      }
   }

   private void SetSlot_Reward(EventRewardInfo _rInfo)
   {
      // Contains compares by reference here, so only the very same instance is skipped; a new
      // instance with equal values is still added.
      if (_list_rewardSlot.Contains(_rInfo) == false)
      {
         _list_rewardSlot.Add(_rInfo);
      }
   }

   private void OnUpdateReward(int index, GameObject obj)
   {
      // Indices past the slot count are logged, and the object is left untouched.
      if (index >= _list_rewardSlot.Count)
      {   
         LogMgr.LogWarning(LogEnum.Default, "[EventBoard_Day7] Reward index가 없습니다. - {0}", index);
         return;
      }

      var comp = obj.GetComponent<UI_EventBoard_RewardItem>();

      if (comp != null)
      {
         comp.initUI(_list_rewardSlot[index]);
      }
   }

   public int OnGetRewardCount()
   {
      return _list_rewardSlot.Count;
   }

   /// <summary>
   /// Returns the first slot whose day matches, or null; the all-clear reward's day 0 is not in
   /// this list.
   /// </summary>
   private EventRewardInfo FindSlot_RewardDay(int _dayIndex)
   {
      for (int i = 0; i < _list_rewardSlot.Count; i++)
      {
         if (_dayIndex == _list_rewardSlot[i].day)
         {
            return _list_rewardSlot[i];
         }
      }
      return null;
   }

   /// <summary>
   /// Every slot whose day is at or below _nowDayIndex becomes RECEIVED and the rest become
   /// READY_INACTIVE. For _nowDayIndex 3, days 1 to 3 are received and days 4 to 7 are inactive.
   /// </summary>
   public void Update_CurrentDay(int _nowDayIndex)
   {
      for (int i = 0; i < _list_rewardSlot.Count; i++)
      {
         if (_nowDayIndex >= _list_rewardSlot[i].day)
         {
            _list_rewardSlot[i].status = eEventRewardStatus.RECEIVED;
         }
         else
         {
            _list_rewardSlot[i].status = eEventRewardStatus.READY_INACTIVE;
         }
      }
      listSV_Event.Refresh();
   }
   #endregion
}
