/*
 * Drives one shortcut button of a main category menu. It keeps a table lock state, a level lock
 * state, a selection state and the kind of action the button runs, and turns these into visibility
 * and alpha on its child objects. AddContents fills title, icon and table fields from a table row.
 * Register_SlotEvent binds the click handler, stores the lock and opening level and computes the
 * level lock, and Update_Slot redraws from these fields. Each click handler refuses while a lock
 * is set and otherwise passes its eEventDelegate to UI_MainCategory.ClosePanel.
 */
using UnityEngine;

public class ShortcutSlot : MonoBehaviour
{
    /// <summary>
    /// Table lock of the slot, written by SetLockUnlock, Register_SlotEvent and Update_Slot; every
    /// click handler other than OnPanel returns early while it is LOCK.
    /// </summary>
    private eStatusSlot Status;
    private eEventDelegate EventDelegate = eEventDelegate.NONE;
    private eSelectSlot SelectSlot = eSelectSlot.NONE;
    /// <summary>
    /// Level lock, LOCK while the user's level is below openLv; it is recomputed only in
    /// Register_SlotEvent and Update_Slot, so a level gained in between is not seen until one of
    /// them runs again, and Reset does not clear it.
    /// </summary>
    private eStatusSlot LvStatus;

    /// <summary>
    /// Cached in Awake; its GameObject receives the onClick handler and carries the collider read
    /// by GetWidth_BoxCollider.
    /// </summary>
    UIButton btn_icon;
    UIPanel _panel;
    /// <summary>
    /// Badge sprites hidden in Awake and toggled only through SetDirty and SetUp.
    /// </summary>
    UISprite spt_dirty;
    UISprite spt_up;

    /// <summary>
    /// Child paths relative to this slot's transform. Most methods look them up again on every
    /// call, and a path that does not exist makes Transform.Find return null, so the GetComponent
    /// call after it throws.
    /// </summary>
    const string SLOT_BTN = "btn_icon";
    const string SLOT_ICON = "btn_icon/spt_icon";
    const string SLOT_TITLE = "info/lbl_title";
    const string SLOT_SELECT = "btn_icon/spt_select";
    const string SLOT_LOCK = "info/spt_lock";
    const string SLOT_DIRTY = "spt_dirty";
    const string SLOT_UP = "spt_up";
    const string SLOT_LV_LOCK = "spt_lvlock";
    const string SLOT_LV_TEXT = "lbl_level";

    /// <summary>
    /// Alpha used to dim the icon and title of a locked slot.
    /// </summary>
    const float SPRITE_ALPHA = 0.2f;
    /// <summary>
    /// Depth given in Awake to a UIPanel on this same object; SetPanelDepth can change it later.
    /// </summary>
    const int PANEL_DEPTH = 6;
    /// <summary>
    /// Opening level stored by Register_SlotEvent; with its starting value of 0, any user level of
    /// 0 or more counts as unlocked.
    /// </summary>
    int openLv = 0;

    /// <summary>
    /// Group and sub ids copied from the table row by AddContents; table_groupID is what OnPanel
    /// reports to UI_MainCategory when the slot is picked.
    /// </summary>
    public int table_groupID = 0;
    public int table_subID = 0;
    /// <summary>
    /// Raw lock value from the table row; Update_Slot casts it to eStatusSlot to rebuild Status,
    /// and Reset leaves it untouched.
    /// </summary>
    public int table_firstLock = 0;

    void Awake()
    {
        // Reset runs first so the state fields start at UNLOCK and NONE; the three lookups below
        // assume these children exist, otherwise Awake throws.
        Reset();

        btn_icon = transform.Find(SLOT_BTN).GetComponent<UIButton>();
        spt_dirty = transform.Find(SLOT_DIRTY).GetComponent<UISprite>();
        spt_up = transform.Find(SLOT_UP).GetComponent<UISprite>();

        _panel = transform.GetComponent<UIPanel>();
        // The panel is optional, so the depth is only applied when this object carries a UIPanel.
        if(_panel != null)
        {
            _panel.depth = PANEL_DEPTH;
        }

        // Both badges start hidden until a caller turns them on.
        spt_dirty.gameObject.SetActive(false);
        spt_up.gameObject.SetActive(false);
    }

