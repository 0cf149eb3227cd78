/*
 * Shows the outcome of an item transcendence attempt in a popup. InitObjectLink runs once from
 * Awake: it finds child widgets by path, fills parallel widget lists and creates five hidden
 * effect objects from prefabs. OpenPopup registers the popup, picks which item to display, sets
 * isResult, and fills the slot, title, add-status line and one of three detail groups (options,
 * sockets, enchant values) by transcendence type. Every setter, effect, sound and button method
 * reads isResult, so it must be set before they run. ShowResult then plays effects and sound,
 * reveals the info panel after 4 seconds and swaps skip for confirm 1 second later; OnClick_Skip
 * stops that coroutine and jumps to the final state.
 */
using System.Collections;
using System.Collections.Generic;
using static CommonClass;
using UnityEngine;

public class UI_PanelTranscendenceResult : MonoBehaviour
{
    // #Top
    public GameObject group_Transcendence_Result;

    /// <summary>
    /// Created at runtime under Item_Parent by InitObjectLink, and only when no slot exists yet, so
    /// repeated setup never stacks slots.
    /// </summary>
    private UI_ItemObjectSlot itemSlot;

    // #Title
    public GameObject panel_resultInfo;
    private UILabel resultTitle;
    private UILabel resultValue;

    // #Info
    public GameObject item_Info_Group;

    // ## AddStatus
    private GameObject addStatus_Info_Group;
    private UISprite addStatus_Icon;
    private UILabel addStatus_Value;
    private UILabel addStatus_Info;

    private GameObject fail_addStatus_Group;

    // ## OptionGroup
    private GameObject optionGroup;
    /// <summary>
    /// Filled in step with listOptionIcon from the option_i rows, so index i in both lists is the
    /// same row only when every row has both a label and an icon child.
    /// </summary>
    private List<UILabel> listOptionLabel = new List<UILabel>();
    private List<UISprite> listOptionIcon = new List<UISprite>();

    // ## SocketGroup
    private GameObject socketGroup;
    /// <summary>
    /// Socket objects in socket_0, socket_1, ... order; SetSocketGroup shows index i when i is
    /// below the item's QualityGrade.
    /// </summary>
    private List<GameObject> listSocketSlot = new List<GameObject>();
    /// <summary>
    /// The NewGroup child, captured while scanning sockets; SetNewGroup reparents it under a socket
    /// slot on success.
    /// </summary>
    private Transform newGroup;

    // ## Enchant
    private GameObject EnchantGroup;
    /// <summary>
    /// Index 0 of the four enchant lists is the "option_main" row, matched to MainAbility; index k
    /// is row option_(k-1), matched to Abilitys[k-1].
    /// </summary>
    private List<UILabel> listEnchantLabel = new List<UILabel>();
    private List<UISprite> listEnchantIcon = new List<UISprite>();
    private List<UILabel> listAddEnchantValueLabel = new List<UILabel>();
    private List<UISprite> listAddEnchantValueIcon = new List<UISprite>();

    // #Bottom
    private UIButton btn_Confirm;
    private UIButton btn_skip;

    // Effect
    private GameObject fx_fail_bg;
    private GameObject fx_fail_skip_bg;

    private GameObject fx_success_bg;

    private GameObject fx_success;
    private GameObject fx_fail;

    private TweenAlpha bg_alpha;

    // #value
    private bool isInit = false;
    /// <summary>
    /// True only when OpenPopup receives result == 1; every other result value counts as failure.
    /// </summary>
    private bool isResult = false;
    /// <summary>
    /// On success this is the after-transcendence item when one was passed, otherwise the original
    /// item.
    /// </summary>
    private CommonClass.ItemInfo currentItem;


    // Awake
    void Awake()
    {
        // Awake runs once per component, so the check matters only if InitObjectLink is also
        // reached another way.
        if (!isInit)
        {
            InitObjectLink();
        }
    }

