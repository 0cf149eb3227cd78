/*
 * Parses event tables and per-player event progress from byte arrays, one struct per record. Each
 * struct has a constructor that reads fields in wire order and an Init that clears them. Every
 * constructor keeps its own cursor, point, starting at zero and advances it by the width just
 * read, so the order of fields is the layout. Text fields are a ushort count of 2-byte characters
 * followed by count*2 bytes, cut at the first NUL. Nested records are read by cutting a slice with
 * Packet_Encoder.GetByte and handing it to the nested constructor, which again starts at zero.
 * Their widths come either from a 4-byte size prefix or from a fixed constant.
 */
using System;

namespace MMO
{
	/// <summary>
	/// One event list row: seven fixed numeric fields (4+4+8+8+4+4+4 = 36 bytes) followed by two
	/// counted strings.
	/// </summary>
	public struct CSPACKET_TABLE_EVENT_LIST
	{
		public uint eventID;
		public uint order;
		public ulong date_start;
		public ulong date_end;
		public uint isActive;
		public uint eventType;
		public uint event_subID;
		/// <summary>
		/// This is a character count read from the wire; the string then occupies twice this many
		/// bytes.
		/// </summary>
		private ushort	size_url;
		public string str_url;
		private ushort	size_title;
		public string str_title;
		public CSPACKET_TABLE_EVENT_LIST(byte[] b)
		{
			uint point = 0;
			// length holds the width of the field being read and is reused as the step for point
			// after each read.
			uint length = 4;
			eventID = Packet_Encoder.GetUInt32(length, point, b);
			// These overloads take the offset by value and cannot move it, so every read must be
			// followed by this manual step.
			point += length;

			order = Packet_Encoder.GetUInt32(length, point, b);
			point += length;

			length = 8;
			date_start = Packet_Encoder.GetUInt64(length, point, b);
			point += length;

			date_end = Packet_Encoder.GetUInt64(length, point, b);
			point += length;

			length = 4;
			isActive = Packet_Encoder.GetUInt32(length, point, b);
			point += length;

			eventType = Packet_Encoder.GetUInt32(length, point, b);
			point += length;

			event_subID = Packet_Encoder.GetUInt32(length, point, b);
			point += length;

			length = 2;
			size_url = Packet_Encoder.GetUInt16(length, point, b);
			point += length;

			// The count is in 2-byte characters, so a size_url of 10 means 20 bytes are read and
			// point moves 20.
			length = (uint)(size_url * 2);
			str_url = Packet_Encoder.GetStringToUnicode(length, point, b);
			// Keeps only the text before the first '\0'. If the decoded text has no '\0', IndexOf
			// returns -1 and Substring throws ArgumentOutOfRangeException, so the declared count
			// must cover a terminator.
			str_url = str_url.Substring(0, str_url.IndexOf('\0'));
			// point advances by the full declared width, not the trimmed length, so the next field
			// is still found when the text ends early.
			point += length;

			length = 2;
			size_title = Packet_Encoder.GetUInt16(length, point, b);
			point += length;

			length = (uint)(size_title * 2);
			str_title = Packet_Encoder.GetStringToUnicode(length, point, b);
			str_title = str_title.Substring(0, str_title.IndexOf('\0'));
			point += length;
		}
		/// <summary>
		/// Returns every field, the private counts included, to zero or an empty string.
		/// </summary>
		public void Init()
		{
			eventID = 0;
			order = 0;
			date_start = 0;
			date_end = 0;
			isActive = 0;
			eventType = 0;
			event_subID = 0;
			size_url = 0;
			str_url = string.Empty;
			size_title = 0;
			str_title = string.Empty;
		}
	}

	/// <summary>
	/// Fixed 12-byte reward record of three 4-byte values. The seven-day parsers slice out its
	/// declared size and pass that slice here.
	/// </summary>
	public struct CSPACKET_TABLE_EVENT_ATTEND_DAY
	{
		public uint reward_type;
		public uint reward_item;
		public uint reward_count;
		public CSPACKET_TABLE_EVENT_ATTEND_DAY(byte[] b)
		{
			uint point = 0;
			uint length = 4;
			reward_type = Packet_Encoder.GetUInt32(length, point, b);
			point += length;

			reward_item = Packet_Encoder.GetUInt32(length, point, b);
			point += length;
			
			reward_count = Packet_Encoder.GetUInt32(length, point, b);
			point += length;
		}

