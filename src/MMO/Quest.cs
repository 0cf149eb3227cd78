/*
 * Parses the server packets for quest completion, item use on quest scrolls, quest grade and
 * condition changes, achievements and daily quests. Each class does its work in its constructor:
 * after the base constructor takes the protocol and bytes, a cursor starts at byte 8 and moves
 * forward by each field's width. Lists arrive as a 2-byte count followed by fixed-size records,
 * and each record's bytes go to a CSPACKET_ type to decode. Some packets carry two such lists back
 * to back, so the second count sits right after the last record of the first.
 */
using System.Collections.Generic;
using UnityEngine;
using System;

namespace MMO
{ 
	public class Receive_Quest_Complete : ReceivePacket
	{
		public uint IsScrollType;
		public uint QuestType;
		public uint CompleteQuestID;
		public uint Gold;
		public uint Crystal;
		public bool levelUp;
		public uint m_nCurrentLevel;
		public ulong m_nLevelExp;
		public List<CSPACKET_QUESTDONEINFO> lst_Doneinfo;
		public List<CSPACKET_EQUIPITEMINFO> lst_BaseItemInfo;

		public Receive_Quest_Complete(WorldMap_SM_Protocol _protocol, byte[] _packetByte) : base(_protocol, _packetByte)
		{
			// The fixed part starts with IsScrollType, QuestType, CompleteQuestID, Gold and
			// Crystal at 4 bytes each from byte 8. Then come the 1-byte levelUp flag at 28,
			// m_nCurrentLevel at 29 and the 8-byte m_nLevelExp at 33, with the done-quest count
			// following at 41.
			UInt32 nTotalField = 8;
			UInt32 nFieldSize = 1;
			nFieldSize = 4;
			IsScrollType = Packet_Encoder.GetUInt32(nFieldSize, nTotalField, _packetByte);
			nTotalField += nFieldSize;
			nFieldSize = 4;
			QuestType = Packet_Encoder.GetUInt32(nFieldSize, nTotalField, _packetByte);
			nTotalField += nFieldSize;
			nFieldSize = 4;
			CompleteQuestID = Packet_Encoder.GetUInt32(nFieldSize, nTotalField, _packetByte);
			nTotalField += nFieldSize;
			nFieldSize = 4;
			Gold = Packet_Encoder.GetUInt32(nFieldSize, nTotalField, _packetByte);
			nTotalField += nFieldSize;
			nFieldSize = 4;
			Crystal = Packet_Encoder.GetUInt32(nFieldSize, nTotalField, _packetByte);
			nTotalField += nFieldSize;
			nFieldSize = 1;
			// One byte only, which puts m_nCurrentLevel at the odd offset 29.
			levelUp = Packet_Encoder.GetBool(nFieldSize, nTotalField, _packetByte);
			nTotalField += nFieldSize;
			nFieldSize = 4;
			m_nCurrentLevel = Packet_Encoder.GetUInt32(nFieldSize, nTotalField, _packetByte);
			nTotalField += nFieldSize;
			nFieldSize = 8;
			// Experience is read as a full 8-byte value, which ends the fixed part at byte 41.
			m_nLevelExp = Packet_Encoder.GetUInt64(nFieldSize, nTotalField, _packetByte);
			nTotalField += nFieldSize;
			nFieldSize = 2;
			UInt16 doneCount = Packet_Encoder.GetUInt16(nFieldSize, nTotalField, _packetByte);
			nTotalField += nFieldSize;
			// Done-quest records are 4 bytes each, starting at byte 43.
			nFieldSize = 4;
			// A count of 0 skips the loop and leaves the list empty, not null; every list built in
			// this file is created before its loop in the same way.
			lst_Doneinfo = new List<CSPACKET_QUESTDONEINFO>();
			for (int i = 0; i < doneCount; i++)
			{
				lst_Doneinfo.Add(new CSPACKET_QUESTDONEINFO(Packet_Encoder.GetByte(nFieldSize, nTotalField, _packetByte)));
				nTotalField += nFieldSize;
			}
			// The item count follows the last done record. With doneCount 3 the done records fill
			// bytes 43 to 54, the count sits at 55 and the 79-byte item records start at 57.
			nFieldSize = 2;
			UInt16 itemCount = Packet_Encoder.GetUInt16(nFieldSize, nTotalField, _packetByte);
			nTotalField += nFieldSize;
			nFieldSize = 79;
			lst_BaseItemInfo = new List<CSPACKET_EQUIPITEMINFO>();
			for (int i = 0; i < itemCount; i++)
			{
				lst_BaseItemInfo.Add(new CSPACKET_EQUIPITEMINFO(Packet_Encoder.GetByte(nFieldSize, nTotalField, _packetByte)));
				nTotalField += nFieldSize;
			}
		}
	}