    private void InitObjectLink()
    {
        Transform parent = null;

        parent = panel_resultInfo.transform.Find("Item_Parent");
        if (parent != null && itemSlot == null)
        {
            // The slot is made at Big size here, but SetItemSlot later passes Small when it fills
            // the data.
            itemSlot = CommonMethod.MakeItemObjectSlot(ItemSlotSize.Big);
            itemSlot.gameObject.SetActive(true);
            itemSlot.transform.parent = parent;

            // Zero position, identity rotation and unit scale make the slot sit exactly on its new
            // parent regardless of its prefab transform.
            itemSlot.transform.localPosition = Vector3.zero;
            itemSlot.transform.localRotation = Quaternion.identity;
            itemSlot.transform.localScale = Vector3.one;
        }

        parent = panel_resultInfo.transform.Find("lb_result_title_text");
        if (parent != null)
        {
            resultTitle = parent.GetComponent<UILabel>();
        }

        parent = panel_resultInfo.transform.Find("lb_result_value_text");
        if (parent != null)
        {
            resultValue = parent.GetComponent<UILabel>();
        }

        parent = item_Info_Group.transform.Find("AddStatus_Info");
        if (parent != null)
        {
            addStatus_Info_Group = parent.gameObject;
        }

        parent = addStatus_Info_Group.transform.Find("icon");
        if (parent != null)
        {
            addStatus_Icon = parent.GetComponent<UISprite>();
        }

        parent = addStatus_Info_Group.transform.Find("lb_add_Info");
        if (parent != null)
        {
            addStatus_Info = parent.GetComponent<UILabel>();
        }

        parent = addStatus_Info_Group.transform.Find("lb_add_name_n_value");
        if (parent != null)
        {
            addStatus_Value = parent.GetComponent<UILabel>();
        }

        parent = item_Info_Group.transform.Find("Fail_AddStatus");
        if (parent != null)
        {
            fail_addStatus_Group = parent.gameObject;
        }

        parent = item_Info_Group.transform.Find("OptionGroup");
        if (parent != null)
        {
            optionGroup = parent.gameObject;
        }

        // The loop probes option_0 to option_(count-1) by child count, so rows must be numbered
        // from zero; a missing row is skipped and shortens both lists.
        int count = optionGroup.transform.childCount;
        for (int i = 0; i < count; i++)
        {
            parent = optionGroup.transform.Find("option_" + i + "/lb_option");
            if (parent != null)
            {
                listOptionLabel.Add(parent.GetComponent<UILabel>());
            }

            parent = optionGroup.transform.Find("option_" + i + "/icon_option");
            if (parent != null)
            {
                listOptionIcon.Add(parent.GetComponent<UISprite>());
            }
        }

        parent = item_Info_Group.transform.Find("SocketGroup");
        if (parent != null)
        {
            socketGroup = parent.gameObject;
        }

        // When NewGroup is also a child of the socket group, one index has no socket_i and falls
        // to the else branch. For example, four sockets plus NewGroup give 5 children; index 4
        // finds no socket_4 and captures NewGroup.
        count = socketGroup.transform.childCount;
        for (int i = 0; i < count; i++)
        {
            parent = socketGroup.transform.Find("socket_" + i);
            if (parent != null)
            {
                listSocketSlot.Add(parent.gameObject);
            }
            else
            {
                parent = socketGroup.transform.Find("NewGroup");
                if (parent != null)
                {
                    newGroup = parent;
                }
            }
        }

        parent = item_Info_Group.transform.Find("EnchantGroup");
        if (parent != null)
        {
            EnchantGroup = parent.gameObject;
        }

        count = EnchantGroup.transform.childCount;
        for (int i = 0; i < count; i++)
        {
            // Maps the loop index to a row name: i = 0 gives "main", i = 1 gives "0", i = 2 gives
            // "1".
            string name = i == 0 ? "main" : (i - 1).ToString();
            
            parent = EnchantGroup.transform.Find("option_" + name + "/lb_option");
            if (parent != null)
            {
                listEnchantLabel.Add(parent.GetComponent<UILabel>());
            }

            parent = EnchantGroup.transform.Find("option_" + name + "/icon_option");
            if (parent != null)
            {
                listEnchantIcon.Add(parent.GetComponent<UISprite>());
            }

            parent = EnchantGroup.transform.Find("option_" + name + "/lb_add_value");
            if (parent != null)
            {
                listAddEnchantValueLabel.Add(parent.GetComponent<UILabel>());
            }

            parent = EnchantGroup.transform.Find("option_" + name + "/icon_arrow");
            if (parent != null)
            {
                listAddEnchantValueIcon.Add(parent.GetComponent<UISprite>());
            }
        }

        parent = panel_resultInfo.transform.Find("Btn_Confirm");
        if (parent != null)
        {
            btn_Confirm = parent.GetComponent<UIButton>();
        }

        // The skip button is looked up from this component's own transform rather than from
        // panel_resultInfo, so it stays visible while the info panel is hidden.
        parent = transform.Find("Group_Transcendence_Result/Panel_BG/Btn_Skip");
        if (parent != null)
        {
            btn_skip = parent.GetComponent<UIButton>();
        }


        GameObject obj = null;
        parent = transform.Find("Group_Transcendence_Result/Panel_BG_Effect");
        if (parent != null)
        {
            // fx_fail_bg
            obj = RENNOTIA.AssetBundleManager.instance.Load("Prefabs/Effect/FX_UI_Enchant_FailBG", false, false) as GameObject;
            // Each effect prefab is loaded, instantiated, zeroed under its parent and left
            // inactive. Background effects go under Panel_BG_Effect and foreground ones under
            // Panel_UI_Effect, so SetEffect and SetResetEffect only toggle objects that already
            // exist.
            if (obj != null)
            {
                fx_fail_bg = Instantiate(obj) as GameObject;
                if (fx_fail_bg != null)
                {
                    fx_fail_bg.transform.parent = parent;
                    fx_fail_bg.transform.localPosition = Vector3.zero;
                    fx_fail_bg.transform.localRotation = Quaternion.identity;
                    fx_fail_bg.transform.localScale = Vector3.one;
                    fx_fail_bg.SetActive(false);
                }
            }

            // fx_fail_skip_bg
            obj = RENNOTIA.AssetBundleManager.instance.Load("Prefabs/Effect/FX_UI_Enchant_FailBG02", false, false) as GameObject;
            if (obj != null)
            {
                fx_fail_skip_bg = Instantiate(obj) as GameObject;
                if (fx_fail_skip_bg != null)
                {
                    fx_fail_skip_bg.transform.parent = parent;
                    fx_fail_skip_bg.transform.localPosition = Vector3.zero;
                    fx_fail_skip_bg.transform.localRotation = Quaternion.identity;
                    fx_fail_skip_bg.transform.localScale = Vector3.one;
                    fx_fail_skip_bg.SetActive(false);
                }
            }

            // fx_success_bg
            obj = RENNOTIA.AssetBundleManager.instance.Load("Prefabs/Effect/FX_UI_Enchant_SuccessBG", false, false) as GameObject;
            if (obj != null)
            {
                fx_success_bg = Instantiate(obj) as GameObject;
                if (fx_success_bg != null)
                {
                    fx_success_bg.transform.parent = parent;
                    fx_success_bg.transform.localPosition = Vector3.zero;
                    fx_success_bg.transform.localRotation = Quaternion.identity;
                    fx_success_bg.transform.localScale = Vector3.one;
                    fx_success_bg.SetActive(false);
                }
            }
        }

        parent = transform.Find("Group_Transcendence_Result/Panel_UI_Effect");
        if (parent != null)
        {
            // fx_success
            obj = RENNOTIA.AssetBundleManager.instance.Load("Prefabs/Effect/FX_UI_Enchant_Success001", false, false) as GameObject;
            if (obj != null)
            {
                fx_success = Instantiate(obj) as GameObject;
                if (fx_success != null)
                {
                    fx_success.transform.parent = parent;
                    fx_success.transform.localPosition = Vector3.zero;
                    fx_success.transform.localRotation = Quaternion.identity;
                    fx_success.transform.localScale = Vector3.one;
                    fx_success.SetActive(false);
                }
            }

            // fx_fail
            obj = RENNOTIA.AssetBundleManager.instance.Load("Prefabs/Effect/FX_UI_Enchant_Fail001", false, false) as GameObject;
            if (obj != null)
            {
                fx_fail = Instantiate(obj) as GameObject;
                if (fx_fail != null)
                {
                    fx_fail.transform.parent = parent;
                    fx_fail.transform.localPosition = Vector3.zero;
                    fx_fail.transform.localRotation = Quaternion.identity;
                    fx_fail.transform.localScale = Vector3.one;
                    fx_fail.SetActive(false);
                }
            }
        }

        parent = transform.Find("Group_Transcendence_Result/Panel_BG/bg");
        // ShowResult restarts this tween on every open, and OnClick_Skip zeroes its duration.
        bg_alpha = parent.GetComponent<TweenAlpha>();

        // Marks setup done only after every lookup and instantiation above has run.
        isInit = true;
    }