		public void Init()
		{
			reward_type = 0;
			reward_item = 0;
			reward_count = 0;
		}
	}

	/// <summary>
	/// Seven-day attendance table: two IDs and five counted strings. Then come a size-prefixed
	/// all-clear reward and exactly seven size-prefixed daily rewards.
	/// </summary>
	public struct CSPACKET_TABLE_EVENT_ATTEND_7DAY
	{
		public uint eventID;
		public uint attendType;
		private ushort	size_List_TitleID;
		public string str_List_TitleID;
		private ushort	size_Popup_TitleID;
		public string str_Popup_TitleID;
		private ushort	size_Event_Time;
		public string str_Event_Time;
		private ushort	size_Popup_Desc_BG;
		public string str_Popup_Desc_BG;
		private ushort	size_Addition_TextID;
		public string str_Addition_TextID;
		/// <summary>
		/// This is the byte length of the all-clear reward slice, taken from its 4-byte prefix.
		/// </summary>
		private uint size_allclear;
		public CSPACKET_TABLE_EVENT_ATTEND_DAY allclear_rewardInfo;
		public CSPACKET_TABLE_EVENT_ATTEND_DAY[] day_rewardInfo;
		public CSPACKET_TABLE_EVENT_ATTEND_7DAY(byte[] b)
		{
			uint point = 0;

			uint length = 4;
			eventID = Packet_Encoder.GetUInt32(length, point, b);
			point += length;

			attendType = Packet_Encoder.GetUInt32(length, point, b);
			point += length;

			length = 2;
			size_List_TitleID = Packet_Encoder.GetUInt16(length, point, b);
			point += length;

			length = (uint)(size_List_TitleID*2);
			str_List_TitleID = Packet_Encoder.GetStringToUnicode(length, point, b);
			str_List_TitleID = str_List_TitleID.Substring(0, str_List_TitleID.IndexOf('\0'));
			point += length;

			length = 2;
			size_Popup_TitleID = Packet_Encoder.GetUInt16(length, point, b);
			point += length;

			length = (uint)(size_Popup_TitleID*2);
			str_Popup_TitleID = Packet_Encoder.GetStringToUnicode(length, point, b);
			str_Popup_TitleID = str_Popup_TitleID.Substring(0, str_Popup_TitleID.IndexOf('\0'));
			point += length;

			length = 2;
			size_Event_Time = Packet_Encoder.GetUInt16(length, point, b);
			point += length;

			length = (uint)(size_Event_Time*2);
			str_Event_Time = Packet_Encoder.GetStringToUnicode(length, point, b);
			str_Event_Time = str_Event_Time.Substring(0, str_Event_Time.IndexOf('\0'));
			point += length;

			length = 2;
			size_Popup_Desc_BG = Packet_Encoder.GetUInt16(length, point, b);
			point += length;

			length = (uint)(size_Popup_Desc_BG*2);
			str_Popup_Desc_BG = Packet_Encoder.GetStringToUnicode(length, point, b);
			str_Popup_Desc_BG = str_Popup_Desc_BG.Substring(0, str_Popup_Desc_BG.IndexOf('\0'));
			point += length;

			length = 2;
			size_Addition_TextID = Packet_Encoder.GetUInt16(length, point, b);
			point += length;

			length = (uint)(size_Addition_TextID*2);
			str_Addition_TextID = Packet_Encoder.GetStringToUnicode(length, point, b);
			str_Addition_TextID = str_Addition_TextID.Substring(0, str_Addition_TextID.IndexOf('\0'));
			point += length;

			length = 4;
			size_allclear = Packet_Encoder.GetUInt32(length, point, b);
			point += length;

			// The prefix decides how many bytes are sliced and skipped. ATTEND_DAY reads 12 of
			// them, so a prefix of 12 keeps point aligned with the next field.
			length = size_allclear;
			// GetByte with a length returns a separate slice, so the nested constructor can parse
			// from offset zero.
			allclear_rewardInfo = new CSPACKET_TABLE_EVENT_ATTEND_DAY(Packet_Encoder.GetByte(length, point, b));
			point += length;

			// The day count is fixed at seven; the wire carries no count for this array.
			day_rewardInfo = new CSPACKET_TABLE_EVENT_ATTEND_DAY[7];

			// Each day is a 4-byte size followed by that many bytes. With size 12, point moves 16
			// per day, 112 for the week.
			for(int i = 0; i < 7; i++)
			{
				length = 4;
				uint size = Packet_Encoder.GetUInt32(length, point, b);
				point += length;

				length = size;
				day_rewardInfo[i] = new CSPACKET_TABLE_EVENT_ATTEND_DAY(Packet_Encoder.GetByte(length, point, b));
				point += length;
			}
		}

