/*
 * Shows a compact popup for another player, with name, level and portrait, plus buttons to invite
 * to a party, send a friend request or request hero info. Awake publishes the singleton and hides
 * the object, so Start's label localization waits until the first open. OpenWindow looks the
 * player up through WorldMap_FieldManager when it exists, otherwise through WorldMapLobby. It
 * refuses to open in support mode or for the local player, and registers the popup with
 * SupportManager using CloseEvent as the callback. It stores the object ID and name that the
 * button handlers later use. The party-invite button is dimmed and its collider disabled unless
 * the viewer has no party or hosts it.
 */
using UnityEngine;
using MMO;

public class UI_PlayerInfo_Simple : MonoBehaviour
{
	/// <summary>
	/// Set in Awake and cleared in OnDestroy; other code reaches the window through it.
	/// </summary>
	public static UI_PlayerInfo_Simple	instance		= null;
	private BUTTONSTATE					state			= BUTTONSTATE.ACTIVE;
	/// <summary>
	/// Indexed by BUTTONSTATE, so entry 0 is the ACTIVE look and entry 1 the DIM look;
	/// partyButtonSprite uses the same order.
	/// </summary>
	private Color[]						buttonColor		= new Color[]
															{
																new Color( 0.827451f, 0.8980392f, 1f ),
																new Color( 0.60784316f, 0.60784316f, 0.60784316f )
															};
	private string[]					partyButtonSprite	= new string[]
															{
																"btn_party_01",
																"btn_party_01_dim"
															};

	/// <summary>
	/// Written by OpenWindow and read by OnClickPartyJoin as the invite target.
	/// </summary>
	private uint	currentPlayerObjectID;
	private string	userName;

	#region Enum
	private enum BUTTONSTATE
	{
		ACTIVE,
		DIM,
	}
	#endregion

	#region Properties
	public bool		isOpen	{ get; private set; }
	#endregion

	#region Unity Function
	private void	Awake()
	{
		instance	= this;
		// Because the object starts inactive, Start runs only when OpenWindow first activates it.
		gameObject.SetActive( false );
	}
	
	private void	Start()
	{
		UILabel		lblJoinParty	= CommonMethod.GetUILabel( transform, "btn_JoinParty/lbl_Name" );
		UILabel		lblRequestFriend= CommonMethod.GetUILabel( transform, "btn_AddFriend/lbl_Name" );
		UILabel		lblUserInfo		= CommonMethod.GetUILabel( transform, "btn_UserInfo/lbl_Name" );
		
		lblJoinParty.text		= CommonMethod.GetLocalText( "IDS_MMO_Btn_Invite" );
		lblRequestFriend.text	= CommonMethod.GetLocalText( "IDS_System_Chat_Title_010" );
		lblUserInfo.text		= CommonMethod.GetLocalText( "IDS_Userinfo_Title" );
	}

	private void	OnDestroy()
	{
		instance	= null;
	}

	#endregion 
    
	#region Public Method
	public void		OpenWindow( uint _objectID )
	{
		if( SupportManager.instance != null && SupportManager.instance.IsSupport() == true )
		{
			return;
		}

		if( CheckLocalPlayer( _objectID ) == true )		// 본인인 경우 ui를 열지 않는다.
		{
			return;
		}

		// Stored and userName cleared before the lookups, so an early return below still leaves
		// this ID set and the name empty.
		currentPlayerObjectID	= _objectID;

		UISprite				splFace		= CommonMethod.GetUISprite( transform, "Face/spt_Face" );
		UILabel					lblName		= CommonMethod.GetUILabel( transform, "lbl_Name" );
		UILabel					lblLevel	= CommonMethod.GetUILabel( transform, "Face/lbl_level" );

		// If neither world manager exists, the window still opens, showing an empty name, level 0
		// and the portrait lookup for ID 0.
		userName					= string.Empty;
		int						level		= 0;
		int						characterID	= 0;

		// The field manager takes precedence; the lobby is consulted only when no field manager
		// exists.
		if( WorldMap_FieldManager.instance != null )
		{
			WorldMap_PC_Controller	playerController	= WorldMap_FieldManager.instance.GetPlayerController( _objectID );

			if( playerController == null )
			{
				return;
			}

			userName				= playerController.nickName;
			level					= playerController.level;
			characterID				= playerController.unitData.unitId;
		}
		else if( WorldMapLobby.instance != null )
		{
			WorldMap_PC_LobbyController	playerController	= WorldMapLobby.instance.GetPlayerInfo( _objectID );

			if( playerController == null )
			{
				return;
			}

			userName				= playerController.nickName;
			level					= playerController.level;
			characterID				= playerController.characterID;
		}

		// Registers with SupportManager's popup handling; CloseEvent is what it calls back.
		SupportManager.instance.OpenUIPopup( UI_POPUP_STATE.PLAYERINFO_SIMPLE, new EventDelegate( CloseEvent ), null );

		isOpen						= true;
		gameObject.SetActive( true );

		lblName.text				= userName;
		lblLevel.text				= level.ToString();

		ITableDataResources	resourceTableData	= TableManager.instance.tableResources.GetData( characterID );

		if( resourceTableData != null )
		{
			splFace.spriteName		= resourceTableData.spriteName;
		}
		else
		{
			LogMgr.LogWarning( LogEnum.Default, "[UI_Party_mmo : HostToJoinMemeber] Not Found Table Data. ID = {0}", characterID );
		}

		// Defaults to host, so the invite button stays enabled when there is no party or the party
		// has no members.
		bool	isHost				= true;

		if( UI_Party_mmo.instance != null && UI_Party_mmo.instance.state != PARTY_STATE.NONE && UI_Party_mmo.instance.GetPartyMemberCount() > 0 )
		{
			// 파티 가입된 상태
			isHost					= UI_Party_mmo.instance.IsHost();
		}

		EnablePartyJoin( isHost );
	}

