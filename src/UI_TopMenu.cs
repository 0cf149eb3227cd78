using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Top bar singleton: resource labels, per-dungeon entry count and back/lobby navigation. Only one
/// instance is kept in the static field.
/// </summary>
public class UI_TopMenu : MonoBehaviour
{
    public static UI_TopMenu instance = null;
    public GameObject group_back = null; //좌측상단 [뒤로가기]버튼 모음
	public GameObject group_Info = null; //우측상단 자원모음
    
    public UILabel lbGold;
    public UILabel lbEnerge;
    public UILabel lbCrystal;
    public UILabel lbCash;
    public UILabel label_sealstone;
    
    public UI_Gaugebar stamina_guage_bar = null;
    public UILabel    label_stamina = null;
    public UILabel    label_stamina_time = null;

    public delegate void BackMethod();
    public BackMethod backMenu = null;

    public UILabel lbPageName;
    public UISprite sprite_char_icon;

    private static Queue<string> que_back_scene = new Queue<string>();
    private static Dictionary<string, VoidVoidDelegate> dic_back_scene = 
        new Dictionary<string, VoidVoidDelegate>();

    public GameObject object_energe = null;
    public GameObject object_sealstone = null;
	public GameObject object_gamecount = null; 

	//Game Count
	private GameObject CountObj = null;
	private GameObject ChargeObj = null;
	private GameObject TicketImg = null;
    private UILabel GameCountlb = null;

    //게임화폐관련
    private UILabel ChargeValuelb = null;
    private UISprite icon_Charge = null;
    private UILabel lbEnterCount = null;

    private void Awake()
    {
        // A second instance removes only this component and stops here, so instance keeps the
        // first one.
        if(instance != null)
        {
            LogMgr.Log(LogEnum.Default, "UI_TopMenu->Awake()->if(instacne != null)");
            Destroy(this);
            return;
        }

        LogMgr.Log(LogEnum.Default, "UI_TopMenu->Awake()->if(instacne == null)");

        instance = this;

        Transform child = null;
        child = transform.Find("InfoGroup/Group_Energe");
        object_energe = (child != null) ? child.gameObject : null;
        // Called without a null check, so the InfoGroup/Group_Energe child must exist in the
        // prefab.
        object_energe.SetActive(false);

        child = transform.Find("InfoGroup/Group_SealStone");
        object_sealstone = (child != null) ? child.gameObject : null;
        if (object_sealstone != null && object_sealstone.activeSelf)
            object_sealstone.gameObject.SetActive(false);
        child = transform.Find("InfoGroup/Group_SealStone/LabelValue");
        label_sealstone = (child != null) ? child.GetComponent<UILabel>() : null;

		//Game Count
		object_gamecount = transform.Find ("InfoGroup/Group_Count").gameObject;
		if (object_gamecount != null) {
				ChargeObj = object_gamecount.transform.Find("Btn_CountCharge").gameObject;
				CountObj = object_gamecount.transform.Find("Count").gameObject;
				lbEnterCount = object_gamecount.transform.Find("Count/LabelName").GetComponent<UILabel>();
				TicketImg = CountObj.transform.Find("SpriteIcon").gameObject;
				GameCountlb = CountObj.transform.Find("LabelValue").GetComponent<UILabel>();

                ChargeValuelb = ChargeObj.transform.Find("txt_ChargeVAlue").GetComponent<UILabel>();
                icon_Charge = ChargeObj.transform.Find("icon_Charge").GetComponent<UISprite> ();
		}
   }

	/// <summary>
	/// Clears the static reference so callers do not reach a destroyed component.
	/// </summary>
	private void OnDestroy()
	{
		LogMgr.Log(LogEnum.Default, "UI_TopMenu->OnDestroy()");
		if (instance == this)
			instance = null;
	}

    private void SetGoods(int goods_id_, int value_)
    {

    }

	// Use this for initialization
	void Start ()
	{
		UpdateGoods();
        SetCharIcon();

		// The comment says this must run from Start, because this is where the per-scene dungeon
		// information is read.
		InitTopInfo ();//여기서 컨텐츠 없음에 대한 정보를 얻어옴 => 여기에서 안하면 안됨


        // lbEnterCount is assigned only when Group_Count exists in Awake; without it this line
        // dereferences null.
        lbEnterCount.text = CommonMethod.GetLocalText("IDS_SingleIndun_Enter");
    }

