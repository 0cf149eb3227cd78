/*
 * Shows another player's profile popup. Start binds the global open and close events to handlers
 * on this object. On open, the popup activates and links its child widgets on first use. It then
 * replays its scale tween and fills the nickname, equipment slots, guild, power, level and 3D
 * character view from the event payload. Character views are cached per model id, and
 * curCharModelId selects which cached view SetModelPosition shows or hides. Clicking an equipment
 * slot hides the view while an item detail popup is open, and the popup's close callback shows it
 * again.
 */
using UnityEngine;

using System.Collections.Generic;
using System;
using MMO;

public class UI_Popup_UserInfo : MonoBehaviour
{
    private UILabel lb_nickName;
    private UISprite icon_guild_mark = null;
    private UILabel lb_guild_info = null;

    private UILabel lb_level_value = null;
    private UILabel lb_modelName = null;
    private UILabel lb_power = null;
    private TweenScale tween_scale = null;

    /// <summary>
    /// Slot list indexed by item EquipType, so entry i shows the equipped item whose EquipType is
    /// i.
    /// </summary>
    public List<UI_EquipItemSlot> listEquips = new List<UI_EquipItemSlot>();

    bool isInit = false;

    /// <summary>
    /// Character views keyed by model id; they are kept after close and reused when the same id is
    /// shown again.
    /// </summary>
    private Dictionary<int, GameObject> dicModels = new Dictionary<int, GameObject>();
    /// <summary>
    /// Model id that SetModelPosition acts on; zero after a reset, so later show/hide calls find no
    /// entry and do nothing.
    /// </summary>
    private int curCharModelId = 0;

    EventParamPopupUserInfo data = null;

    /// <summary>
    /// Unity runs Start only once the object is first active, so the open/close handlers exist only
    /// after that.
    /// </summary>
    void Start()
    {
        Initialize();
        RegisterEventObject();
    }

    void Initialize() { }
    /// <summary>
    /// Both handlers are bound under the GLOBAL_ACTION key with this GameObject as owner and the
    /// UI_Common type hash as the listener key.
    /// </summary>
    void RegisterEventObject()
    {
        EventManager.EventObject event_object = EventManager.instance.CreateEventObject(
            (int)EventCacheKey.GLOBAL_ACTION, (int)EventGlobal.GE_POPUP_USER_INFO_OPEN, gameObject);
        event_object.SetEventFunc(typeof(UI_Common).GetHashCode(), 0, EventOpenPopupUserInfo, true);

        event_object = EventManager.instance.CreateEventObject(
            (int)EventCacheKey.GLOBAL_ACTION, (int)EventGlobal.GE_POPUP_USER_INFO_CLOSE, gameObject);
        event_object.SetEventFunc(typeof(UI_Common).GetHashCode(), 0, EventClosePopupUserInfo, true);
    }

    /// <summary>
    /// Builds a close event that is not disseminated and queues it with the event manager;
    /// EventClosePopupUserInfo does not read its parameter.
    /// </summary>
    public void CreateEventClosePopupUserInfo()
    {
        EventManager.Event evt = EventManager.instance.CreateEvent(
            (int)EventCacheKey.GLOBAL_ACTION, (int)EventGlobal.GE_POPUP_USER_INFO_CLOSE, EventManager.eEventDisseminate.None);

        evt.event_param = EventManager.instance.CreateEventParam<EventParamPopupLevelUp>();
        EventManager.instance.RegisterEvent(evt);
    }

    private void EventOpenPopupUserInfo(EventManager.EventParam event_param_)
    {
        gameObject.SetActive(true);

        // Widget links are resolved lazily on the first open and reused afterwards.
        if(isInit == false)
        {
            InitObjectLink();
        }

        if (tween_scale != null)
        {
            // Rewinding before playing makes every reopen replay the scale animation from its
            // start.
            tween_scale.ResetToBeginning();
            tween_scale.PlayForward();
        }

        // A null parameter casts to null and skips filling; a parameter of another type throws
        // InvalidCastException.
        data = (EventParamPopupUserInfo)event_param_;
        if(data != null)
        {
            // Must be set before SetModel, because SetModelPosition reads this field rather than
            // the id passed to SetModel.
            curCharModelId = data.char_id;
            SetNickName(data.nick_name);
            SetEqiupItems(data.equip_items);
            SetGuild(data.guild_name, data.guild_mark, data.grade_in_guild);
            SetPower(data.char_power);
            SetLevel(data.char_level);
            SetModelName(curCharModelId);
            SetModel(curCharModelId, data.equip_items);
        }
    }

