/*
 * Shows a web page in a WebViewObject set inside screen margins, opened and closed through the
 * common UI event system. Awake binds the POPUP_WEB_VIEW_OPEN and POPUP_WEB_VIEW_CLOSE events. The
 * open handler creates the WebViewObject on first use, loads the URL from an
 * EventParamPopupWebView and applies its margins. The close handler destroys the view, so the next
 * open creates a fresh one.
 */
using UnityEngine;
using System;

public class UI_PopupWebView : MonoBehaviour
{
	#region Param
	public class EventParamPopupWebView : EventManager.EventParam
	{
		public int			left;
		public int			top;
		public int			right;
		public int			bottom;
		public string		url;
		
		/// <summary>
		/// Fills all five fields; url is taken through string.Copy, which throws
		/// ArgumentNullException on null, so url_ must be set.
		/// </summary>
		public void SetInfo(
			int		left_,
			int		top_,
			int		right_,
			int		bottom_,
			string	url_)
		{
			left	= left_;
			top		= top_;
			right	= right_;
			bottom	= bottom_;
			url		= string.Copy(url_);
		}
	}
	#endregion
	
	private WebViewObject _web_view_object;
	
	private static Action<string> apa;
	private static Action<string> apb;
	#region MonoBehaviour Functions
	void Awake ()
	{
		RegisterEventObject();
	}
	#endregion
	#region Init Functions
	//---------------------------------------------------------------------
	// RegisterEventObject
	//---------------------------------------------------------------------
	private void RegisterEventObject()
	{
		LogMgr.LogWarning(LogEnum.Default, "UI_PopupWebView RegisterEventObject");
		EventManager.EventObject eventObj = EventManager.instance.CreateEventObject(
			ManagedObject.eEventObjectManage.COMMON_UI,
			(int)ManagedObject.eEvnet_COMMON_UI.POPUP_WEB_VIEW_OPEN,
			gameObject
		);
		eventObj.SetEventFunc(typeof(UI_Common).GetHashCode(), (int)ManagedObject.eEventFunc.Staic,
		                      EventOpenWebView, true);
		
		eventObj = EventManager.instance.CreateEventObject(
			ManagedObject.eEventObjectManage.COMMON_UI,
			(int)ManagedObject.eEvnet_COMMON_UI.POPUP_WEB_VIEW_CLOSE,
			gameObject
		);
		
		eventObj.SetEventFunc(typeof(UI_Common).GetHashCode(), (int)ManagedObject.eEventFunc.Staic,
		                      EventCloseWebView, true);
	}
	#endregion
	    
	#region Event Handle Functions
	//---------------------------------------------------------------------
	// Event Functions
	//---------------------------------------------------------------------
	private void EventOpenWebView(EventManager.EventParam event_param_)
	{
		LogMgr.LogWarning(LogEnum.Default, "EventOpenWebView");
		EventParamPopupWebView _param = event_param_ as EventParamPopupWebView;

		// A null parameter, a parameter of the wrong type or an empty URL only logs and leaves the
		// popup as it was.
		if ((_param == null) || string.IsNullOrEmpty(_param.url))
		{
			LogMgr.LogWarning (LogEnum.Default, "EventOpenWebView is return, _param : {0}", _param);
			return;
		}

		if(_web_view_object == null)
		{
			_web_view_object = new GameObject("WebViewObject").AddComponent<WebViewObject>();
			if(_web_view_object == null)
				return;
			
			// The error and HTTP error callbacks only log; the started callback is what makes the
			// view visible.
			_web_view_object.Init
				(
					cb: null,
					ld: false,
					ua: string.Empty, 
					err: (string msg) =>
					{
						LogMgr.Log(LogEnum.Default, "msg : {0}", msg);
						return;
					},
					httpErr: (string msg) =>
					{
						LogMgr.Log(LogEnum.Default, "msg : {0}", msg);
						return;
					},
					started: (string msg) =>
					{
						_web_view_object.SetVisibility(true);
						return;
					},
					hooked: true
				);
		}
		// The view is hidden right after each LoadURL and becomes visible again only through the
		// started callback set in Init.
		_web_view_object.LoadURL(_param.url);
		_web_view_object.SetVisibility(false);
		_web_view_object.SetMargins(_param.left, _param.top, _param.right, _param.bottom);

		base.gameObject.SetActive(true);
	}
	
	private void EventCloseWebView(EventManager.EventParam event_param_)
	{
		LogMgr.LogWarning(LogEnum.Default, "EventCloseWebView");
		if(_web_view_object)
		{
			// Destroying the object and clearing the field makes the next open create and Init a
			// new WebViewObject.
			Destroy(_web_view_object.gameObject);
			_web_view_object = null;
		}
		base.gameObject.SetActive(false);
	}
	
	/// <summary>
	/// Hides the view without destroying it, so a later open would reuse the same WebViewObject.
	/// </summary>
	private void CloseEvnet()
	{
		if(_web_view_object)
		{
			_web_view_object.SetVisibility(false);
		}
		base.gameObject.SetActive(false);
	}
	#endregion
}