    /// <summary>
    /// The name is Enable, not OnEnable, so Unity never calls this on activation; it runs only when
    /// called explicitly.
    /// </summary>
    void Enable()
    {
        UpdateGoods();
        SetCharIcon();
        InitTopInfo();
    }
    
    //------------------------자원 모음--------------------------

	//씬을 로드하면 이 메소드가 호출됨(씬 마다 따로 정의되는 것이 아니고 메소드를 분리해서 사용하고 있음)
	//판단 : 어떤 정보를 기준으로 보이게 하고 보이지 하게 해야 할지를 정한 조건점 
	//Summary : 컨텐츠에 대한 Game화폐 정보 가져오는 곳
	public void InitTopInfo()
	{ 
		// Maps the loaded scene type to a single dungeon type. Any other scene hides the count
		// group completely.
		E_SceneType scene_type = GlobalUtil.GetApplicationLoaded_SceneType ();

		switch(scene_type)
		{
		//단순 자원 정보
		case E_SceneType.ADEVENTURE :
			GameCountSetting(SingleDungeonType.STORY);//  /*Stage를 통한 정보 가져옴*/
			break;

        case E_SceneType.SEALSTONE:
            GameCountSetting(SingleDungeonType.SEALSTONE);
            break;

        case E_SceneType.PERFORM:
			GameCountSetting(SingleDungeonType.DAYDUNGEON);
			break;

		case E_SceneType.INFERNO:
			GameCountSetting(SingleDungeonType.TRIALTOWER);
			break;

		case E_SceneType.MUTU:
			GameCountSetting(SingleDungeonType.HEROCOMBAT);
			break;        

        default :
			{
				if (object_gamecount != null)
					object_gamecount.SetActive(false);
				break;
			}
		}
	}
	
    /// <summary>
    /// Labels are refreshed only after user data has arrived; before that, the old text stays.
    /// </summary>
    public void UpdateGoods()
    {
        if(NetworkData.UserInfo.instance.data != null)
        {
            if(lbGold != null)
                lbGold.text = CommonMethod.GetCommaText(NetworkData.UserInfo.instance.GetGoods(WealthType.Gold));
            if (lbCash != null)
                lbCash.text = CommonMethod.GetCommaText(NetworkData.UserInfo.instance.GetGoods(WealthType.Cash));
            if (lbCrystal != null)
                lbCrystal.text = CommonMethod.GetCommaText(NetworkData.UserInfo.instance.GetGoods(WealthType.Crystal));
        }
    }

    /// <summary>
    /// Both groups are hidden here; the seal stone label is updated but not shown.
    /// </summary>
    public void ChangeEnergeToSealStone()
    {
        if (object_energe == null || object_sealstone == null)
            return;

        object_energe.SetActive(false);
        object_sealstone.SetActive(false);

        if(label_sealstone)
        {
            CharacterStatus CS = NetworkData.UserInfo.instance.GetCurrentCharacterStatus();
            if(CS != null)
            {
                label_sealstone.text = CS.MFragment.ToString();
            }
        }
    }

	#region Textlb return
    public void SetEnerge()
    {
        
    }

    public void SetCash()
    {
		
    }

    public void SetGold()
    {
       
    }
    #endregion
    public void SetCharIcon()
    {
        if(sprite_char_icon !=null )
        {
            // Reads UserInfo.data without the null check that UpdateGoods uses.
            ITableDataResources td = TableManager.instance.tableResources.GetData(NetworkData.UserInfo.instance.data.LeaderCharater);
            if (td != null)
                sprite_char_icon.spriteName = td.spriteName;
        }

    }

    /// <summary>
    /// Every call enqueues the scene even if it is already queued. A delegate replaces any earlier
    /// one stored under the same scene key.
    /// </summary>
    public static void SaveBackScene(string scene_, VoidVoidDelegate _delegate = null)
    {
        que_back_scene.Enqueue(scene_);
        if (_delegate != null)
        {
            if(dic_back_scene.ContainsKey(scene_))
                dic_back_scene.Remove(scene_);
            dic_back_scene.Add(scene_, _delegate);
        }
    }

