/*
 * Runs the terms-agreement step of the entry flow: Activate shows the terms panel over the login
 * screen, then SetObject wires three checkbox/view rows plus the select-all and agree buttons and
 * fills their localized text. Each checkbox click flips its row's check icon and copies that state
 * into IsServiceAgree. Agree stays disabled until rows 1 and 2 are both checked; row 3 only
 * decides the push setting. Agreeing stores a first-run flag, applies the push choice and hands
 * control to EntryLoginAOS through the entry manager.
 */
using UnityEngine;

public class EntryTerms : EntryComponentBase
{
	private enum AgreeType
	{
		Service,
		Privacy,
		AdsPush
	}

	private const string OBJ_SERVICES = "ServiceTerms";

	private const string BT_AGREE = "btn_Agree";

	private const string BT_ALLSELECT = "btn_All_Select";

	private const string BT_VIEW = "/btn_view";

	private const string BT_CHECKBOX = "/btn_checkbox";

	private const string LB_TITLE = "lbl_title";

	private const string LB_SERVICES_CONTENTS = "/lbl_contents";

	private const string LB_BUTTON = "/lbl_button";

	private const string SPT_CHECK_ICON = "/spt_checkIcon";

	/// <summary>
	/// Index i holds the state of row "ServiceTerms" + (i + 1): 0 and 1 gate the agree button, 2
	/// picks Agree or Disagree for push.
	/// </summary>
	private bool[] IsServiceAgree = new bool[3];

	/// <summary>
	/// Indexed like IsServiceAgree and passed to the event opened by OnClickView.
	/// </summary>
	private string[] ServiceViewUrl = new string[3]
	{
		"https://www.game-terms.example/accessterms",
		"https://www.game-terms.example/privacy",
		string.Empty
	};

	private EntryComponentBase AgreeAfterLoginBase;

	/// <summary>
	/// The passed component is only stored here; this class's own flow always moves on to a new
	/// EntryLoginAOS.
	/// </summary>
	public EntryTerms(EntryComponentBase changeLoginBase = null)
	{
		AgreeAfterLoginBase = changeLoginBase;
	}

	public override void Activate(EntryManager entry_manager_)
	{
		base.Activate(entry_manager_);
		// The bool cast uses Unity's object check, so a missing or destroyed background is skipped
		// rather than dereferenced.
		if ((bool)entry_manager.bg)
		{
			entry_manager.bg.gameObject.SetActive(true);
		}
		entry_manager.ui_container.GetNGUI<UISprite>("SpriteBlackBG").gameObject.SetActive(false);
		entry_manager.ui_container.GetNGUI<UITexture>("TextureBG").gameObject.SetActive(false);
		entry_manager.ui_container.GetNGUI<UIPanel>("PanelLogin").gameObject.SetActive(true);
		entry_manager.ui_container.GetNGUI<UIPanel>("PanelVersionAndCopyright").gameObject.SetActive(true);
		entry_manager.ui_container.GetNGUI<UIButton>("ButtonServerList").gameObject.SetActive(false);
		entry_manager.ui_container.GetNGUI<UIButton>("ButtonRecentLogin").gameObject.SetActive(false);
		entry_manager.ui_container.GetNGUI<UIPanel>("PanelTerms").gameObject.SetActive(true);
		SetObject();
	}

	public override void DeActivate()
	{
		base.DeActivate();
		entry_manager.ui_container.GetNGUI<UIPanel>("PanelTerms").gameObject.SetActive(false);
	}

	public override void Update()
	{
	}

	/// <summary>
	/// Runs on every Activate and adds the click handlers each time, then resets the agree button
	/// to disabled.
	/// </summary>
	private void SetObject()
	{
		entry_manager.ui_container.GetNGUI<UIButton>("ServiceTerms1/btn_checkbox").onClick.Add(new EventDelegate(delegate
		{
			OnClickCheckBox(0);
		}));
		entry_manager.ui_container.GetNGUI<UIButton>("ServiceTerms1/btn_view").onClick.Add(new EventDelegate(delegate
		{
			OnClickView(0);
		}));
		entry_manager.ui_container.GetNGUI<UIButton>("ServiceTerms2/btn_checkbox").onClick.Add(new EventDelegate(delegate
		{
			OnClickCheckBox(1);
		}));
		entry_manager.ui_container.GetNGUI<UIButton>("ServiceTerms2/btn_view").onClick.Add(new EventDelegate(delegate
		{
			OnClickView(1);
		}));
		entry_manager.ui_container.GetNGUI<UIButton>("ServiceTerms3/btn_checkbox").onClick.Add(new EventDelegate(delegate
		{
			OnClickCheckBox(2);
		}));
		entry_manager.ui_container.GetNGUI<UIButton>("ServiceTerms3/btn_view").onClick.Add(new EventDelegate(delegate
		{
			OnClickView(2);
		}));
		entry_manager.ui_container.GetNGUI<UIButton>("btn_Agree").onClick.Add(new EventDelegate(OnClickAgree));
		entry_manager.ui_container.GetNGUI<UIButton>("btn_All_Select").onClick.Add(new EventDelegate(OnClickAllSelect));
		entry_manager.ui_container.GetNGUI<UILabel>("lbl_title").text = CommonMethod.GetLocalText("IDS_Systme_Terms");
		// Builds paths and keys from the row number, e.g. i = 2 reads "ServiceTerms2/lbl_contents"
		// and sets it to "IDS_ServiceTerms_02"; every view button gets the same "_04" caption.
		for (int i = 1; i <= 3; i++)
		{
			entry_manager.ui_container.GetNGUI<UILabel>("ServiceTerms" + i + "/lbl_contents").text = CommonMethod.GetLocalText("IDS_ServiceTerms_0" + i);
			entry_manager.ui_container.GetNGUI<UILabel>("ServiceTerms" + i + "/btn_view/lbl_button").text = CommonMethod.GetLocalText("IDS_ServiceTerms_04");
		}
		entry_manager.ui_container.GetNGUI<UILabel>("btn_All_Select/lbl_button").text = CommonMethod.GetLocalText("IDS_ServiceTerms_05");
		entry_manager.ui_container.GetNGUI<UILabel>("btn_Agree/lbl_button").text = CommonMethod.GetLocalText("IDS_ServiceTerms_06");
		SetAgreeButton(false);
	}