	public class Receive_Quest_Complete_Notify : ReceivePacket
	{
		public uint IsScrollType;
		public uint CompleteQuestID;

		public Receive_Quest_Complete_Notify(WorldMap_SM_Protocol _protocol, byte[] _packetByte) : base(_protocol, _packetByte)
		{
			// Two 4-byte fields: IsScrollType at byte 8 and CompleteQuestID at 12.
			UInt32 nTotalField = 8;
			UInt32 nFieldSize = 1;
			nFieldSize = 4;
			IsScrollType = Packet_Encoder.GetUInt32(nFieldSize, nTotalField, _packetByte);
			nTotalField += nFieldSize;
			nFieldSize = 4;
			CompleteQuestID = Packet_Encoder.GetUInt32(nFieldSize, nTotalField, _packetByte);
			nTotalField += nFieldSize;
		}
	}

    public class Receive_Item_Use : ReceivePacket
    {
		public uint itemID;
		public uint item_value;
		public List<CSPACKET_QUESTSCROLLINFO> lst_scrollInfo;

		public Receive_Item_Use(WorldMap_SM_Protocol _protocol, byte[] _packetByte) : base(_protocol, _packetByte)
		{
			// itemID is at 8 and item_value at 12, then the scroll count at 16 and 20-byte scroll
			// records from 18. A count of 0 leaves lst_scrollInfo empty.
			UInt32 nTotalField = 8;
			UInt32 nFieldSize = 1;
			nFieldSize = 4;
			itemID = Packet_Encoder.GetUInt32(nFieldSize, nTotalField, _packetByte);
			nTotalField += nFieldSize;
			nFieldSize = 4;
			item_value = Packet_Encoder.GetUInt32(nFieldSize, nTotalField, _packetByte);
			nTotalField += nFieldSize;
			nFieldSize = 2;
			UInt16 scrollCount = Packet_Encoder.GetUInt16(nFieldSize, nTotalField, _packetByte);
			nTotalField += nFieldSize;
			nFieldSize = 20;
			lst_scrollInfo = new List<CSPACKET_QUESTSCROLLINFO>();
			for (int i = 0; i < scrollCount; i++)
			{
				lst_scrollInfo.Add(new CSPACKET_QUESTSCROLLINFO(Packet_Encoder.GetByte(nFieldSize, nTotalField, _packetByte)));
				nTotalField += nFieldSize;
			}
		}
    }

    public class Receive_Quest_Grade_Change : ReceivePacket
    {
		public uint Gold;
		public uint Crystal;
		public CSPACKET_QUESTVALUE questInfo;

		public Receive_Quest_Grade_Change(WorldMap_SM_Protocol _protocol, byte[] _packetByte) : base(_protocol, _packetByte)
		{
			// Gold at 8, Crystal at 12, then one 16-byte quest record at 16.
			UInt32 nTotalField = 8;
			UInt32 nFieldSize = 1;
			nFieldSize = 4;
			Gold = Packet_Encoder.GetUInt32(nFieldSize, nTotalField, _packetByte);
			nTotalField += nFieldSize;
			nFieldSize = 4;
			Crystal = Packet_Encoder.GetUInt32(nFieldSize, nTotalField, _packetByte);
			nTotalField += nFieldSize;
			nFieldSize = 16;
			questInfo = new CSPACKET_QUESTVALUE(Packet_Encoder.GetByte(nFieldSize, nTotalField, _packetByte));
			nTotalField += nFieldSize;
		}
	}

    public class Receive_Quest_Condition_Achieve : ReceivePacket
    {
		public UInt16 listCount;
		public List<CSPACKET_QUESTVALUE> lst_info;

