/*
 * Shows an on-screen action button for gadget objects near the local player and drives a
 * hold-to-fill gauge that sends use requests to the server. Gadget controllers are kept in a
 * dictionary by object ID. The first one registered, or a remaining one after a removal or cancel,
 * goes to Initialize, which reads its gimmick table row, picks the interaction type, skins the
 * button and starts a coroutine that keeps the button over the gadget. A click sends either a use
 * request or a ready request; GadgetInteractionStart then records a start time and
 * UpdateGadgetAction fills the gauge until it sends the use packet. GadgetInteractionStop sends a
 * cancel and sets interactCancel, which blocks Release until the next Initialize.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using MMO;

public class UI_Gadget_ActionButton : MonoBehaviour
{
	#region Variables

	/// <summary>
	/// Set in Awake, so it points at whichever instance woke last.
	/// </summary>
	public static UI_Gadget_ActionButton	instance;

	private UInt32				gimmickObjectID;
	private E_GADGET_INTERACT_TYPE interactType;
	/// <summary>
	/// Seconds the gauge needs to fill: with holdTime 2 the gauge reads 0.5 one second after the
	/// start time.
	/// </summary>
	private float				holdTime;

	private UISlider			actionButtonSlider;
	private UILabel				totalCountLabel;

	private bool				gadgetActionComplete;
	/// <summary>
	/// Time.time when the current hold began; ContinueGadget restarts it for each further round of
	/// a LOOP gadget.
	/// </summary>
	private float				gadgetActionStartTime;

	private bool				isActivate;
	/// <summary>
	/// Set by GadgetInteractionStop and cleared only by Initialize; while it is true Release does
	/// nothing and OnDisable does the cleanup instead.
	/// </summary>
	private bool				interactCancel;

	/// <summary>
	/// Filled from the controller's remainCount; catchCount counts finished rounds, and the label
	/// shows them as "catch / total".
	/// </summary>
	private float				totalCount;
	private float				catchCount;

	/// <summary>
	/// Registered gadget controllers keyed by object ID; duplicate IDs are ignored on add.
	/// </summary>
	private System.Collections.Generic.Dictionary<uint, WorldMap_Gaget_Controller> dic_trigger = 
				new System.Collections.Generic.Dictionary<uint, WorldMap_Gaget_Controller>();

	/// <summary>
	/// True while the cancel display runs, so clicks are ignored until Initialize clears it.
	/// </summary>
	private bool stopDirection;


	#endregion

	#region Properties

	public UInt32				gimmickID { get; private set; }
	public bool					gadgetActionStart { get; private set; }
	/// <summary>
	/// Guards the use packet so it goes out once per fill, and suppresses the cancel packet after
	/// the use was sent.
	/// </summary>
	public bool					sendGadgetComplete { get; private set; }

	#endregion


	#region Private method

	/// <summary>
	/// Hides both widgets before anything else. If spt_GaugeBack is missing the method returns
	/// early, actionButtonSlider stays null and UpdateInteractionGauge then does nothing.
	/// </summary>
	void Awake() 
	{
		instance = this;

		this.SetActive_ActionButton(false);
		this.SetActive_Slider(false);

        // On Click Action Button
		Transform t1 = this.transform.Find("btn_Gadget");
		if (null != t1)
		{
			UIEventTrigger trigger 
				= t1.GetComponent<UIEventTrigger>();
			trigger.onClick.Add(new EventDelegate(this, "OnClickGadget"));
		}
		else
		{
			LogMgr.LogWarning(LogEnum.Default,"[UI_Gadget_ActionButton : Awake] Not Found Target Transform");
		}


		Transform actionButtonSliderBack = this.transform.Find("spt_GaugeBack");
		if (null == actionButtonSliderBack) return;
		actionButtonSlider = actionButtonSliderBack.GetComponent<UISlider>();

		t1 = this.transform.Find("spt_Slide/lbl_countLabel");
		totalCountLabel = t1.GetComponent<UILabel>();

	}

	/// <summary>
	/// Only acts while a cancel is pending, performing the same release steps that end
	/// _InteractionStop; otherwise the current gadget state is kept.
	/// </summary>
	void OnDisable() 
	{
		if (interactCancel)
		{
			StopAllCoroutines();
			ReleaseUI();
			Reset();
		}
	}

	/// <summary>
	/// Release runs first so the current button is hidden, then every registration is dropped;
	/// Release is skipped if a cancel is pending.
	/// </summary>
	public void Enable_SceneChange()
	{
		Release();

		dic_trigger.Clear();
	}

	#endregion


	#region Public method

	/// <summary>
	/// A missing table row returns before any state changes. Otherwise the previous gadget is
	/// released first, and the object must already be registered through AddGadgetController or the
	/// button is released again.
	/// </summary>
	public void Initialize(UInt32 _gimmickID, UInt32 _objectID, float _holdTime)
	{
		TableDataWorld_Gimmick gimmick = TableManager.instance.tableDataWorldGimmick.GetData((int)_gimmickID);
		if (null == gimmick)
		{
			Debug.LogWarning(string.Format("[UI_Gadget_ActionButton : Initialize] Not Found Table Data. Gimmick ID = {0}", _gimmickID));
			return;
		}

		interactCancel = false;

		this.Release();
		this.sendGadgetComplete = false;
		this.isActivate = true;
		this.gimmickObjectID	= _objectID;
		this.gimmickID			= _gimmickID;

		this.holdTime			= _holdTime;

		this.interactType = (E_GADGET_INTERACT_TYPE)gimmick.interactType;

		if (false == dic_trigger.ContainsKey(_objectID))
		{
			Debug.LogWarning("Not Found Target Gadget Object Controller");
			this.Release();
			return;
		}

		this.totalCount = dic_trigger[_objectID].gadgetWorldObject.remainCount;

		// A table totalCount above 1 forces LOOP whatever the table's interactType says.
		if(gimmick.totalCount > 1)
		{
			this.interactType = E_GADGET_INTERACT_TYPE.LOOP;
		}

		// Action Button Texture
		CommonMethod.SetSprite(transform.Find("btn_Gadget").GetComponent<UISprite>(), gimmick.actionSprite);
		// Slide 
		CommonMethod.SetSprite(transform.Find("spt_Slide").GetComponent<UISprite>(), gimmick.gaugeSprite);

		this.SetSlideValue(0.0f);
		this.SetActive_ActionButton(true);

		// Stops a position coroutine left from the previous gadget before a new one starts.
		StopAllCoroutines();

		this.stopDirection = false;
		// StartCoroutine needs an active object, so the button does not follow the gadget while
		// the UI is hidden.
		if (gameObject.activeInHierarchy)
		{
			StartCoroutine("UpdateActionButtonPosition");
		}

		// Hides the local player's nickname while the button is shown; ReleaseUI shows it again.
		this.SetPlayerNickName(false);
	}

	/// <summary>
	/// Only the registration that makes the dictionary size 1 initializes; later gadgets wait until
	/// the current one is removed.
	/// </summary>
	public void AddGadgetController(WorldMap_Gaget_Controller _con)
	{
		if (_con == null) return;

		if (dic_trigger.ContainsKey(_con.objectID))
			return;

		dic_trigger.Add(_con.objectID, _con);

		if (dic_trigger.Count == 1)
			Initialize(_con.gimmickID, _con.objectID, _con.holdTime);
	}

	/// <summary>
	/// Removing a gadget other than the current one leaves the button alone; a gimmickObjectID of 0
	/// means nothing is current, so a successor is picked then too.
	/// </summary>
	public void ReleaseController(uint _objectID)
	{
		if (false == dic_trigger.ContainsKey(_objectID))
			return;

		dic_trigger.Remove(_objectID);

		if (_objectID != gimmickObjectID && 0 != gimmickObjectID)
			return;

		if (dic_trigger.Count > 0)
        {
			// The loop keeps whichever key the dictionary enumerates last and makes that gadget
			// current.
			uint gimmickObjId = 0;
			foreach (KeyValuePair<uint, WorldMap_Gaget_Controller> item in dic_trigger)
               gimmickObjId = item.Key;

			var con = dic_trigger[gimmickObjId];
			this.Initialize(con.gimmickID, con.objectID, con.holdTime);
        }
		else if (dic_trigger.Count <= 0)
		{
			Release();
		}
	}


	public void UpdateGadgetAction()
	{
		if (false == gadgetActionStart)
			return;

		this.UpdateInteractionGauge();

	}

	public E_GADGET_INTERACT_TYPE CheckGadgetInteractType()
	{
		return interactType;
	}

	/// <summary>
	/// An argument of 0 releases whatever is current; another ID only releases if it matches the
	/// current object.
	/// </summary>
	public void Release(UInt32 _objectID = 0)
	{
		if (interactCancel) return;
		if (_objectID == gimmickObjectID || 0 == _objectID)
		{
			this.StopAllCoroutines();
			this.ReleaseUI();
			this.Reset();	
		}
	}

	/// <summary>
	/// Clears IDs and progress but leaves interactType, totalCount and sendGadgetComplete as they
	/// were.
	/// </summary>
	private void Reset()
	{
		this.gimmickID					= 0;
		this.gimmickObjectID			= 0;

		this.isActivate					= false;
		this.gadgetActionStart			= false;
		this.gadgetActionComplete		= false;
		this.gadgetActionStartTime		= 0.0f;

		catchCount						= 0.0f;
	}

	private void ReleaseUI()
	{
		this.StopAllCoroutines();
		SetActive_ActionButton(false);
		SetActive_Slider(false);
		this.SetPlayerNickName(true);
		SetTotalCountLabel(false);
	}

	#endregion


	#region Event

	/// <summary>
	/// PANNEL and IMMEDIATELY gadgets have no gauge, so no hold timing starts for them.
	/// </summary>
	public void GadgetInteractionStart()
	{
		if (false == interactType.Equals(E_GADGET_INTERACT_TYPE.PANNEL)   &&
			false == interactType.Equals(E_GADGET_INTERACT_TYPE.IMMEDIATELY))
		{
			gadgetActionStartTime = Time.time;
			gadgetActionStart = true;
		}
	}

	/// <summary>
	/// holdTime is set after the start time, and the gauge reads it each update, so the new
	/// duration applies to this hold.
	/// </summary>
	public void GadgetInteractionStart(float _holdTime)
	{
		this.GadgetInteractionStart();

		holdTime = _holdTime;
	}

	public void GadgetInteractionStop()
	{
		// The cancel packet goes out only if the use packet has not been sent and a gadget is
		// current.
		if (!sendGadgetComplete && gimmickObjectID > 0)
		{
			var packet = new Request_Use_Object_Cancel(WorldMap_CM_Protocol.CM_USEOBJECT_CANCEL, gimmickObjectID);
			WorldMap_PacketManager.instance.SendPacket(packet);
		}
		
		gadgetActionStart				= false;
		gadgetActionComplete			= false;
		gadgetActionStartTime			= 0.0f;
		interactCancel					= true;

		// Only WAIT and LOOP play the cancel display. When the object is inactive no coroutine can
		// run, so the same steps run at once and the local player's own gadget controller is
		// initialized instead of a dictionary entry.
		if (interactType.Equals(E_GADGET_INTERACT_TYPE.WAIT)  ||
			interactType.Equals(E_GADGET_INTERACT_TYPE.LOOP))
		{
			if (gameObject.activeInHierarchy)
				StartCoroutine("_InteractionStop");
			else
			{
				UpdateSlideSetting(false);
				transform.Find("spt_Slide").gameObject.SetActive(false);
				ReleaseUI();
				Reset();

				WorldMap_PC_Controller localPlayer = WorldMap_FieldManager.instance.GetLocalPlayerController();
				if(null != localPlayer && null != localPlayer.gadgetController)
				{
					WorldMap_Gaget_Controller con =  localPlayer.gadgetController;
					Initialize(con.gimmickID, con.objectID, con.holdTime);
				}
			}
		}
	}

	/// <summary>
	/// With totalCount 3, the first two calls send a ready packet, restart the timer and return
	/// false; the third returns true. Clearing sendGadgetComplete lets the next fill send its use
	/// packet.
	/// </summary>
	public bool ContinueGadget()
	{
		catchCount++;
		if (catchCount >= totalCount) // 더이상 잡을 게 없다면
		{
			return true;
		}

		sendGadgetComplete = false;
		WorldMap_PacketManager.instance.SendPacket(new Request_Use_Object_Ready(WorldMap_CM_Protocol.FIELD_CM_USEOBJECT_READY, (int)gimmickObjectID));
		gadgetActionStartTime = Time.time;

		return false;
	}

	/// <summary>
	/// The fill is elapsed time divided by holdTime: holdTime 2 and 1.5 seconds elapsed give 0.75,
	/// and at 2 seconds it reaches 1 and the use packet is sent.
	/// </summary>
	private void UpdateInteractionGauge()
	{
		if (null == actionButtonSlider) return;
		SetActive_Slider(true);
		this.UpdateSlideSetting();

		actionButtonSlider.value = 0.0f;

		float calTime = 0.0f;
		float calHoldTime = 0.0f;

		// Both branches compute the same fill and differ only in whether the count label is shown.
		if ( !interactType.Equals(E_GADGET_INTERACT_TYPE.LOOP))
		{
			calTime = Time.time - gadgetActionStartTime;	
			calHoldTime = 1.0f / holdTime;
			actionButtonSlider.value = (calHoldTime * calTime);
			SetTotalCountLabel(false);
		}
		else
		{
			SetTotalCountLabel(true);

			calTime = Time.time - gadgetActionStartTime;
			calHoldTime = 1.0f / holdTime;
			actionButtonSlider.value = (calHoldTime * calTime);

		}

		if (1.0f <= actionButtonSlider.value)
		{
			if (false == sendGadgetComplete)
			{
				MMO.RequestPacket packet = new MMO.Request_Use_Object(MMO.WorldMap_CM_Protocol.FIELD_CM_USEOBJECT, (int)gimmickObjectID);
				
				WorldMap_PacketManager.instance.SendPacket(packet);

                // Non-LOOP gadgets finish here; LOOP keeps gadgetActionStart true so the gauge
                // goes on until ContinueGadget restarts the timer.
                if (false == interactType.Equals(E_GADGET_INTERACT_TYPE.LOOP))
				{
					SetActive_Slider(false);
                    SetActive_ActionButton(false);
					gadgetActionComplete = true;
					gadgetActionStart = false;
				}

				sendGadgetComplete = true;
			}
		}
	}

	private E_GimmickType GetGimmickType(string _gimmickType)
	{
		// Matching is case-sensitive and any other string gives NONE.
		switch (_gimmickType)
		{
			case "soulbox":
				return E_GimmickType.SOULBOX;

			case "indunstone":
				return E_GimmickType.SEALSTONE;

			case "Collect_Rock":
				return E_GimmickType.COLLECT_MINE;

			case "Collect_Gather":
				return E_GimmickType.COLLECT_CORPSE;

			case "Collect_Cage":
				return E_GimmickType.COLLECT_CAGE;

			case "Monster_Egg":
				return E_GimmickType.COLLECT_MONSTER_EGG;

		}

		return E_GimmickType.NONE;
	}

    private void SetPlayerNickName(bool _isActive)
    {
        // Does nothing when the field manager or local player is missing.
        if (null != WorldMap_FieldManager.instance)
        {
            WorldMap_PC_Controller local = WorldMap_FieldManager.instance.GetLocalPlayerController();
            if (null != local)
            {
                local.SetNickNameActive(_isActive);
            }
        }
    }

    private void SetActive_ActionButton(bool _isActive)
    {
        Transform actionButton = this.transform.Find("btn_Gadget");
		if(null == actionButton)
		{
			LogMgr.LogWarning(LogEnum.Default, "[UI_Gadget_ActionButton : SetActionButton_Active] Not Found Target Transform");	
			return;
		}

		actionButton.gameObject.SetActive(_isActive);

	}

    /// <summary>
    /// The cancel look uses a fixed sprite and the row's cancel text; the normal look uses the
    /// row's gauge sprite and open text. The row is looked up by the current gimmickID, so this
    /// must run before Reset clears it.
    /// </summary>
    private void UpdateSlideSetting(bool _cancle = false)
    {
		TableDataWorld_Gimmick data = TableManager.instance.tableDataWorldGimmick.GetData((int)gimmickID);
		if (null == data) return;

		Transform slide = this.transform.Find("spt_Slide");
		if (null == slide) return;

		if (_cancle)
		{
			slide.GetComponent<UISprite>().spriteName = "gauge_11";
			CommonMethod.UpdateUILabel(this.transform, "lbl_Text", CommonMethod.GetLocalText(data.cancleLocalize));
		}
		else
		{
			CommonMethod.SetSprite(slide.GetComponent<UISprite>(), data.gaugeSprite);
			CommonMethod.UpdateUILabel(this.transform, "lbl_Text", CommonMethod.GetLocalText(data.openLocalize));
		}
	}

	// Slide spt_GaugeBack의 기본 가동성을 설정
    private void SetActive_Slider(bool _isActive)
    {
        // All three objects must exist; if any is missing, none of them is toggled.
        Transform actionButtonSliderBack = this.transform.Find("spt_GaugeBack");
		if(null == actionButtonSliderBack)
		{
			LogMgr.LogWarning(LogEnum.Default, "[UI_Gadget_ActionButton : SetActive_Slider] Not Found Target Transform. Slide Back");
			return;
		}	 

		Transform actionButtonSlider = this.transform.Find("spt_Slide");		   
		if(null == actionButtonSlider)
		{
			LogMgr.LogWarning(LogEnum.Default, "[UI_Gadget_ActionButton : SetActive_Slider] Not Found Target Transform. Slide");
			return;
		}

		Transform actionText = this.transform.Find("lbl_Text");
		if(null == actionText)
		{
			LogMgr.LogWarning(LogEnum.Default, "[UI_Gadget_ActionButton : SetActive_Slider] Not Found Target Transform. Slide Text");
			return;
		}
		
		actionButtonSliderBack.gameObject.SetActive(_isActive);
		actionButtonSlider.gameObject.SetActive(_isActive);
		actionText.gameObject.SetActive(_isActive);
	}

	private void SetSlideValue(float _value)
	{
		Transform actionButtonSliderBack = this.transform.Find("spt_GaugeBack");
		if(null != actionButtonSliderBack)
		{
			UISlider slider = actionButtonSliderBack.GetComponent<UISlider>();
			if(null != slider)
			{
				slider.value = _value;
			}
		}
	}

	/// <summary>
	/// stopDirection blocks clicks for the 1.5 second cancel display. If spt_Slide is missing there
	/// is no wait, and the release follows at once.
	/// </summary>
	private System.Collections.IEnumerator _InteractionStop()
	{
		stopDirection = true;
		Transform slide = transform.Find("spt_Slide");
		if (null != slide)
		{
			UpdateSlideSetting(true);
			yield return new WaitForSeconds(1.5f);
			slide.gameObject.SetActive(false);
		}

		ReleaseUI();
		Reset();

		// 대기 중인 오브젝트가 있다면 액션 초기화 및 패킷 Ready 지점으로 돌아감.
		if (dic_trigger.Count > 0)
		{
			// Like ReleaseController, the last enumerated gadget becomes current.
			uint gimmickObjId = 0;
			foreach (KeyValuePair<uint, WorldMap_Gaget_Controller> item in dic_trigger)
				gimmickObjId = item.Key;

			var con = dic_trigger[gimmickObjId];
			this.Initialize(con.gimmickID, con.objectID, con.holdTime);
		}

		yield return null;
	}

	/// <summary>
	/// Each frame until a hold starts, a point one unit above the gadget is projected through the
	/// main camera's viewport into the UI camera's world space. The gadget is looked up once, and a
	/// missing one releases the button.
	/// </summary>
	private System.Collections.IEnumerator UpdateActionButtonPosition()
	{
		Transform actionButton = this.transform.Find("btn_Gadget");

		var gaget = WorldMap_FieldManager.instance.GetActivateGadget(gimmickObjectID);
		if (null == gaget)
		{
			Release();
			yield break;
		}
		Vector3 gadgetPosition = gaget.transform.position; ;
		Vector3 newPos = Vector3.zero;
		
		if (null != gaget)
		{
			while (!gadgetActionStart)
			{
				if (gameObject.activeInHierarchy 
					&& null != UI_Camera.GetCurrentCamera(actionButton)
					&& null != Camera.main)
				{
					gadgetPosition = gaget.transform.position;
					gadgetPosition.y += 1;

					newPos = UI_Camera.GetCurrentCamera(actionButton).ViewportToWorldPoint(Camera.main.WorldToViewportPoint(gadgetPosition));
					actionButton.position = newPos;
				}	
				yield return null;
			}
		}
		yield return null;
	}

	/// <summary>
	/// Clicks count only when no cancel is showing, the local player is idle or moving, and the
	/// field manager confirms the gadget.
	/// </summary>
	public void OnClickGadget()
	{
		if (stopDirection) return;

		WorldMap_PC_Controller localPc = WorldMap_FieldManager.instance.GetLocalPlayerController();
		if (null == localPc) return;

		// Local Player 가 Idle, Move 상태가 아닌 경우 return.
		if (!localPc.IsIdleOrMoveState())
			return;

		if (!WorldMap_FieldManager.instance.CheckGadget(gimmickObjectID))
			return;

		bool buttonVisible = false;
		bool sliderVisible = false;

		MMO.RequestPacket packet = null;

		// Interact Type : IMMEDIATELY
		if (interactType.Equals(E_GADGET_INTERACT_TYPE.IMMEDIATELY))
		{
			packet = new MMO.Request_Use_Object(MMO.WorldMap_CM_Protocol.FIELD_CM_USEOBJECT, (int)gimmickObjectID);
		}
		// Interact Type : WAIT, LOOP
		else if (interactType.Equals(E_GADGET_INTERACT_TYPE.WAIT) ||
				 interactType.Equals(E_GADGET_INTERACT_TYPE.LOOP))
		{
			packet = new MMO.Request_Use_Object_Ready(MMO.WorldMap_CM_Protocol.FIELD_CM_USEOBJECT_READY, (int)gimmickObjectID);
		}

		// 액션 대상 오브젝트와 로컬플레이어간의 위치를 계산하여 Local Player Gadget을 수행하기 위한 방향 계산.
		WorldMap_Gaget_Controller gadget = WorldMap_FieldManager.instance.GetActivateGadget(gimmickObjectID);
		if (null != gadget)
		{
			// Height is zeroed so the player turns to face the gadget without tilting.
			Vector3 calDir = gadget.transform.position - localPc.transform.position;
			calDir.y = 0.0f;

			localPc.LookDirection(calDir);
		}

		// Both stay hidden after a click; the gauge reappears once UpdateInteractionGauge runs.
		this.SetActive_ActionButton(buttonVisible);
        this.SetActive_Slider(sliderVisible);
		localPc.Navigation_Stop(eSTATUSPLAYER_AUTOPILOT.PALYERMANUAL_GADGET, true);
		WorldMap_PacketManager.instance.SendPacket(packet);
	}


    public void SetTotalCountLabel(bool _visible)
	{
		totalCountLabel.gameObject.SetActive(_visible);

		// With 1 round done of 3 the label reads "1 / 3".
		string calStr = string.Format("{0} / {1}", catchCount, totalCount);
		totalCountLabel.text = calStr;
	}

	public bool		GadgetActionStart()			{ return gadgetActionStart; }

	public bool		GadgetActionComplete()		{ return gadgetActionComplete; }

	public bool		IsActivate()				{ return isActivate; }

	#endregion
}
