/*
 * Opens the mail event on click, but only once a local player exists.
 */
using UnityEngine;

public class UI_ClickMailBox : MonoBehaviour {

	public UI_ClickMailBox()
	{

	}

	public void CreateEventClickedMailBox()
	{
		if(!GlobalUtil.IsCreateLocalPlayer())
			return;
		
		CommonMethod.CreateEventOpenMail();
	}
}