	/// <summary>
	/// Disabling the UIButton component blocks its clicks; the sprite swap and 0.8 label alpha only
	/// change how it looks.
	/// </summary>
	private void SetAgreeButton(bool isActive)
	{
		if (isActive)
		{
			entry_manager.ui_container.GetNGUI<UIButton>("btn_Agree").enabled = true;
			entry_manager.ui_container.GetNGUI<UIButton>("btn_Agree").normalSprite = "Btn_Frame_02";
			entry_manager.ui_container.GetNGUI<UISprite>("btn_Agree").spriteName = "Btn_Frame_02";
			entry_manager.ui_container.GetNGUI<UILabel>("btn_Agree/lbl_button").color = new Color(1f, 1f, 1f, 1f);
		}
		else
		{
			entry_manager.ui_container.GetNGUI<UIButton>("btn_Agree").enabled = false;
			entry_manager.ui_container.GetNGUI<UIButton>("btn_Agree").normalSprite = "Frame_Bg_04";
			entry_manager.ui_container.GetNGUI<UISprite>("btn_Agree").spriteName = "Frame_Bg_04";
			entry_manager.ui_container.GetNGUI<UILabel>("btn_Agree/lbl_button").color = new Color(1f, 1f, 1f, 0.8f);
		}
	}

	public void OnClickCheckBox(int index)
	{
		// The check icon's active state is the source of truth: it is flipped first and the array
		// copies it, so they cannot drift apart.
		UISprite nGUI = entry_manager.ui_container.GetNGUI<UISprite>("ServiceTerms" + (index + 1) + "/btn_checkbox/spt_checkIcon");
		nGUI.gameObject.SetActive(!nGUI.gameObject.activeSelf);
		IsServiceAgree[index] = nGUI.gameObject.activeSelf;
		// Only rows 0 and 1 can change the agree button; e.g. toggling row 2 while row 0 is
		// unchecked leaves it disabled.
		if (index < 2)
		{
			SetAgreeButton(IsServiceAgree[0] && IsServiceAgree[1]);
		}
	}

	public void OnClickView(int index)
	{
		// The title key comes from index + 1, so index 0 uses "IDS_ServiceTerms_01", the same text
		// as that row's label.
		CommonMethod.CreateEventOpenEvent(ServiceViewUrl[index], CommonMethod.GetLocalText("IDS_ServiceTerms_0" + (index + 1)), -1);
	}

	public void OnClickAgree()
	{
		// Writes the "first" PlayerPrefs key to 1 whatever the push choice is.
		PlayerPrefs.SetInt("first", 1);
		if (IsServiceAgree[2])
		{
			EntryManager.instance.SetPushSetting(EntryManager.PushSetting.Agree);
			CommonMethod.CreateEventOpenTooltip(CommonMethod.GetLocalText("IDS_ServiceTerms_08"));
		}
		else
		{
			EntryManager.instance.SetPushSetting(EntryManager.PushSetting.Disagree);
			CommonMethod.CreateEventOpenTooltip(CommonMethod.GetLocalText("IDS_ServiceTerms_07"));
		}
		// Switching components ends this step, so the push tooltip is the last thing this class
		// shows.
		entry_manager.ChangeComponent(new EntryLoginAOS());
	}

	/// <summary>
	/// Clicks only rows whose icon is hidden, so rows already checked stay checked instead of being
	/// toggled off; the agree button updates through OnClickCheckBox.
	/// </summary>
	public void OnClickAllSelect()
	{
		for (int i = 0; i < 3; i++)
		{
			UISprite nGUI = entry_manager.ui_container.GetNGUI<UISprite>("ServiceTerms" + (i + 1) + "/btn_checkbox/spt_checkIcon");
			if (!nGUI.gameObject.activeSelf)
			{
				OnClickCheckBox(i);
			}
		}
	}
}
