/*
 * Drives an NPC's quest mark and proximity reactions from its sphere trigger. When the local
 * player enters, it asks QuestGuideManager for the NPC's available quest and shows a reward or
 * suggest mark through the NPC_LobbyQuestMark on the QuestMark child. It also fills the world
 * quest alarm and, based on the NPC's job in the table data, shows a reaction, sets up
 * SupportManager and starts an alarm message; leaving undoes the job part and closes the
 * conversation UI. UpdateNew_Alarm reruns the quest part without a trigger, testing the player's
 * position against the collider bounds. SetData_ID should come first, since every lookup uses
 * npcID.
 */
using UnityEngine;

public class NPC_LobbyController : MonoBehaviour 
{
	/// <summary>
	/// Key into both the quest guide and the NPC player table; it stays 0 until SetData_ID sets it.
	/// </summary>
	public int npcID
	{
		get;
		set;
	}

	protected Animator animator;

	private SphereCollider reactionCollider;
	
	// 닉네임 Label
	protected Transform nickNameT;
	public Transform questMarkT;
	protected GameObject nickNameLabel;
	private string nickName;

	protected NPC_LobbyQuestMark questMark;

	public bool isConversation
	{
		get;
		set;
	}

	/// <summary>
	/// Used with CompareTag, which is case-sensitive, on enter; OnTriggerExit instead lowercases
	/// the tag and compares it with "player".
	/// </summary>
	private string playerTag="Player";

	public virtual void Awake()
	{
		animator = GetComponent<Animator>();

		isConversation = false;

		reactionCollider = GetComponent<SphereCollider>();
		nickNameT = transform.Find("NickName");
		
		// Transform.Find with a bare name only searches direct children, so a missing QuestMark
		// child makes the next line throw. A child without NPC_LobbyQuestMark leaves questMark
		// null, which the methods that use it check.
		questMarkT = transform.Find("QuestMark");
		questMark = questMarkT.GetComponent<NPC_LobbyQuestMark>();
	}
	
	public virtual void Start()
	{
		Transform bone = transform.Find("root_bone");

		if (bone != null) {
			bone.gameObject.SetActive(false);
		}
	}
	
	public void Destroy()
	{
		// Inside this method, Destroy with an argument binds to UnityEngine.Object.Destroy, not to
		// this parameterless method, so there is no recursion.
		Destroy(nickNameLabel.gameObject);
	}
	
	private bool IsInColliderBound (Vector3 _pos )
	{
		// bounds is the axis-aligned box around the sphere, so points in the box corners outside
		// the sphere still count as inside. With no collider the answer is false.
		if (reactionCollider != null) {
			if (reactionCollider.bounds.Contains (_pos)) {
				return true;
			}
		}

		return false;
	}