		public Receive_Quest_Condition_Achieve(WorldMap_SM_Protocol _protocol, byte[] _packetByte) : base(_protocol, _packetByte)
		{
			// A 2-byte count at 8, then that many 16-byte records from byte 10; with count 2 the
			// records are read at 10 and 26.
			UInt32 nTotalField = 8;
			UInt32 nFieldSize = 1;
			nFieldSize = 2;
			listCount = Packet_Encoder.GetUInt16(nFieldSize, nTotalField, _packetByte);
			nTotalField += nFieldSize;
			nFieldSize = 16;
			lst_info = new List<CSPACKET_QUESTVALUE>();
			for (int i = 0; i < listCount; i++)
			{
				lst_info.Add(new CSPACKET_QUESTVALUE(Packet_Encoder.GetByte(nFieldSize, nTotalField, _packetByte)));
				nTotalField += nFieldSize;
			}
		}
    }

    public class Receive_Achievement_Info : ReceivePacket
    {
        public List<CSPACKET_ACHIEVEMENTINFO> lst_info;
		public List<CSPACKET_ACHIEVEMENT_DONEINFO> lst_doneInfo;

        public Receive_Achievement_Info(WorldMap_SM_Protocol _protocol, byte[] _packetByte) : base(_protocol, _packetByte)
        {
            // Two lists in sequence: a count at byte 8 with 8-byte achievement records, then a
            // second count with 4-byte done records.
            UInt32 nTotalField = 8;
            UInt32 nFieldSize = 1;
            nFieldSize = 2;
			UInt16 achieveCount = Packet_Encoder.GetUInt16(nFieldSize, nTotalField, _packetByte);
			nTotalField += nFieldSize;
            nFieldSize = 8;
            lst_info = new List<CSPACKET_ACHIEVEMENTINFO>();
            for (int i = 0; i < achieveCount; i++)
            {
                lst_info.Add(new CSPACKET_ACHIEVEMENTINFO(Packet_Encoder.GetByte(nFieldSize, nTotalField, _packetByte)));
                nTotalField += nFieldSize;
            }
			// achieveCount is reused for the second list. Its count sits at 10 + 8n, so with 2
			// achievement records it is read at 26 and the done records start at 28.
			nFieldSize = 2;
			achieveCount = Packet_Encoder.GetUInt16(nFieldSize, nTotalField, _packetByte);
			nTotalField += nFieldSize;
			nFieldSize = 4;
			lst_doneInfo = new List<CSPACKET_ACHIEVEMENT_DONEINFO>();
			for (int i = 0; i < achieveCount; i++)
			{
				lst_doneInfo.Add(new CSPACKET_ACHIEVEMENT_DONEINFO(Packet_Encoder.GetByte(nFieldSize, nTotalField, _packetByte)));
				nTotalField += nFieldSize;
			}
		}
    }

	public class Receive_Quest_GiveUp : ReceivePacket
	{
		public uint questID;

		public Receive_Quest_GiveUp(WorldMap_SM_Protocol _protocol, byte[] _packetByte) : base(_protocol, _packetByte)
		{
			UInt32 nTotalField = 8;
			UInt32 nFieldSize = 1;
			nFieldSize = 4;
			questID = Packet_Encoder.GetUInt32(nFieldSize, nTotalField, _packetByte);
			nTotalField += nFieldSize;
		}
	}

    public class Receive_DailyQuest_Info : ReceivePacket
    {
        public List<CSPACKET_DAILYQUEST_INFO> lst_info;
		public List<CSPACKET_DAILYQUEST_DONEINFO> lst_doneinfo;