    /// <summary>
    /// 팝업 오픈
    /// </summary>
    /// <param name="result">결과(성공/실패)</param>
    /// <param name="item">아이템 정보</param>
    /// <param name="addOptionId">추가된 옵션 ID</param>
    /// <param name="addOptionValue">추가된 옵션 수치</param>
    /// <param name="socketCount">추가된 홈 갯수</param>
    /// <param name="type">초월 타입</param>
    public void OpenPopup(int result, CommonClass.ItemInfo item, int addOptionId, int addOptionValue, int socketCount, Transcendence_Type type, CommonClass.ItemInfo afterItem)
    {
        // Open
        SupportManager.instance.OpenUIPopup(UI_POPUP_STATE.TRANSCENDENCE_RESULT, new EventDelegate(ClosePopup), null);
        // Stays false until ClosePopup sets it back to true, which is the close callback
        // registered just above.
        SupportManager.instance.EscapeButtonState = false;

        // The popup root is shown before the setters run; ShowResult then hides the info panel
        // until its timed reveal.
        group_Transcendence_Result.SetActive(true);

        // A success shows afterItem in the slot and in every later setter. Every other case shows
        // the item as it was before the attempt.
        currentItem = (result == 1 && afterItem != null) ? afterItem : item;
        
        // # init
        isResult = (result == 1) ? true : false;

        // Item Slot
        SetItemSlot();

        // Title
        SetTitle();

        // Add Status Info
        SetAddStatusInfo(addOptionId, addOptionValue, socketCount, type);

        // 랜덤 옵션 추가 정보보기
        if (type == Transcendence_Type.OPTION)
        {
            // Reads currentItem, so on success the rows come from the after-transcendence item.
            SetOptionGroup();
        }

        // 아이템 부화 정보 보기
        if (type == Transcendence_Type.GEMSOCKET)
        {
            // Socket visibility uses currentItem's QualityGrade, which on success is the new
            // grade.
            SetSocketGroup();
        }
        
        // 인첸트 레벨 증가
        if (type == Transcendence_Type.ENCHANT)
        {
            // Receives the original item and afterItem rather than currentItem, so it can show
            // before values and the difference after.
            SetEnchantGroup(item,afterItem);
        }

        // # Button
        SetButton();

        // 결과 연출 들어가기
        StartCoroutine(ShowResult());
    }