    /// <summary>
    /// Returns the state to UNLOCK, NONE delegate and no selection and clears the ids. It does not
    /// touch openLv, LvStatus, table_firstLock, the bound click handler or any visuals, so the slot
    /// looks unchanged until Update_Slot runs.
    /// </summary>
    public void Reset()
    {
        Status = eStatusSlot.UNLOCK;
        EventDelegate = eEventDelegate.NONE;
        SelectSlot = eSelectSlot.NONE;

        table_groupID = 0;
        table_subID = 0;
    }

    public eStatusSlot GetStatus()
    {
        return Status;
    }

    public eEventDelegate GetDelegate()
    {
        return EventDelegate;
    }

    public eSelectSlot GetSelect()
    {
        return SelectSlot;
    }

    /// <summary>
    /// Only the field changes; the next Update_Slot rebuilds Status from table_firstLock and so
    /// replaces the value set here.
    /// </summary>
    public void SetLockUnlock(eStatusSlot _status)
    {
        Status = _status;
    }

    /// <summary>
    /// Changes only the stored kind; the handler actually bound to the button stays whatever
    /// Register_SlotEvent assigned.
    /// </summary>
    public void SetDelegate(eEventDelegate _delegate)
    {
        EventDelegate = _delegate;
    }

    public void SetSelect(eSelectSlot _select)
    {
        SelectSlot = _select;
    }

    public void SetPanelDepth(int _depth)
    {
        // Without a UIPanel on this object the call does nothing.
        if(_panel != null)
        {
            _panel.depth = _depth;
        }       
    }

    public void SetDirty(bool _dirty)
    {
        // The null checks make these calls do nothing when the sprite was not cached.
        if(spt_dirty != null)
            spt_dirty.gameObject.SetActive(_dirty);
    }

    public void SetUp(bool _st)
    {
        if (spt_up != null)
            spt_up.gameObject.SetActive(_st);
    }

    public float GetWidth_BoxCollider()
    {
        // Returns the local y extent of the icon button's BoxCollider, or 0 when the button has
        // none; the component is looked up twice.
        return btn_icon.GetComponent<BoxCollider>() == null ? 0.0f : btn_icon.GetComponent<BoxCollider>().size.y;
    }

    public void AddContents(TableDataUIMainCategory _tableData)
    {
        // A null row leaves the slot unchanged.
        if (_tableData == null)
            return;

        string tText = CommonMethod.GetLocalText(_tableData.name);

        // An empty localized text keeps whatever the title label already shows.
        if (tText.Length > 0)
        {
            transform.Find(SLOT_TITLE).GetComponent<UILabel>().text = tText;
        }

        CommonMethod.SetSprite(transform.Find(SLOT_ICON).GetComponent<UISprite>(), _tableData.icon_path);

        // Later calls rely on these: the ids for OnPanel, and table_firstLock for Update_Slot.
        table_groupID = _tableData.groupID;
        table_subID = _tableData.subID;
        table_firstLock = _tableData.locked;
    }

