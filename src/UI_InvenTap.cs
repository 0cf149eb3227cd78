/*
 * Styles a row of inventory tab buttons. Awake or the first InitTab caches each button's
 * background sprite, highlight object and name label by child name. InitTab stores the on/off
 * sprite names, and SetInvenTab then restyles every tab so that only the chosen index looks
 * active. All per-tab arrays share arrBtnInvenTab's indexing, and SetInvenTab needs the sprite
 * names to be set first, through InitTab or InitTabImageName.
 */
using UnityEngine;

public class UI_InvenTap : MonoBehaviour
{
	public UIButton[] arrBtnInvenTab;
	/// <summary>
	/// Replaced in InitObjectLink by each button's "TapLight_All" child, so any values assigned in
	/// the inspector are lost.
	/// </summary>
	public GameObject[] arrTapLight;
	public GameObject[] arrNewMark;
	private UISprite[] arrTapBg;
	private UILabel[] arr_lb_tapName;
    private string[] arr_on_name;
    private string[] arr_off_name;
	private bool isInit;
    /// <summary>
    /// Tab order is assumed only by TabUIViewSetting, and only when there are exactly MAX (11)
    /// buttons; the split between the two views is at COSTUME_WEAPON.
    /// </summary>
    private enum TAB_TYPE
    {
        WEAPON = 0,
        ARMOR,
        ACCESSORY,
        GEM,
        STONE,
        CONSUM,
        ETCITEM,
        COSTUME_WEAPON,
        COSTUME_HEAD,
        COSTUME_ARMOR,
        COSTUME_CLOAK,
        MAX
    }

    private enum SLOT_VIEW_TYPE
    {
        EQUIP = 0,
        COSTUME,
        MAX
    }

    private void Awake()
    {
        if (!isInit)
        {
            InitObjectLink();
        }
    }

    /// <summary>
    /// Gives every tab the same on/off sprite names, then forces the equipment view. Does nothing
    /// if no buttons are assigned.
    /// </summary>
    public void InitTab(string _on_spt_name, string _off_spt_name)
	{
		if (arrBtnInvenTab == null)
			return;

		if (!isInit)
			InitObjectLink();

		for (int i = 0; i < arrBtnInvenTab.Length; ++i)
		{
            InitTabImageName(i, _on_spt_name, _off_spt_name);
		}

        //항상 처음이 기본 셋팅이니 호출
        TabUIViewSetting(0);
    }

	/// <summary>
	/// 탭 활성화
	/// </summary>
	/// <param name="tabIndex"></param>
	public void SetInvenTab(int tabIndex)
	{
		// The active tab gets its on sprite, a visible light and a white label. Every other tab
		// gets its off sprite, a hidden light and a grey label at 0xB8/255 (about 0.72) per
		// channel. An out-of-range index leaves every tab inactive.
		for (int i = 0; i < arrBtnInvenTab.Length; ++i)
		{
			if (i == tabIndex)
			{
				SetTabImage(i, true);

				if (arrTapLight[i] != null)
					arrTapLight[i].SetActive(true);

				if (arr_lb_tapName[i] != null)
					arr_lb_tapName[i].color = new Color(1.0f, 1.0f, 1.0f);
			}
			else
			{
				SetTabImage(i, false);

				if (arrTapLight[i] != null)
					arrTapLight[i].SetActive(false);

				if (arr_lb_tapName[i] != null)
					arr_lb_tapName[i].color = new Color(0xB8 / 255.0f, 0xB8 / 255.0f, 0xB8 / 255.0f);
			}
		}
    }

    /// <summary>
    /// Both name arrays are allocated on the first call, sized to the button count, so an index at
    /// or past that count throws.
    /// </summary>
    public void InitTabImageName(int tabIndex, string _on_spt_name, string _off_spt_name)
    {
        if(arr_on_name == null)
        {
            arr_on_name = new string[arrBtnInvenTab.Length];
        }

        if(arr_off_name == null)
        {
            arr_off_name = new string[arrBtnInvenTab.Length];
        }

        arr_on_name[tabIndex] = _on_spt_name;
        arr_off_name[tabIndex] = _off_spt_name;
    }