    /// <summary>
    /// Runs through the EventDelegate registered in OpenPopup. It restores the escape button and
    /// turns off every effect, whatever the result was, before hiding the root.
    /// </summary>
    public void ClosePopup()
    {
        SupportManager.instance.EscapeButtonState = true;
        // ## Runtime 이펙트 off
        SetResetEffect();

        group_Transcendence_Result.SetActive(false);
    }

    #region Set Method

    // ## ItemSlot
    private void SetItemSlot()
    {
        // Without an item, the slot keeps whatever data it showed from the previous open.
        if (currentItem == null)
        {
            return;
        }

        // View-only mode is set right after the data.
        itemSlot.SetSlotData(currentItem, ItemSlotSize.Small);
        itemSlot.SetViewOnly(true);
    }

    // ## Title
    private void SetTitle()
    {
        // The index picks the localisation keys: success uses index 1 (for example
        // "IDS_Transcendence_Product_Title1"), failure uses index 2. Title and description share
        // one colour, blue-toned for success and red-toned for failure.
        int index = 0;
        Color color;
        
        if (isResult)
        {
            index = 1;
            color = new Color(0f, 160 / 255f, 1f);
        }
        else
        {
            index = 2;
            color = new Color(1f, 25 / 255f, 25 / 255f);
        }

        resultTitle.text = CommonMethod.GetLocalText("IDS_Transcendence_Product_Title" + index);
        resultValue.text = CommonMethod.GetLocalText("IDS_Transcendence_Product_Desc" + index);
        
        resultTitle.color = color;
        resultValue.color = color;
    }