    void EventClosePopupUserInfo(EventManager.EventParam event_param_)
    {
        ResetUserInfo();

        gameObject.SetActive(false);
    }

    public void OnClick_ClosePopupUserInfo()
    {
        // The confirm callback from the open payload runs before the close event is raised.
        if (data.onConfirmMethod != null)
        {
            data.onConfirmMethod();
        }
        

        CommonMethod.CreateEventClosePopupUserInfo();
    }

    /// <summary>
    /// 유저 정보 리셋
    /// </summary>
    public void ResetUserInfo()
    {
        ResetModel();
    }


    void InitObjectLink()
    {
        // Each path must match the prefab hierarchy; a missing child makes Find return null and
        // GetComponent throw.
        lb_nickName = transform.Find("Frame/lb_nick_name").GetComponent<UILabel>();

        icon_guild_mark = transform.Find("Frame/Group_CharInfo/icon_guild").GetComponent<UISprite>();
        lb_guild_info = transform.Find("Frame/Group_CharInfo/lb_guild_name").GetComponent<UILabel>();

        lb_level_value = transform.Find("Frame/Group_CharInfo/lb_lv_value").GetComponent<UILabel>();
        lb_modelName = transform.Find("Frame/Group_CharInfo/lb_char_name").GetComponent<UILabel>();

        lb_power = transform.Find("Frame/Group_CharInfo/lb_char_power").GetComponent<UILabel>();
        isInit = true;
    }
    #region Model
    void SetModel(int _modelId, List<BaseEquipItem> _info)
    {
        if (_modelId <= 0)
            return;

        bool isCreate = false;

        // A cached entry is rebuilt when absent or when Unity reports the stored object as null,
        // e.g. after it was destroyed.
        if (!dicModels.ContainsKey(_modelId))
            isCreate = true;
        else if (dicModels[_modelId] == null)
            isCreate = true;
        else
            isCreate = false;

        if (isCreate)
        {
            // New views go on the Notify layer, are turned 180 degrees around Y and get a unit
            // scale; any MeshRenderer on root_bone is disabled.
            GameObject dataModel = NetworkData.UserInfo.instance.CreateCharacter_View(_modelId, true);
            if (dataModel != null)
            {       
                dataModel.layer = (int)LayerMask.NameToLayer("Notify");
                dataModel.name += "_PopupDetail";

             
                dataModel.transform.localRotation = Quaternion.Euler(new Vector3(0, 180, 0));
                dataModel.transform.localScale = new Vector3(1, 1, 1);

                Transform tran_root_bone = dataModel.transform.Find("root_bone") as Transform;
                if (tran_root_bone != null)
                {
                    MeshRenderer root_bone = tran_root_bone.GetComponent<MeshRenderer>();
                    if (root_bone != null)
                        root_bone.enabled = false;
                }


                if (!dicModels.ContainsKey(_modelId))
                    dicModels.Add(_modelId, dataModel);
                else
                    dicModels[_modelId] = dataModel;
            }
            else
            {
                // If the view cannot be created, nothing is positioned or dressed.
                return;
            }


        }

        SetModelPosition(true);

        // Existing views are re-dressed with the current equipment each time, so a cached model
        // reflects the newest payload.
        PlayerParts modelParts = dicModels[_modelId].GetComponent<PlayerParts>();
        if (modelParts && _info != null)
            modelParts.InitCharacterParts(_info, _modelId);
    }

    void ResetModel()
    {
        // Moves the current view aside and deactivates it, then clears the id; the view stays
        // cached in dicModels.
        SetModelPosition(false);
        curCharModelId = 0;
    }
    #endregion

    void SetNickName(string _nick)
    {
        if (lb_nickName != null)
            lb_nickName.text = _nick;
    }

    void SetEqiupItems(List<BaseEquipItem> _infos)
    {
        // All slots are cleared first so items from a previously shown player do not remain.
        for (int i = 0; i < listEquips.Count; i++)
        {
            if (listEquips[i] == null)
                continue;

            listEquips[i].SetSlot(null);
        }

        for (int i = 0; i < _infos.Count; i++)
        {
            int equipIndex = _infos[i].EquipType;
            // Types beyond the slot list are skipped; with 8 slots, an item with EquipType 8 is
            // not shown.
            if (listEquips.Count <= equipIndex)
                continue;

            listEquips[equipIndex].SetSlot(new CommonClass.ItemInfo(_infos[i]));
        }
    }