		/// <summary>
		/// Clears IDs, counts and strings but leaves allclear_rewardInfo and day_rewardInfo as they
		/// were.
		/// </summary>
		public void Init()
		{
			eventID = 0;
			attendType = 0;
			size_List_TitleID = 0;
			str_List_TitleID = string.Empty;
			size_Popup_TitleID = 0;
			str_Popup_TitleID = string.Empty;
			size_Event_Time = 0;
			str_Event_Time = string.Empty;
			size_Popup_Desc_BG = 0;
			str_Popup_Desc_BG = string.Empty;
			size_Addition_TextID = 0;
			str_Addition_TextID = string.Empty;
			size_allclear = 0;
		}
		
	}


	/// <summary>
	/// Fixed 24-byte record of six 4-byte fields. reward_type is read as signed through GetInt32;
	/// the rest are unsigned.
	/// </summary>
	public struct CSPACKET_TABLE_EVENT_ATTEND_MISSION_DAY
	{
		public uint mission_count;
		public uint mission_start;
		public uint mission_end;
		public int reward_type;
		public uint reward_item;
		public uint reward_count;
		public CSPACKET_TABLE_EVENT_ATTEND_MISSION_DAY(byte[] b)
		{
			uint point = 0;
			uint length = 4;
			mission_count = Packet_Encoder.GetUInt32(length, point, b);
			point += length;
			
			
			mission_start = Packet_Encoder.GetUInt32(length, point, b);
			point += length;
			
			mission_end = Packet_Encoder.GetUInt32(length, point, b);
			point += length;
			
			reward_type = Packet_Encoder.GetInt32(length, point, b);
			point += length;
			
			reward_item = Packet_Encoder.GetUInt32(length, point, b);
			point += length;
			
			reward_count = Packet_Encoder.GetUInt32(length, point, b);
			point += length;
		}

		public void Init()
		{
			mission_count = 0;
			mission_start = 0;
			mission_end = 0;
			reward_type = 0;
			reward_item = 0;
			reward_count = 0;
		}
	}

	/// <summary>
	/// Has the same header and five strings as the seven-day table. Here the seven size-prefixed
	/// mission days come before the size-prefixed all-clear reward, the reverse of
	/// CSPACKET_TABLE_EVENT_ATTEND_7DAY, so the two parsers cannot be swapped.
	/// </summary>
	public struct CSPACKET_TABLE_EVENT_ATTEND_MISSION_7DAY
	{
		public uint eventID;
		public uint attendType;
		private ushort	size_List_TitleID;
		public string str_List_TitleID;
		private ushort	size_Popup_TitleID;
		public string str_Popup_TitleID;
		private ushort	size_Event_Time;
		public string str_Event_Time;
		private ushort	size_Popup_Desc_BG;
		public string str_Popup_Desc_BG;
		private ushort	size_Addition_TextID;
		public string str_Addition_TextID;
		public CSPACKET_TABLE_EVENT_ATTEND_MISSION_DAY[] day_missionInfo;
		private uint size_allclear;
		public CSPACKET_TABLE_EVENT_ATTEND_DAY allclear_rewardInfo;
		
