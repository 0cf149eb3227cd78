/*
 * Drives one option slot in the option-change panel. It shows an item option's text, tinted by
 * where its value sits in that option's base range, together with a lock toggle. Either InitSlot
 * overload links the children if needed, stores the slot index and option id, then applies the
 * text, the lock icons and the lock colour in that order. Toggling the lock flips isLock,
 * refreshes the icons and colour, and asks the owning panel, if one was given, to recalculate its
 * cost.
 */
using UnityEngine;


public class UI_SlotItemChangeOption : MonoBehaviour
{
	private UILabel lb_option;
	private UISprite icon_lock;
	private UISprite icon_unlock;

	private UI_PanelChangeOption panel_changeOption;

	/// <summary>
	/// Lets InitSlot link the children even when it is called before Awake.
	/// </summary>
	private bool isInit = false;


	public int optionId { get; set; }					// 슬롯에 등록되어있는 옵션 id
	public int slotIndex { get; set; }					// 슬롯 인덱스
	public bool isUseSlot { get; set; }					// 슬롯 사용여부
	public bool isLock { get; set; }					// 슬롯 잠금


	void Awake() {
		if(isInit == false)
			InitObjectLink();
	}


	// 리스트에 슬롯 추가
	public void InitSlot(int _slotIndex, RStatV _info, UI_PanelChangeOption _panel = null) {
		if(isInit == false)
			InitObjectLink();

		panel_changeOption = _panel;
		
		slotIndex = _slotIndex;
		optionId = _info.ID;
		
		SetOptionText(_info.ID, _info.Value);
		// isLock is not changed here, so a reused slot keeps its earlier lock state; the lock
		// colour is applied after the text and overrides the white set in SetOptionText.
		SetLockIcon(isLock);
		SetCostTextColor(isLock);
	}


	// 슬롯 초기화 (리스트내에 있는 슬롯이 아닌 단순 전개용 슬롯)
	public void InitSlot(int _slotIndex, int _id, float _value, UI_PanelChangeOption _panel = null) {
		if(isInit == false)
			InitObjectLink();
		
		panel_changeOption = _panel;

		slotIndex = _slotIndex;
		optionId = _id;

		SetOptionText(_id, _value);
		SetLockIcon(isLock);
		SetCostTextColor(isLock);
	}

	
	void InitObjectLink() {
		Transform tr_opt = transform.Find("lb_option");
		if(tr_opt != null)
			lb_option = tr_opt.GetComponent<UILabel>();

		Transform tr_lock = transform.Find("icon_lock");
		if(tr_lock != null)
			icon_lock = tr_lock.GetComponent<UISprite>();

		Transform tr_unlock = transform.Find("icon_unlock");
		if(tr_unlock != null)
			icon_unlock = tr_unlock.GetComponent<UISprite>();

		// The lock icon is always drawn at half opacity.
		if(icon_lock != null)
			icon_lock.alpha = .5f;

		isInit = true;
	}


	void SetLockIcon(bool _isLock) {
		if(icon_lock != null)
			icon_lock.gameObject.SetActive(_isLock);
		
		if(icon_unlock != null)
			icon_unlock.gameObject.SetActive(!_isLock);
	}


	void SetCostTextColor(bool _isLock) {
		Color col;
		// A locked option is drawn grey at 125/255 per channel; an unlocked one is white.
		if(_isLock)
			col = new Color(125f/255f, 125f/255f, 125f/255f);
		else
			col = Color.white;

		if(lb_option != null)
			lb_option.color = col;
	}


	void SetOptionText(int _id, float _value) {
		if(lb_option != null)
			lb_option.text = GameItem.instance.GetItemOptionText(_id, _value, true, true);

		string color = GetRandomOptionColor(_id, _value);
		if(string.IsNullOrEmpty(color) == false && lb_option != null) {
			lb_option.color = Color.white;
			// The colour tag is put in front of the text as NGUI inline colour markup.
			lb_option.text = color + lb_option.text;
		}
	}


	// 해당 옵션이 무슨 퀄리티인지 확인해서 텍스트 색상을 결정함
	string GetRandomOptionColor(int optionType, float value) {
		string rtnStr = string.Empty;
		TableDataRandomOption rStatTable = TableManager.instance.tableDataRandomOption.GetData(optionType);
		if(rStatTable != null) {
			float[] optionRate = new float[] {0f, 0.25f, 0.5f, 0.75f, 1f};
			string[] colorList = new string[] {"[FFFFFF]", "[74C600]", "[00A0F3]", "[804CD9]"};

			// The value is placed within the table's base range. For example, min 10, max 20 and
			// value 17 give 0.7, which falls in [0.5, 0.75) and picks the third tag.
			float rate = (value - rStatTable.basevalue_min) / (rStatTable.basevalue_max - rStatTable.basevalue_min);
			rate = Mathf.Clamp(rate, 0f, 1f);

			for(int i = 0; i < 4; i++) {
				// Buckets are half-open except the last: the i == 3 clause lets a clamped rate of
				// exactly 1 take the fourth tag.
				if(optionRate[i] <= rate && (rate < optionRate[i+1] || i == 3)) {
					rtnStr = colorList[i];
					break;
				}
			}
		}

		// Returns empty when the option id has no table row, and then no tag is added.
		return rtnStr;
	}


	public void OnTouch_Lock() {
		isLock = !isLock;

		SetLockIcon(isLock);
		SetCostTextColor(isLock);

		// The panel is optional; without one, the lock changes only how this slot looks.
		if(panel_changeOption != null)
			panel_changeOption.CalculateCost();

		return;
	}
}
