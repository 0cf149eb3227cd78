/*
 * Decodes the shared error, system message, disconnect, ready and item-drop notices from the
 * server. Each constructor lets ReceivePacket read the header, then walks fixed offsets from byte
 * 8, advancing by each field's width.
 */
using UnityEngine;
using System;

namespace MMO
{
	public class Receive_Error : ReceivePacket
	{
		//패킷에러
		public uint packetID;
		public ushort errorCode;

		public Receive_Error(WorldMap_SM_Protocol _protocol, byte[] _packet)
			: base (_protocol, _packet)
		{
			uint _startPoint = 8u;
			uint _scopPoint = 4u;
			// packetID at 8 and a 2-byte errorCode at 12.
			packetID = Packet_Encoder.GetUInt32 (_scopPoint, _startPoint, _packet);
			_startPoint += _scopPoint;

			_scopPoint = 2u;
			errorCode = Packet_Encoder.GetUInt16(_scopPoint, _startPoint, _packet);
			_startPoint += _scopPoint;
		}
	}

	//커먼 에러
	public class Receive_Error2 : ReceivePacket
	{
		//패킷에러
		public uint packetID;
		public ushort errorCode;
		public uint addinfo;

		public Receive_Error2(WorldMap_SM_Protocol _protocol, byte[] _packet)
			: base( _protocol, _packet)
		{
			uint _startPoint = 8u;
			uint _scopPoint = 4u;
			packetID = Packet_Encoder.GetUInt32(_scopPoint, _startPoint, _packet);
			_startPoint += _scopPoint;

			_scopPoint = 2u;
			errorCode = Packet_Encoder.GetUInt16(_scopPoint, _startPoint, _packet);
			_startPoint += _scopPoint;
			
			_scopPoint = 4u;
			// addinfo follows errorCode at offset 14, so the body ends at 18.
			addinfo = Packet_Encoder.GetUInt32(_scopPoint, _startPoint, _packet);
			_startPoint += _scopPoint;
		}
	}

	//커먼 에러
	public class Receive_Error3 : ReceivePacket
	{
		//패킷에러
		public uint	packetID;
		public ushort errorType;
		public ushort errorCode;
		
		public Receive_Error3()
		{
			
		}

		public Receive_Error3(WorldMap_SM_Protocol protocol, byte[] packet)
			: base( protocol, packet)
		{
			uint startPoint = 8u;
			uint scopPoint = 4u;
			packetID = Packet_Encoder.GetUInt32(scopPoint, startPoint, packet);
			startPoint += scopPoint;
			
			scopPoint = 2u;
			// errorType at 12 and errorCode at 14, both two bytes.
			errorType = Packet_Encoder.GetUInt16(scopPoint, startPoint, packet);
			startPoint += scopPoint;

			scopPoint = 2u;
			errorCode = Packet_Encoder.GetUInt16 (scopPoint, startPoint, packet);
			startPoint += scopPoint;
		}
	}	

	//공용메세지
	public class Receive_SystemMsg : ReceivePacket
	{
		public uint msgId;
		public byte msgType;
		
		public Receive_SystemMsg(WorldMap_SM_Protocol _protocol, byte[] _packet)
			: base(_protocol, _packet)
		{
			uint startPoint = 8u;
			uint scopPoint = 4u;
			
			msgId = Packet_Encoder.GetUInt32(scopPoint, startPoint, _packet);
			startPoint += scopPoint;
			
			scopPoint = 1u;
			// msgType is the single byte at offset 12, read through the overload that takes only a
			// start offset.
			msgType = Packet_Encoder.GetByte(startPoint, _packet);
			startPoint += scopPoint;
		}
	}
	
	//종료시그널(서버 주도적으로)
	public class Receive_Disconnect_info : ReceivePacket
	{
		public byte nCode;
		
		public Receive_Disconnect_info(WorldMap_SM_Protocol _protocol, byte[] _packet)
			: base(_protocol, _packet)
		{
			uint _startPoint = 8u;
			uint _scopPoint = 1u;

			// nCode is the single byte right after the header.
			nCode = Packet_Encoder.GetByte(_startPoint, _packet);
			_startPoint += _scopPoint;
		}
	}

	public class Receive_ServerReady : ReceivePacket
	{
		/// <summary>
		/// A header-only notice with no body fields.
		/// </summary>
		public Receive_ServerReady(WorldMap_SM_Protocol _protocol, byte[] _packet)
			: base(_protocol, _packet)
		{
		}
	}

	public class Receive_SystemItemGet : ReceivePacket
	{
		public string _nickname;
		public uint _nMonsterID;
		public CSPACKET_REWARD_EQUIPITEMINFO _sItemInfo;
		
		public Receive_SystemItemGet()
		{ }
		
		public Receive_SystemItemGet(WorldMap_SM_Protocol _protocol, byte[] _packet) : base(_protocol, _packet)
		{
			uint _startPoint = 8u;
			uint _scopPoint = 34u;
			
			// The nickname fills a fixed 34-byte field from offset 8 and is decoded as Unicode
			// text by Packet_Encoder.
			_nickname = Packet_Encoder.GetStringToUnicode(_scopPoint, _startPoint, _packet);
			_startPoint += _scopPoint;

			// The text is cut at the first NUL; if the field has none, IndexOf returns -1 and
			// Substring throws ArgumentOutOfRangeException.
			_nickname = _nickname.Substring(0, _nickname.IndexOf ('\0'));
			
			_scopPoint = 4u;
			// The monster ID is at 42, then a 12-byte item block at 46 is decoded by
			// CSPACKET_REWARD_EQUIPITEMINFO, ending at 58.
			_nMonsterID = Packet_Encoder.GetUInt32 (_scopPoint, _startPoint, _packet);
			_startPoint += _scopPoint;
			
			_scopPoint = 12u;
			_sItemInfo = new CSPACKET_REWARD_EQUIPITEMINFO (Packet_Encoder.GetByte(_scopPoint, _startPoint, _packet));
			_startPoint += _scopPoint;
		}
	}
}
