/*
 * Shows the result of combining an item: when the open-combine event arrives, it fills a before
 * slot, an after slot and a cost slot, then plays a 2.5-second fusion animation with sound. After
 * that it reveals a panel that compares the main stat and sub stats and shows any newly gained
 * random option. Child objects are looked up once by path in InitObjectLink, guarded by isInit,
 * and both Start and the open handler call it, so whichever runs first does the lookup. On open
 * the popup is registered with SupportManager. Closing runs either through the close event, which
 * also calls CloseUI, or through the SupportManager callback CloseEvent.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UI_Popup_CombineResult : MonoBehaviour
{
  /// <summary>
  /// Slot showing the item after combining; it sits in the result panel, not in the animation.
  /// </summary>
  private UI_ItemObjectSlot _slot;

  private UILabel lb_mainStat_name;
  private UILabel lb_mainStat_before;
  private UILabel lb_mainStat_after;
  private UI_CompareValue compareValue_Main;
  private UISprite spt_icon_arrow;

  /// <summary>
  /// Sub stat rows and their change markers; list index i matches index i of the after item's
  /// Abilitys, following the order ItemOption_1..3 and AddValue_Option_1..3 were added.
  /// </summary>
  private List<GameObject> listSubStat = new List<GameObject>();
  private List<UI_CompareValue> listSubCompareValue = new List<UI_CompareValue>();

  /// <summary>
  /// SetNewOption shows the first and hides the second when a random option was gained, and the
  /// reverse otherwise.
  /// </summary>
  private GameObject obj_newRandomOption;
  private GameObject obj_noneRandomOption;

  /// <summary>
  /// AniObj holds the before and cost slots during the fusion animation; PopupObj is the result
  /// panel shown once CombineAni finishes.
  /// </summary>
  private GameObject AniObj;
  private GameObject PopupObj;
  private UI_ItemObjectSlot beforeItemInfo;
  private UI_ItemObjectSlot costIteminfo;

  private bool isInit = false;

  /// <summary>
  /// Handlers are registered here, so the popup only receives open and close events after Start has
  /// run, which Unity does only once the object has been active and enabled.
  /// </summary>
  private void Start()
  {
    Initialize();
    RegisterEventObject();
  }

  /// <summary>
  /// Stops the blast effect started by CombineAni so it does not keep playing once the popup is
  /// hidden.
  /// </summary>
  private void OnDisable()
  {
    if (SoundManager.instance != null)
      SoundManager.instance.StopSFX(SoundDefine.FX.ITEM_UPGRADE_BLAST);
  }

  private void Initialize()
  {
    if (isInit == false)
      InitObjectLink();
  }

  private void RegisterEventObject()
  {
    EventManager.EventObject event_object = EventManager.instance.CreateEventObject((int)EventManager.eEventLayerType.Layer3, (int)EventManager.eEventType.OPEN_COMBINE_RESULT, this.gameObject);
    event_object.SetEventFunc(typeof(UI_Common).GetHashCode(), 0, EventOpenCombineResult, true);

    event_object = EventManager.instance.CreateEventObject((int)EventManager.eEventLayerType.Layer3, (int)EventManager.eEventType.CLOSE_COMBINE_RESULT, this.gameObject);
    event_object.SetEventFunc(typeof(UI_Common).GetHashCode(), 0, EventCloseCombineResult, true);
  }

  /// <summary>
  /// Button hook: the popup does not hide itself here but requests the close event, which
  /// EventCloseCombineResult handles.
  /// </summary>
  public void CreateEventClickedClosebutton()
  {
    CommonMethod.CreateEventClosePopupCombineResult();
  }

  /// <summary>
  /// Slots are filled before the animation starts, so the before and cost slots are already set
  /// when AniObj becomes visible. A missing level-up table entry returns before the animation,
  /// sounds and SupportManager registration, leaving the object active with the item slots and
  /// stats filled.
  /// </summary>
  private void EventOpenCombineResult(EventManager.EventParam event_param_)
  {
    if (isInit == false)
      InitObjectLink();

    // The as cast yields null for any other param type, in which case nothing is shown.
    EventParamCombineResult eventParam = event_param_ as EventParamCombineResult;
    if (eventParam == null)
    {
      return;
    }

    CommonClass.ItemInfo beforeInfo = new CommonClass.ItemInfo(eventParam.before);
    if (beforeInfo == null)
    {
      return;
    }
    CommonClass.ItemInfo afterInfo = new CommonClass.ItemInfo(eventParam.after);
    if (afterInfo == null)
    {
      return;
    }
    this.gameObject.SetActive(true);
    _slot.SetSlotData(afterInfo, ItemSlotSize.Big);
    _slot.SetViewOnly(true);

    InitMainStatus(eventParam);

    beforeItemInfo.SetSlotData(beforeInfo, ItemSlotSize.Big);
    beforeItemInfo.SetViewOnly(true);

    // The cost shown is the upgrade stone for the item before combining, looked up by that item's
    // ID.
    TableDataItemLevelUpInfo table = TableManager.instance.tableDataItemLevelUpInfo.GetData(eventParam.before.ItemID);
    if (table == null)
    {
      return;
    }
    BaseItem item = new BaseItem(table.upgrade_stone_type, table.upgrade_stone_id, table.upgrade_stone_value);
    CommonClass.ItemInfo itemInfo = new CommonClass.ItemInfo(item);
    costIteminfo.SetSlotData(itemInfo, ItemSlotSize.Small);
    costIteminfo.SetViewOnly(true);

    // Show the animation first; CombineAni swaps to the result panel after 2.5 seconds.
    AniObj.SetActive(true);
    PopupObj.SetActive(false);

    SoundManager.instance.PlaySFX(SoundManager.instance.Load(SoundDefine.FX.ITEM_UPGRADE_SOULDRAIN));
    // Both coroutines run side by side: the five fly sounds span about 1.25 seconds, so they end
    // before the 2.5-second swap in CombineAni.
    StartCoroutine(UpgradeEffetSound());
    StartCoroutine(CombineAni());

    // SupportManager receives CloseEvent as its close callback for this popup.
    SupportManager.instance.OpenUIPopup(UI_POPUP_STATE.UPGRADE_RESUlT, new EventDelegate(CloseEvent));
  }

  /// <summary>
  /// Plays the soul-fly sound five times, 0.25 seconds apart, starting immediately: at 0, 0.25,
  /// 0.5, 0.75 and 1.0 seconds.
  /// </summary>
  private IEnumerator UpgradeEffetSound()
  {
    var delay = new WaitForSeconds(0.25f);
    for (int i = 0; i < 5; i++)
    {
      SoundManager.instance.PlaySFX(SoundManager.instance.Load(SoundDefine.FX.ITEM_UPGRADE_SOULFLY));
      yield return delay;
    }

    yield return true;
  }

  /// <summary>
  /// After the wait, hides the animation, shows the result panel and plays the blast sound that
  /// OnDisable later stops.
  /// </summary>
  private IEnumerator CombineAni()
  {
    yield return new WaitForSeconds(2.5f);
    AniObj.SetActive(false);
    PopupObj.SetActive(true);

    SoundManager.instance.PlaySFX(SoundManager.instance.Load(SoundDefine.FX.ITEM_UPGRADE_BLAST));
    yield return true;
  }

  /// <summary>
  /// Closing through the event path also calls SupportManager.CloseUI(1), which CloseEvent does
  /// not.
  /// </summary>
  private void EventCloseCombineResult(EventManager.EventParam event_param_)
  {
    this.gameObject.SetActive(false);
    SupportManager.instance.CloseUI(1);
  }

  /// <summary>
  /// Callback handed to SupportManager on open; it calls CreateEventControllInputLimitation(false,
  /// 0.1f) and hides the popup without calling CloseUI.
  /// </summary>
  private void CloseEvent()
  {
    CommonMethod.CreateEventControllInputLimitation(false, 0.1f);
    this.gameObject.SetActive(false);
  }

  /// <summary>
  /// Caches child components by fixed hierarchy paths and builds the three item slots, so renaming
  /// or moving any of these children breaks the lookups. Each new slot is parented, then reset to
  /// local origin, no rotation and unit scale so it sits exactly on its anchor.
  /// </summary>
  private void InitObjectLink()
  {
    AniObj = transform.Find("Ani").gameObject;
    PopupObj = transform.Find("Frame/MainPopup").gameObject;

    GameObject itemParent = transform.Find("Frame/MainPopup/Item_Parent").gameObject;
    if (beforeItemInfo == null)
    {
      _slot = CommonMethod.MakeItemObjectSlot(ItemSlotSize.Big);
      _slot.gameObject.SetActive(true);
      if (itemParent != null)
      {
        _slot.gameObject.transform.parent = itemParent.transform;
      }
      _slot.gameObject.transform.localPosition = Vector3.zero;
      _slot.gameObject.transform.localRotation = Quaternion.identity;
      _slot.gameObject.transform.localScale = Vector3.one;
    }

    lb_mainStat_name = transform.Find("Frame/MainPopup/Group_Info/MainOption/LB_option_name").GetComponent<UILabel>();
    lb_mainStat_before = transform.Find("Frame/MainPopup/Group_Info/MainOption/LB_beforeOption_value").GetComponent<UILabel>();
    lb_mainStat_after = transform.Find("Frame/MainPopup/Group_Info/MainOption/LB_afterOption_value").GetComponent<UILabel>();
    compareValue_Main = transform.Find("Frame/MainPopup/Group_Info/MainOption/AddValue_Main").GetComponent<UI_CompareValue>();
    spt_icon_arrow = transform.Find("Frame/MainPopup/Group_Info/MainOption/icon_arrow").GetComponent<UISprite>();

    obj_newRandomOption = transform.Find("Frame/MainPopup/Group_AddOption/Slot_ChangeOption").gameObject;
    obj_noneRandomOption = transform.Find("Frame/MainPopup/Group_AddOption/Slot_NoneOption").gameObject;

    GameObject tempObj;
    tempObj = transform.Find("Frame/MainPopup/Group_Info/ItemOption_1").gameObject;
    if (tempObj != null)
      listSubStat.Add(tempObj);

    tempObj = transform.Find("Frame/MainPopup/Group_Info/ItemOption_2").gameObject;
    if (tempObj != null)
      listSubStat.Add(tempObj);

    tempObj = transform.Find("Frame/MainPopup/Group_Info/ItemOption_3").gameObject;
    if (tempObj != null)
      listSubStat.Add(tempObj);

    UI_CompareValue tempCompartValue = transform.Find("Frame/MainPopup/Group_Info/AddValue_Option_1").GetComponent<UI_CompareValue>();
    if (tempCompartValue != null)
      listSubCompareValue.Add(tempCompartValue);

    tempCompartValue = transform.Find("Frame/MainPopup/Group_Info/AddValue_Option_2").GetComponent<UI_CompareValue>();
    if (tempCompartValue != null)
      listSubCompareValue.Add(tempCompartValue);

    tempCompartValue = transform.Find("Frame/MainPopup/Group_Info/AddValue_Option_3").GetComponent<UI_CompareValue>();
    if (tempCompartValue != null)
      listSubCompareValue.Add(tempCompartValue);

    // The before-item and cost slots go under the animation object, since those two are what the
    // fusion animation displays.
    GameObject aniObj = AniObj.transform.Find("Item_Parent_Big").gameObject;
    if (beforeItemInfo == null)
    {
      beforeItemInfo = CommonMethod.MakeItemObjectSlot(ItemSlotSize.Big);
      beforeItemInfo.gameObject.SetActive(true);
      if (aniObj != null)
      {
        beforeItemInfo.gameObject.transform.parent = aniObj.transform;
      }
      beforeItemInfo.gameObject.transform.localPosition = Vector3.zero;
      beforeItemInfo.gameObject.transform.localRotation = Quaternion.identity;
      beforeItemInfo.gameObject.transform.localScale = Vector3.one;
    }

    GameObject aniObj2 = AniObj.transform.Find("Item_Parent_Small").gameObject;
    if (costIteminfo == null)
    {
      costIteminfo = CommonMethod.MakeItemObjectSlot(ItemSlotSize.Small);
      costIteminfo.gameObject.SetActive(true);
      if (aniObj2 != null)
      {
        costIteminfo.gameObject.transform.parent = aniObj2.transform;
      }
      costIteminfo.gameObject.transform.localPosition = Vector3.zero;
      costIteminfo.gameObject.transform.localRotation = Quaternion.identity;
      costIteminfo.gameObject.transform.localScale = Vector3.one;
    }

    // Both halves start hidden; EventOpenCombineResult decides which one shows.
    AniObj.SetActive(false);
    PopupObj.SetActive(false);

    // Set last so later calls from Start or the open handler skip the lookup.
    isInit = true;
  }

  private void InitMainStatus(EventParamCombineResult _info)
  {
    // 메인 스텟
    SetMainStat(_info);

    // 서브 스텟
    for (int i = 0; i < listSubStat.Count; i++)
    {
      // A row shows only if the after item has an ability at that index with an ID above 0; for
      // example, after IDs [5, 0] with three rows shows row 0 and hides row 1 (ID 0) and row 2
      // (past the end).
      if (i < _info.after.Abilitys.Count)
      {
        if (_info.after.Abilitys[i].ID > 0)
        {
          listSubStat[i].SetActive(true);
          SetSubStat(i, _info.after.Abilitys[i]);
        }
        else
        {
          listSubStat[i].SetActive(false);
        }
      }
      else
      {
        listSubStat[i].SetActive(false);
      }
    }

    // 수치 변동값 표시
    SetAddValue(_info, true);

    // 추가옵션 표시
    SetNewOption(_info);
  }

  /// <summary>
  /// The stat type comes from the base item table entry of the item before combining, and both
  /// before and after values are formatted with that same type; if either table lookup fails, the
  /// labels keep their previous text.
  /// </summary>
  private void SetMainStat(EventParamCombineResult _info)
  {
    TableDataBaseItem itemInfo = TableManager.instance.tableBaseItemInfo.GetData(_info.before.ItemID);
    if (itemInfo == null)
    {
      return;
    }

    TableDataStatusID statusInfo = TableManager.instance.tableDataStatusID.GetData(itemInfo.option_main_type);
    if (statusInfo == null)
    {
      return;
    }

    if (lb_mainStat_name != null)
      lb_mainStat_name.text = CommonMethod.GetLocalText(statusInfo.name_kor);

    float before = _info.before.MainAbility.Value;
    float after = _info.after.MainAbility.Value;

    string beforeString = GameItem.instance.GetItemOptionText(itemInfo.option_main_type, before, false, true);
    string afterString = GameItem.instance.GetItemOptionText(itemInfo.option_main_type, after, false, true);

    if (lb_mainStat_before != null)
      lb_mainStat_before.text = beforeString;

    if (lb_mainStat_after != null)
      lb_mainStat_after.text = afterString;

  }

  /// <summary>
  /// Linear growth: base plus per-level increase times level, e.g. 10 + 3 × 4 = 22; the
  /// multiplication is done in int before conversion to float.
  /// </summary>
  private float GetOptionValue(int baseValue, int lvUpValue, int itemLv)
  {
    float result = baseValue + (lvUpValue * itemLv);

    return result;
  }

  /// <summary>
  /// Writes the formatted ability text into the row's LB_Option label, then resizes the label to
  /// fit the new text.
  /// </summary>
  private void SetSubStat(int index, StatV info)
  {
    Transform subStat = listSubStat[index].transform.Find("LB_Option");
    subStat.GetComponent<UILabel>().text = GameItem.instance.GetItemOptionText(info.ID, info.Value, true, true);
    subStat.GetComponent<UILabel>().AssumeNaturalSize();
  }

  /// <summary>
  /// With isShow true, the main marker compares after against before values for the before item's
  /// main ability ID, and each sub marker is keyed by the after ability's index. All sub markers
  /// are hidden first so markers left over from an earlier result do not stay visible.
  /// </summary>
  public void SetAddValue(EventParamCombineResult _info, bool isShow)
  {
    if (isShow == true)
    {
      if (compareValue_Main != null)
      {
        compareValue_Main.gameObject.SetActive(true);
        // A missing status entry for the main ability returns here, before any sub marker is reset
        // or filled.
        TableDataStatusID statusTable = TableManager.instance.tableDataStatusID.GetData(_info.before.MainAbility.ID);
        if (statusTable == null)
        {
          return;
        }
        compareValue_Main.InitCompareValue(_info.after.MainAbility.Value, _info.before.MainAbility.Value, _info.before.MainAbility.ID);
      }

      for (int i = 0; i < listSubCompareValue.Count; i++)
      {
        listSubCompareValue[i].gameObject.SetActive(false);
      }
      bool checkFlag = false; // 발견하지못했습니다
      // Each after ability is matched to the first before ability with the same ID; unmatched ones
      // compare against 0, so a new ability shows its full value as gain. Example: before [(7,10)]
      // and after [(7,15),(9,4)] give marker 0 comparing 15 with 10 and marker 1 comparing 4 with
      // 0.
      for (int i = 0; i < _info.after.Abilitys.Count; i++)
      {
        checkFlag = false;
        for (int j = 0; j < _info.before.Abilitys.Count; j++)
        {
          if (_info.after.Abilitys[i].ID == _info.before.Abilitys[j].ID)
          {
            TableDataStatusID statusTable = TableManager.instance.tableDataStatusID.GetData(_info.before.Abilitys[j].ID);
            if (statusTable == null)
            {
              break;
            }
            listSubCompareValue[i].gameObject.SetActive(true);
            // Sub values are cast to int, dropping any fractional part.
            listSubCompareValue[i].InitCompareValue((int)_info.after.Abilitys[i].Value, (int)_info.before.Abilitys[j].Value, _info.before.Abilitys[j].ID);
            checkFlag = true;
            break;
          }
        }
        if (checkFlag == false)
        {
          TableDataStatusID statusTable = TableManager.instance.tableDataStatusID.GetData(_info.after.Abilitys[i].ID);
          if (statusTable == null)
          {
            break;
          }
          listSubCompareValue[i].gameObject.SetActive(true);
          listSubCompareValue[i].InitCompareValue((int)_info.after.Abilitys[i].Value, 0, _info.after.Abilitys[i].ID);
        }
      }
    }
    else // 수치 변동값 표시가 false 이면
    {
      compareValue_Main.gameObject.SetActive(false);

      for (int i = 0; i < listSubCompareValue.Count; i++)
      {
        listSubCompareValue[i].gameObject.SetActive(false);
      }
    }
  }

  /// <summary>
  /// A random option counts as new only when the after item has more random options than before;
  /// the new one is taken to be the entry with the largest Extra.
  /// </summary>
  private void SetNewOption(EventParamCombineResult _info)
  {
    RStatV result = null;
    bool isNewOption = false;

    // 로또 옵션 숫자가 변경되었는지 비교
    if (_info.after.RandomAbility.Count != _info.before.RandomAbility.Count)
    {
      // 숫자가 변경되었으면 Extra (테이블 index-1) 값 비교
      if (_info.after.RandomAbility.Count > _info.before.RandomAbility.Count)
      {
        int i = 0;
        // Finds the index of the largest Extra, with ties going to the later entry because of <=;
        // for Extra [2, 5, 5], i moves 0 → 1 → 2 and ends at 2.
        for (var j = 0; j < _info.after.RandomAbility.Count; j++)
        {
          if (_info.after.RandomAbility[i].Extra <= _info.after.RandomAbility[j].Extra)
          {
            i = j;
          }
          else
          {
            continue;
          }
        }

        result = _info.after.RandomAbility[i];
        isNewOption = true;
      }
      else
      {
        isNewOption = false;
        result = null;
      }
    }
    else
    {
      isNewOption = false;
      result = null;
    }

    // 새로 추가된 로또 옵션과 그렇지 않은 슬룻 생성
    if (obj_newRandomOption != null)
      obj_newRandomOption.SetActive(isNewOption);
    if (obj_noneRandomOption != null)
      obj_noneRandomOption.SetActive(!isNewOption);

    // result is non-null only in the new-option case, so the slot is filled only when it is being
    // shown.
    if (result != null)
    {
      UI_SlotItemChangeOption slot_ItemChangeOption = obj_newRandomOption.GetComponent<UI_SlotItemChangeOption>();
      if (slot_ItemChangeOption != null)
        slot_ItemChangeOption.InitSlot(result.Extra, result.ID, result.Value);
    }
  }
}
