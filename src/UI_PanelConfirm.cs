/*
 * Drives a one-button confirm popup: Awake finds its labels and button and hooks the button to a
 * stored callback, and Set shows the popup, fills its texts and swaps in the callback to run on
 * OK.
 */
using UnityEngine;

public class UI_PanelConfirm : MonoBehaviour
{
	private NGUIContainer nguiContainer;

	private VoidVoidDelegate confirm;

	private string LB_TITLE = "LabelTitle";

	private string LB_CONTENTS = "LabelContent";

	private string BT_CONFIRM = "ButtonOK";

	private string LB_CONFIRM = "ButtonOK/Label";

	private void Awake()
	{
		nguiContainer = new NGUIContainer(base.transform);
		nguiContainer.GetNGUI<UILabel>(LB_TITLE);
		nguiContainer.GetNGUI<UILabel>(LB_CONTENTS);
		// The handler reads the confirm field at click time, so each Set takes effect without
		// re-adding listeners, and a null callback makes OK do nothing.
		nguiContainer.GetNGUI<UIButton>(BT_CONFIRM).onClick.Add(new EventDelegate(delegate
		{
			if (confirm != null)
			{
				confirm();
			}
		}));
	}

	public void Set(string title, string contents, VoidVoidDelegate confirm)
	{
		base.gameObject.SetActive(true);
		nguiContainer.GetNGUI<UILabel>(LB_TITLE).text = title;
		nguiContainer.GetNGUI<UILabel>(LB_CONTENTS).text = contents;
		nguiContainer.GetNGUI<UILabel>(LB_CONFIRM).text = EntryManager.GetLocalize("IDS_System_NetworkButton");
		// Replaces any earlier callback; only the latest Set's confirm runs.
		this.confirm = confirm;
	}
}