    /// <summary>
    /// Binds the click handler, stores the lock and opening level, and computes the level lock, but
    /// redraws nothing apart from the level label text; the lock visuals change only when
    /// Update_Slot runs.
    /// </summary>
    public void Register_SlotEvent(eEventDelegate _delegate, int locked, int lv)
    {
        // Each case assigns onClick rather than adding to it, replacing any handler bound before,
        // so registering again with another kind swaps the action; a value with no case keeps the
        // old handler.
        switch(_delegate)
        {
            case eEventDelegate.NONE:
                 UIEventListener.Get(btn_icon.gameObject).onClick = OnPanel;
                break;
            case eEventDelegate.CHARACTER_CHANGE:
                 UIEventListener.Get(btn_icon.gameObject).onClick = OnChangeCharacter;
                break;
            case eEventDelegate.EQUIPMENT:
                 UIEventListener.Get(btn_icon.gameObject).onClick = OnEquipment; 
                break;
            case eEventDelegate.SKILL:
                 UIEventListener.Get(btn_icon.gameObject).onClick = OnSkill; 
                break;
            case eEventDelegate.COSTUME:
                 UIEventListener.Get(btn_icon.gameObject).onClick = OnCostume; 
                break;
            case eEventDelegate.SOULSTONE:
                 UIEventListener.Get(btn_icon.gameObject).onClick = OnSoulStone; 
                break;
            case eEventDelegate.ACHIEVEMENT:
                 UIEventListener.Get(btn_icon.gameObject).onClick = OnAchievement; 
                break;
            case eEventDelegate.STORE:
                 UIEventListener.Get(btn_icon.gameObject).onClick = OnStore; 
                break;
            case eEventDelegate.GUILD_LOBBY:
                 UIEventListener.Get(btn_icon.gameObject).onClick = GuildLobby; 
                break;
            case eEventDelegate.GUILDMANAGER_MYGUILD:
                UIEventListener.Get(btn_icon.gameObject).onClick = OnGuildManager_MyGuild;
                break;
            case eEventDelegate.GUILDWAR:
                UIEventListener.Get(btn_icon.gameObject).onClick = OnGuildWar;
                break;
            case eEventDelegate.GUILDWAR_STRENGTH:
                UIEventListener.Get(btn_icon.gameObject).onClick = OnGuildWar_Strength;
                break;
            case eEventDelegate.GAMEOPTION:
                 UIEventListener.Get(btn_icon.gameObject).onClick = OnGameOption; 
                break;
            case eEventDelegate.DUNGEON_SINGLE:
                 UIEventListener.Get(btn_icon.gameObject).onClick = OnDungeonSingle; 
                break;
            case eEventDelegate.FRIEND:
                 UIEventListener.Get(btn_icon.gameObject).onClick = OnFriend; 
                break;
            case eEventDelegate.COLLECTION_BOOK:
                 UIEventListener.Get(btn_icon.gameObject).onClick = CollectionBook;  
                break;
            case eEventDelegate.ITEM_COLLECTION_BOOK:
                UIEventListener.Get(btn_icon.gameObject).onClick = ItemCollectionBook;
                break;
            case eEventDelegate.RANK:
                 UIEventListener.Get(btn_icon.gameObject).onClick = OnRank; 
                break;
            case eEventDelegate.DAILYBOOK:
                 UIEventListener.Get(btn_icon.gameObject).onClick = OnDailyBook; 
                break;
            case eEventDelegate.EVENT:
                 UIEventListener.Get(btn_icon.gameObject).onClick = OnEvent; 
                break;
            case eEventDelegate.EXIT:
                 UIEventListener.Get(btn_icon.gameObject).onClick = OnExit; 
                break;
            case eEventDelegate.QUESTBOOK:
                 UIEventListener.Get(btn_icon.gameObject).onClick = OnQuestBook; 
                break;
            case eEventDelegate.BOARD:
                 UIEventListener.Get(btn_icon.gameObject).onClick = OnBoard; 
                break;
            case eEventDelegate.EXCHANGE_MARKET:
                 UIEventListener.Get(btn_icon.gameObject).onClick = OnExchangeMarket;
                break;    
            case eEventDelegate.NORMAL_MAKE_ITEM:
                UIEventListener.Get(btn_icon.gameObject).onClick = OnNormal_ItemMake;
                break;
            case eEventDelegate.SKILL_PASSIVE:
                UIEventListener.Get(btn_icon.gameObject).onClick = OnSkillPassive;
                break;
            case eEventDelegate.CALL_TITLE:
                UIEventListener.Get(btn_icon.gameObject).onClick = OnCallTitle;
                break;
            case eEventDelegate.VEHICLE:
                UIEventListener.Get(btn_icon.gameObject).onClick = OnVehicle;
                break;
            case eEventDelegate.UPGRADE_CLASS:
                UIEventListener.Get(btn_icon.gameObject).onClick = OnUpgradeClass;
                break;
            case eEventDelegate.COMMUNITY:
                UIEventListener.Get(btn_icon.gameObject).onClick = OnCommunity;
                break;
        }

        // locked is cast straight to eStatusSlot, so its number must match the enum's values.
        Status = (eStatusSlot)locked;
        EventDelegate = _delegate;
        openLv = lv;

        var user_data = NetworkData.UserInfo.instance;

        int uLv = user_data.GetLevel();

        // User level 9 with lv 10 gives LOCK; level 10 or above gives UNLOCK.
        if (uLv >= openLv)
        {
            LvStatus = eStatusSlot.UNLOCK;
        }
        else
            LvStatus = eStatusSlot.LOCK;
        // The label text is always filled with the opening level; whether it is visible is decided
        // by Update_Slot.
        transform.Find(SLOT_LV_TEXT).GetComponent<UILabel>().text = CommonMethod.GetLocalText("IDS_Unlock_Level", openLv.ToString());

        //길드 로비 씬이 아니면 길드 관련 버튼을 잠근다
        if (_delegate == eEventDelegate.GUILDMANAGER_MYGUILD || _delegate == eEventDelegate.GUILDWAR || _delegate == eEventDelegate.GUILDWAR_STRENGTH)
        {
            // This runs after Status was taken from locked, so outside the guild lobby scene it
            // overrides an unlocked value for these three kinds.
            if (GlobalUtil.GetApplicationLoaded_SceneType() != E_SceneType.GUILDLOBBY)
                Status = eStatusSlot.LOCK;
        }
    }

