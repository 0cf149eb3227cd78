using UnityEngine;

/// <summary>
/// A single persistent common UI root across scene loads.
/// </summary>
public class UI_RootCommon : MonoBehaviour
{
	#region MonoBehaviour Functions
	static UI_RootCommon instance = null;
	
	void Awake()
	{
		LogMgr.Log(LogEnum.Default, "UI_RootCommon Awake");
		if(instance == null)		//없으면.
		{
			instance = this;		//자신.
			DontDestroyOnLoad(this);
		}
		else	// 이미 있으면.
		{
			// A copy loaded by a later scene removes itself at once, so only the first root survives: none of its
			// children wakes to register for events (the copy's tooltip stayed registered after it was gone).
			DestroyImmediate(this.gameObject);
		}
	}
	#endregion
}