	private void OnTriggerEnter(Collider col)
	{
		if( ! col.gameObject.CompareTag(playerTag) )
		{
			return;
		}

		// Without a quest manager nothing happens, including the job reaction further down.
		if (QuestGuideManager.instance == null) {
			return;
		}

		E_SceneType sceneType = GlobalUtil.GetApplicationLoaded_SceneType();
		// Each scene kind looks for a different player component. A return inside a case leaves
		// the whole method, so a remote player or a collider without the component also skips the
		// job reaction. Scene kinds not listed fall through to the job reaction for any
		// Player-tagged collider.
		switch(sceneType)
		{
		case E_SceneType.PRIVATELOBBY:
		{
            PC_LobbyController mainPlayer = col.gameObject.GetComponent<PC_LobbyController>();
            if (mainPlayer == null) {
				return;		
			}

			// A completed quest shows the reward mark; otherwise the suggest mark, which
			// Visible_Mark_New may still withhold depending on quest type. The alarm slot receives
			// this NPC; only the lobby scenes pass the player's characterID, and the others pass
			// 0.
			QuestInfo qInfo = QuestGuideManager.instance.NPCPossible_QuestID (npcID);
			if (qInfo != null) 
			{
				if( qInfo.Complete )
				{
					Visible_Mark_New ( NPC_STATUS.QUEST_REWARD );
				}
				else
				{
					Visible_Mark_New ( NPC_STATUS.QUEST_SUGGEST, qInfo );
				}
				if( qInfo != null )
				{
					UI_WorldQuest_Alarm.instance.SetSlotData( qInfo , QuestType.MMO , this , 0 );							
				}
			} else {
				LogMgr.LogWarning (LogEnum.Default, "[NPC Trigger] 가능한 퀘스트가 없습니다!!!");
			}
		}
			break;

		case E_SceneType.LOBBY:
		case E_SceneType.GUILDLOBBY:
		case E_SceneType.BASE:
		{
            WorldMap_PC_LobbyController localPlayer = col.gameObject.GetComponent<WorldMap_PC_LobbyController>();
            // Only the avatar with localUser set reacts; other avatars in the lobby are ignored.
            if (localPlayer == null || (! localPlayer.localUser) ) {
				return;		
			}
			
			QuestInfo qInfo = QuestGuideManager.instance.NPCPossible_QuestID (npcID);
			if (qInfo != null) 
			{
				if( qInfo.Complete )
				{
					Visible_Mark_New ( NPC_STATUS.QUEST_REWARD );
				}
				else
				{
					Visible_Mark_New ( NPC_STATUS.QUEST_SUGGEST, qInfo );
				}
				if( qInfo != null )
				{
					UI_WorldQuest_Alarm.instance.SetSlotData( qInfo , QuestType.MMO , this , localPlayer.characterID );
				}
			} else 
			{
				LogMgr.LogWarning (LogEnum.Default, "[NPC Trigger] 가능한 퀘스트가 없습니다!!!");
			}
		}
			break;

		case E_SceneType.FIELD:
			{
			WorldMap_PC_Controller localPlayer = col.gameObject.GetComponent<WorldMap_PC_Controller>();
			if (localPlayer == null || (!localPlayer.IsLocalPlayer()) ) {
					return;		
				}
			
				QuestInfo qInfo = QuestGuideManager.instance.NPCPossible_QuestID (npcID);
				if (qInfo != null) 
				{
				if( qInfo.Complete )
				{
					Visible_Mark_New ( NPC_STATUS.QUEST_REWARD );
				}
				else
				{
					Visible_Mark_New ( NPC_STATUS.QUEST_SUGGEST, qInfo );
				}
				if( qInfo != null )
				{
					UI_WorldQuest_Alarm.instance.SetSlotData( qInfo , QuestType.MMO , this , 0 );
						}
					} else 
				{
					LogMgr.LogWarning (LogEnum.Default, "[NPC Trigger] 가능한 퀘스트가 없습니다!!!");
				}
			}
			break;
		}

		// Job codes 1, 3 and 4 each show a reaction at the quest mark's position, and all three
		// start a timed alarm message. Codes 1 and 3 also pass npcID to SupportManager. Any other
		// job, or no table row, adds nothing.
		TableDataNPCPlayer npcPlayerData = TableManager.instance.tableDataNPCPlayer.GetData(npcID);

		if (npcPlayerData != null) {
			switch (npcPlayerData.job) {
			case 1:
				Visible_NPCReaction (true, NPC_REACTION.MAKEITEM, questMarkT.position);

				// Make NPC Setting
				if (SupportManager.instance != null) {
					SupportManager.instance.SetMakeNPCSetting(npcID);
				}

				// NPC 알람 메세지 : Make
				if (AlarmMessageManager.instance != null) {
					AlarmMessageManager.instance.Start_Alarm(eAlarmGroup.ALARM_NPC_SMITH, eDialogType.ONLY_TIME);
				}
				break;

			case 3:
				Visible_NPCReaction (true, NPC_REACTION.BOSSINFO, questMarkT.position);

				// BossInfo NPC Setting
				if (SupportManager.instance != null) {
					SupportManager.instance.SetBossInfoNPCSetting (npcID);
				}

				if (AlarmMessageManager.instance != null) {
					AlarmMessageManager.instance.Start_Alarm(eAlarmGroup.ALARM_NPC_BOSSINFO, eDialogType.ONLY_TIME);
				}
				break;
			case 4:
				Visible_NPCReaction (true, NPC_REACTION.STORAGE, questMarkT.position);

				if (AlarmMessageManager.instance != null) {
					AlarmMessageManager.instance.Start_Alarm(eAlarmGroup.ALARM_NPC_STORAGE, eDialogType.ONLY_TIME);
				}
				break;
            }
		}
	}
	
