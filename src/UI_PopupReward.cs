/*
 * Shows a single rewarded item in one large view-only slot and ties the popup to SupportManager's
 * popup handling. Start builds the slot once and binds the POPUP_REWARD_OPEN and
 * POPUP_REWARD_CLOSE events. Opening takes a CommonClass.ItemInfo from the event's param field and
 * hands CloseEvent to SupportManager. IsOpen makes the close event call SupportManager.CloseUI(1)
 * at most once per open, and not at all after CloseEvent has run.
 */
using UnityEngine;
using System;
using RENNOTIA;

public class UI_PopupReward : MonoBehaviour
{
    private UI_ItemObjectSlot _slot = null;
    /// <summary>
    /// Set by InitObjectLink; both Initialize and the open handler check it, so the slot is made
    /// only once.
    /// </summary>
    private bool isInit = false;

    private bool IsOpen = false;

    #region MonoBehaviour Functions

    // Use this for initialization
    void Start()
    {
        Initialize();
        RegisterEventObject();
    }

    #endregion

    #region Init Functions
    //---------------------------------------------------------------------
    // Init - 초기화
    //---------------------------------------------------------------------
    private void Initialize()
    {
        if (!isInit)
            InitObjectLink();
    }
    //---------------------------------------------------------------------
    // RegisterEventObject
    //---------------------------------------------------------------------
    private void RegisterEventObject()
    {
        EventManager.EventObject eventObj = EventManager.instance.CreateEventObject(
            ManagedObject.eEventObjectManage.COMMON_UI,
            (int)ManagedObject.eEvnet_COMMON_UI.POPUP_REWARD_OPEN,
            gameObject
        );
        eventObj.SetEventFunc(typeof(UI_Common).GetHashCode(), (int)ManagedObject.eEventFunc.Staic,
            EventOpenReward, true);

        eventObj = EventManager.instance.CreateEventObject(
            ManagedObject.eEventObjectManage.COMMON_UI,
            (int)ManagedObject.eEvnet_COMMON_UI.POPUP_REWARD_CLOSE,
            gameObject
        );

        eventObj.SetEventFunc(typeof(UI_Common).GetHashCode(), (int)ManagedObject.eEventFunc.Staic,
            EventCloseReward, true);
    }
    #endregion

    #region Event Functions
    public void CreateEventClickedClosebutton()
    {
        CommonMethod.CreateEventClosePopupReward();
    }
    #endregion

    #region Event Handle Functions
    //---------------------------------------------------------------------
    // EventInfo
    //---------------------------------------------------------------------
    private void EventOpenReward(EventManager.EventParam event_param_)
    {
        if (!isInit)
            InitObjectLink();

        // Reads the generic param field rather than a subclass field; anything other than an
        // ItemInfo leaves the popup closed.
        CommonClass.ItemInfo _item = event_param_.param as CommonClass.ItemInfo;
        if (_item == null)
            return;

        base.gameObject.SetActive(true);

        if (_slot != null)
        {
            _slot.SetSlotData(_item, ItemSlotSize.Big);
            _slot.SetViewOnly(true);
        }

        IsOpen = true;
        // CloseEvent is passed to SupportManager as this popup's close callback.
        SupportManager.instance.OpenUIPopup(UI_POPUP_STATE.ITEM_REWARD_POPUP, new EventDelegate(CloseEvent));
    }

    private void EventCloseReward(EventManager.EventParam event_param_)
    {
        base.gameObject.SetActive(false);
		// Only an open still marked IsOpen calls CloseUI, so a second close event, or one after
		// CloseEvent, does not call it again.
		if(IsOpen)
		{
			SupportManager.instance.CloseUI(1);
			IsOpen = false;
		}
    }

    /// <summary>
    /// Clears IsOpen so a later close event skips CloseUI, hides the popup, and calls
    /// CreateEventControllInputLimitation with false and 0.1.
    /// </summary>
    private void CloseEvent()
    {
        IsOpen = false;
        base.gameObject.SetActive(false);
        CommonMethod.CreateEventControllInputLimitation(false, 0.1f);
    }

    #endregion

    #region Init Object Link Functions
    void InitObjectLink()
    {
        //Get Transform
        GameObject par = transform.Find("Frame/Item_Parent").gameObject;
        if (_slot == null)
        {
            // Made only when no slot exists yet, then placed at the origin of Frame/Item_Parent
            // with no rotation and unit scale.
            _slot = CommonMethod.MakeItemObjectSlot(ItemSlotSize.Big);
            _slot.gameObject.SetActive(true);
            if (par != null)
                _slot.gameObject.transform.parent = par.transform;
            _slot.gameObject.transform.localPosition = Vector3.zero;
            _slot.gameObject.transform.localRotation = Quaternion.identity;
            _slot.gameObject.transform.localScale = Vector3.one;
        }

        Transform closeTm = transform.Find("Frame/SpriteClose/Label");
        if (closeTm != null)
        {
            closeTm.GetComponent<UILabel>().text = CommonMethod.GetLocalText("IDS_System_Button_Close");
        }

        isInit = true;
    }

    #endregion
}