    /// <summary>
    /// Redraws the slot from its fields. Status is rebuilt from table_firstLock, or set to LOCK
    /// when _forceLock is true, so a lock set earlier by Register_SlotEvent or SetLockUnlock,
    /// including the guild scene lock, does not carry over.
    /// </summary>
    public void Update_Slot(bool _forceLock = false)
    {
        var user_data = NetworkData.UserInfo.instance;

        int uLv = user_data.GetLevel();

        if (_forceLock == true)
            Status = eStatusSlot.LOCK;
        else
            Status = (eStatusSlot)table_firstLock;

        // With user level 5 and openLv 10, LvStatus becomes LOCK.
        if (uLv >= openLv)
        {
            LvStatus = eStatusSlot.UNLOCK;
        }
        else
            LvStatus = eStatusSlot.LOCK;

        // The level pass runs first and the table pass second, so where both touch the same
        // objects the table pass has the last word.
        switch(LvStatus)
        {
            case eStatusSlot.LOCK:
                    transform.Find(SLOT_LV_TEXT).GetComponent<UILabel>().gameObject.SetActive(true);
                    transform.Find(SLOT_LV_LOCK).GetComponent<UISprite>().gameObject.SetActive(true);
                    transform.Find(SLOT_ICON).GetComponent<UISprite>().gameObject.SetActive(false);
                    transform.Find(SLOT_TITLE).GetComponent<UILabel>().alpha = SPRITE_ALPHA;
                break;
            case eStatusSlot.UNLOCK:
                    transform.Find(SLOT_LV_TEXT).GetComponent<UILabel>().gameObject.SetActive(false);
                    transform.Find(SLOT_LV_LOCK).GetComponent<UISprite>().gameObject.SetActive(false);
                    transform.Find(SLOT_ICON).GetComponent<UISprite>().gameObject.SetActive(true);
                    transform.Find(SLOT_TITLE).GetComponent<UILabel>().alpha = 1.0f;
                break;
        }

        // Tracing a level-locked slot: if Status is LOCK, the lock sprite shows and the level
        // label and level lock sprite are hidden again, while the icon stays inactive from the
        // level pass. If Status is UNLOCK, the icon alpha returns to 1 but the icon stays inactive
        // and the title stays at 0.2.
        switch(Status)
        {
            case eStatusSlot.LOCK:
                    transform.Find(SLOT_ICON).GetComponent<UISprite>().alpha = SPRITE_ALPHA;
                    transform.Find(SLOT_TITLE).GetComponent<UILabel>().alpha = SPRITE_ALPHA;
                    transform.Find(SLOT_LOCK).GetComponent<UISprite>().gameObject.SetActive(true);

                    transform.Find(SLOT_LV_TEXT).GetComponent<UILabel>().gameObject.SetActive(false);
                    transform.Find(SLOT_LV_LOCK).GetComponent<UISprite>().gameObject.SetActive(false);
                break;
            case eStatusSlot.UNLOCK:
                    transform.Find(SLOT_ICON).GetComponent<UISprite>().alpha = 1.0f;

                    // Keeps the dimming from the level pass instead of overwriting it with full
                    // alpha.
                    if (LvStatus.Equals(eStatusSlot.LOCK))
                        transform.Find(SLOT_TITLE).GetComponent<UILabel>().alpha = SPRITE_ALPHA;
                    else
                        transform.Find(SLOT_TITLE).GetComponent<UILabel>().alpha = 1.0f;

                    transform.Find(SLOT_LOCK).GetComponent<UISprite>().gameObject.SetActive(false);
                break;
        }

        // Shows the stored selection without changing it.
        switch(SelectSlot)
        {
            case eSelectSlot.NONE:
                    transform.Find(SLOT_SELECT).GetComponent<UISprite>().gameObject.SetActive(false);
                break;
            case eSelectSlot.SELECT:
                    transform.Find(SLOT_SELECT).GetComponent<UISprite>().gameObject.SetActive(true);
                break;
        }
    }