		public CSPACKET_TABLE_EVENT_ATTEND_MISSION_7DAY(byte[] b)
		{
			uint point = 0;
			
			uint length = 4;
			eventID = Packet_Encoder.GetUInt32(length, point, b);
			point += length;
			
			attendType = Packet_Encoder.GetUInt32(length, point, b);
			point += length;
			
			length = 2;
			size_List_TitleID = Packet_Encoder.GetUInt16(length, point, b);
			point += length;
			
			length = (uint)(size_List_TitleID*2);
			str_List_TitleID = Packet_Encoder.GetStringToUnicode(length, point, b);
			str_List_TitleID = str_List_TitleID.Substring(0, str_List_TitleID.IndexOf('\0'));
			point += length;
			
			length = 2;
			size_Popup_TitleID = Packet_Encoder.GetUInt16(length, point, b);
			point += length;
			
			length = (uint)(size_Popup_TitleID*2);
			str_Popup_TitleID = Packet_Encoder.GetStringToUnicode(length, point, b);
			str_Popup_TitleID = str_Popup_TitleID.Substring(0, str_Popup_TitleID.IndexOf('\0'));
			point += length;
			
			length = 2;
			size_Event_Time = Packet_Encoder.GetUInt16(length, point, b);
			point += length;
			
			length = (uint)(size_Event_Time*2);
			str_Event_Time = Packet_Encoder.GetStringToUnicode(length, point, b);
			str_Event_Time = str_Event_Time.Substring(0, str_Event_Time.IndexOf('\0'));
			point += length;
			
			length = 2;
			size_Popup_Desc_BG = Packet_Encoder.GetUInt16(length, point, b);
			point += length;
			
			length = (uint)(size_Popup_Desc_BG*2);
			str_Popup_Desc_BG = Packet_Encoder.GetStringToUnicode(length, point, b);
			str_Popup_Desc_BG = str_Popup_Desc_BG.Substring(0, str_Popup_Desc_BG.IndexOf('\0'));
			point += length;
			
			length = 2;
			size_Addition_TextID = Packet_Encoder.GetUInt16(length, point, b);
			point += length;
			
			length = (uint)(size_Addition_TextID*2);
			str_Addition_TextID = Packet_Encoder.GetStringToUnicode(length, point, b);
			str_Addition_TextID = str_Addition_TextID.Substring(0, str_Addition_TextID.IndexOf('\0'));
			point += length;
			
			day_missionInfo = new CSPACKET_TABLE_EVENT_ATTEND_MISSION_DAY[7];
			
			// Each day is a 4-byte size, then a slice of that size parsed from its own zero. With
			// size 24, each day takes 28 bytes.
			for(int i = 0; i < 7; i++)
			{
				length = 4;
				uint size = Packet_Encoder.GetUInt32(length, point, b);
				point += length;
				
				length = size;
				day_missionInfo[i] = new CSPACKET_TABLE_EVENT_ATTEND_MISSION_DAY(Packet_Encoder.GetByte(length, point, b));
				point += length;
			}

			// The all-clear reward follows the seventh day directly.
			length = 4;
			size_allclear = Packet_Encoder.GetUInt32(length, point, b);
			point += length;
			
			length = size_allclear;
			allclear_rewardInfo = new CSPACKET_TABLE_EVENT_ATTEND_DAY(Packet_Encoder.GetByte(length, point, b));
			point += length;
		}
		
		/// <summary>
		/// Leaves day_missionInfo and allclear_rewardInfo as they are.
		/// </summary>
		public void Init()
		{
			eventID = 0;
			attendType = 0;
			size_List_TitleID = 0;
			str_List_TitleID = string.Empty;
			size_Popup_TitleID = 0;
			str_Popup_TitleID = string.Empty;
			size_Event_Time = 0;
			str_Event_Time = string.Empty;
			size_Popup_Desc_BG = 0;
			str_Popup_Desc_BG = string.Empty;
			size_Addition_TextID = 0;
			str_Addition_TextID = string.Empty;
		}
		
	}
	
	/// <summary>
	/// Mission table row: five 4-byte fields, two counted strings, then two reward triples. Each
	/// triple is a signed type, an item and a count, 4 bytes each.
	/// </summary>
	public struct CSPACKET_TABLE_EVENT_MISSION_LIST
	{
		public uint mission_ID;
		public uint mission_Type;
		public uint mission_condition_main;
		public uint mission_condition_sub;
		public uint mission_tablecount;
		private ushort	size_mission_Title;
		public string str_mission_Title;
		private ushort	size_mission_Desc;
		public string str_mission_Desc;
		public int reward_type_1;
		public uint reward_item_1;
		public uint reward_count_1;
		public int reward_type_2;
		public uint reward_item_2;
		public uint reward_count_2;
		