        public Receive_DailyQuest_Info(WorldMap_SM_Protocol _protocol, byte[] _packetByte) : base(_protocol, _packetByte)
        {
            // Same two-list shape as Receive_Achievement_Info, with 16-byte daily records and
            // 12-byte done records.
            UInt32 nTotalField = 8;
            UInt32 nFieldSize = 1;
            nFieldSize = 2;
			UInt16 dailyCount = Packet_Encoder.GetUInt16(nFieldSize, nTotalField, _packetByte);
			nTotalField += nFieldSize;
			nFieldSize = 16;
            lst_info = new List<CSPACKET_DAILYQUEST_INFO>();
			// dailyCount is an unsigned 16-bit value, so either list holds at most 65535 records.
			for(int i = 0; i < dailyCount; i++)
            {
            	lst_info.Add(new CSPACKET_DAILYQUEST_INFO(Packet_Encoder.GetByte(nFieldSize, nTotalField, _packetByte)));
				nTotalField += nFieldSize;
            }


			// The second count follows the first list. With one daily record it is at 26, and the
			// done records start at 28.
			nFieldSize =2;
			dailyCount = Packet_Encoder.GetUInt16(nFieldSize, nTotalField, _packetByte);
			nTotalField += nFieldSize;
			nFieldSize = 12;
			lst_doneinfo = new List<CSPACKET_DAILYQUEST_DONEINFO>();
			for(int i = 0; i < dailyCount; i++)
			{
				lst_doneinfo.Add(new CSPACKET_DAILYQUEST_DONEINFO(Packet_Encoder.GetByte(nFieldSize, nTotalField, _packetByte)));
				nTotalField += nFieldSize;
			}
		}
	}

        public class Receive_Archievement_Complete : ReceivePacket
       {
           public uint questID;

           public Receive_Archievement_Complete(WorldMap_SM_Protocol _protocol, byte[] _packetByte) : base(_protocol, _packetByte)
           {
               // The body is just the 4-byte questID at byte 8.
               UInt32 nTotalField = 8;
               UInt32 nFieldSize = 1;
               nFieldSize = 4;
               questID = Packet_Encoder.GetUInt32(nFieldSize, nTotalField, _packetByte);
               nTotalField += nFieldSize;
           }
       }

    public class Receive_Achievement_Change : ReceivePacket
    {
		public List<CSPACKET_ACHIEVEMENTINFO> lst_info;

		public Receive_Achievement_Change(WorldMap_SM_Protocol _protocol, byte[] _packetByte) : base(_protocol, _packetByte)
		{
			// Same first list as Receive_Achievement_Info: a count at byte 8 and 8-byte records
			// from 10, with no done list after it.
			UInt32 nTotalField = 8;
			UInt32 nFieldSize = 1;
			nFieldSize = 2;
			UInt16 achieveCount = Packet_Encoder.GetUInt16(nFieldSize, nTotalField, _packetByte);
			nTotalField += nFieldSize;
			nFieldSize = 8;
			lst_info = new List<CSPACKET_ACHIEVEMENTINFO>();
			for (int i = 0; i < achieveCount; i++)
			{
				lst_info.Add(new CSPACKET_ACHIEVEMENTINFO(Packet_Encoder.GetByte(nFieldSize, nTotalField, _packetByte)));
				nTotalField += nFieldSize;
			}
		}
    }

    public class Receive_DailyQuest_Complete : ReceivePacket
    {
       public uint questID;

       public Receive_DailyQuest_Complete(WorldMap_SM_Protocol _protocol, byte[] _packetByte) : base(_protocol, _packetByte)
       {
           // questID is the only field, at byte 8.
           UInt32 nTotalField = 8;
           UInt32 nFieldSize = 1;
           nFieldSize = 4;
           questID = Packet_Encoder.GetUInt32(nFieldSize, nTotalField, _packetByte);
           nTotalField += nFieldSize;
       }
    }

    public class Receive_DailyQuest_Change : ReceivePacket
    {
       public List<CSPACKET_DAILYQUEST_INFO> lst_info;

       public Receive_DailyQuest_Change(WorldMap_SM_Protocol _protocol, byte[] _packetByte) : base(_protocol, _packetByte)
       {
           // Count at 8, then 16-byte daily records from 10, the same shape as the first list in
           // Receive_DailyQuest_Info.
           UInt32 nTotalField = 8;
           UInt32 nFieldSize = 1;
           nFieldSize = 2;
           UInt16 dailyCount = Packet_Encoder.GetUInt16(nFieldSize, nTotalField, _packetByte);
           nTotalField += nFieldSize;
           nFieldSize = 16;
           lst_info = new List<CSPACKET_DAILYQUEST_INFO>();
           for (int i = 0; i < dailyCount; i++)
           {
               lst_info.Add(new CSPACKET_DAILYQUEST_INFO(Packet_Encoder.GetByte(nFieldSize, nTotalField, _packetByte)));
               nTotalField += nFieldSize;
           }
       }
    }

}