    public void Update_Select(eSelectSlot _eSelect)
    {
        // The whole call is ignored while Status is LOCK, so neither the stored selection nor the
        // highlight changes; LvStatus is not checked here.
        if (Status == eStatusSlot.LOCK)
            return;

        SelectSlot = _eSelect;

        switch(SelectSlot)
        {
            case eSelectSlot.NONE:
                    transform.Find(SLOT_SELECT).GetComponent<UISprite>().gameObject.SetActive(false);
                break;
            case eSelectSlot.SELECT:
                    transform.Find(SLOT_SELECT).GetComponent<UISprite>().gameObject.SetActive(true);
                break;
        }
    }

    #region UIEventListener Methods

    /// <summary>
    /// Handler for the NONE kind. It checks only LvStatus, so on a table-locked slot Update_Select
    /// does nothing, yet UI_MainCategory is still told that this slot, identified by table_groupID
    /// and the GameObject name, was selected.
    /// </summary>
    public void OnPanel(GameObject btn)
    {
        if (UI_MainCategory.instance == null)
            return;

        if (LvStatus.Equals(eStatusSlot.LOCK))
            return;

        Update_Select(eSelectSlot.SELECT);
        UI_MainCategory.instance.Event_SelectSlot(table_groupID, transform.name);
    }
    
    public void OnChangeCharacter(GameObject btn)
    {
        // Like the handlers after it, logs before the lock check, so locked clicks are logged too;
        // beyond the log nothing happens when UI_MainCategory has no instance.
        LogMgr.LogWarning(LogEnum.Default, "[Click] 영웅선택");
        if (Status == eStatusSlot.LOCK || LvStatus.Equals(eStatusSlot.LOCK))
            return;

        if (UI_MainCategory.instance != null)
            UI_MainCategory.instance.ClosePanel(eEventDelegate.CHARACTER_CHANGE);
    }

    public void OnEquipment(GameObject btn)
    {
        LogMgr.LogWarning(LogEnum.Default, "[Click] 장비");
        if (Status == eStatusSlot.LOCK || LvStatus.Equals(eStatusSlot.LOCK))
            return;

        if (UI_MainCategory.instance != null)
            UI_MainCategory.instance.ClosePanel(eEventDelegate.EQUIPMENT);

        // Only this handler also resets the ITEM up notice, after the close request and only when
        // NoticeManager exists.
        if (NoticeManager.instance != null)
            NoticeManager.instance.ResetUpNotice(NoticeType.ITEM);
    }

    public void OnSkill(GameObject btn)
    {
        LogMgr.LogWarning(LogEnum.Default, "[Click] 스킬");
        if (Status == eStatusSlot.LOCK || LvStatus.Equals(eStatusSlot.LOCK))
            return;

        if (UI_MainCategory.instance != null)
            UI_MainCategory.instance.ClosePanel(eEventDelegate.SKILL);
    }

