/*
 * On Start, fills the sibling UILabel from local_id, using EntryManager when not_bundle is set and
 * CommonMethod otherwise.
 */
using UnityEngine;

public class UI_LabelLocalize : MonoBehaviour
{
	public bool not_bundle;
	public string local_id;

	public UILabel label_target;

	void Start()
	{
		label_target = GetComponent<UILabel> ();

		if( label_target ){
			label_target.text = (not_bundle) ? EntryManager.GetLocalize(local_id) : CommonMethod.GetLocalText(local_id);
		}
	}
}