	/// <summary>
	/// Called separately from OpenWindow; does nothing if the power label is missing.
	/// </summary>
	public void		SetPower( int _power )
	{
		UILabel		lblPower	= CommonMethod.GetUILabel( transform, "lbl_Power" );

		if( lblPower != null )
		{
			lblPower.text		= CommonMethod.GetLocalText( "IDS_Status_Power" ) + " : " + _power.ToString();
		}
	}

	/// <summary>
	/// Hides the window, notifies UI_WorldMap, then closes UI 0 through SupportManager.
	/// </summary>
	private void	CloseWindow()
	{
		isOpen						= false;
		gameObject.SetActive( false );

		UI_WorldMap.instance.ClosePlayerInfo_Simple();

		SupportManager.instance.CloseUI( 0 );
	}

	/// <summary>
	/// Callback passed to SupportManager in OpenWindow; it only forwards to UI_WorldMap and changes
	/// neither isOpen nor the active state.
	/// </summary>
	private void	CloseEvent()
	{
		UI_WorldMap.instance.ClosePlayerInfo_Simple();
	}
	#endregion

	#region Private Method
	/// <summary>
	/// Uses the same field-first precedence as OpenWindow; in the field it returns false when no
	/// local controller exists.
	/// </summary>
	private bool	CheckLocalPlayer( uint _objectID )
	{
		if( WorldMap_FieldManager.instance != null )
		{
			WorldMap_PC_Controller	localPlayer	= WorldMap_FieldManager.instance.GetLocalPlayerController();

			if( localPlayer != null && _objectID == localPlayer.objectID )
			{
				return	true;
			}
		}
		else if( WorldMapLobby.instance != null )
		{
			uint	localObjectID	= WorldMapLobby.instance.GetLocalPlayerObjectID();

			if( _objectID == localObjectID )
			{
				return	true;
			}
		}

		return	false;
	}

	private void	EnablePartyJoin( bool _isHost )
	{
		UISprite	partySpt	= CommonMethod.GetUISprite( transform, "btn_JoinParty" );
		UILabel		partyLabel	= CommonMethod.GetUILabel( transform, "btn_JoinParty/lbl_Name" );
		
		// A host gets index 0 (btn_party_01 and the first colour) with the collider on; anyone
		// else gets index 1 with the collider off, so clicks are ignored.
		int			index		= ( _isHost == true ) ? (int)BUTTONSTATE.ACTIVE : (int)BUTTONSTATE.DIM;

		partySpt.spriteName		= partyButtonSprite[ index ];
		partyLabel.color		= buttonColor[ index ];

		BoxCollider	boxCollider	= partySpt.GetComponent< BoxCollider >();
		boxCollider.enabled		= _isHost;
	}
	#endregion

	#region Button Event
	public void	OnClickPartyJoin()
	{
		// Chooses the protocol only by whether WorldMapLobby exists: without a lobby it sends
		// CM_PARTY_LOC_INVITE, otherwise CM_LOBBY_PARTY_LOC_INVITE.
		WorldMap_CM_Protocol	protocol	= ( WorldMapLobby.instance == null ) ?
												WorldMap_CM_Protocol.CM_PARTY_LOC_INVITE            :
												WorldMap_CM_Protocol.CM_LOBBY_PARTY_LOC_INVITE;
		WorldMap_PacketManager.instance.SendPacket( new Request_Party_Invite_InServer( protocol, currentPlayerObjectID ) );
		// The player name is passed as the format argument of the localized invite notice.
		CommonMethod.CreateEventOpenSystemNotice( CommonMethod.GetLocalText( "IDS_Party_Invite", userName ) );

		CloseWindow();
	}
	
	public void	OnClickAddFriend()
	{
		SupportManager.instance.ApplyFriend( userName );

		CloseWindow();
	}
	
	/// <summary>
	/// Requests the other hero's info by name and leaves this window open, unlike the invite and
	/// friend buttons.
	/// </summary>
	public void	OnClickUserInfo()
	{
		if( WorldMap_PacketManager.instance != null )
		{
			WorldMap_PacketManager.instance.SendPacket( new Request_HeroOtherHeroInfo( WorldMap_CM_Protocol.CM_HERO_OTHER_HERO_INFO, userName, 0 ) );
		}
	}

	public void	OnClickClose()
	{
		CloseWindow();
	}
	#endregion
}