    public void OnCostume(GameObject btn)
    {
        LogMgr.LogWarning(LogEnum.Default, "[Click] 코스튬");
        if (Status == eStatusSlot.LOCK || LvStatus.Equals(eStatusSlot.LOCK))
            return;

        if (UI_MainCategory.instance != null)
            UI_MainCategory.instance.ClosePanel(eEventDelegate.COSTUME);
    }

    public void OnSoulStone(GameObject btn)
    {
        LogMgr.LogWarning(LogEnum.Default, "[Click] 승급석");
        if (Status == eStatusSlot.LOCK || LvStatus.Equals(eStatusSlot.LOCK))
            return;

        if (UI_MainCategory.instance != null)
            UI_MainCategory.instance.ClosePanel(eEventDelegate.SOULSTONE);
    }

    public void OnAchievement(GameObject btn)
    {
        LogMgr.LogWarning(LogEnum.Default, "[Click] 도전과제");
        if (Status == eStatusSlot.LOCK || LvStatus.Equals(eStatusSlot.LOCK))
            return;

        if (UI_MainCategory.instance != null)
            UI_MainCategory.instance.ClosePanel(eEventDelegate.ACHIEVEMENT);
    }

    public void OnStore(GameObject btn)
    {
        LogMgr.LogWarning(LogEnum.Default, "[Click] 상점");
        if (Status == eStatusSlot.LOCK || LvStatus.Equals(eStatusSlot.LOCK))
            return;

        if (UI_MainCategory.instance != null)
            UI_MainCategory.instance.ClosePanel(eEventDelegate.STORE);
    }

    /// <summary>
    /// 진짜 길드로비 UI로 가기 버튼
    /// </summary>
    /// <param name="btn"></param>
    public void GuildLobby(GameObject btn)
    {
        LogMgr.LogWarning(LogEnum.Default, "[Click] 길드로비");
        if (Status == eStatusSlot.LOCK || LvStatus.Equals(eStatusSlot.LOCK))
         return;

        // Checks the lobby type held by UI_Common rather than the scene type; when already in the
        // guild lobby, a tooltip is shown and nothing is closed.
        if (UI_Common.instance.curLobbyType == UI_LOBBY_TYPE.GUILD)
        {
            //이미 길드로비입니다.
            CommonMethod.CreateEventOpenTooltip(CommonMethod.GetLocalText("IDS_Guild_PopupMsg_GuildHomeAlready"));

            return;
        }
        
        // When SupportManager reports IsContent, the click is dropped without any message.
        if (SupportManager.instance.IsContent() == true)
            return;

        if (UI_MainCategory.instance != null)
            UI_MainCategory.instance.ClosePanel(eEventDelegate.GUILD_LOBBY);
    }

    /// <summary>
    /// 길드관리 UI 가기버튼
    /// </summary>
    /// <param name="btn"></param>
    public void OnGuildManager_MyGuild(GameObject btn)
    {
        // Checks no scene itself; outside the guild lobby scene it is blocked only through the
        // LOCK that Register_SlotEvent put into Status.
        LogMgr.LogWarning(LogEnum.Default, "[Click] 길드관리");
        if (Status == eStatusSlot.LOCK || LvStatus.Equals(eStatusSlot.LOCK))
            return;

        if (UI_MainCategory.instance != null)
            UI_MainCategory.instance.ClosePanel(eEventDelegate.GUILDMANAGER_MYGUILD);
    }

    /// <summary>
    /// 길드전쟁 UI 가기버튼
    /// </summary>
    /// <param name="btn"></param>
    public void OnGuildWar(GameObject btn)
    {
        LogMgr.LogWarning(LogEnum.Default, "[Click] 길드전쟁");
        if (Status == eStatusSlot.LOCK || LvStatus.Equals(eStatusSlot.LOCK))
            return;

        if (UI_MainCategory.instance != null)
            UI_MainCategory.instance.ClosePanel(eEventDelegate.GUILDWAR);
    }

    public void OnGuildWar_Strength(GameObject btn)
    {
        // Same guard and close pattern as the other guild handlers, sending GUILDWAR_STRENGTH.
        LogMgr.LogWarning(LogEnum.Default, "[Click] 병력관리");
        if (Status == eStatusSlot.LOCK || LvStatus.Equals(eStatusSlot.LOCK))
            return;

        if (UI_MainCategory.instance != null)
            UI_MainCategory.instance.ClosePanel(eEventDelegate.GUILDWAR_STRENGTH);
    }

