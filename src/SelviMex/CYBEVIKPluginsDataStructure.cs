/*
 * Plain data holders for a platform plugin: identity-verification details, the user token that
 * carries them, role data reported on game events, and purchase order details. Every field starts
 * at a non-null default.
 */
using UnityEngine;

namespace SelviMex
{
	public class AuthInfo
	{
		public bool isAuthentication = false;
		public string birthday = string.Empty;
		public string realname = string.Empty;
		public string idNumber = string.Empty;
	}

	public class UserToken
	{
		public string cpMemID = string.Empty;
		public string cpUserToken = string.Empty;
		/// <summary>
		/// Created with the token, so authInfo is never null unless it is replaced.
		/// </summary>
		public AuthInfo authInfo = new AuthInfo();
	}

	public class UserInfo{
		/// <summary>
		/// Event codes that are meant to be put into eventName.
		/// </summary>
		public static string ONLINE = "1";
		public static string CREATE = "2";
		public static string LEVELUP = "3";
		public static string OFFLINE = "4";
		public static string OTHER = "5";
		public static string DELETE = "6";

		public int roleLevel = 0;		//当前玩家角色等级
		public int roleVip = 0;			//当前玩家角色VIP等级
		public long onlineTime = 0;		//玩家角色当前游戏在线时长ms
		public string eventName = string.Empty;		//上传数据事件 --ONLINE---CREATE----LEVELUP----
		public string serverID = string.Empty;		//游戏服务器ID
		public string serverName = string.Empty;		//游戏服务器在中文名称
		public string roleID	 = string.Empty;		//当前玩家的ID cp平台服务器全局统一
		public string roleName = string.Empty;			//游戏角色名称
	}
	
	public class PayInfo
	{
		public float productPrice = 0f;
		public int prouctCount = 0;
		/// <summary>
		/// The default currency code is CNY, the ISO 4217 code for the Chinese yuan.
		/// </summary>
		public string currency = "CNY";
		public int isStandard = 1;
		public string cpOrderID = string.Empty;
		public string productID = string.Empty;
		public string productName = string.Empty;
		public string productDesc = string.Empty;
		public string ext = string.Empty;
	}
}
