/*
 * One row of the friend UI, reused across the MY_LIST, WAIT_LIST, SEARCH_LIST and RECOMMEND_LIST
 * pages through TYPE. UIDataSetting fills the labels and shows or hides buttons for the row's
 * page. The click handlers read the row index from the GameObject name and forward it to
 * SupportManager, and most handlers act only on the page they belong to. IsApply is cached during
 * setup for search and recommend rows and decides whether Apply sends a request or shows a
 * tooltip.
 */
using UnityEngine;

public class UI_FriendListItem : MonoBehaviour 
{
    public UISprite CharacterImg;							//캐릭터 아이콘
	public UILabel Level;									//캐릭터 레벨
	public UILabel NickName;								//캐릭터 이름
	public UISprite GuildMark;								//길드 마크(아이콘)
	public UILabel GuildName;								//길드명

	public UILabel State;									//마지막 접속시간

    //버튼
	public UIButton PartyButton;
    public UIButton ApproveButton;
    public UIButton ApplyButton;
    public UIButton RejectButton;

    /// <summary>
    /// 0 lets Apply send a request, while 1 and 2 show different tooltips instead. It stays 0
    /// unless UIDataSetting runs on a search or recommend page.
    /// </summary>
    private int IsApply = 0;
    private UILabel applyButtonLabel;
    //inspector에서 참조

    public FriendPage TYPE = FriendPage.MAX;
	
	public void ListItemClick()
	{
		if(SupportManager.instance == null)
			return;

		if(TYPE.Equals(FriendPage.MY_LIST))
		{
			// The row object's name is its index in the list, and int.Parse throws if the name is
			// not numeric.
			int idx = int.Parse(transform.name);
			SupportManager.instance.MyFriendListItemClick(idx);
		}
	}
	
	public void PartyButtonClick()
	{
		if(SupportManager.instance == null)
			return;

		if(TYPE.Equals(FriendPage.MY_LIST))
		{
			int idx = int.Parse(transform.name);
			SupportManager.instance.PartyButtonclick(idx);
			// The party button is disabled right after the request and is enabled again only by a
			// later PartyButtonSetting(true).
			PartyButtonSetting(false);
		}
	}
	
	public void PartyButtonSetting(bool value)
	{
		PartyButton.isEnabled = value;
	}
	
	public void SendMassageButtonClick()
	{
		if(SupportManager.instance == null)
			return;

		if(TYPE.Equals(FriendPage.MY_LIST))
		{
			int idx = int.Parse(transform.name);
			SupportManager.instance.SendMassageButtonClick(idx);
		}
	}
	
	public void DeleteButtonClick ()
	{
		if(SupportManager.instance == null)
			return;

		if(TYPE.Equals(FriendPage.MY_LIST))
		{
			int idx = int.Parse(transform.name);
			SupportManager.instance.DeleteFriendButtonClick(idx);
		}
	}
	
	public void InfoButtonClick ()
	{
		if(SupportManager.instance == null)
			return;

		if(TYPE.Equals(FriendPage.MY_LIST))
		{
			int idx = int.Parse(transform.name);
			SupportManager.instance.FriendInfoButtonClick(idx);
		}
	}
	
	public void ApproveButtonClick ()
	{
		if(SupportManager.instance == null)
			return;

		if(TYPE.Equals(FriendPage.WAIT_LIST))
		{
			int idx = int.Parse(transform.name);
			SupportManager.instance.ApproveButtonClick(idx);
		}
	}
	
	public void RejectButtonClick ()
	{
		if(SupportManager.instance == null)
			return;

		if(TYPE.Equals(FriendPage.WAIT_LIST))
		{
			int idx = int.Parse(transform.name);
			SupportManager.instance.RejectButtonClick(idx);
		}
	}

