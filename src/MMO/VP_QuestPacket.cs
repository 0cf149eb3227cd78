/*
 * Encodes the quest, daily quest, achievement and item-use requests the client sends, and decodes
 * the quest info and quest progress replies. Requests with fields follow one pattern: the
 * constructor sets the protocol as the header message, sets the header size to header plus payload
 * and allocates packetByte. PacketEncoder then writes the header and the fields in order into that
 * buffer. The header-only info requests instead allocate a fresh array on each PacketEncoder call.
 * Quest info is parsed as three count-prefixed runs of fixed-size records.
 */
using System.Collections.Generic;

namespace MMO
{
	public class Request_Quest_Info : RequestPacket
	{
		public Request_Quest_Info() : base()
		{

		}

		/// <summary>
		/// Sets no buffer: PacketEncoder creates its own header-sized array each time it runs.
		/// </summary>
		public Request_Quest_Info(WorldMap_CM_Protocol _protocol)
		{
			this.protocol = _protocol;

			//
			header.m_message = (uint)this.protocol;
			header.m_size = PACKET_REQUEST_HEADER_SIZE;
		}

		public override byte[] PacketEncoder()
		{
			var packet = new byte[header.m_size];
			var headerByte = GetHeaderByte();

			// Copies only the header bytes; the array is exactly header-sized, so nothing else
			// follows.
			System.Array.Copy(headerByte, 0, packet, 0, headerByte.Length);

			return packet;
		}
	}

	public class Request_Quest_Condition_Achieve : RequestPacket
	{
		public uint npcID;
		public uint questID;

		public Request_Quest_Condition_Achieve() : base()
		{
		}

		/// <summary>
		/// The arguments arrive as questID then npcID, but PacketEncoder writes npcID first and
		/// questID second.
		/// </summary>
		public Request_Quest_Condition_Achieve(WorldMap_CM_Protocol _protocol, uint _questID, uint _npcID)
		{
			this.protocol = _protocol;

			//
			header.m_message = (uint)this.protocol;
			// 8 bytes of payload for the two uints; the encoder must write exactly these.
			header.m_size = (uint)PACKET_REQUEST_HEADER_SIZE + sizeof(uint) * 2;

			npcID = _npcID;
			questID = _questID;

			//몇바이트 짜리 패킷 생성할건지 정한다.
			packetByte = new byte[header.m_size];
		}
		public override byte[] PacketEncoder()
		{
			int nOffset = 0;

			nOffset += SetByteData(GetHeaderByte(), nOffset);
			// npcID goes first, at an offset equal to the header length, then questID 4 bytes
			// later.
			nOffset += SetByteData(Packet_Encoder.GetBytes(npcID), nOffset);
			nOffset += SetByteData(Packet_Encoder.GetBytes(questID), nOffset);

			return packetByte;
		}
	}

	public class Request_Quest_Progress : RequestPacket
	{
		public uint npcID;
		public uint questID;

		public Request_Quest_Progress() : base()
		{
		}

		/// <summary>
		/// Same layout as the condition-achieve request: questID and npcID are taken in that order
		/// but written npcID first.
		/// </summary>
		public Request_Quest_Progress(WorldMap_CM_Protocol _protocol, uint _questID, uint _npcID)
		{
			this.protocol = _protocol;

			//
			header.m_message = (uint)this.protocol;
			header.m_size = (uint)PACKET_REQUEST_HEADER_SIZE + sizeof(uint) * 2;

			npcID = _npcID;
			questID = _questID;

			//몇바이트 짜리 패킷 생성할건지 정한다.
			packetByte = new byte[header.m_size];
		}
		public override byte[] PacketEncoder()
		{
			int nOffset = 0;

			nOffset += SetByteData(GetHeaderByte(), nOffset);
			nOffset += SetByteData(Packet_Encoder.GetBytes(npcID), nOffset);
			nOffset += SetByteData(Packet_Encoder.GetBytes(questID), nOffset);

			return packetByte;
		}
	}

	public class Request_Quest_Complete : RequestPacket
	{
		public uint IsScrollType;
		public uint npcID;
		public uint questID;

		public Request_Quest_Complete() : base()
		{
		}

		public Request_Quest_Complete(WorldMap_CM_Protocol _protocol, uint _questID, uint _npcID, uint _isScrollType)
		{
			this.protocol = _protocol;

			//
			header.m_message = (uint)this.protocol;
			// The payload is three uints, 12 bytes, written as IsScrollType, npcID, questID.
			header.m_size = (uint)PACKET_REQUEST_HEADER_SIZE + sizeof(uint) * 3;

			IsScrollType = _isScrollType;
			npcID = _npcID;
			questID = _questID;

			//몇바이트 짜리 패킷 생성할건지 정한다.
			packetByte = new byte[header.m_size];
		}
		public override byte[] PacketEncoder()
		{
			int nOffset = 0;

			nOffset += SetByteData(GetHeaderByte(), nOffset);
			// IsScrollType leads the payload even though it is the last constructor argument;
			// reordering these writes changes which value lands where on the wire.
			nOffset += SetByteData(Packet_Encoder.GetBytes(IsScrollType), nOffset);
			nOffset += SetByteData(Packet_Encoder.GetBytes(npcID), nOffset);
			nOffset += SetByteData(Packet_Encoder.GetBytes(questID), nOffset);

			return packetByte;
		}
	}