    public void OnGameOption(GameObject btn)
    {
        LogMgr.LogWarning(LogEnum.Default, "[Click] 게임옵션");
        if (Status == eStatusSlot.LOCK || LvStatus.Equals(eStatusSlot.LOCK))
            return;

        if (UI_MainCategory.instance != null)
            UI_MainCategory.instance.ClosePanel(eEventDelegate.GAMEOPTION);
    }

    public void OnDungeonSingle(GameObject btn)
    {
        LogMgr.LogWarning(LogEnum.Default, "[Click] 싱글던전");
        if (Status == eStatusSlot.LOCK || LvStatus.Equals(eStatusSlot.LOCK))
            return;

		// When SupportManager reports IsContent, the panel is closed as EXIT and DUNGEON_SINGLE is
		// never sent.
		if (SupportManager.instance.IsContent())
		{
            if (UI_MainCategory.instance != null)
                UI_MainCategory.instance.ClosePanel(eEventDelegate.EXIT);

            return;
        }
			
        if (UI_MainCategory.instance != null)
            UI_MainCategory.instance.ClosePanel(eEventDelegate.DUNGEON_SINGLE);
    }

    public void OnFriend(GameObject btn)
    {
        LogMgr.LogWarning(LogEnum.Default, "[Click] 친구");
        if (Status == eStatusSlot.LOCK || LvStatus.Equals(eStatusSlot.LOCK))
            return;

        if (UI_MainCategory.instance != null)
            UI_MainCategory.instance.ClosePanel(eEventDelegate.FRIEND);
    }

    public void CollectionBook(GameObject btn)
    {
        LogMgr.LogWarning(LogEnum.Default, "[Click] 도감");
        if (Status == eStatusSlot.LOCK || LvStatus.Equals(eStatusSlot.LOCK))
            return;

        if (UI_MainCategory.instance != null)
            UI_MainCategory.instance.ClosePanel(eEventDelegate.COLLECTION_BOOK);
    }

    /// <summary>
    /// Sends ITEM_COLLECTION_BOOK, a kind distinct from the COLLECTION_BOOK sent by the handler
    /// above.
    /// </summary>
    public void ItemCollectionBook(GameObject btn)
    {
        LogMgr.LogWarning(LogEnum.Default, "[Click] 아이템 도감");
        if (Status == eStatusSlot.LOCK || LvStatus.Equals(eStatusSlot.LOCK))
            return;

        if (UI_MainCategory.instance != null)
            UI_MainCategory.instance.ClosePanel(eEventDelegate.ITEM_COLLECTION_BOOK);
    }


    public void OnRank(GameObject btn)
    {
        LogMgr.LogWarning(LogEnum.Default, "[Click] 랭크");
        if (Status == eStatusSlot.LOCK || LvStatus.Equals(eStatusSlot.LOCK))
            return;

        if (UI_MainCategory.instance != null)
            UI_MainCategory.instance.ClosePanel(eEventDelegate.RANK);
    }

    public void OnEvent(GameObject btn)
    {
        LogMgr.LogWarning(LogEnum.Default, "[Click] 이벤트");
        if (Status == eStatusSlot.LOCK || LvStatus.Equals(eStatusSlot.LOCK))
            return;

        if (UI_MainCategory.instance != null)
            UI_MainCategory.instance.ClosePanel(eEventDelegate.EVENT);
    }

    public void OnDailyBook(GameObject btn)
    {
        LogMgr.LogWarning(LogEnum.Default, "[Click] 출석부");
        if (Status == eStatusSlot.LOCK || LvStatus.Equals(eStatusSlot.LOCK))
            return;

        if (UI_MainCategory.instance != null)
            UI_MainCategory.instance.ClosePanel(eEventDelegate.DAILYBOOK);
    }

    public void OnBoard(GameObject btn)
    {
        LogMgr.LogWarning(LogEnum.Default, "[Click] 공지사항");
        if (Status == eStatusSlot.LOCK || LvStatus.Equals(eStatusSlot.LOCK))
            return;

        if (UI_MainCategory.instance != null)
            UI_MainCategory.instance.ClosePanel(eEventDelegate.BOARD);
    }

