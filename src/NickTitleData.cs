/*
 * Keeps the player's owned titles and equipped title id in static state, and tracks newly gained
 * titles grouped by grade for notices. InitTitleData seeds this state from a full info message.
 * SetTitleData merges notified titles, marking each unseen one as new, and raises a title notice
 * when any new mark exists. The Remove and Clear methods drop new marks, and the Check methods
 * report whether any are left.
 */
using MMO;
using System;
using System.Collections.Generic;

public static class NickTitleData
{
	/// <summary>
	/// Maps a title grade to the ids of titles gained but not yet cleared as new; a title with no
	/// table row is never recorded.
	/// </summary>
	private static Dictionary<int, List<int>> dicNewTitle = new Dictionary<int, List<int>>();

	public static Receive_TitleInfo title_info;

	public static int equip_id;

	public static void InitTitleData(Receive_TitleInfo _data)
	{
		// A null message leaves the earlier title list and equipped id unchanged.
		if (_data != null)
		{
			NickTitleData.title_info = _data;
			NickTitleData.equip_id = (int)_data.cur_title;
		}
	}

	public static void SetTitleData(Receive_TitleGetNotify _data)
	{
		// Allows a notify to arrive before InitTitleData; equip_id then keeps its previous value,
		// 0 if never set.
		if (NickTitleData.title_info == null)
		{
			NickTitleData.title_info = new Receive_TitleInfo();
			NickTitleData.title_info.listTitles = new List<uint>();
		}
		for (int i = 0; i < _data.listTitles.Count; i++)
		{
			// Skipping owned ids keeps the list free of duplicates and avoids re-marking a known
			// title as new.
			if (!NickTitleData.title_info.listTitles.Contains(_data.listTitles[i]))
			{
				NickTitleData.title_info.listTitles.Add(_data.listTitles[i]);
				NickTitleData.SetAddNewTitle((int)_data.listTitles[i]);
			}
		}
		// Marks left from earlier notifies also trigger the notice, not only the titles added
		// here.
		if (NickTitleData.CheckNewTitle())
		{
			EventManager.instance.CreateEventRegister(eEventType.Account_UI_Visible, (int)NoticeManager.eNoticeEvent.Current_CallTitle, EventManager.eEventDisseminate.None).event_param.param = NoticeType.CALL_TITLE;
		}
	}

	public static void EquipTitle(Receive_TitleChange _data)
	{
		NickTitleData.equip_id = (int)_data.title_id;
	}

	public static void SetAddNewTitle(int _id)
	{
		TableDataBaseTitle data = TableManager.instance.tableDataBaseTitle.GetData(_id);
		if (data != null)
		{
			if (!NickTitleData.dicNewTitle.ContainsKey(data.grade))
			{
				NickTitleData.dicNewTitle.Add(data.grade, new List<int>());
			}
			if (!NickTitleData.dicNewTitle[data.grade].Contains(_id))
			{
				NickTitleData.dicNewTitle[data.grade].Add(_id);
			}
		}
	}

	public static void RemoveNewTitle(int _id)
	{
		TableDataBaseTitle data = TableManager.instance.tableDataBaseTitle.GetData(_id);
		if (data != null)
		{
			if (NickTitleData.dicNewTitle.ContainsKey(data.grade) && NickTitleData.dicNewTitle[data.grade].Contains(_id))
			{
				NickTitleData.dicNewTitle[data.grade].Remove(_id);
			}
		}
	}

	public static void ClearNewTitle()
	{
		NickTitleData.dicNewTitle.Clear();
	}

	public static void ClearNewTitle(int _grade)
	{
		if (NickTitleData.dicNewTitle.ContainsKey(_grade))
		{
			NickTitleData.dicNewTitle[_grade].Clear();
			// Removing the key, not just emptying it, lets the dictionary shrink back as grades
			// are viewed.
			NickTitleData.dicNewTitle.Remove(_grade);
		}
	}

	public static bool CheckNewTitle()
	{
		foreach (KeyValuePair<int, List<int>> current in NickTitleData.dicNewTitle)
		{
			if (current.Value.Count > 0)
			{
				return true;
			}
		}
		return false;
	}

	public static bool CheckNewTitle_Grade(int _grade)
	{
		return NickTitleData.dicNewTitle.ContainsKey(_grade) && NickTitleData.dicNewTitle[_grade].Count > 0;
	}
}