		public CSPACKET_TABLE_EVENT_MISSION_LIST(byte[] b)
		{
			uint point = 0;			
			uint length = 4;

			mission_ID = Packet_Encoder.GetUInt32(length, point, b);
			point += length;

			mission_Type = Packet_Encoder.GetUInt32(length, point, b);
			point += length;
			
			mission_condition_main = Packet_Encoder.GetUInt32(length, point, b);
			point += length;

			mission_condition_sub = Packet_Encoder.GetUInt32(length, point, b);
			point += length;

			mission_tablecount = Packet_Encoder.GetUInt32(length, point, b);
			point += length;
			
			length = 2;
			size_mission_Title = Packet_Encoder.GetUInt16(length, point, b);
			point += length;
			
			length = (uint)(size_mission_Title*2);
			str_mission_Title = Packet_Encoder.GetStringToUnicode(length, point, b);
			str_mission_Title = str_mission_Title.Substring(0, str_mission_Title.IndexOf('\0'));
			point += length;
			
			length = 2;
			size_mission_Desc = Packet_Encoder.GetUInt16(length, point, b);
			point += length;
			
			length = (uint)(size_mission_Desc*2);
			str_mission_Desc = Packet_Encoder.GetStringToUnicode(length, point, b);
			str_mission_Desc = str_mission_Desc.Substring(0, str_mission_Desc.IndexOf('\0'));
			point += length;
			
			// length must be set back to 4 here, because the string reads above left it at the
			// text width.
			length = 4;
			reward_type_1 = Packet_Encoder.GetInt32(length, point, b);
			point += length;
			
			length = 4;
			reward_item_1 = Packet_Encoder.GetUInt32(length, point, b);
			point += length;
			
			reward_count_1 = Packet_Encoder.GetUInt32(length, point, b);
			point += length;
			
			length = 4;
			reward_type_2 = Packet_Encoder.GetInt32(length, point, b);
			point += length;
			
			length = 4;
			reward_item_2 = Packet_Encoder.GetUInt32(length, point, b);
			point += length;
			
			reward_count_2 = Packet_Encoder.GetUInt32(length, point, b);
			point += length;
		}
		
		public void Init()
		{
			mission_ID = 0;
			mission_Type = 0;
			mission_condition_main = 0;
			mission_condition_sub = 0;
			mission_tablecount = 0;
			size_mission_Title = 0;
			str_mission_Title = string.Empty;
			size_mission_Desc = 0;
			str_mission_Desc = string.Empty;
			reward_type_1 = 0;
			reward_item_1 = 0;
			reward_count_1 = 0;
			reward_type_2 = 0;
			reward_item_2 = 0;
			reward_count_2 = 0;
		}
	}

	/// <summary>
	/// Player attendance state in 18 bytes: two 4-byte IDs, a day count byte, an 8-byte date_last
	/// and a reward flag byte.
	/// </summary>
	public struct CSPACKET_EVENT_ATTEND
	{
		public uint event_ID;
		public uint event_attend_ID;		
		public byte dayCount;
		public ulong date_last;
		public byte isReward;
		
		public CSPACKET_EVENT_ATTEND(byte[] b)
		{
			uint point = 0;
			uint length = 4;
			event_ID = Packet_Encoder.GetUInt32(length, point, b);
			point += length;
			
			event_attend_ID = Packet_Encoder.GetUInt32(length, point, b);
			point += length;
			
			length = 1;
			// The single-byte GetByte overload takes no width, so length is set to 1 only to step
			// point.
			dayCount = Packet_Encoder.GetByte(point, b);
			point += length;
			
			length = 8;
			date_last = Packet_Encoder.GetUInt64(length, point, b);
			point += length;
			
			length = 1;
			isReward = Packet_Encoder.GetByte(point, b);
			point += length;
			
		}
		
		public void Init()
		{
			event_ID = 0;
			event_attend_ID = 0;
			dayCount = 0;
			date_last = 0;
			isReward = 0;	
		}
	}

	/// <summary>
	/// Mission progress record of 4+4+4+1 = 13 bytes; that total is the fixed stride used by the
	/// day info parser.
	/// </summary>
	public struct CSPACKET_EVENT_MISSION
	{
		public uint event_ID;
		public uint mission_ID;
		public uint value;
		public byte isReward;
		
		public CSPACKET_EVENT_MISSION(byte[] b)
		{
			uint point = 0;
			uint length = 4;
			event_ID = Packet_Encoder.GetUInt32(length, point, b);
			point += length;
			
			mission_ID = Packet_Encoder.GetUInt32(length, point, b);
			point += length;

			
			value = Packet_Encoder.GetUInt32(length, point, b);
			point += length;
			
			length = 1;
			isReward = Packet_Encoder.GetByte(point, b);
			point += length;
			
		}
		