    // ## Add Status
    private void SetAddStatusInfo(int addOptionId, int addOptionValue, int socketCount, Transcendence_Type type)
    {
        // Both groups are hidden first, so nothing left from a previous open shows. At most one is
        // turned back on: the info group on success with OPTION or GEMSOCKET, and the fail group
        // only on failure with OPTION. ENCHANT shows neither.
        addStatus_Info_Group.SetActive(false);
        fail_addStatus_Group.SetActive(false);

        if (isResult)
        {
            // ### 초월 성공
            // #### 랜덤 옵션 정보
            if (type == Transcendence_Type.OPTION)
            {
                addStatus_Icon.spriteName = "Icon_Dot_01";
                // Uses the added option's ID and value passed into OpenPopup, not the item's
                // option list.
                addStatus_Value.text = GameItem.instance.GetItemOptionText(addOptionId, addOptionValue, true, true);
                addStatus_Info.text = CommonMethod.GetLocalText("IDS_Inventory_Msg_NewOption");

                addStatus_Info_Group.SetActive(true);
            }
            // #### 젬 홈 정보
            else if (type == Transcendence_Type.GEMSOCKET)
            {
                // A successful socket transcendence shows the empty-gem-option text with a fixed
                // sprite, not item data.
                addStatus_Icon.spriteName = "Btn_Radio_01_bg";
                addStatus_Value.text = CommonMethod.GetLocalText("IDS_Inventory_Subtitle_GemOptionEmpty");
                addStatus_Info.text = CommonMethod.GetLocalText("IDS_Transcendence_Product_New");

                addStatus_Info_Group.SetActive(true);
            }
        }
        else
        {
            // ### 초월 실패
            // #### 젬 홈 정보
            if (type == Transcendence_Type.GEMSOCKET)
            {
                fail_addStatus_Group.SetActive(false);
            }

            if (type == Transcendence_Type.OPTION)
            {
                fail_addStatus_Group.SetActive(true);
            }
        }
    }