    /// <summary>
    /// A custom backMenu takes priority; without one, the bar falls back to leaving for the lobby.
    /// </summary>
    public void ExitScene()
    {
        if(backMenu != null)
        {
            backMenu();
        }
        else
        {
            OnClickGotoLobby();
        }
    }

    //============================ 버튼 클릭 이벤트===================================
    public void OnClickGotoLobby()
    {
		// GuildSetting loads the previous lobby scene directly. Every other scene asks the server
		// to leave the dungeon.
		if (UnityEngine.SceneManagement.SceneManager.GetActiveScene ().name.Equals ("GuildSetting")) 
		{
			// Packet processing is locked only when going back to the guild lobby.
			if( GlobalUtil.GetApplicationLoaded_SceneType (NetworkData.UserInfo.instance.beforeLobbyName) == E_SceneType.GUILDLOBBY)
				WorldMap_PacketManager.instance.PacketProcessLock (true);

			//기존 code
			CommonMethod.LoadLevel (NetworkData.UserInfo.instance.beforeLobbyName, false);
		} 
		else {

			//신규 code
			WorldMap_PacketManager.instance.SendPacket(new MMO.Request_Dungeon_Leave(MMO.WorldMap_CM_Protocol.CM_DUNGEON_LEAVE));
		}
    }

    //Gold
    public void OnClick_TopMenu_Gold()
    {
		//만약 던전에 대한 상점창 정보라면 예외상황
		if (WorldMap_PacketManager.instance != null) 
		{
			if (SupportManager.instance != null) 
			{
				SupportManager.instance.AllClose();//서포트 창 모두 닫음
				// Shop tab 5 is used for gold; the green ruby button uses tab 2.
				CommonMethod.showshopcategory = 5;//보여질 카테고리 정보 설정
				SupportManager.instance.OpenShop();//급하게 멀 수가 없어서 바로 오픈으로 설정
			}
		} 
		else 
		{
			//상점으로 인해 발생할 수 있는 예외 처리 | 던전에서 상점으로 간다는 정보를 가지고 있어야 한다
			//던전 중에 상점에 접근한다는 건 예외 상황이며 그 예외 상황에 대한 처리를 하지 않았음
			CommonMethod.CreateEventOpenTooltip (CommonMethod.GetLocalText ("IDS_Dungeon_ShopErr"));
		}
    }

    //GreenRuby
	//소단위가 Cash | 보석 개념 (단부가 Cash)
    public void OnClick_TopMenu_GreenRuby()
    {
		//만약 던전에 대한 상점창 정보라면 예외상황
		if (WorldMap_PacketManager.instance != null) 
		{
			if (SupportManager.instance != null) 
			{
				SupportManager.instance.AllClose();//서포트 창 모두 닫음
				CommonMethod.showshopcategory = 2;//보여질 카테고리 정보 설정
				SupportManager.instance.OpenShop();//다른 탭화면
			}
		} 
		else 
		{
			//상점으로 인해 발생할 수 있는 예외 처리 | 던전에서 상점으로 간다는 정보를 가지고 있어야 한다
			//던전 중에 상점에 접근한다는 건 예외 상황이며 그 예외 상황에 대한 처리를 하지 않았음
			CommonMethod.CreateEventOpenTooltip (CommonMethod.GetLocalText ("IDS_Dungeon_ShopErr"));
		}
    }

    //Helper
    public void OnClick_TopMenu_Helper()
    {
        E_SceneType scene_type = GlobalUtil.GetApplicationLoaded_SceneType();

        switch (scene_type)
        {
            //단순 자원 정보
            case E_SceneType.ADEVENTURE:
                CommonMethod.CallHelper(HelperType.SINGLE_DUNGEON);
                break;

            case E_SceneType.SEALSTONE:
                CommonMethod.CallHelper(HelperType.SEALEDMEMORY_DUNGEON);
                break;

            case E_SceneType.PERFORM:
                CommonMethod.CallHelper(HelperType.DAY_DUNGEON);
                break;

            case E_SceneType.INFERNO:
                CommonMethod.CallHelper(HelperType.TOWER_DUNGEON);
                break;

            case E_SceneType.MUTU:
                CommonMethod.CallHelper(HelperType.PVE_DUNGEON);
                break;

            default:
                break;
        }
    }
    //------------------------------------------------------------------------
    // 상단 층수 정보 설정
    //------------------------------------------------------------------------
    public void SetPageName(string pageNameId)
    {
        if(lbPageName != null)
        {
            lbPageName.text = CommonMethod.GetLocalText(pageNameId);
        }
    }