		public void Init()
		{
			event_ID = 0;
			mission_ID = 0;
			value = 0;
			isReward = 0;	
		}
	}


	/// <summary>
	/// One day of mission attendance: day and reward bytes, a ushort mission count, then that many
	/// 13-byte mission records with no per-record size.
	/// </summary>
	public struct CSPACKET_EVENT_ATTEND_MISSION_DAY_INFO
	{
		public byte day;
		public byte isReward;
		private ushort size_list;
		public System.Collections.Generic.List<CSPACKET_EVENT_MISSION> listMission;
		
		public CSPACKET_EVENT_ATTEND_MISSION_DAY_INFO(byte[] b)
		{
			uint point = 0;

			uint length = 1;
			day = Packet_Encoder.GetByte(point, b);
			point += length;

			isReward = Packet_Encoder.GetByte(point, b);
			point += length;

			length = 2;
			size_list = Packet_Encoder.GetUInt16(length, point, b);
			point += length;
			
			listMission = new  System.Collections.Generic.List<CSPACKET_EVENT_MISSION>();
			// The stride is hard-wired to 13, matching CSPACKET_EVENT_MISSION. For example,
			// size_list 3 reads 39 bytes after the 4-byte header, 43 in total. A count of zero
			// leaves listMission empty, not null.
			for(int i = 0; i < size_list; i++)
			{
				length = (uint)13;
				listMission.Add(new CSPACKET_EVENT_MISSION(Packet_Encoder.GetByte(length, point, b)));
				point += length;
			}
		}

		/// <summary>
		/// Leaves listMission untouched.
		/// </summary>
		public void Init()
		{
			day = 0;
			isReward = 0;
			size_list = 0;
		}
		
	}

	/// <summary>
	/// Player state for the mission attendance event: two IDs, current-day and final-reward bytes,
	/// then seven size-prefixed day records.
	/// </summary>
	public struct CSPACKET_EVENT_ATTEND_MISSION
	{
		public uint eventID;
 		public uint event_mission_ID;
		public byte dayNow;
		public byte rewardFinal;
 		public CSPACKET_EVENT_ATTEND_MISSION_DAY_INFO[] attend_dayInfo;

		public CSPACKET_EVENT_ATTEND_MISSION(byte[] b)
		{
			uint point = 0;
			
			uint length = 4;
			eventID = Packet_Encoder.GetUInt32(length, point, b);
			point += length;

			event_mission_ID = Packet_Encoder.GetUInt32(length, point, b);
			point += length;

			length = 1;
			dayNow = Packet_Encoder.GetByte(point, b);
			point += length;

			rewardFinal = Packet_Encoder.GetByte(point, b);
			point += length;
			
			attend_dayInfo = new CSPACKET_EVENT_ATTEND_MISSION_DAY_INFO[7];

			// Each day's size prefix lets its mission count vary. A day with two missions is
			// 1+1+2+26 = 30 bytes, so its prefix is 30 and point moves 34.
			for(int i = 0; i < 7; i++)
			{
				length = 4;
				uint size = Packet_Encoder.GetUInt32(length, point, b);
				point += length;
				
				length = size;
				attend_dayInfo[i] = new CSPACKET_EVENT_ATTEND_MISSION_DAY_INFO(Packet_Encoder.GetByte(length, point, b));
				point += length;
			}
		}

		public void Init()
		{
			eventID = 0;
			event_mission_ID = 0;
			dayNow = 0;
			rewardFinal = 0;
		}
		
	}


	/// <summary>
	/// Reward entry of 1+4+4 = 9 bytes: a byte item_type, then two 4-byte values.
	/// </summary>
	public struct CSPACKET_EVENT_COMMON_REWARD
	{
		public byte item_type;
		public uint item_id;
		public uint item_value;
		
		public CSPACKET_EVENT_COMMON_REWARD(byte[] b)
		{
			uint point = 0;
			uint length = 1;
			item_type = Packet_Encoder.GetByte(point, b);
			point += length;
			
			length = 4;
			item_id = Packet_Encoder.GetUInt32(length, point, b);
			point += length;

			item_value = Packet_Encoder.GetUInt32(length, point, b);
			point += length;
		}
		
		public void Init()
		{
			item_id = 0;
			item_value = 0;
		}
	}

