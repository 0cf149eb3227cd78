/*
 * Displays one package-contents row, with a name label, an icon sprite and a count, taken from a
 * ScrollInfo. Awake caches the three child widgets by path. SetScrollItem fills them, ignores any
 * argument that is not a ScrollInfo, and does not call the base implementation.
 */
using UnityEngine;

public class UI_PackageScollItem : UI_ScrollItem
{
	NGUIContainer ui_container;

	const string LB_NAME = "LabelName";
	const string SPT_ICON = "SpriteIcon";
	const string LB_VALUE = "LabelValue";

	public void Awake()
	{
		ui_container = new NGUIContainer(transform);

		ui_container.GetNGUI<UILabel>(LB_NAME);
		ui_container.GetNGUI<UISprite>(SPT_ICON);
		ui_container.GetNGUI<UILabel>(LB_VALUE);
	}

	public override void SetScrollItem(object info_)
	{
		ScrollInfo info = info_ as ScrollInfo;

		if (info == null)
			return;

		ui_container.GetNGUI<UILabel>(LB_NAME).text = info.name;

		CommonMethod.SetSprite(ui_container.GetNGUI<UISprite>(SPT_ICON), info.sprite_path);

		ui_container.GetNGUI<UILabel>(LB_VALUE).text = info.value.ToString();
	}

	/// <summary>
	/// Plain data holder that UI_PackageScollView reuses between openings.
	/// </summary>
	public class ScrollInfo
	{
		public string name;
		public string sprite_path;
		public int value;
	}
}