	public class Request_DailyQuest_Info : RequestPacket
	{
		public Request_DailyQuest_Info() : base()
		{
		}

		/// <summary>
		/// Like the quest info request, it allocates nothing here and leaves the buffer to
		/// PacketEncoder.
		/// </summary>
		public Request_DailyQuest_Info(WorldMap_CM_Protocol _protocol)
		{
			this.protocol = _protocol;
			//
			header.m_message = (uint)this.protocol;
			header.m_size = PACKET_REQUEST_HEADER_SIZE;
		}

		public override byte[] PacketEncoder()
		{
			var packet = new byte[header.m_size];
			var headerByte = GetHeaderByte();

			System.Array.Copy(headerByte, 0, packet, 0, headerByte.Length);

			return packet;
		}
	}

	public class Request_DailyQuest_Complete : RequestPacket
	{
		/// <summary>
		/// Holds the ID passed in as _questID; it is private and set only by the constructor.
		/// </summary>
		uint m_nAchievementID;

		public Request_DailyQuest_Complete(WorldMap_CM_Protocol _protocol, int _questID)
		{
			this.protocol = _protocol;

			//
			header.m_message = (uint)this.protocol;
			header.m_size = (uint)PACKET_REQUEST_HEADER_SIZE + sizeof(uint);

			// The int is cast to uint without a check, so a negative argument wraps: -1 is sent as
			// 4294967295.
			m_nAchievementID = (uint)_questID;

			//몇바이트 짜리 패킷 생성할건지 정한다.
			packetByte = new byte[header.m_size];
		}
		public override byte[] PacketEncoder()
		{ //C -> S

			int nOffset = 0;

			nOffset += SetByteData(GetHeaderByte(), nOffset);
			nOffset += SetByteData(Packet_Encoder.GetBytes(m_nAchievementID), nOffset);

			return packetByte;
		}
	}

	public class Request_Achievement_Info : RequestPacket
	{
		public Request_Achievement_Info() : base()
		{
		}

		/// <summary>
		/// Header-only request; PacketEncoder builds a fresh header-sized array on each call.
		/// </summary>
		public Request_Achievement_Info(WorldMap_CM_Protocol _protocol)
		{
			this.protocol = _protocol;

			//
			header.m_message = (uint)this.protocol;
			header.m_size = PACKET_REQUEST_HEADER_SIZE;
		}

		public override byte[] PacketEncoder()
		{
			var packet = new byte[header.m_size];
			var headerByte = GetHeaderByte();

			System.Array.Copy(headerByte, 0, packet, 0, headerByte.Length);

			return packet;
		}
	}

	public class Request_Quest_Grade_Change : RequestPacket
	{
		public uint questID;

		public Request_Quest_Grade_Change() : base()
		{
		}

		public Request_Quest_Grade_Change(WorldMap_CM_Protocol _protocol, uint _questID)
		{
			this.protocol = _protocol;

			//
			header.m_message = (uint)this.protocol;
			// The grade change, give-up and direct-move requests share one layout, the header
			// followed by a single 4-byte questID. They differ only in the protocol value set
			// above.
			header.m_size = (uint)PACKET_REQUEST_HEADER_SIZE + sizeof(uint);

			questID = _questID;

			//몇바이트 짜리 패킷 생성할건지 정한다.
			packetByte = new byte[header.m_size];
		}
		public override byte[] PacketEncoder()
		{
			int nOffset = 0;

			nOffset += SetByteData(GetHeaderByte(), nOffset);
			nOffset += SetByteData(Packet_Encoder.GetBytes(questID), nOffset);

			return packetByte;
		}
	}

	public class Request_Quest_GiveUp : RequestPacket
	{
		public uint questID;

		public Request_Quest_GiveUp() : base()
		{
		}

		public Request_Quest_GiveUp(WorldMap_CM_Protocol _protocol, uint _questID)
		{
			this.protocol = _protocol;

			//
			header.m_message = (uint)this.protocol;
			header.m_size = (uint)PACKET_REQUEST_HEADER_SIZE + sizeof(uint);

			questID = _questID;

			//몇바이트 짜리 패킷 생성할건지 정한다.
			packetByte = new byte[header.m_size];
		}
		public override byte[] PacketEncoder()
		{
			int nOffset = 0;

			nOffset += SetByteData(GetHeaderByte(), nOffset);
			nOffset += SetByteData(Packet_Encoder.GetBytes(questID), nOffset);

			return packetByte;
		}
	}

	public class Request_Quest_DirectMove : RequestPacket
	{
		public uint questID;

		public Request_Quest_DirectMove() : base()
		{
		}

