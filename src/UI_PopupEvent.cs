/*
 * Shows a notice popup whose content is either a texture loaded from an asset bundle or a web
 * view, driven by open and close events on the UI channels. EventParamPopupEvent carries the
 * title, the URL and a type that selects between the two. The opend flag makes repeated opens and
 * closes return early. The close button raises the close event and moves on to the next notice and
 * the server list. The SupportManager callback closes the web view and moves on to the next notice
 * and the server list directly.
 */
using UnityEngine;

public class UI_PopupEvent : MonoBehaviour
{
	public class EventParamPopupEvent : EventManager.EventParam
	{
		public string title;
		public string url;
		/// <summary>
		/// A value of 0 selects the texture path; any other value opens a web view.
		/// </summary>
		public int type;

		public EventParamPopupEvent()
		{
		}

		public void SetInfo(string title_, string url_ , int type_)
		{
			title											= title_;
			url												= url_;
			type											= type_;
		}
	}

	private NGUIContainer ui_container;

	private const string LB_TITLE						= "LabelLabel";
	private const string SPT_CLOSE_BUTTON				= "CloseButton";
	private const string TEXTURE_INFO					= "TextureInfo";

	/// <summary>
	/// Tracks whether the popup is showing. Open returns early while it is true, and both close
	/// paths return early while it is false.
	/// </summary>
	private bool opend = true;
	
	void Awake()
	{
		ui_container										= new NGUIContainer(transform);
		// Default title, also used when an open event carries a null title.
		ui_container.GetNGUI<UILabel>(LB_TITLE).text		= "LastSoul";
		ui_container.GetNGUI<UIButton>(SPT_CLOSE_BUTTON).onClick.Add(new EventDelegate(
			new EventDelegate.Callback(() =>
			{
				CommonMethod.CreateEventImplementNextBeginingNotice();
				CommonMethod.CreateEventCloseEvent();

				if(EntryManager.instance)
					EntryManager.instance.OnServerList();
			})));

		RegisterEventObject();
	}


	private void RegisterEventObject()
	{
		EventManager.EventObject ev				= EventManager.instance.CreateEventObject(
			(int)EventManager.eEventType.UI_ACTIVE,
			(int)EventManager.eEventChannel.UI_POPUP_EVENT_OPEN, 
			gameObject);
		
		ev.SetEventFunc(typeof(UI_Common).GetHashCode(), 
		                (int)UI_Common.e_UI_State.UI_POPUP, 
		                EventOpenPopupEvent);
		
		ev										= EventManager.instance.CreateEventObject(
			(int)EventManager.eEventType.UI_ACTIVE,
			(int)EventManager.eEventChannel.UI_POPUP_EVENT_CLOSE, 
			gameObject);
		
		ev.SetEventFunc(typeof(UI_Common).GetHashCode(), 
		                (int)UI_Common.e_UI_State.UI_POPUP, 
		                EventClosePopupEvent);
	}

	private void EventOpenPopupEvent(EventManager.EventParam event_param_)
	{
		LogMgr.LogWarning(LogEnum.Default, "EventOpenPopupEvent");

		// Events with any other parameter type are ignored.
		EventParamPopupEvent data = event_param_ as EventParamPopupEvent;
		if( data == null ) return;
		if( opend ) return;
		opend = true;
		gameObject.SetActive(true);
		ui_container.GetNGUI<UILabel>(LB_TITLE).text= data.title != null ? data.title : "LastSoul";

		if( data.type == 0)
		{
			ui_container.GetNGUI<UITexture>(TEXTURE_INFO).mainTexture = RENNOTIA.AssetBundleManager.instance.Load(data.url, false, false) as Texture; 
			ui_container.GetNGUI<UITexture>(TEXTURE_INFO).gameObject.SetActive(true);
		}
		else
		{
			// The top offset scales 90 by the original screen height over 720, so a height of 1080
			// gives 135. With no recorded resolution the offset is 0.
			CommonMethod.CreateEventOpenWebView(0,
			                                    GameOption.instance.origin_resolution == Vector2.zero ? 
			                                    0 : 
			                              		(int)(90 * (GameOption.instance.origin_resolution.y / 720)), 0, 0, 
			                                    data.url);

			ui_container.GetNGUI<UITexture>(TEXTURE_INFO).gameObject.SetActive(false);
		}

		if(SupportManager.instance != null)
		{
			SupportManager.instance.IsWebView	= true;
			SupportManager.instance.OpenUIPopup(UI_POPUP_STATE.NOTICE, new EventDelegate(new EventDelegate.Callback(CloseEvnet)), null);
		}
	
	}

	/// <summary>
	/// Closing through the event also tells SupportManager to close its UI with CLOSE_BARNOLY,
	/// which CloseEvnet does not do.
	/// </summary>
	private void EventClosePopupEvent(EventManager.EventParam event_param_)
	{
		if( !opend ) return;
		opend = false;

		LogMgr.LogWarning(LogEnum.Default, "EventClosePopupEvent");
		gameObject.SetActive(false);
		
		CommonMethod.CreateEventCloseWebView();

		if(SupportManager.instance != null)
		{
			SupportManager.instance.IsWebView	= false;
			SupportManager.instance.CloseUI(POPUP_CLOSE_TYPE.CLOSE_BARNOLY);
		}
	}

	/// <summary>
	/// Callback registered with SupportManager on open. Unlike the event path, it moves on to the
	/// next notice and the server list.
	/// </summary>
	void CloseEvnet()
	{
		if( !opend ) return;
		opend = false;

		gameObject.SetActive(false);
		
		CommonMethod.CreateEventCloseWebView();
		CommonMethod.CreateEventImplementNextBeginingNotice();

		if(EntryManager.instance)
			EntryManager.instance.OnServerList();

		if(SupportManager.instance != null)
		{
			SupportManager.instance.IsWebView	= false;
		}
	}
}
