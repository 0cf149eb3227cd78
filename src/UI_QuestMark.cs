/*
 * Keeps an NPC's quest or reaction marker floating over the 3D world on the UI layer. Awake caches
 * the frame, the reward and suggest sprites, and the alarm button with its tweens, then hides
 * them. SetMark picks which sprite shows from a quest status. Visible_NPCReaction switches the
 * component into a reaction mode that SetMark, Visible_NPCAlarm and OnClicked_NPCAlarm then defer
 * to. Both record a world position, which Update reprojects from the main camera into the UI
 * camera every frame. Showing or hiding the alarm button runs through a coroutine that starts or
 * rewinds the scale tween before toggling the button.
 */
using System;
using System.Collections;
using UnityEngine;

public class UI_QuestMark : MonoBehaviour
{
	private Transform tran_frame;

	private UISprite spt_suggest;

	private UISprite spt_reward;

	private UISprite spt_icon;

	private TweenAlpha twe_suggest;

	private TweenAlpha twe_reward;

	private TweenScale twe_alarm;

	/// <summary>
	/// Last status accepted by SetMark, read by OnClicked_NPCAlarm to decide whether a click opens
	/// quest info.
	/// </summary>
	private NPC_STATUS questMark;

	/// <summary>
	/// Set only by Visible_NPCReaction. Any value other than NONE makes SetMark skip its sprite
	/// changes and routes clicks to the reaction handlers.
	/// </summary>
	private NPC_REACTION reactionMark;

	/// <summary>
	/// World point followed by Update, 0.3 above the position passed in; Vector3.zero means no
	/// position yet and stops the projection.
	/// </summary>
	private Vector3 _markPosition;

	private UIButton btn_alarm;

	/// <summary>
	/// Authored local position of the alarm button, restored for quest alarms because reaction
	/// alarms move the button to local zero.
	/// </summary>
	private Vector3 localPos_backup;

	/// <summary>
	/// Suffixes passed to ChangeSpriteName_Last on the alarm icon; the literals 1, 2, 8 and 9 in
	/// the coroutines carry these values.
	/// </summary>
	private const int SPRITE_ICON_QUEST = 1;

	private const int SPRITE_ICON_SMITH = 2;

	private const int SPRITE_ICON_TALK = 3;

	private const int SPRITE_ICON_BOSSINFO = 8;

	private const int SPRITE_ICON_STORAGE = 9;

	private void Awake()
	{
		this.tran_frame = base.transform.Find("Frame").GetComponent<Transform>();
		this.spt_suggest = base.transform.Find("Frame/spt_suggest").GetComponent<UISprite>();
		this.spt_reward = base.transform.Find("Frame/spt_reward").GetComponent<UISprite>();
		this.spt_icon = base.transform.Find("Frame/btn_alarm/spt_icon_bg").GetComponent<UISprite>();
		this.twe_alarm = base.transform.Find("Frame/btn_alarm").GetComponent<TweenScale>();
		this.btn_alarm = base.transform.Find("Frame/btn_alarm").GetComponent<UIButton>();
		this.localPos_backup = this.btn_alarm.transform.localPosition;
		this.twe_suggest = this.spt_suggest.GetComponent<TweenAlpha>();
		this.twe_reward = this.spt_reward.GetComponent<TweenAlpha>();
		this._markPosition = Vector3.zero;
		this.spt_reward.gameObject.SetActive(false);
		this.spt_suggest.gameObject.SetActive(false);
		this.btn_alarm.gameObject.SetActive(false);
		this.twe_alarm.gameObject.SetActive(false);
	}

	private void OnDestroy()
	{
		UnityEngine.Object.Destroy(base.gameObject);
	}