    // ## Option Group
    private void SetOptionGroup()
    {
        if (currentItem == null)
        {
            return;
        }

        optionGroup.SetActive(true);
        socketGroup.SetActive(false);
		EnchantGroup.SetActive(false);


		// On success one entry is taken off the count, so the last entry in RandomAbility gets no
		// row and the added option is shown in the add-status line instead. For example, 3 options
		// after success shows rows 0 and 1 and hides row 2 onward.
		int count = currentItem.equip_item.RandomAbility.Count;

        // 초월 옵션 개수가 증가
        if (isResult == true)
        {
            count--;
        }
        
        // The loop runs over the label list and indexes the icon list in step, so both lists need
        // the same length.
        for (int i = 0; i < listOptionLabel.Count; i++)
        {

            if (i < count)
            {
                // The label's parent is the whole option row, so showing or hiding it covers both
                // label and icon.
                listOptionLabel[i].transform.parent.gameObject.SetActive(true);
                RStatV rV = currentItem.equip_item.RandomAbility[i];
                listOptionLabel[i].text = GameItem.instance.GetItemOptionText(rV.ID, rV.Value, true, true);

                // set icon's color for success/fail
                if (isResult)
                {
                    listOptionIcon[i].spriteName = "Icon_Dot_01";
                }
                else
                {
                    listOptionIcon[i].spriteName = "Icon_Dot_02";
                }
            }
            else
            {
                listOptionLabel[i].transform.parent.gameObject.SetActive(false);
            }
        }

    }

    // ## Socket Group
    private void SetSocketGroup()
    {
        if (currentItem == null)
        {
            return;
        }

        optionGroup.SetActive(false);
        socketGroup.SetActive(true);
		EnchantGroup.SetActive(false);

		for (int i = 0; i < listSocketSlot.Count; i++)
        {
            // Quality == Socket Count
            if (i < currentItem.equip_item.QualityGrade)
            {
                listSocketSlot[i].gameObject.SetActive(true);
            }
            else
            {
                listSocketSlot[i].gameObject.SetActive(false);
            }
        }

        // Runs after the sockets are shown, because on success it attaches NewGroup to the last
        // visible slot.
        SetNewGroup();
    }
	
	// ## Enchant Group
	private void SetEnchantGroup( CommonClass.ItemInfo beforeItem, CommonClass.ItemInfo afterItem )
	{
        if (currentItem == null)
        {
            return;
        }

        optionGroup.SetActive(false);
        socketGroup.SetActive(false);
		EnchantGroup.SetActive(true);

		// Rows show values from beforeItem: row 0 is MainAbility and row i is Abilitys[i-1].
		// Abilitys therefore needs at least one entry fewer than listEnchantLabel has rows.
		for (int i = 0; i < listEnchantLabel.Count; i++)
		{
			float value = 0;
			int id = 0;
			if( i == 0 )
			{
				value = beforeItem.equip_item.MainAbility.Value;
				id = beforeItem.equip_item.MainAbility.ID;
			}
			else 
			{
				value = beforeItem.equip_item.Abilitys[i-1].Value;
				id = beforeItem.equip_item.Abilitys[i-1].ID;
			}

			listEnchantLabel[i].text = GameItem.instance.GetItemOptionText( id, value, true, false );
			
            // set icon's color for success/fail
			if (isResult)
			{
				listEnchantIcon[i].spriteName = "Icon_Dot_01";
			}
			else 
			{
				listEnchantIcon[i].spriteName = "Icon_Dot_02";
			}
		}

		// 인챈 성공
		if( isResult )
		{
			// When afterItem is null on success, the arrow and add-value widgets keep the state
			// they had from the previous open.
			if( afterItem != null )
			{
				for (int i = 0; i < listAddEnchantValueLabel.Count; i++)
				{
					listAddEnchantValueIcon[i].gameObject.SetActive( true );
					listAddEnchantValueLabel[i].gameObject.SetActive( true );

					float value = 0;
					float addValue = 0;
					int id = 0;
					// 메인 옵션
					if( i == 0 )
					{
						value = afterItem.equip_item.MainAbility.Value;
						// The gain is after minus before. For example, a main value of 120 that
						// becomes 135 shows the formatted 135 followed by the formatted 15 in
						// parentheses.
						addValue = afterItem.equip_item.MainAbility.Value - beforeItem.equip_item.MainAbility.Value;	
						id = afterItem.equip_item.MainAbility.ID;
					}
					else 
					{
						value = afterItem.equip_item.Abilitys[i-1].Value;
						addValue = afterItem.equip_item.Abilitys[i-1].Value - beforeItem.equip_item.Abilitys[i-1].Value;
						id = afterItem.equip_item.Abilitys[i-1].ID;
					}
					
					listAddEnchantValueLabel[i].text = string.Format("{0} ({1})", GameItem.instance.GetItemOptionText( id, value, true, false ), GameItem.instance.GetItemOptionText( id, addValue, false, false ));
				}
			}
		}
		// 인챈 실패
		else 
		{
			// On failure every arrow and add-value label is hidden, so only the unchanged before
			// values remain.
			for (int i = 0; i < listAddEnchantValueLabel.Count; i++)
			{
				listAddEnchantValueIcon[i].gameObject.SetActive( false );
				listAddEnchantValueLabel[i].gameObject.SetActive( false );
			}
		}
	}