    /// <summary>
    /// group_back and group_Info must be assigned, because they are not null-checked. Any other
    /// state value changes nothing.
    /// </summary>
    public void ShowTopMenuType(TopMenuState state)
    {
        switch (state)
        {
            case TopMenuState.INFO_MENU:
                group_back.SetActive(false);
                group_Info.SetActive(true);
                break;

            case TopMenuState.BACK_MENU:
                group_back.SetActive(true);
                group_Info.SetActive(false);
                break;

            case TopMenuState.ALL_ENABLE:
                group_back.SetActive(true);
                group_Info.SetActive(true);
                break;

            case TopMenuState.ALL_DISABLE:
                group_back.SetActive(false);
                group_Info.SetActive(false);
                break;
        }
    }
    //------------------------------------------------------------------------
    //재화 종류 별 플레이어 보유 수량 표기
    //------------------------------------------------------------------------
	#region Need Setting Only Icon EA
	//저항티켓은 사용 중이지 않지만 일정 정보를 변경시키는 아이템 정보는 사용중이다.
	//ex) 스토리던전 스태미나 티켓등...
	private void SetTicketInfo(int _item_id, int _value)
	{
		ProductType _type = GameItem.instance.GetItemType_ProductType (_item_id);
		string _path = GameItem.instance.GetIconSpritePath ((int)_type, _item_id);

		if (TicketImg == null)
			return;
		
		UISprite _sp = TicketImg.GetComponent<UISprite> ();
		if (_sp == null)
			return;

		CommonMethod.SetSprite (_sp, _path);

		if (GameCountlb != null)
			GameCountlb.text = _value.ToString ();
	}


	/// <summary>
	/// Without wealth table data, the charge label falls back to "0" and the icon is left as it
	/// was.
	/// </summary>
	private void SetCashInfo(WealthType _type, int _value)
	{
		TableDataWealth _data = TableManager.instance.tableDataWealth.GetData ((int)_type);
		if (_data == null) 
		{
			if (ChargeValuelb != null)
				ChargeValuelb.text = "0";

			return;
		}

		if (icon_Charge != null)
			CommonMethod.SetSprite (icon_Charge, _data.IconImage);

		if (ChargeValuelb != null)
			ChargeValuelb.text = _value.ToString ();
	}
	#endregion


	//기존의 ActiveOFF 조건에서 판단으로 넘김
	public void GameCountSetting(SingleDungeonType _type)
	{
		//스테이스 정보
		TableDataSceneInfo data = GlobalUtil.GetApplicationLoaded_SceneInfo(string.Empty);//data.scene_info_id => 단일 던전에 종속된 테이블이기 때문에 cs(던전)에서 판단해서 쓰도록 한다
		if (data == null) 
		{
			if (object_gamecount != null)
				object_gamecount.SetActive (false);

			return;
		} 


		TableDataSingleDungeon _singledungdata = TableManager.instance.tableDataSingleDungeon.GetData(data.scene_info_id);
		if (_singledungdata == null) 
		{
			if (object_gamecount != null)
				object_gamecount.SetActive (false);

			return;
		} 

		if (object_gamecount != null)
			object_gamecount.SetActive (true);

		int _value = 0;
		_value = NetworkData.UserInfo.instance.GetDungeonPlayCount (_type);

		if (CountObj != null)
			CountObj.SetActive (true);

		if (ChargeObj != null)
			ChargeObj.SetActive (false);

		if (TicketImg != null)
			TicketImg.SetActive (false);

		if (GameCountlb != null)
			GameCountlb.text = _value.ToString ();
	}
}