	private void OnTriggerExit(Collider col)
	{
		// Applies the same per-scene player checks as OnTriggerEnter; a player that passes them
		// closes the conversation popup and hides the quest alarm.
		if (col.tag.ToLower() == "player") 
		{
			E_SceneType sceneType = GlobalUtil.GetApplicationLoaded_SceneType();
			switch(sceneType)
			{
			case E_SceneType.PRIVATELOBBY:
			{
                PC_LobbyController mainPlayer = col.gameObject.GetComponent<PC_LobbyController>();
                if (mainPlayer == null) {
					return;		
				}
				CommonMethod.CreateEventClosePopupConversation();
				UI_WorldQuest_Alarm.instance.Visible (false, true);
				LogMgr.LogWarning (LogEnum.Default, "[NPC Trigger] Exit~~");
			}
				break;

			case E_SceneType.LOBBY:
			case E_SceneType.GUILDLOBBY:
			case E_SceneType.BASE:
			{
                WorldMap_PC_LobbyController localPlayer = col.gameObject.GetComponent<WorldMap_PC_LobbyController>();
                if (localPlayer == null || (! localPlayer.localUser) ) {
					return;		
				}

				CommonMethod.CreateEventClosePopupConversation();
				UI_WorldQuest_Alarm.instance.Visible (false, true);
				LogMgr.LogWarning (LogEnum.Default, "[NPC Trigger] Exit~~");
			}
				break;
			case E_SceneType.FIELD:
				{
					WorldMap_PC_Controller localPlayer = col.gameObject.GetComponent<WorldMap_PC_Controller>();
                    if (localPlayer == null || (!localPlayer.IsLocalPlayer()) ) {
						return;		
					}

					CommonMethod.CreateEventClosePopupConversation();
					UI_WorldQuest_Alarm.instance.Visible (false, true);
					LogMgr.LogWarning (LogEnum.Default, "[NPC Trigger] Exit~~");
				}
				break;
			}

			// Reverses the entry reaction for the same job codes: it hides the reaction, resets
			// the SupportManager setting by passing 0 in place of the NPC ID, and stops that job's
			// alarm group.
			TableDataNPCPlayer npcPlayerData = TableManager.instance.tableDataNPCPlayer.GetData(npcID);

			if (npcPlayerData != null) {
				switch (npcPlayerData.job) {
				case 1:
						Visible_NPCReaction(false, NPC_REACTION.MAKEITEM, questMarkT.position);
						// Make NPC Setting
						if (SupportManager.instance != null) {
							SupportManager.instance.SetMakeNPCSetting(0);
						}
					// NPC 알람 메세지 : Make
					if (AlarmMessageManager.instance != null) {
						AlarmMessageManager.instance.Stop_NPC_Alarm (eAlarmGroup.ALARM_NPC_SMITH);
					}
					break;

			case 3:
				Visible_NPCReaction( false, NPC_REACTION.BOSSINFO, questMarkT.position);

					// BossInfo NPC Setting
					if (SupportManager.instance != null) {
						SupportManager.instance.SetBossInfoNPCSetting (0);
					}

					if (AlarmMessageManager.instance != null) {
						AlarmMessageManager.instance.Stop_NPC_Alarm(eAlarmGroup.ALARM_NPC_BOSSINFO);
					}
					break;
				case 4:
					Visible_NPCReaction(false, NPC_REACTION.STORAGE, questMarkT.position);

					if (AlarmMessageManager.instance != null) {
						AlarmMessageManager.instance.Stop_NPC_Alarm(eAlarmGroup.ALARM_NPC_STORAGE);
					}
					break;
                }
			}
		}
	}

