/*
 * Builds the client-to-server packets for PK mode, PK history, revenge moves and position sharing,
 * and parses the matching server packets for PK state, PK points, history, item drops, results and
 * forced aggro. A request sets header.m_message and header.m_size in its constructor.
 * PacketEncoder then writes the header bytes and each field in order through SetByteData, using
 * the returned byte count to move the write offset. Each receive class does all its parsing in its
 * constructor: the base constructor gets the protocol and raw bytes, then a cursor starting past
 * the header advances by each field's width. Counted lists are read as a count followed by that
 * many fixed-size records.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
namespace MMO
{
    public class Request_Hero_PKMode : RequestPacket
    {
        /// <summary>
        /// Wire value for the PK mode. The constructor casts the int argument to a byte, so in the
        /// default unchecked context only the low 8 bits survive (257 becomes 1).
        /// </summary>
        public byte pkMode;
        public Request_Hero_PKMode( WorldMap_CM_Protocol _protocol, int _pkMode) 
        {
            header.m_message = (UInt32)_protocol;
            // 9 bytes: the header, which the later requests spell out as the 8 in 8 + n, followed
            // by the one pkMode byte.
            header.m_size = 9;
            pkMode = (byte)_pkMode;
            
            // PacketEncoder fills and returns this buffer, so its length has to match
            // header.m_size.
            packetByte = new byte[header.m_size];
        }
        
        public override byte[] PacketEncoder()
        {
            int nTotalField = 0;
            // SetByteData returns how many bytes it wrote, so adding its results places pkMode
            // straight after the header.
            nTotalField += SetByteData(GetHeaderByte(), nTotalField);
            nTotalField += SetByteData(pkMode, nTotalField);
            
            return packetByte;
        }
    }
    
    public class Receive_Hero_PkMode : ReceivePacket
    {
        public byte pkMode;
        public Receive_Hero_PkMode(WorldMap_SM_Protocol _protocol, byte[] _packet) : base(_protocol, _packet)
        {
            // Layout after the header is objectID (4 bytes) then pkMode (1 byte), so pkMode sits
            // at header + 4 and the packet body is 5 bytes.
            UInt32 nTotalField = INDEX_BASE_PACKET;
            UInt32 nFieldSize = sizeof(byte);
            nFieldSize = sizeof(Int32);
            objectID = Packet_Encoder.GetUInt32(nFieldSize, nTotalField, _packet);
            nTotalField += nFieldSize;
            nFieldSize = sizeof(byte);
            pkMode = Packet_Encoder.GetByte( nTotalField, _packet);
            nTotalField += nFieldSize;
        }
    }


    public class Receive_Hero_PKState_Changed : ReceivePacket
    {
        public byte pkState;

        public Receive_Hero_PKState_Changed(WorldMap_SM_Protocol _protocol, byte[] _packet) : base(_protocol, _packet)
        {
            // Same layout as Receive_Hero_PkMode: a 4-byte objectID, then one state byte at header
            // + 4.
            UInt32 nTotalField = INDEX_BASE_PACKET;
            UInt32 nFieldSize = sizeof(byte);
            nFieldSize = sizeof(Int32);
            objectID = Packet_Encoder.GetUInt32(nFieldSize, nTotalField, _packet);
            nTotalField += nFieldSize;
            nFieldSize = sizeof(byte);
            pkState = Packet_Encoder.GetByte(nTotalField, _packet);
            nTotalField += nFieldSize;
        }
    }

	public class Receive_Hero_PK_State_Changed : ReceivePacket
	{
		public byte pkState;

		public Receive_Hero_PK_State_Changed(WorldMap_SM_Protocol _protocol, byte[] _packet) : base(_protocol, _packet)
		{
			// Identical field layout to Receive_Hero_PKState_Changed: objectID, then the pkState
			// byte.
			UInt32 nTotalField = INDEX_BASE_PACKET;
			UInt32 nFieldSize = sizeof(byte);
			nFieldSize = sizeof(Int32);
			objectID = Packet_Encoder.GetUInt32(nFieldSize, nTotalField, _packet);
			nTotalField += nFieldSize;
			nFieldSize = sizeof(byte);
			pkState = Packet_Encoder.GetByte(nTotalField, _packet);
			nTotalField += nFieldSize;
		}
	}

    public class Receive_PKPoint_Change : ReceivePacket
    {
        public UInt32 pkPoint;
        
    	public Receive_PKPoint_Change(WorldMap_SM_Protocol _protocol, byte[] _packet) : base(_protocol, _packet)
    	{
    		// Unlike the PK mode and state packets, this one has no objectID; the 4-byte point
    		// total starts right at the header's end.
    		UInt32 nTotalField= INDEX_BASE_PACKET;
            pkPoint = Packet_Encoder.GetUInt32(sizeof(UInt32), nTotalField, _packet);  
    	    nTotalField += sizeof(UInt32);
    	}
    }

	public class Request_PK_History : RequestPacket
	{
		public Request_PK_History(WorldMap_CM_Protocol _protocol)
		{
			protocol = _protocol;
			// The request is header only, so its size is just the header length.
			header.m_size = INDEX_BASE_PACKET;
			header.m_message = (UInt32)protocol;
		}

		public override byte[] PacketEncoder()
		{
			// Returns GetHeaderByte's array directly; no packetByte buffer is allocated or filled
			// for this request.
			Byte[] packet = GetHeaderByte();
			return packet;
		}
	}

	public class Receive_PK_History : ReceivePacket
    {
        /// <summary>
        /// Number of 93-byte history records that follow this count on the wire.
        /// </summary>
        public UInt16 count;
        public List<CSPACKET_PK_HISTROY> lstHistory;
        
    	public Receive_PK_History(WorldMap_SM_Protocol _protocol, byte [] _packet) : base(_protocol, _packet)
    	{
    		UInt32 nTotalField= INDEX_BASE_PACKET;
    		count= Packet_Encoder.GetUInt16(sizeof(UInt16),nTotalField,_packet);  
    	    nTotalField += sizeof(UInt16);
    	    lstHistory = new List<CSPACKET_PK_HISTROY>();
    	    // Records are fixed at 93 bytes and packed back to back. With count 2 they start at
    	    // header + 2 and header + 95, and the cursor ends at header + 188. A count of 0 leaves
    	    // lstHistory empty but not null.
    	    for (int i = 0; i < count; i++)
            {
                lstHistory.Add(new CSPACKET_PK_HISTROY(Packet_Encoder.GetByte(sizeof(byte)*93, nTotalField, _packet)));
                nTotalField += sizeof(byte) * 93;
            }
    	}
    }

    public class Receive_PK_Item_Drop : ReceivePacket
    {
        public CSPACKET_PK_ITEM_DROP_INFO info;
        
    	public Receive_PK_Item_Drop(WorldMap_SM_Protocol _protocol, byte [] _packet) : base(_protocol, _packet)
    	{
    		UInt32 nTotalField= INDEX_BASE_PACKET;
    		// The whole body is one 56-byte drop record, read from the header's end and handed to
    		// CSPACKET_PK_ITEM_DROP_INFO to decode.
    		info = new CSPACKET_PK_ITEM_DROP_INFO(Packet_Encoder.GetByte(56*sizeof(byte), nTotalField, _packet));
            nTotalField += 56 * sizeof(byte);
    	}
    }

    public class Receive_PK_DropItem_Get : ReceivePacket
    {
        public CSPACKET_PK_DROPITEM_GET_INFO info;
        
        /// <summary>
        /// Calls the base type's parameterless constructor and leaves info null; only the
        /// two-argument constructor parses a packet.
        /// </summary>
        public Receive_PK_DropItem_Get()
        {
        }

    	public Receive_PK_DropItem_Get(WorldMap_SM_Protocol _protocol, byte [] _packet) : base(_protocol, _packet)
    	{
    		UInt32 nTotalField= INDEX_BASE_PACKET;
    		// Body is a single 138-byte record decoded by CSPACKET_PK_DROPITEM_GET_INFO.
    		info = new CSPACKET_PK_DROPITEM_GET_INFO(Packet_Encoder.GetByte(138*sizeof(byte), nTotalField, _packet));
            nTotalField += 138 * sizeof(byte);
    	}
    }

    public class Receive_PK_Result_Info : ReceivePacket
    {
        public CSPACKET_PK_RESULT_INFO info;
        public Receive_PK_Result_Info() { }
        
    	public Receive_PK_Result_Info(WorldMap_SM_Protocol _protocol, byte [] _packet) : base(_protocol, _packet)
    	{
    		UInt32 nTotalField= INDEX_BASE_PACKET;
    		// Body is a single 12-byte result record decoded by CSPACKET_PK_RESULT_INFO.
    		info = new CSPACKET_PK_RESULT_INFO(Packet_Encoder.GetByte(12*sizeof(byte), nTotalField, _packet));
            nTotalField += 12 * sizeof(byte);
    	}
    }
    
    public class Request_PKRevengeMove : RequestPacket
    {
        /// <summary>
        /// History entry to move to, sent as 8 bytes after the header.
        /// </summary>
        public ulong historyIndex;

        public Request_PKRevengeMove( ulong _historyIndex)
        {
            // The protocol is fixed here rather than taken as an argument, unlike the PK mode
            // request.
            protocol = WorldMap_CM_Protocol.CM_REVENG_MOVE;
            
            historyIndex = _historyIndex;
            
            header.m_message = (UInt32)protocol;
            // 16 bytes: the 8-byte header plus the 8-byte historyIndex.
            header.m_size = 16;
            packetByte = new Byte[header.m_size];
        }
        public override Byte[] PacketEncoder()
        {
            int nTotalField = 0;
            nTotalField += SetByteData(GetHeaderByte(), nTotalField);
            nTotalField += SetByteData(Packet_Encoder.GetBytes(historyIndex), nTotalField);
            return packetByte;
        }
    }
    
    public class Request_Position_Sharing : RequestPacket
    {
        public byte nChatType;
        public Request_Position_Sharing( int _chat_type)
        {
            protocol = WorldMap_CM_Protocol.CM_POSITION_SHARING;
            
            nChatType = (byte) _chat_type;
            
            header.m_message = (UInt32)protocol;
            // Header plus the one chat-type byte.
            header.m_size = 8 + 1;
            packetByte = new Byte[header.m_size];
        }
        public override Byte[] PacketEncoder()
        {
            int nTotalField = 0;
            nTotalField += SetByteData(GetHeaderByte(), nTotalField);
            nTotalField += SetByteData(nChatType, nTotalField);
            return packetByte;
        }
    }

    public class Request_Position_Sharing_Move : RequestPacket
    {
        public byte nChatType;
        public UInt32 nRegistNo;

        public Request_Position_Sharing_Move( int _chat_type, int _regist_no)
        {
            protocol = WorldMap_CM_Protocol.CM_POSITION_SHARING_MOVE;
            
            nChatType =  (byte) _chat_type;
            nRegistNo = (UInt32) _regist_no;
            
            header.m_message = (UInt32)protocol;
            // Header, one chat-type byte, then the 4-byte registration number, so nRegistNo starts
            // at offset 9.
            header.m_size = 8 + 1 + 4;
            packetByte = new Byte[header.m_size];
        }
        public override Byte[] PacketEncoder()
        {
            int nTotalField = 0;
            nTotalField += SetByteData(GetHeaderByte(), nTotalField);
            nTotalField += SetByteData(nChatType, nTotalField);
            // Written directly after the chat-type byte with no padding, so it occupies bytes 9 to
            // 12.
            nTotalField += SetByteData(Packet_Encoder.GetBytes(nRegistNo), nTotalField);
            return packetByte;
        }
    }

	public class Receive_Forced_Aggro_Target : ReceivePacket
	{
		public UInt32 m_nAttackerId = 0;
		public UInt16 m_nSkillId = 0;
		public UInt32 m_nDuration = 0;
		public UInt16 m_nListCount = 0;
		public List<UInt32> m_list;

		public Receive_Forced_Aggro_Target(WorldMap_SM_Protocol _protocol, byte[] _packet) : base(_protocol, _packet)
		{
			// Layout after the header is attacker id (4), skill id (2), duration (4) and list
			// count (2), followed by that many 4-byte ids. The list therefore begins at header +
			// 12.
			UInt32 nTotalField = INDEX_BASE_PACKET;
			UInt32 nFieldSize = sizeof(byte);
			nFieldSize = sizeof(UInt32);
			m_nAttackerId = Packet_Encoder.GetUInt32(nFieldSize, nTotalField, _packet);
			nTotalField += nFieldSize;
			nFieldSize = sizeof(UInt16);
			m_nSkillId = Packet_Encoder.GetUInt16(nFieldSize, nTotalField, _packet);
			nTotalField += nFieldSize;
			nFieldSize = sizeof(UInt32);
			m_nDuration = Packet_Encoder.GetUInt32(nFieldSize, nTotalField, _packet);
			nTotalField += nFieldSize;
			nFieldSize = sizeof(UInt16);
			m_nListCount = Packet_Encoder.GetUInt16(nFieldSize, nTotalField, _packet);
			nTotalField += nFieldSize;

			m_list = new List<UInt32>();
			nFieldSize = sizeof(UInt32);
			// With m_nListCount 3 the ids are read from header + 12, + 16 and + 20. A count of 0
			// leaves m_list empty but not null.
			for (int i = 0; i < m_nListCount; i++)
			{
				m_list.Add(Packet_Encoder.GetUInt32(nFieldSize, nTotalField, _packet));
				nTotalField += nFieldSize;
			}
		}
	}
}