	private void Update()
	{
		if (UI_Camera.GetCurrentCamera(this.spt_reward.transform) == null || Camera.main == null || this._markPosition == Vector3.zero)
		{
			return;
		}
		// WorldToViewportPoint gives the NPC's screen fraction with depth in z, and
		// ViewportToWorldPoint turns that into a UI-camera world point, so the frame follows the
		// NPC as the main camera moves.
		this.tran_frame.position = UI_Camera.GetCurrentCamera(null).ViewportToWorldPoint(Camera.main.WorldToViewportPoint(this._markPosition));
		// With the free camera the frame is shown only while the projected z is non-negative; a
		// negative viewport depth means the point is behind the main camera.
		if (GlobalUtil.GetUseFreeCamera() && this.tran_frame != null)
		{
			if (this.tran_frame.position.z >= 0f)
			{
				if (!this.tran_frame.gameObject.activeSelf)
				{
					this.tran_frame.gameObject.SetActive(true);
				}
			}
			else if (this.tran_frame.gameObject.activeSelf)
			{
				this.tran_frame.gameObject.SetActive(false);
			}
		}
	}

	public void SetMark(Vector3 _npcPos, NPC_STATUS _eNpcMark)
	{
		// In a reaction mode the status is neither stored nor shown, but the position below is
		// still updated.
		switch (this.reactionMark)
		{
		case NPC_REACTION.NONE:
			this.questMark = _eNpcMark;
			switch (_eNpcMark)
			{
			// SUGGEST hides all three parts and rewinds their tweens, WAIT shows the reward sprite
			// and ONGOING the suggest sprite; the alarm button stays hidden in every case until
			// Visible_NPCAlarm shows it.
			case NPC_STATUS.SUGGEST:
				this.spt_reward.gameObject.SetActive(false);
				this.spt_suggest.gameObject.SetActive(false);
				this.btn_alarm.gameObject.SetActive(false);
				this.twe_reward.ResetToBeginning();
				this.twe_suggest.ResetToBeginning();
				this.twe_alarm.ResetToBeginning();
				break;
			case NPC_STATUS.WAIT:
				this.spt_reward.gameObject.SetActive(true);
				this.spt_suggest.gameObject.SetActive(false);
				this.btn_alarm.gameObject.SetActive(false);
				this.twe_reward.PlayForward();
				this.twe_alarm.PlayForward();
				break;
			case NPC_STATUS.ONGOING:
				this.spt_reward.gameObject.SetActive(false);
				this.spt_suggest.gameObject.SetActive(true);
				this.btn_alarm.gameObject.SetActive(false);
				this.twe_suggest.PlayForward();
				this.twe_alarm.PlayForward();
				break;
			}
			break;
		case NPC_REACTION.MAKEITEM:
		case NPC_REACTION.TALK:
		case NPC_REACTION.BOSSINFO:
			break;
		}
		// An NPC at (4, 1, 2) gives a mark point of (4, 1.3, 2).
		this._markPosition = _npcPos;
		this._markPosition.y += 0.3f;
	}

	public void OnClicked_NPCAlarm()
	{
		// In NONE mode only ONGOING or WAIT react to a click; SUGGEST and TALK do nothing.
		switch (this.reactionMark)
		{
		case NPC_REACTION.NONE:
			switch (this.questMark)
			{
			case NPC_STATUS.ONGOING:
			case NPC_STATUS.WAIT:
				LogMgr.LogWarning(LogEnum.Default, "[Clicked] New Alarm", new object[0]);
				if (UI_WorldQuest_Alarm.instance != null)
				{
					UI_WorldQuest_Alarm.instance.OnClicked_QuestInfo();
				}
				break;
			}
			break;
		case NPC_REACTION.MAKEITEM:
			if (SupportManager.instance != null)
			{
				// An id of 0 means no item-making NPC is set, so nothing opens.
				int makeNPCId = SupportManager.instance.GetMakeNPCId();
				if (!makeNPCId.Equals(0))
				{
					SupportManager.instance.OpenMakeItem(makeNPCId);
				}
			}
			break;
		case NPC_REACTION.TALK:
			break;
		case NPC_REACTION.BOSSINFO:
			if (UI_BossInfo.instance != null)
			{
				// Same rule: a boss-info id of 0 opens nothing.
				int bossInfoNPCId = SupportManager.instance.GetBossInfoNPCId();
				if (!bossInfoNPCId.Equals(0))
				{
					SupportManager.instance.BossInfoOpen(bossInfoNPCId);
				}
			}
			break;
		case NPC_REACTION.STORAGE:
			if (SupportManager.instance != null)
			{
				SupportManager.instance.OpenStorage();
			}
			break;
		}
	}