    // ### newGroup
    private void SetNewGroup()
    {
        // Success
        if (isResult)
        {
            newGroup.gameObject.SetActive(true);
            // The group moves under the newGroup_position child of the last visible socket. With
            // QualityGrade 3 that is listSocketSlot[2]. It stays parented there afterwards, and
            // the next successful open reparents it again.
            newGroup.parent = listSocketSlot[currentItem.equip_item.QualityGrade - 1].transform.Find("newGroup_position").transform;
            // The local transform is reset after reparenting so the group lands exactly on the
            // anchor.
            newGroup.localPosition = Vector3.zero;
            newGroup.localEulerAngles = Vector3.zero;
            newGroup.localScale = Vector3.one;
        }
        else
        {
            newGroup.gameObject.SetActive(false);
        }
    }

    // ## Button
    private void SetButton()
    {
        // Only the confirm button's Background sprite changes, with one sprite name per outcome.
        UISprite bg = btn_Confirm.transform.Find("Background").GetComponent<UISprite>();
        if (isResult)
        {     
             bg.spriteName = "btn_regular_01";
        }
        else
        {
            bg.spriteName = "btn_regular_02";
        }
    }


    // ## Runtime Effect
    private void SetEffect(bool isActive = true)
    {
        // On success the background effect always turns on and only fx_success follows isActive.
        // On failure fx_fail_bg and fx_fail follow isActive while fx_fail_skip_bg takes the
        // opposite, so a skip call with false swaps the failure background to the skip variant.
        if (isResult)
        {
            if (fx_success_bg != null)
            {
                fx_success_bg.SetActive(true);
            }

            if (fx_success != null)
            {
                fx_success.SetActive(isActive);
            }
        }
        else 
        {
            if (fx_fail_bg != null)
            {
                fx_fail_bg.SetActive(isActive);
            }

            if (fx_fail_skip_bg != null)
            {
                fx_fail_skip_bg.SetActive(!isActive);
            }

            if (fx_fail != null)
            {
                fx_fail.SetActive(isActive);
            }
        }
    }

    /// <summary>
    /// Turns off all five effects whatever the result, so the next OpenPopup starts from a blank
    /// state.
    /// </summary>
    private void SetResetEffect()
    {
        // ## 이펙트 초기화(켜잇는거 끄기)
        if (fx_success_bg != null)
        {
            fx_success_bg.SetActive(false);
        }

        if (fx_success != null)
        {
            fx_success.SetActive(false);
        }

        if (fx_fail_bg != null)
        {
            fx_fail_bg.SetActive(false);
        }

        if (fx_fail_skip_bg != null)
        {
            fx_fail_skip_bg.SetActive(false);
        }

        if (fx_fail != null)
        {
            fx_fail.SetActive(false);
        }
    }