    public void SetTabLabel(int _tabIndex, string _name)
	{
        if (_tabIndex >= arr_lb_tapName.Length)
            return;

		if (arr_lb_tapName[_tabIndex] != null)
			arr_lb_tapName[_tabIndex].text = _name;
	}

	/// <summary>
	/// Tap by New Mark
	/// </summary>
	/// <param name="_index"></param>
	/// <param name="_isNew"></param>
	public void SetNewMark(int _index, bool _isNew)
	{
		// Ignores a missing array, an index at or past its length, and an unassigned marker.
		if (arrNewMark == null)
			return;

		if (_index >= arrNewMark.Length)
			return;

		if (arrNewMark[_index] == null)
			return;

		arrNewMark[_index].SetActive(_isNew);
	}

	private void InitObjectLink()
	{
		// With no buttons, isInit stays false, so a later InitTab retries.
		if (arrBtnInvenTab == null)
			return;

		// The caches are rebuilt at the button count; a missing child leaves a null entry, which
		// the setters skip.
		arrTapBg = new UISprite[arrBtnInvenTab.Length];
		arrTapLight = new GameObject[arrBtnInvenTab.Length];
		arr_lb_tapName = new UILabel[arrBtnInvenTab.Length];

		for (int i = 0; i < arrBtnInvenTab.Length; ++i)
		{
			if (arrBtnInvenTab[i] == null)
				continue;

			if (arrTapBg[i] == null)
			{
				Transform tapBg = arrBtnInvenTab[i].transform.Find("Background");
				if (tapBg != null)
				{
					UISprite sp = tapBg.GetComponent<UISprite>();
					if (sp != null)
						arrTapBg[i] = sp;
				}
			}

			if (arrTapLight[i] == null)
			{
				Transform tapLight = arrBtnInvenTab[i].transform.Find("TapLight_All");
				if (tapLight != null)
					arrTapLight[i] = tapLight.gameObject;
			}

			if (arr_lb_tapName[i] == null)
			{
				Transform tapName = arrBtnInvenTab[i].transform.Find("LB_text");
				if (tapName != null)
				{
					UILabel label = tapName.GetComponent<UILabel>();
					if (label != null)
						arr_lb_tapName[i] = label;
				}
			}
		}

		// Every new marker starts hidden until SetNewMark turns it on.
		for (int i = 0; i < arrNewMark.Length; ++i)
		{
			if (arrNewMark[i] != null)
				arrNewMark[i].SetActive(false);
		}

		isInit = true;
	}

	/// <summary>
	/// The same name goes to the normal, hover and pressed states, so the tab keeps one look
	/// however it is touched.
	/// </summary>
	private void SetTabImage(int tabIndex, bool _isOn)
	{
		string tapName = string.Empty;
		if (_isOn)
            tapName = arr_on_name[tabIndex];
		else
            tapName = arr_off_name[tabIndex];

		if (arrBtnInvenTab[tabIndex] != null)
		{
			arrBtnInvenTab[tabIndex].normalSprite = tapName;
			arrBtnInvenTab[tabIndex].hoverSprite = tapName;
			arrBtnInvenTab[tabIndex].pressedSprite = tapName;
		}

		if (arrTapBg[tabIndex] != null)
		{
			arrTapBg[tabIndex].spriteName = tapName;
		}
	}

	public void TabUIViewSetting(int _type)
    {
        // Works only with the full 11-tab layout. A _type of 0 (EQUIP) shows tabs 0–6 and hides
        // 7–10; any other value, for example 1, shows only the four costume tabs.
        if(arrBtnInvenTab.Length.Equals((int)TAB_TYPE.MAX))
        {
            bool isBool = true;

            if(_type.Equals((int)SLOT_VIEW_TYPE.EQUIP))
            {
                isBool = true;
            }
            else
            {
                isBool = false;
            }


            for (int idx = 0;idx < (int)TAB_TYPE.MAX; ++idx)
            {
                if(idx < (int)TAB_TYPE.COSTUME_WEAPON)
                {
                    arrBtnInvenTab[idx].gameObject.SetActive(isBool);
                }
                else
                {
                    arrBtnInvenTab[idx].gameObject.SetActive(!isBool);
                }
            }
        }
    }
}
