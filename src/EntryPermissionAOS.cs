/*
 * Runs a permission step of the entry flow that passes straight through. Activation switches to
 * the asset bundle step at once, and a permission result does the same without reading its string.
 * Deactivation hides the permission panel if it is showing. PermissionInfoView shows that panel
 * and adds a click handler to its confirm button.
 */
using UnityEngine;

public class EntryPermissionAOS : EntryComponentBase
{
	public override void Activate(EntryManager entry_manager_)
	{
		base.Activate(entry_manager_);
		entry_manager.ChangeComponent(new EntryAssetBunddle());
	}
	public override void DeActivate()
	{
		if(entry_manager.ui_container.GetNGUI<UIPanel>(EntryManager.PN_PERMISSION).gameObject.activeSelf)
		{
			entry_manager.ui_container.GetNGUI<UIPanel>(EntryManager.PN_PERMISSION).gameObject.SetActive(false);
		}
		base.DeActivate();
	}

	public void PermissionInfoView()
	{
		entry_manager.ui_container.GetNGUI<UIPanel>(EntryManager.PN_PERMISSION).gameObject.SetActive(true);
		EventDelegate.Callback aev = () => 
		{
		};
		entry_manager.ui_container.GetNGUI<UIButton>(EntryManager.BTN_PERMISSION_NEXT).onClick.Add(new EventDelegate(aev));
	}
	public override void onRequestPermissionsResult(string result_)
	{
		LogMgr.Log(LogEnum.Default, "Recive SDK Permission Success");
		entry_manager.ChangeComponent(new EntryAssetBunddle());
	}
}