    public void OnCommunity(GameObject btn)
    {
        LogMgr.LogWarning(LogEnum.Default, "[Click] 커뮤니티");
        if (Status == eStatusSlot.LOCK || LvStatus.Equals(eStatusSlot.LOCK))
            return;

        if (UI_MainCategory.instance != null)
            UI_MainCategory.instance.ClosePanel(eEventDelegate.COMMUNITY);
    }

    public void OnExchangeMarket(GameObject btn)
    {
        LogMgr.LogWarning(LogEnum.Default, "[Click] 거래소");
        if (Status == eStatusSlot.LOCK || LvStatus.Equals(eStatusSlot.LOCK))
            return;

        if (UI_MainCategory.instance != null)
            UI_MainCategory.instance.ClosePanel(eEventDelegate.EXCHANGE_MARKET);
    }

    public void OnNormal_ItemMake(GameObject btn)
    {
        LogMgr.LogWarning(LogEnum.Default, "[Click] 일반 아이템 제작");
        if (Status == eStatusSlot.LOCK || LvStatus.Equals(eStatusSlot.LOCK))
            return;

        if (UI_MainCategory.instance != null)
            UI_MainCategory.instance.ClosePanel(eEventDelegate.NORMAL_MAKE_ITEM);
    }

    public void OnSkillPassive(GameObject btn)
    {
        LogMgr.LogWarning(LogEnum.Default, "[Click] Skill Passive~");
        if (Status == eStatusSlot.LOCK || LvStatus.Equals(eStatusSlot.LOCK))
            return;

        if (UI_MainCategory.instance != null)
            UI_MainCategory.instance.ClosePanel(eEventDelegate.SKILL_PASSIVE);
    }

    public void OnCallTitle(GameObject btn)
    {
        LogMgr.LogWarning(LogEnum.Default, "[Click] Call Title");
        if (Status == eStatusSlot.LOCK || LvStatus.Equals(eStatusSlot.LOCK))
            return;

        if (UI_MainCategory.instance != null)
            UI_MainCategory.instance.ClosePanel(eEventDelegate.CALL_TITLE);

    }

    public void OnExit(GameObject btn)
    {
        // Sends EXIT, the same kind OnDungeonSingle sends when IsContent is true.
        LogMgr.LogWarning(LogEnum.Default, "[Click] 나가기");
        if (Status == eStatusSlot.LOCK || LvStatus.Equals(eStatusSlot.LOCK))
            return;

        if (UI_MainCategory.instance != null)
            UI_MainCategory.instance.ClosePanel(eEventDelegate.EXIT);
    }

    public void OnQuestBook(GameObject btn)
    {
        LogMgr.LogWarning(LogEnum.Default, "[Click] 퀘스트 목록");
        if (Status == eStatusSlot.LOCK || LvStatus.Equals(eStatusSlot.LOCK))
            return;

        if (UI_MainCategory.instance != null)
            UI_MainCategory.instance.ClosePanel(eEventDelegate.QUESTBOOK);
    }
    
    public void OnVehicle(GameObject btn)
    {
        LogMgr.LogWarning(LogEnum.Default, "[Click] 탈것 목록");
        if (Status == eStatusSlot.LOCK || LvStatus.Equals(eStatusSlot.LOCK))
            return;

        if (UI_MainCategory.instance != null)
            UI_MainCategory.instance.ClosePanel(eEventDelegate.VEHICLE);
    }
    public void OnUpgradeClass(GameObject btn)
    {
        // A new kind needs both a case in Register_SlotEvent and a handler following this guard
        // and close pattern, since binding goes through that switch.
        LogMgr.LogWarning(LogEnum.Default, "[Click] 전직");
        if (Status == eStatusSlot.LOCK || LvStatus.Equals(eStatusSlot.LOCK))
            return;

        if (UI_MainCategory.instance != null)
            UI_MainCategory.instance.ClosePanel(eEventDelegate.UPGRADE_CLASS);
    }

    #endregion
}