		public Request_Quest_DirectMove(WorldMap_CM_Protocol _protocol, uint _questID)
		{
			this.protocol = _protocol;

			//
			header.m_message = (uint)this.protocol;
			header.m_size = (uint)PACKET_REQUEST_HEADER_SIZE + sizeof(uint);

			questID = _questID;

			//몇바이트 짜리 패킷 생성할건지 정한다.
			packetByte = new byte[header.m_size];
		}
		public override byte[] PacketEncoder()
		{
			int nOffset = 0;

			nOffset += SetByteData(GetHeaderByte(), nOffset);
			nOffset += SetByteData(Packet_Encoder.GetBytes(questID), nOffset);

			return packetByte;
		}
	}

	public class Request_Item_Use : RequestPacket
	{
		public uint itemID;
		public uint Count;

		public Request_Item_Use() : base()
		{
		}

		public Request_Item_Use(WorldMap_CM_Protocol _protocol, uint _itemID, uint _count)
		{
			this.protocol = _protocol;

			//
			header.m_message = (uint)this.protocol;
			// 8 bytes of payload: itemID then Count, in the order PacketEncoder writes them.
			header.m_size = (uint)PACKET_REQUEST_HEADER_SIZE + sizeof(uint) * 2;

			itemID = _itemID;
			Count = _count;

			//몇바이트 짜리 패킷 생성할건지 정한다.
			packetByte = new byte[header.m_size];
		}
		public override byte[] PacketEncoder()
		{
			int nOffset = 0;

			nOffset += SetByteData(GetHeaderByte(), nOffset);
			nOffset += SetByteData(Packet_Encoder.GetBytes(itemID), nOffset);
			nOffset += SetByteData(Packet_Encoder.GetBytes(Count), nOffset);

			return packetByte;
		}
	}

	public class Receive_Quest_Info : ReceivePacket
	{
		public byte result;
		public List<CSPACKET_QUESTVALUE> lst_info;
		public List<CSPACKET_QUESTDONEINFO> lst_Doneinfo;
		public List<CSPACKET_QUESTSCROLLINFO> lst_scrollInfo;
		
		/// <summary>
		/// Reads a result byte and then three runs, each a ushort count followed by that many
		/// fixed-size records of 16, 4 and 20 bytes. With counts 2, 1 and 0 the payload is 1 + 2 +
		/// 32 + 2 + 4 + 2 = 43 bytes. Each list is created before its loop, so a zero count gives
		/// an empty list.
		/// </summary>
		public Receive_Quest_Info(WorldMap_SM_Protocol _protocol, byte[] _packetByte) : base(_protocol, _packetByte)
		{
			uint nOffset = PACKET_RECEIVE_HEADER_SIZE;

			uint size = sizeof(byte);
			size = sizeof(byte);

			// The byte overload takes no size; the offset is advanced by 1 on the next line.
			result = Packet_Encoder.GetByte(nOffset, _packetByte);
			nOffset += size;

			 size = sizeof(ushort);
			
			 ushort nQuestCount = Packet_Encoder.GetUInt16(size, nOffset, _packetByte); nOffset += size;
			 // Each quest value record is copied as a 16-byte block and passed to the
			 // CSPACKET_QUESTVALUE constructor.
			 size = 16;

			 lst_info = new List<CSPACKET_QUESTVALUE>();
			 for(int i = 0 ; i < nQuestCount ; i ++)
			 {
				 lst_info.Add(new CSPACKET_QUESTVALUE(Packet_Encoder.GetByte(size, nOffset, _packetByte)));
				 nOffset += size;
			 }

			 // The next count follows the last quest record immediately, so its position depends
			 // on nQuestCount.
			 size = sizeof(ushort);

             ushort nDoneinfoCount = Packet_Encoder.GetUInt16(size, nOffset, _packetByte); nOffset += size;
             size = 4;

             lst_Doneinfo = new List<CSPACKET_QUESTDONEINFO>();
             for (int i = 0; i < nDoneinfoCount; i++)
             {
                 lst_Doneinfo.Add(new CSPACKET_QUESTDONEINFO(Packet_Encoder.GetByte(size, nOffset, _packetByte)));
                 nOffset += size;
             }

			 size = sizeof(ushort);

			 ushort nScrollCount = Packet_Encoder.GetUInt16(size, nOffset, _packetByte); nOffset += size;
             // Scroll records are 20 bytes each and form the last run; nothing is read after them.
             size = 20;

             lst_scrollInfo = new List<CSPACKET_QUESTSCROLLINFO>();
             for (int i = 0; i < nScrollCount; i++)
             {
                 lst_scrollInfo.Add(new CSPACKET_QUESTSCROLLINFO(Packet_Encoder.GetByte(size, nOffset, _packetByte)));
                 nOffset += size;
             }
		}
	}

	public class Receive_Quest_Progress : ReceivePacket
	{
		public uint questID;

		/// <summary>
		/// Reads only questID, the first 4 bytes after the receive header.
		/// </summary>
		public Receive_Quest_Progress(WorldMap_SM_Protocol _protocol, byte[] _packetByte) : base(_protocol, _packetByte)
		{
			uint nOffset = PACKET_RECEIVE_HEADER_SIZE;

			uint size = sizeof(byte);

			size = sizeof(uint);

			questID = Packet_Encoder.GetUInt32(size, nOffset, _packetByte);
			nOffset += size;
		}
	}
}
