/*
 * Shows the logo step of the entry flow. When the logo is turned off, it moves to the permission
 * step at once; otherwise a coroutine on EntryManager waits one frame and then moves on.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class EntryLogo : EntryComponentBase
{
	public override void Activate(EntryManager entry_manager_)
	{
		base.Activate(entry_manager_);
		if (!GameSetting.GetInstance().showLogo)
		{
			entry_manager.ChangeComponent(new EntryPermissionAOS());
			return;
		}
		entry_manager.StartCoroutine(PlayMovie());
	}
	/// <summary>
	/// The black background sprite is shown whenever this step ends, whichever path left it.
	/// </summary>
	public override void DeActivate()
	{
		base.DeActivate();
		entry_manager.ui_container.GetNGUI<UISprite>(EntryManager.SPT_BLACK_BG).gameObject.SetActive(true);
	}
	IEnumerator PlayMovie()
	{
		yield return null;
		entry_manager.ChangeComponent (new EntryPermissionAOS ());
	}
}