	public void Visible_NPCAlarm(bool _visible)
	{
		// Only NONE mode toggles the quest alarm; the three listed reactions log and leave the
		// button as is, and STORAGE, having no case, does nothing.
		switch (this.reactionMark)
		{
		case NPC_REACTION.NONE:
			base.StartCoroutine(this._DelayTweenAlarm(this.twe_alarm.duration, _visible));
			if (!_visible)
			{
				if (this.twe_reward.enabled)
				{
					this.twe_reward.ResetToBeginning();
				}
				if (this.twe_suggest.enabled)
				{
					this.twe_suggest.ResetToBeginning();
				}
			}
			break;
		case NPC_REACTION.MAKEITEM:
		case NPC_REACTION.TALK:
		case NPC_REACTION.BOSSINFO:
			Debug.LogWarning("[Skip] NPC Reaction 처리로 Quest Alarm UI 무시됨");
			break;
		}
	}

	public IEnumerator _DelayTweenAlarm(float _time, bool _visible)
	{
		if (_visible)
		{
			// Undoes the local-zero placement a reaction alarm may have left.
			this.btn_alarm.transform.localPosition = this.localPos_backup;
			this.spt_icon.spriteName = CommonMethod.ChangeSpriteName_Last(this.spt_icon.spriteName, 1.ToString());
			this.twe_alarm.enabled = true;
			this.twe_alarm.PlayForward();
		}
		else
		{
			this.twe_alarm.enabled = true;
			this.twe_alarm.ResetToBeginning();
		}
		// The button's active state is set only after this yield, once the scale tween has been
		// started or rewound.
		yield return _time;
		if (this.btn_alarm != null)
		{
			this.btn_alarm.gameObject.SetActive(_visible);
		}
		yield return null;
		yield break;
	}

	public void Visible_NPCReaction(bool _visible, NPC_REACTION _eReaction, Vector3 _questMark_Pos)
	{
		// Stored first so later SetMark calls skip the quest sprites and clicks go to this
		// reaction; passing NONE returns to quest mode.
		this.reactionMark = _eReaction;
		this._markPosition = _questMark_Pos;
		this._markPosition.y += 0.3f;
		base.StartCoroutine(this._DelayTweenReaction(this.twe_alarm.duration, _visible, _eReaction));
		if (!_visible)
		{
			if (this.twe_reward.enabled)
			{
				this.twe_reward.ResetToBeginning();
			}
			if (this.twe_suggest.enabled)
			{
				this.twe_suggest.ResetToBeginning();
			}
		}
	}

	public IEnumerator _DelayTweenReaction(float _time, bool _visible, NPC_REACTION _eReaction)
	{
		if (_visible)
		{
			// Reaction alarms sit at the frame's centre rather than the backup position.
			this.btn_alarm.transform.localPosition = Vector3.zero;
			if (_eReaction == NPC_REACTION.MAKEITEM)
			{
				this.spt_icon.spriteName = CommonMethod.ChangeSpriteName_Last(this.spt_icon.spriteName, 2.ToString());
			}
			else if (_eReaction == NPC_REACTION.BOSSINFO)
			{
				this.spt_icon.spriteName = CommonMethod.ChangeSpriteName_Last(this.spt_icon.spriteName, 8.ToString());
			}
			else if (_eReaction == NPC_REACTION.STORAGE)
			{
				this.spt_icon.spriteName = CommonMethod.ChangeSpriteName_Last(this.spt_icon.spriteName, 9.ToString());
			}
			else
			{
				this.spt_icon.spriteName = CommonMethod.ChangeSpriteName_Last(this.spt_icon.spriteName, 1.ToString());
			}
			this.twe_alarm.enabled = true;
			this.twe_alarm.PlayForward();
		}
		else
		{
			this.twe_alarm.enabled = true;
			this.twe_alarm.ResetToBeginning();
		}
		yield return _time;
		if (this.btn_alarm != null)
		{
			this.btn_alarm.gameObject.SetActive(_visible);
		}
		yield return null;
		yield break;
	}
}