    /// <summary>
    /// Unlike the other handlers, this one is not gated by page; it passes TYPE on to
    /// SupportManager.
    /// </summary>
    public void ApplyButtonClick()
    {
        if (SupportManager.instance == null)
            return;

        int idx = int.Parse(transform.name); //원소의 index

        if (IsApply == 0)
        {
            SupportManager.instance.ApplyButtonClick(idx, TYPE);
        }
        else
        {
            string msg = string.Empty;
            // A value other than 1 or 2 leaves msg empty, and that empty text is still passed to
            // the tooltip.
            if (IsApply == 1)
            {
                msg = CommonMethod.GetLocalText("IDS_Friend_Message_02");
            }
            else if (IsApply == 2)
            {
                msg = CommonMethod.GetLocalText("IDS_Friend_Message_09");
            }
            CommonMethod.CreateEventOpenTooltip(msg);
        }

    }


	
    public void UIDataSetting(FriendListItemData data)
    {
        if (TYPE.Equals(FriendPage.MY_LIST)) {	//myfriend page
		    // These label paths are fixed child paths inside the row prefab.
		    transform.Find("Main/btn_Party/PartybtnLabel").GetComponent<UILabel>().text = CommonMethod.GetLocalText("IDS_Friend_Btn_01");
		    transform.Find("Sub/Buttons/btn_UserInfo/UserInfobtnLabel").GetComponent<UILabel>().text = CommonMethod.GetLocalText("IDS_Guild_Main_ViewDetail");
		    transform.Find("Sub/Buttons/btn_Delete/DeletebtnLabel").GetComponent<UILabel>().text = CommonMethod.GetLocalText("IDS_Mail_Button_005");
		    transform.Find("Sub/Buttons/btn_Mail/MailbtnLabel").GetComponent<UILabel>().text = CommonMethod.GetLocalText("IDS_Mail_Button_001");

		    if(State != null)
		    {
                UILabel lastLogonText = State.GetComponent<UILabel>();
                // A positive logon value means online; otherwise the time elapsed since
                // logoffTime, a Unix time in seconds, is shown.
                if(data.logon > 0)
                {
                    lastLogonText.text = CommonMethod.GetLocalText("Main_Online");
                }
                else
                {
                    // Worked example: 93780 s elapsed gives day = 93780/3600/24 = 1, hour = 26 %
                    // 24 = 2, and min = (93780 % 3600)/60 = 180/60 = 3.
                    System.TimeSpan currTime = System.DateTime.UtcNow - new System.DateTime(1970, 1, 1, 0, 0, 0);
                    double currTimeStamp = currTime.TotalSeconds;
                    int time = (int)(currTimeStamp - data.logoffTime);
                    int day = time / 3600 / 24;
                    int hour = time / 3600 % 24;
                    int min = time %3600 / 60;

                    lastLogonText.text = CommonMethod.GetLocalText("IDS_MAIL2", day.ToString(), hour.ToString(), min.ToString()); 
                }
			    
		    }
	    } else if(TYPE.Equals(FriendPage.WAIT_LIST)) {
		    // Wait-list rows hide Apply and the last-login label and keep only Approve and Reject.
		    if(ApplyButton != null)
                ApplyButton.gameObject.SetActive(false);
		    ApproveButton.transform.Find("ApproveBtnLabel").GetComponent<UILabel>().text = CommonMethod.GetLocalText("IDS_System_Button_Allow");
		    RejectButton.transform.Find("RejectBtnLabel").GetComponent<UILabel>().text = CommonMethod.GetLocalText("IDS_System_Button_Deny");
		    if(State != null)
		    {
			    State.gameObject.SetActive(false);
		    }
	    } else if(TYPE.Equals(FriendPage.SEARCH_LIST) || TYPE.Equals(FriendPage.RECOMMEND_LIST)) {
		    if(ApproveButton != null)
                ApproveButton.gameObject.SetActive(false);
		    if(RejectButton != null)
			    RejectButton.gameObject.SetActive(false);

            // Cached so that ApplyButtonClick can choose between sending and a tooltip without new
            // data.
            IsApply = data.IsApply;
            applyButtonLabel = ApplyButton.transform.Find("ApplyBtnLabel").GetComponent<UILabel>();

            // A value outside 0–2 leaves the button label as the prefab set it.
            if (IsApply == 0)
            {
                applyButtonLabel.text = CommonMethod.GetLocalText("IDS_Friend_Local_05");
            }
            else if (IsApply == 1)
            {
                applyButtonLabel.text = CommonMethod.GetLocalText("IDS_Friend_Local_06");
            }
            else if (IsApply == 2)
			{
				applyButtonLabel.text = CommonMethod.GetLocalText("IDS_Friend_Local_07");
			}
			if(State != null)
			{
				State.gameObject.SetActive(false);
			}
	    }
	
	    if(NickName != null){
		    NickName.text = data.NickName;
	    }
	
	    if(Level != null)
	    {
		    Level.text = (data.Level).ToString();
	    }

        if(GuildMark != null) {
            // With no guild name the mark is hidden. Otherwise the mark id is looked up in the
            // guild flag table, and a missing row keeps the current sprite.
            if(string.IsNullOrEmpty(data.GuildName)) {
                if(GuildMark.gameObject.activeSelf)
                    GuildMark.gameObject.SetActive(false);
            } else {
                // mark setting
                TableDataGuildFlag table = TableManager.instance.tableDataGuildFlag.GetData(data.GuildMark);
                if(table != null)
                    GuildMark.spriteName = table.sprite_name;
            }
        }

        // The label is only hidden here; this method never sets its text or shows it again.
        if(GuildName != null && string.IsNullOrEmpty(data.GuildName)) {
            if(GuildName.gameObject.activeSelf)
                GuildName.gameObject.SetActive(false);
        }

        if (CharacterImg != null)
        {
            // Four known character ids map to face sprites; any other id keeps the sprite the row
            // already had.
            if (data.CharacterId == 10101001)
            {
                CharacterImg.spriteName = "outgame_character_face_01";
            }
            else if (data.CharacterId == 10103001)
            {
                CharacterImg.spriteName = "outgame_character_face_02";
            }
            else if (data.CharacterId == 10102001)
            {
                CharacterImg.spriteName = "outgame_character_face_03";
            }
            else if (data.CharacterId == 10104001)
            {
                CharacterImg.spriteName = "outgame_character_face_04";
            }
        }
    }
}
