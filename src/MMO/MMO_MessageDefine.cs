using UnityEngine;
namespace MMO
{
	public enum ErrorTypeDefine
	{
		// 기본 : 모두 ETD_NORMAL
		ETD_NORMAL,


		// 월드채팅 : 현시점에서 사용안함 (61부터 500번군까지 쭈욱 ETD_CHAT ... )
		ETD_CHAT = 10,

		// 쪽지창에 에러. 클라쪽 자체적으로 일어나는 에러처리까지.
		ETD_POPUP = 20,
		/// <summary>
		/// These follow ETD_POPUP as 21 and 22.
		/// </summary>
		ETD_POPUP_SHUTDOWN,
		ETD_POPUP_LOGIN,
	};

	public enum MarketType
	{
		None,
		GooglePlayStore,		/// 구글 인앱
		OneStore,				/// 원스토어
		AppStore,				/// 앱스토어
		DranetecSdkStore = 21,		/// DRANETEC
		/// <summary>
		/// Set back to 4 after 21, so SelviMexSdkStore is 5 and SMSdkStore is 6.
		/// </summary>
		QuickSDKStore = 4,		/// QuickSDK
		SelviMexSdkStore,		/// 휴유니온
		SMSdkStore,				/// 합작SDK
	}

	#region 401, 404, 500
	/// <summary>
	/// Same 8-byte layout as CHAT.PACKETHEADER, but a separate type.
	/// </summary>
	public struct PACKETHEADER
	{
		public uint m_size;
		public uint m_message;
	}
	#endregion
}