	/// <summary>
	/// Recomputes this NPC's mark for the current local player without a trigger event. If the
	/// player stands inside the collider bounds, the alarm slot gets this NPC as on entry;
	/// otherwise it gets null. With no available quest the mark is reset to NONE.
	/// </summary>
	public void UpdateNew_Alarm ()
	{
		if (QuestGuideManager.instance == null) {
			return;
		}

		E_SceneType sceneType = GlobalUtil.GetApplicationLoaded_SceneType();
		switch(sceneType)
		{
		case E_SceneType.PRIVATELOBBY:
		{
			if( Lobby.instance != null )
			{
				PC_LobbyController mainPlayer = Lobby.instance.GetPCController();
				if( mainPlayer == null) {
					return;		
				}
				
				QuestInfo qInfo = QuestGuideManager.instance.NPCPossible_QuestID (npcID);
				if (qInfo != null)
				{
					if( qInfo.Complete )
					{
						Visible_Mark_New ( NPC_STATUS.QUEST_REWARD );
					}
					else
					{
						Visible_Mark_New ( NPC_STATUS.QUEST_SUGGEST, qInfo );
					}
					
					if( IsInColliderBound( mainPlayer.transform.position ) )
					{
						UI_WorldQuest_Alarm.instance.SetSlotData( qInfo , QuestType.MMO , this , 0 );
					}
					else
					{
						UI_WorldQuest_Alarm.instance.SetSlotData( qInfo , QuestType.MMO , null , 0 );
					}
				} else
				{
					Visible_Mark_New ( NPC_STATUS.NONE );
					LogMgr.LogWarning (LogEnum.Default, "[NPC Trigger] 가능한 퀘스트가 없습니다!!!");
				}
			}
		}
			break;
			
		case E_SceneType.LOBBY:
		// GUILDLOBBY is handled the same way as in the trigger handlers.
		case E_SceneType.GUILDLOBBY:
		case E_SceneType.BASE:
		{
			WorldMap_PC_LobbyController localPlayer = WorldMapLobby.instance.GetLocalPlayerController();
			if( localPlayer != null )
			{
				QuestInfo qInfo = QuestGuideManager.instance.NPCPossible_QuestID (npcID);
				if (qInfo != null) 
				{
					if( qInfo.Complete )
					{
						Visible_Mark_New ( NPC_STATUS.QUEST_REWARD );
					}
					else
					{
						Visible_Mark_New ( NPC_STATUS.QUEST_SUGGEST, qInfo );
					}
					
					if( IsInColliderBound( localPlayer.transform.position ) )
					{
						UI_WorldQuest_Alarm.instance.SetSlotData( qInfo , QuestType.MMO , this , localPlayer.characterID );
					}
					else
					{
						UI_WorldQuest_Alarm.instance.SetSlotData( qInfo , QuestType.MMO , null , localPlayer.characterID );
					}
				} else 
				{
					// Unlike the private lobby branch, this branch also hides the NPC alarm.
					Visible_Mark_New ( NPC_STATUS.NONE );
					Visible_NPCAlarm (false);
					LogMgr.LogWarning (LogEnum.Default, "[NPC Trigger] 가능한 퀘스트가 없습니다!!!");
				}
			}
		}
			break;
		case E_SceneType.FIELD:
		{
			WorldMap_PC_Controller localPlayer = WorldMap_FieldManager.instance.GetLocalPlayerController();
			if( localPlayer != null )
			{
				QuestInfo qInfo = QuestGuideManager.instance.NPCPossible_QuestID (npcID);

				if (qInfo != null) 
				{
					if( qInfo.Complete )
					{
						Visible_Mark_New ( NPC_STATUS.QUEST_REWARD );
					}
					else
					{
						Visible_Mark_New ( NPC_STATUS.QUEST_SUGGEST, qInfo );
					}

					if( IsInColliderBound( localPlayer.transform.position ) )
					{
						UI_WorldQuest_Alarm.instance.SetSlotData( qInfo , QuestType.MMO , this , 0 );
					}
					else
					{
						UI_WorldQuest_Alarm.instance.SetSlotData( qInfo , QuestType.MMO , null , 0 );
					}
				} else 
				{
					Visible_Mark_New ( NPC_STATUS.NONE );
					Visible_NPCAlarm (false);
					LogMgr.LogWarning (LogEnum.Default, "[NPC Trigger] 가능한 퀘스트가 없습니다!!!");
				}
			}
		}
			break;
		}
	}

