/*
 * Shows and hides a party-matching alarm panel with a localized message. The message is either a
 * generic party-search text or a per-dungeon text looked up by dungeon id in the raid localize
 * table. The dungeon variant can set a lock flag that keeps the panel visible. While that flag is
 * set, hide requests from either DisplayAlarm variant are ignored until a dungeon hide call passes
 * _lockHold again.
 */
using UnityEngine;

public class UI_PartyAlarm_mmo : MonoBehaviour
{
	/// <summary>
	/// Assigned in Awake, so the most recently awakened instance is the one reachable through this
	/// static field.
	/// </summary>
	public static UI_PartyAlarm_mmo instance;

	public GameObject	obj_partyalarm_mmo;

	public UILabel		lb_message;

	private bool isInit;
	private bool isLock;

	#region Unity_Standard_Function

	void Awake()
	{
		instance = this;

		if( !isInit )
			InitObjectLink();

		// Starts hidden, and Activate is the path that turns it on again.
		obj_partyalarm_mmo.SetActive( false );
	}

	#endregion //Unity_Standard_Function

	#region Public_Function

	public void DisplayAlarm( bool bDisplay )
	{
		if( bDisplay )
		{
			Activate();

			SetMessage( CommonMethod.GetLocalText("IDS_MMO_Msg_SearchingParty") );
		}
		else
		{
			Deactivate();
		}
	}

	public void DisplayAlarm_Dungeon( bool bDisplay, int _dungeonId = 0, bool _lockHold = false )
	{
		if( bDisplay )
		{
			Activate();

			// When no row exists for the id, the label keeps whatever text it last held.
			TableDataWorld_BossRaidLocalize raidLocal = TableManager.instance.tableDataWorldRaidLocal.GetData( _dungeonId );
			if( raidLocal != null  )
			{
				SetMessage( CommonMethod.GetLocalText( raidLocal.party_login_wait ) );
			}

			// The lock is only taken when the caller asks for it, so plain dungeon shows can still
			// be hidden normally.
			if( _lockHold )
				isLock = true;
		}
		else
		{
			// The lock is released before Deactivate so the hide below actually happens. Without
			// _lockHold a locked panel stays up, but the dungeon tooltip is still shown.
			if( _lockHold )
				isLock = false;

			Deactivate();			
			UI_DungeonManager.instance.ShowDungeonDescTooltip( _dungeonId );
		}
	}

	private void InitObjectLink()
	{
		if( lb_message == null )	// 연결이 안되어 있으면
		{
			Transform findObj = transform.Find("Info/txt_Matching");	// 이름을 통해 검색
			if( findObj != null )							// 이름을 통해 연결에 성공했으면
			{
				lb_message = findObj.GetComponent<UILabel>();	// 정보를 설정해준다.
			}
		}
		// Marked done even when the search fails, so the lookup runs once and SetMessage then just
		// skips writing text.
		isInit = true;
	}

	private void Activate()
	{
		if( !isInit )
			InitObjectLink();
		
		obj_partyalarm_mmo.SetActive( true );
	}

	private void Deactivate()
	{
		if( isLock )
			return;		

		obj_partyalarm_mmo.SetActive( false );
	}

	private void SetMessage( string _text )
	{
		if( lb_message != null )
		{
			lb_message.text = _text;
		}
	}

	#endregion //Public_Function
}