	/// <summary>
	/// Common event table row, read in this exact order: two IDs, three counted strings, a
	/// condition triple with its counted string, a ushort-counted list of 9-byte rewards, then four
	/// more counted strings.
	/// </summary>
	public struct CSPACKET_TABLE_EVENT_COMMON_INFO
	{
		public uint eventID;
		public uint subGroupID;
		private ushort	size_Depth0_Title;
		public string str_Depth0_Title;
		private ushort	size_popup_title;
		public string str_popup_title;
		private ushort	size_popup_desc;
		public string str_popup_desc;
		
		public uint condition_type;
		public uint condition_id;
		public uint condition_count;
		private ushort	size_condition;
		public string str_condition;
	
		private ushort size_reward;
		public System.Collections.Generic.List<CSPACKET_EVENT_COMMON_REWARD> list_rewardInfo;
		private ushort	size_result;
		public string str_result;
		private ushort	size_result_btn;
		public string str_result_btn;
	
		private ushort	size_Popup_Desc_BG;
		public string str_Popup_Desc_BG;
		private ushort	size_event_title;
		public string str_event_title;

		public CSPACKET_TABLE_EVENT_COMMON_INFO(byte[] b)
		{
			uint point = 0;
			
			uint length = 4;
			eventID = Packet_Encoder.GetUInt32(length, point, b);
			point += length;
			
			subGroupID = Packet_Encoder.GetUInt32(length, point, b);
			point += length;
			
			length = 2;
			size_Depth0_Title = Packet_Encoder.GetUInt16(length, point, b);
			point += length;
			
			length = (uint)(size_Depth0_Title*2);
			str_Depth0_Title = Packet_Encoder.GetStringToUnicode(length, point, b);
			str_Depth0_Title = str_Depth0_Title.Substring(0, str_Depth0_Title.IndexOf('\0'));
			point += length;
			
			length = 2;
			size_popup_title = Packet_Encoder.GetUInt16(length, point, b);
			point += length;
			
			length = (uint)(size_popup_title*2);
			str_popup_title = Packet_Encoder.GetStringToUnicode(length, point, b);
			str_popup_title = str_popup_title.Substring(0, str_popup_title.IndexOf('\0'));
			point += length;
			
			length = 2;
			size_popup_desc = Packet_Encoder.GetUInt16(length, point, b);
			point += length;
			
			length = (uint)(size_popup_desc*2);
			str_popup_desc = Packet_Encoder.GetStringToUnicode(length, point, b);
			str_popup_desc = str_popup_desc.Substring(0, str_popup_desc.IndexOf('\0'));
			point += length;
			
			// length goes back to 4 after the strings, for the three condition values.
			length = 4;
			condition_type = Packet_Encoder.GetUInt32(length, point, b);
			point += length;
			
			condition_id = Packet_Encoder.GetUInt32(length, point, b);
			point += length;
			
			condition_count = Packet_Encoder.GetUInt32(length, point, b);
			point += length;
			
			length = 2;
			size_condition = Packet_Encoder.GetUInt16(length, point, b);
			point += length;
			
			length = (uint)(size_condition*2);
			str_condition = Packet_Encoder.GetStringToUnicode(length, point, b);
			str_condition = str_condition.Substring(0, str_condition.IndexOf('\0'));
 			point += length;
			
			length = 2;
			size_reward = Packet_Encoder.GetUInt16(length, point, b);
			point += length;
			
			list_rewardInfo = new  System.Collections.Generic.List<CSPACKET_EVENT_COMMON_REWARD>();
			// Rewards have no size prefix; each is sliced at a fixed 9 bytes, so size_reward 2
			// consumes 18 bytes. A zero count leaves the list empty and moves straight on to the
			// result text.
			for(int i = 0; i < size_reward; i++)
			{
				length = 9;
				list_rewardInfo.Add(new CSPACKET_EVENT_COMMON_REWARD(Packet_Encoder.GetByte(length, point, b)));
 				point += length;
			}
			
			length = 2;
			size_result = Packet_Encoder.GetUInt16(length, point, b);
			point += length;
			
			length = (uint)(size_result*2);
			str_result = Packet_Encoder.GetStringToUnicode(length, point, b);
			str_result = str_result.Substring(0, str_result.IndexOf('\0'));
			point += length;
			
			length = 2;
			size_result_btn = Packet_Encoder.GetUInt16(length, point, b);
			point += length;
			
			length = (uint)(size_result_btn*2);
			str_result_btn = Packet_Encoder.GetStringToUnicode(length, point, b);
			str_result_btn = str_result_btn.Substring(0, str_result_btn.IndexOf('\0'));
			point += length;
			
			length = 2;
			size_Popup_Desc_BG = Packet_Encoder.GetUInt16(length, point, b);
			point += length;
			
			length = (uint)(size_Popup_Desc_BG*2);
			str_Popup_Desc_BG = Packet_Encoder.GetStringToUnicode(length, point, b);
			str_Popup_Desc_BG = str_Popup_Desc_BG.Substring(0, str_Popup_Desc_BG.IndexOf('\0'));
			point += length;
			
			length = 2;
			size_event_title = Packet_Encoder.GetUInt16(length, point, b);
			point += length;
			
			length = (uint)(size_event_title*2);
			str_event_title = Packet_Encoder.GetStringToUnicode(length, point, b);
			str_event_title = str_event_title.Substring(0, str_event_title.IndexOf('\0'));
			point += length;
		}

