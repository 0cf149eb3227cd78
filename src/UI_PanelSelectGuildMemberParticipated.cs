/*
 * Guild-member selection panel holding a scroll prefab, view, grid and title, plus a dictionary of
 * entry flags keyed by string.
 */
using UnityEngine;
using System.Collections.Generic;

public class UI_PanelSelectGuildMemberParticipated : MonoBehaviour {

	public GameObject prefab_scroll_item;

	public UIScrollView scroll_view;
	public UIGrid grid;
	public UILabel label_title;

	public class EntryMember
	{
		public EntryMember()
		{

		}

		public bool entry{ get; set; }
	}

	public Dictionary <string, EntryMember> dic_members = new Dictionary<string, EntryMember>();
}
