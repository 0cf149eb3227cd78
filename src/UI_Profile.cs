/*
 * Fills a profile panel's nickname, guild, level and portrait from user and guild data when it
 * starts, and hides the party host marker. Awake publishes the instance so other code can call the
 * setters later, such as Display_PartyHost.
 */
using MMO;
using UnityEngine;

public class UI_Profile : MonoBehaviour
{
	public static UI_Profile instance;

	public UILabel lbNickName;

	public UILabel lbGuildName;

	public UILabel lbUserLevel;

	public UISprite spt_face;

	public UISprite spt_host;

	private void Awake()
	{
		UI_Profile.instance = this;
	}

	private void Start()
	{
		this.InitProfile();
	}

	private void Update()
	{
	}

	public void InitProfile()
	{
		this.SetNickName(NetworkData.UserInfo.instance.data.NickName);
		this.SetGuildName(GuildData.GuildName());
		this.SetUserLevel(NetworkData.UserInfo.instance.Character.Level);
		this.SetCharacterPicture(NetworkData.UserInfo.instance.data.LeaderCharater);
		this.spt_host.gameObject.SetActive(false);
	}

	public void SetCharacterPicture(int characterIndex)
	{
		ITableDataResources data = TableManager.instance.tableResources.GetData(characterIndex);
		// With no resource row for the index, the previously shown sprite stays.
		if (data == null)
		{
			return;
		}
		this.spt_face.spriteName = data.spriteName;
	}

	public void SetNickName(string name)
	{
		this.lbNickName.text = name;
	}

	public void SetGuildName(string name)
	{
		this.lbGuildName.text = name;
	}

	public void SetUserLevel(int lv)
	{
		// A level of 12 is shown as "12.".
		this.lbUserLevel.text = lv.ToString() + ".";
	}

	public void Display_PartyHost(bool _visible)
	{
		if (this.spt_host == null)
		{
			return;
		}
		this.spt_host.gameObject.SetActive(_visible);
	}
}