		/// <summary>
		/// Clears counts and strings but not list_rewardInfo.
		/// </summary>
		public void Init()
		{
			eventID = 0;
			subGroupID = 0;
			size_Depth0_Title = 0;
			str_Depth0_Title = string.Empty;
			size_popup_title = 0;
			str_popup_title = string.Empty;
			size_popup_desc = 0;
			str_popup_desc = string.Empty;
			condition_type = 0;
			condition_id = 0;
			condition_count = 0;
			size_condition = 0;
			str_condition = string.Empty;
			size_reward = 0;
			size_result = 0;
			str_result = string.Empty;
			size_result_btn = 0;
			str_result_btn = string.Empty;
			size_Popup_Desc_BG = 0;
			str_Popup_Desc_BG = string.Empty;
			size_event_title = 0;
			str_event_title = string.Empty;
		}
	}

	/// <summary>
	/// Two 4-byte IDs followed by a fixed 34-byte nickname field, with no count prefix.
	/// </summary>
	public struct CSPACKET_EVENT_SERVERKILL_INFO
	{
		public uint event_id;
		public uint mission_id;
		public string nickName;

		public CSPACKET_EVENT_SERVERKILL_INFO(byte[] b)
		{
			uint point = 0;		
			
			uint length = 4;
			event_id = Packet_Encoder.GetUInt32(length, point, b);
			point += length;
			
			mission_id = Packet_Encoder.GetUInt32(length, point, b);
			point += length;
			
			length = 34;
			nickName = Packet_Encoder.GetStringToUnicode(length, point, b);
			// Only an empty or null result skips the cut. Non-empty text still needs a '\0' within
			// the 34 bytes for Substring to succeed.
			if (!string.IsNullOrEmpty (nickName))
				nickName = nickName.Substring(0, nickName.IndexOf('\0'));
			point += length;
		}

		public void Init()
		{
			event_id = 0;
			mission_id = 0;
		}
	}

	/// <summary>
	/// Event button reply: a 2-byte index, an active flag byte and a fixed 129-byte URL field.
	/// </summary>
	public struct CSPACKET_EVENT_BUTTON_INFO_RLT
	{
		public ushort eventindex;
		public bool bActive;
		public string strURL;
		
		public CSPACKET_EVENT_BUTTON_INFO_RLT(byte[] _packet)
		{
			uint point = 0;				

			uint length = 2;
			eventindex = Packet_Encoder.GetUInt16(length, point, _packet);
			point += length;
			
			length = 1;
			byte active = Packet_Encoder.GetByte(point, _packet);
			// Any nonzero byte counts as active, so both 1 and 255 give true.
			if(active == 0)
			{
				bActive = false;
			}
			else
			{
				bActive = true;
			}
			point += length;

			length = 129;
			// Unlike the other text fields, this one is read with GetStringToUTF8 at a fixed
			// width, not as a counted field of 2-byte characters.
			strURL = Packet_Encoder.GetStringToUTF8(length, point, _packet);
			point += length;
			// The cut happens after point moves. The URL text must contain a '\0' within its 129
			// bytes, or Substring throws.
			strURL = strURL.Substring(0, strURL.IndexOf('\0'));
		}		
	}

};