    void SetGuild(string _guild_name, string _guild_mark, int _grade_in_guild)
    {
        string guild_info = string.Empty;
        // The mark sprite is shown only for a non-empty mark name.
        if (icon_guild_mark != null)
        {
            if (!string.IsNullOrEmpty(_guild_mark))
            {
                icon_guild_mark.gameObject.SetActive(true);
                icon_guild_mark.spriteName = _guild_mark;
            }
            else
            {
                icon_guild_mark.gameObject.SetActive(false);
            }
        }
            

        if (!string.IsNullOrEmpty(_guild_name))
        {
            guild_info = _guild_name;
            // Leader, vice leader and member add a localized rank after a space, e.g. name + " " +
            // leader term; any other grade shows the name alone.
            switch ((Packet_GrandInfo)_grade_in_guild)
            {
                case Packet_GrandInfo.GRANDINFO_LEADER:
                    guild_info = guild_info + " " + CommonMethod.GetLocalText("IDS_Guild_Term_Leader");
                    break;
                case Packet_GrandInfo.GRANDINFO_VICE_LEADER:
                    guild_info = guild_info + " " + CommonMethod.GetLocalText("IDS_Guild_Term_Guardian");
                    break;
                case Packet_GrandInfo.GRANDINFO_MEMBER:
                    guild_info = guild_info + " " + CommonMethod.GetLocalText("IDS_Guild_Term_Member");
                    break;
            }

            if (lb_guild_info != null)
            {
                lb_guild_info.gameObject.SetActive(true);
                lb_guild_info.text = guild_info;
            }
        }
        else
        {
            lb_guild_info.gameObject.SetActive(false);
        }
            
    }
    void SetPower(float _power)
    {
        if (lb_power != null)
            lb_power.text = CommonMethod.GetLocalText("IDS_Status_Power") + " " + Math.Round(_power);
    }

    void SetLevel(int _lv)
    {
        if (lb_level_value != null)
            lb_level_value.text = _lv.ToString() + ".";
    }

    void SetModelName(int _charId)
    {
        TableDataBaseCharacter table_data_base_character = TableManager.instance.tableBaseCharacter.GetData(_charId);
        // A missing table row leaves the name label with whatever text it already had.
        if (table_data_base_character == null)
            return;

        // The table's name_kor value is used as the localization key.
        if (lb_modelName != null)
            lb_modelName.text = CommonMethod.GetLocalText(table_data_base_character.name_kor);
    }

    void SetModelPosition(bool _isShow)
    {
        if (!dicModels.ContainsKey(curCharModelId))
            return;
        
        // Shown views sit at x 0.03; hidden ones move to x 3.03 at the same y and z and are also
        // deactivated.
        if (_isShow)
            dicModels[curCharModelId].transform.localPosition = new Vector3(0.03f, -0.59f, 0.4f);
        else
            dicModels[curCharModelId].transform.localPosition = new Vector3(3.03f, -0.59f, 0.4f);

        dicModels[curCharModelId].SetActive(_isShow);
    }

    void OpenDetailItem(ItemKind _type, Vector3 _popupPos)
    {
        // Only the first equipped item of the requested type is opened; if none matches, nothing
        // happens and the view stays visible.
        for (int i = 0; i < data.equip_items.Count; i++)
        {
            if (data.equip_items[i].EquipType == (int)_type)
            {
                // The view is hidden while the detail popup is open; CloseDeteilItem is passed as
                // its close callback to show it again.
                SetModelPosition(false);
                CommonMethod.CreateEventOpenPopupDetailItem(data.equip_items[i], _popupPos, null, CloseDeteilItem);
                break;
            }
        }
    }

    public void CloseDeteilItem()
    {
        SetModelPosition(true);
    }

    public void OnClick_Weapon()
    {
        // Weapon, armor, cloak and head open the detail popup at x 142; ring, necklace, hands and
        // boots use x -142.
        OpenDetailItem(ItemKind.WEAPON, new Vector3(142, 0));
    }

    public void OnClick_Armor()
    {
        OpenDetailItem(ItemKind.ARMOR, new Vector3(142, 0));
    }

    public void OnClick_Cloak()
    {
        OpenDetailItem(ItemKind.CLOAK, new Vector3(142, 0));
    }

    public void OnClick_Head()
    {
        OpenDetailItem(ItemKind.HEAD, new Vector3(142, 0));
    }


    public void OnClick_Ring()
    {
        OpenDetailItem(ItemKind.RING, new Vector3(-142, 0));
    }

    public void OnClick_Necklace()
    {
        OpenDetailItem(ItemKind.NECKACE, new Vector3(-142, 0));
    }

    public void OnClick_Hands()
    {
        OpenDetailItem(ItemKind.HANDS, new Vector3(-142, 0));
    }

    public void OnClick_Boots()
    {
        OpenDetailItem(ItemKind.BOOTS, new Vector3(-142, 0));
    }

}