	public void UpdateNewFirst_Alarm ()
	{
		UpdateNew_Alarm ();
	}
	
	public void CameraSwitch(bool bNPC) {
	}

	public void SetData_ID (int _npcID )
	{
		npcID = _npcID;

		if (questMark != null) {
			questMark.SetData_ID ( npcID );
		}
	}


	public void Visible_Mark_New ( NPC_STATUS _eNpcStatus, QuestInfo _qInfo = null )
	{
		if (questMark != null) {

			// NPC_STATUS values other than the three cases below are ignored.
			switch( _eNpcStatus )
			{
			case NPC_STATUS.QUEST_REWARD:
			{
				questMark.Visible_Mark ( _eNpcStatus );
			} break;

			case NPC_STATUS.QUEST_SUGGEST:
			{
				// A suggest mark for a quest with MMO data appears only when questType is 4 or 5.
				// For other types, for example 2, no call is made and the previous mark stays.
				// Without quest or MMO data the mark is shown unconditionally.
				if( _qInfo != null && _qInfo.QuestMMO != null )
				{
					if (_qInfo.QuestMMO.questType == 4 || _qInfo.QuestMMO.questType == 5)
					{
						questMark.Visible_Mark(_eNpcStatus);
					}
				}
				else
				{
					questMark.Visible_Mark ( _eNpcStatus );
				}
			} break;

			case NPC_STATUS.NONE:
			{
				questMark.Visible_Mark ( _eNpcStatus );
			} break;
			}
		}
	}

	public void Visible_NPCAlarm (bool _visible )
	{
		if (questMark != null) {
			questMark.Visible_NPCAlarm ( _visible );
		}
	}

	public void Visible_NPCReaction( bool _visible, NPC_REACTION _eReaction, Vector3 _questMark_Pos)
	{
		if (questMark != null) {
			questMark.Visible_NPCReaction(_visible , _eReaction, _questMark_Pos);
		}
	}

	public void SetData_Mark ( NPC_STATUS _eNpcStatus, float _markRadius )
	{
		if (questMark != null) {
			// The mark radius is kept above the trigger radius. With a trigger radius of 3, a
			// request of 2 becomes 3.5, while a request of 4 stays 4; an equal value is left
			// unchanged.
			if( reactionCollider.radius > _markRadius ) {
				_markRadius = reactionCollider.radius + 0.5f;
			}

			questMark.SetData_Mark (_eNpcStatus, _markRadius);
		}
	}
	
	public void SetData_Label( float _radius, string _nickName, string _npcTitle )
	{
		// Setting isTrigger makes OnTriggerEnter and OnTriggerExit fire instead of collision
		// events.
		if (reactionCollider) {
			reactionCollider.radius = _radius;
			reactionCollider.isTrigger = true;
		}
		nickName = _nickName;

		// npcID is cast to uint, so SetData_ID should run before this call; otherwise the NPC
		// registers under 0.
		GlobalUtil.GetNickNameManager().RegisterNPCInfo ((uint)npcID, this.transform, _nickName, _npcTitle );
	}
}
