/*
 * Plain holders with no behaviour: FriendPopupObj keeps references to the friend popup's widgets,
 * MyFriendData pairs one friend entry's list object, tween, effect and info record, and
 * FriendListItemData stores the fields shown for another player in a list. The array fields are
 * created with fixed lengths, but every slot starts null until something assigns it.
 */
using UnityEngine;

public class FriendPopupObj
{
	public GameObject PopupBody;
	public GameObject MyList;
	public GameObject OtherList;
	public UITable MyListTable;
	public UIGrid WaitListGrid;
	public UIGrid RecommendListGrid;
	public UIGrid SearchListGrid;
	public UILabel FriendCount;
	public UILabel WaitCount;
	public UILabel RecommendTitlelabel;
	public UILabel RecommendRefreshBtnlabel;
	public GameObject FriendNoticeImg;
	public GameObject MyFriendNotice;
	public UIButton FriendFindButton;
	public UIButton FriendRecommendButton;
	public UIInput FriendFindInput;
	public GameObject FriendSubPopup;
	public UILabel SubPopupDescript;
	public UILabel SubPopupTitle;
    public UILabel Gold;
    public UILabel Cash;
    public UILabel Cash2;
	public UIButton[] MainButton = new UIButton[2];
	public UILabel[] MainButtonLabel = new UILabel[2];
	public UIScrollView[] ListScrollView = new UIScrollView[4];
	public UILabel[] Descript = new UILabel[3];
	public UIButton[] SubPopupButton = new UIButton[2];
}

public class MyFriendData
{
	public GameObject ItemObj;
	public bool Open;
	public TweenPosition TwCom;
	public GameObject Eff;
	public FriendSimpleInfo Data;
	public UI_FriendListItem ItemCom;
}

public class FriendListItemData
{
	public string NickName;
	public int CharacterId;		//상대방 캐릭터Id
	public int Level;			//상대방 레벨
	public string GuildName;		//상대방 길드명
	public int GuildMark;			//상대방 길드마크
	public System.DateTime Time;	//친구신청메시지 받은 날짜
    public int IsApply;             //내가 보냈니 잉쟈!?
    /// <summary>
    /// logon and logoffTime are kept as raw unsigned values, with no conversion here.
    /// </summary>
    public uint logon;
    public ulong logoffTime;
}