    // ## 사운드
    private void SetSound()
    {
        // Plays the success or failure sound through SoundManager's load and play calls, with 0f
        // as the second argument.
        if (isResult)
        {
            // 성공
            SoundManager.instance.PlaySFX(SoundManager.instance.Load(SoundDefine.FX.EQUIP_ENCHANT_SUCCESS, false), 0f);
        }
        else
        {
            // 실패
            SoundManager.instance.PlaySFX(SoundManager.instance.Load(SoundDefine.FX.EQUIP_ENCHANT_FIAL, false), 0f);
        }
    }


    #endregion


    // ## 결과 창 연출
    private IEnumerator ShowResult()
    {
        // The info panel is hidden first so that its reveal after the effect timeline is visible.
        if (panel_resultInfo != null)
        {
            panel_resultInfo.SetActive(false);
        }

        if (bg_alpha != null)
        {
            // The tween restarts from its beginning with a zero duration on each open.
            bg_alpha.duration = 0;
            bg_alpha.ResetToBeginning();
            bg_alpha.PlayForward();
        }

        // During the effect timeline only skip is offered; confirm stays hidden.
        if (btn_skip != null)
        {
            btn_skip.gameObject.SetActive(true);
        }

        if (btn_Confirm != null)
        {
            btn_Confirm.gameObject.SetActive(false);
        }

        SetEffect();
        SetSound();

        // About 5 seconds in total: the info panel appears at 4 seconds and the buttons swap 1
        // second later.
        yield return new WaitForSeconds(4f); // 이펙트 연출 시간

        if (panel_resultInfo != null)
        {
            panel_resultInfo.SetActive(true);
        }

        yield return new WaitForSeconds(1f); // 아이템 정보 연출 시간


        if (btn_skip != null)
        {
            btn_skip.gameObject.SetActive(false);
        }

        if (btn_Confirm != null)
        {
            btn_Confirm.gameObject.SetActive(true);
        }
    }


    #region OnClick

    // 확인
    public void OnClick_Confirm()
    {
        // Clears SupportManager's animation flag before navigating away.
        SupportManager.instance.IsAnimation = false;
        // The type comes from the transcendence panel, not from the value OpenPopup received.
        Transcendence_Type type = UI_CharManagement.instance.panel_transcendence.transcendenceType;

        // Calls CloseUI(0) twice when the item has reached its limit: a random option count equal
        // to ITEM_RANDOM_OPTION_MAX for OPTION, or QualityGrade 4 for GEMSOCKET. Otherwise, and
        // always for ENCHANT, the transcendence tab is shown again.
        if ((type == Transcendence_Type.OPTION && currentItem.equip_item.RandomAbility.Count == UI_CharManagement.ITEM_RANDOM_OPTION_MAX) || (type == Transcendence_Type.GEMSOCKET && currentItem.equip_item.QualityGrade == 4))
        {
            SupportManager.instance.CloseUI(0);
            SupportManager.instance.CloseUI(0);
        }
        else
        {
            UI_CharManagement.instance.ShowTap(CHAR_MANAGEMENT_TAB.TRANSCENDENCE, true);
        }
    }

    // 스킵
    public void OnClick_Skip() 
    {
        // Ends ShowResult before its timed steps run, and also any other coroutine started on this
        // component.
        StopAllCoroutines();

        // With false, a success keeps only its background effect, and a failure switches to the
        // skip background.
        SetEffect(false);

        // The duration is zeroed without restarting the tween, unlike in ShowResult.
        bg_alpha.duration = 0;

        if (btn_skip != null)
        {
            btn_skip.gameObject.SetActive(false);
        }

        // The same end state ShowResult reaches after its two waits: info visible, skip hidden,
        // confirm shown.
        if (panel_resultInfo != null)
        {
            panel_resultInfo.SetActive(true);
        }

        if (btn_Confirm != null)
        {
            btn_Confirm.gameObject.SetActive(true);
        }

        // 사운드 위치상 이곳에서만 정지
        if (SoundManager.instance != null)
        {
            // Stops sound effects through SoundManager when skipped; ClosePopup does not stop
            // sound.
            SoundManager.instance.StopSFX(null);
        }
    }
    #endregion
}
