/*
 * Movement and warp packets. Client requests carry a position and a direction as two vector2
 * values after the 8-byte header; position updates may also append a timestamp, and portal and
 * warp requests carry a portal index or a current and a target position. Server replies parse
 * fixed layouts from offset 8: 20-byte hero-move blocks, 21-byte monster-move blocks, 16-byte
 * SOCKADDR_IN addresses followed by region codes and positions, or an object id plus a position.
 * The UpdateMove and MoveEnd classes derive from the MoveStart pair and share its wire layout.
 * Their encoders build a fresh local array on each PacketEncoder call instead of using
 * SetByteData.
 */
using System;
using UnityEngine;
using System.Net.Sockets;

namespace MMO
{
	public class Receive_MoveStart : ReceivePacket
	{
		public CSPACKET_HEROMOVE move;
		public Receive_MoveStart() { }
		/// <summary>
		/// The move structure is built from the 20 bytes at offsets 8..27.
		/// </summary>
		public Receive_MoveStart(WorldMap_SM_Protocol _protocol, byte[] _packetByte)
			: base(_protocol, _packetByte)
		{
			uint idx = 8;
			uint size = 20;

			move = new CSPACKET_HEROMOVE(Packet_Encoder.GetByte(size, idx, _packetByte));
		}
	}
	public class Request_MoveStart : RequestPacket
	{
		public vector2 pos;
		public vector2 dir;

		/// <summary>
		/// Only fills the header and the fields; the byte buffer is built later in PacketEncoder.
		/// The size of 24 leaves 16 bytes after the 8-byte header for the two vectors.
		/// </summary>
		public Request_MoveStart(WorldMap_CM_Protocol _protocol,
			float _posX,
			float _posZ,
			float _dirX,
			float _dirZ)
		{
            protocol = _protocol;
			header.m_message = (uint)_protocol;
			header.m_size = 24;
			pos = new vector2(_posX, _posZ);
			dir = new vector2(_dirX, _dirZ);
		}
		/// <summary>
		/// Builds a new array of m_size bytes on every call. Despite their names, posX holds the
		/// encoded pos vector and posZ holds the encoded dir vector.
		/// </summary>
		public override byte[] PacketEncoder()
		{
			byte[] packetByte = new byte[this.header.m_size];

			byte[] header = GetHeaderByte();
			byte[] posX = new byte[sizeof(float)];
			posX = Packet_Encoder.GetBytes(pos);
			byte[] posZ = new byte[sizeof(float)];
			posZ = Packet_Encoder.GetBytes(dir);

			Array.Copy(header, 0, packetByte, 0, header.Length);
			Array.Copy(posX, 0, packetByte, header.Length, posX.Length);
			// dir is placed at header.Length + posZ.Length, which equals the end of pos because
			// both arrays come from encoding a vector2. If each vector encodes to 8 bytes, pos
			// fills bytes 8..15 and dir fills 16..23.
			Array.Copy(posZ, 0, packetByte, header.Length + posZ.Length, posZ.Length);

			return packetByte;
		}
	}

	//-----------------------------
	//Client->Server
	////CM_LOBBY_HERO_UPDATEMOVE
	//요청 : 24
	//응답 : SM_LOBBY_HERO_UPDATEMOVE
	//-----------------------------
	public class Receive_UpdateMove : Receive_MoveStart
	{
		/// <summary>
		/// The base constructor already parses the same 20 bytes at offset 8 into move. This body
		/// builds it again from the same bytes, so the result matches the base.
		/// </summary>
		public Receive_UpdateMove(WorldMap_SM_Protocol _protocol, byte[] _packetByte)
			: base(_protocol, _packetByte)
		{
			uint idx = 8;
			uint size = 20;

			move = new CSPACKET_HEROMOVE(Packet_Encoder.GetByte(size, idx, _packetByte));
		}
	}
	//-----------------------------
	//Client->Server
	////CM_LOBBY_HERO_UPDATEMOVE
	//요청 : 24
	//응답 : SM_LOBBY_HERO_UPDATEMOVE
	//-----------------------------
	public class Request_UpdateMove : Request_MoveStart
	{
		/// <summary>
		/// Repeats the assignments the base constructor already made, with the same values, so the
		/// header and vectors end up identical to those of Request_MoveStart.
		/// </summary>
		public Request_UpdateMove(WorldMap_CM_Protocol _protocol,
			float _posX,
			float _posZ,
			float _dirX,
			float _dirZ)
		:base(_protocol, _posX, _posZ, _dirX, _dirZ)
		{
            protocol = _protocol;
			header.m_message = (uint)_protocol;
			header.m_size = 24;
			pos = new vector2(_posX, _posZ);
			dir = new vector2(_dirX, _dirZ);
		}

		/// <summary>
		/// Same layout as Request_MoveStart.PacketEncoder: the header, then pos, then dir.
		/// </summary>
		public override byte[] PacketEncoder()
		{
			byte[] packetByte = new byte[this.header.m_size];

			byte[] header = GetHeaderByte();
			byte[] posX = new byte[sizeof(float)];
			posX = Packet_Encoder.GetBytes(pos);
			byte[] posZ = new byte[sizeof(float)];
			posZ = Packet_Encoder.GetBytes(dir);

			Array.Copy(header, 0, packetByte, 0, header.Length);
			Array.Copy(posX, 0, packetByte, header.Length, posX.Length);
			Array.Copy(posZ, 0, packetByte, header.Length + posZ.Length, posZ.Length);

			return packetByte;
		}
	}

	//-----------------------------
	//Client->Server
	////CM_LOBBY_HERO_MOVEEND
	//요청 : 24
	//응답 : SM_LOBBY_HERO_MOVEEND
	//-----------------------------
	public class Receive_MoveEnd : Receive_MoveStart
	{
		/// <summary>
		/// All parsing happens in the Receive_MoveStart constructor; this class only provides a
		/// distinct type.
		/// </summary>
		public Receive_MoveEnd(WorldMap_SM_Protocol _protocol, byte[] _packetByte)
			: base(_protocol, _packetByte)
		{ }
	}
	//-----------------------------
	//Client->Server
	////CM_LOBBY_HERO_MOVEEND
	//요청 : 24
	//응답 : SM_LOBBY_HERO_MOVEEND
	//-----------------------------
	public class Request_MoveEnd : Request_MoveStart
	{
		/// <summary>
		/// Inherits both the header setup and the encoder from Request_MoveStart unchanged.
		/// </summary>
		public Request_MoveEnd(WorldMap_CM_Protocol _protocol,
			float _posX,
			float _posZ,
			float _dirX,
			float _dirZ)
		:base(_protocol, _posX, _posZ, _dirX, _dirZ)
		{ }
	}

	//-----------------------------
	//Client->Server
	////CM_LOBBY_ADJUST_STARTPOS
	//요청 : 8
	//응답 : SM_LOBBY_ADJUST_STARTPOS
	//-----------------------------
	public class Request_AdjustStartPosition : RequestPacket
	{
		/// <summary>
		/// The parameter shadows the inherited protocol field, hence this.protocol. PacketEncoder
		/// returns GetHeaderByte() directly rather than packetByte.
		/// </summary>
		public Request_AdjustStartPosition(WorldMap_CM_Protocol protocol)
		{
			this.protocol = protocol;
			header.m_message = (uint)protocol;
			header.m_size = 8;
			packetByte = new byte[header.m_size];
		}

		public override byte[] PacketEncoder()
		{
			return GetHeaderByte();
		}
	}

	public class Receive_AdjustStartPosition : ReceivePacket
	{
		public ushort result;

		/// <summary>
		/// Reads a single 2-byte result at offset 8.
		/// </summary>
		public Receive_AdjustStartPosition(WorldMap_SM_Protocol protocol, byte[] packet)
			: base(protocol, packet)
		{
			uint index = 8;
			uint size = sizeof(ushort);

			result = Packet_Encoder.GetUInt16(size, index, packet);
			index += size;
		}
	}

	//-----------------------------
	//Client->Server
	////CM_LOBBY_HERO_POSITION_UPDATE
	//요청 : 8(
	//응답 : SM_LOBBY_HERO_POSITION_UPDATE,CM_FIELD_HERO_POSITION_UPDATE,SM_LOBBY_HERO_POSITION_UPDATE,CM_FIELD_HERO_POSITION_UPDATE
	//-----------------------------
	public class Request_PositionUpdate : RequestPacket
	{
		public vector2 pos;
		public vector2 dir;
		public ulong tick;

		/// <summary>
		/// Every protocol except LOBBY_CM_HERO_MAPMOVE gets 32 bytes: the header, two vectors and
		/// an 8-byte tick. LOBBY_CM_HERO_MAPMOVE gets 24 bytes and no tick. The tick is
		/// DateTime.Now.Ticks, local time in 100-nanosecond units, taken when the object is built
		/// rather than when it is encoded.
		/// </summary>
		public Request_PositionUpdate(WorldMap_CM_Protocol _protocol,
				vector2 _pos,
				vector2 _dir)
		{
			protocol = _protocol;
			header.m_message = (uint)protocol;
			if (protocol != WorldMap_CM_Protocol.LOBBY_CM_HERO_MAPMOVE)
				header.m_size = 8 + 24;
			else header.m_size = 8 + 16;

			pos = _pos;
			dir = _dir;
			tick = (ulong)DateTime.Now.Ticks;
		}

		/// <summary>
		/// Float overload: builds the same two vectors from separate components and applies the
		/// same size rule as the vector2 overload.
		/// </summary>
		public Request_PositionUpdate(WorldMap_CM_Protocol _protocol,
			float _posX,
			float _posZ,
			float _dirX,
			float _dirZ)
		{
			protocol = _protocol;
			header.m_message = (uint)protocol;
			if (protocol != WorldMap_CM_Protocol.LOBBY_CM_HERO_MAPMOVE)
				header.m_size = 8 + 24;
			else header.m_size = 8 + 16;

			pos = new vector2(_posX, _posZ);
			dir = new vector2(_dirX, _dirZ);
			tick = (ulong)DateTime.Now.Ticks;
		}

		/// <summary>
		/// The protocol check here must match the one in the constructors. The tick is copied after
		/// header, pos and dir only when the buffer was sized at 32; for LOBBY_CM_HERO_MAPMOVE the
		/// 24-byte array has no room for it.
		/// </summary>
		public override byte[] PacketEncoder()
		{
			byte[] packetByte = new byte[this.header.m_size];

			byte[] header = GetHeaderByte();
			byte[] posX = new byte[sizeof(float)];
			posX = Packet_Encoder.GetBytes(pos);
			byte[] posZ = new byte[sizeof(float)];
			posZ = Packet_Encoder.GetBytes(dir);
			byte[] tick = new byte[sizeof(ulong)];
			tick = Packet_Encoder.GetBytes(this.tick);

			Array.Copy(header, 0, packetByte, 0, header.Length);
			Array.Copy(posX, 0, packetByte, header.Length, posX.Length);
			Array.Copy(posZ, 0, packetByte, header.Length + posZ.Length, posZ.Length);
			if (protocol != WorldMap_CM_Protocol.LOBBY_CM_HERO_MAPMOVE)
				Array.Copy(tick, 0, packetByte, header.Length + posZ.Length + posX.Length, tick.Length);

			return packetByte;
		}
	}

	public class Receive_PositionUpdate : ReceivePacket
	{
		public CSPACKET_HEROMOVE move;
		public Receive_PositionUpdate() { }
		/// <summary>
		/// Same 20-byte move block at offset 8 as Receive_MoveStart.
		/// </summary>
		public Receive_PositionUpdate(WorldMap_SM_Protocol _protocol, byte[] _packetByte)
			: base(_protocol, _packetByte)
		{
			uint idx = 8;
			uint size = 20;

			move = new CSPACKET_HEROMOVE(Packet_Encoder.GetByte(size, idx, _packetByte));
		}
	}

	//-----------------------------
	//Server->Client
	////SM_LOBBY_MONSTER_UPDATEMOVE
	//요청 : 
	//응답 : 21
	//-----------------------------
	public class Receive_MonsterMove : ReceivePacket
	{
		public CSPACKET_MONMOVE move;

		/// <summary>
		/// Monster moves use a 21-byte block at offset 8, one byte wider than the hero move block.
		/// </summary>
		public Receive_MonsterMove(WorldMap_SM_Protocol _protocol, byte[] _packetByte)
			: base(_protocol, _packetByte)
		{
			uint idx = 8;
			uint size = 21;

			move = new CSPACKET_MONMOVE(Packet_Encoder.GetByte(size, idx, _packetByte));
		}
	}

	//-----------------------------
	//Client->Server
	////CM_MAPMOVE_PORTAL_WARP
	//요청 : 8+4(포탈 인덱스)
	//응답 : SM_MAPMOVE_PORTAL_WARP
	//-----------------------------
	public class Request_MapPortalWarp : RequestPacket
	{
		public uint portalIndex_Event;

		/// <summary>
		/// portalIndex_Event defaults to 0 when omitted and is written at offset 8, giving a
		/// 12-byte packet.
		/// </summary>
		public Request_MapPortalWarp(WorldMap_CM_Protocol _protocol,
			uint _portalIndex_Event = 0)
		{
            protocol = _protocol;
			header.m_message = (uint)protocol;
			header.m_size = 8 + 4;
			portalIndex_Event = _portalIndex_Event;
			packetByte = new byte[(int)header.m_size];
		}

		public override byte[] PacketEncoder()
		{
			int size = 0;

			size += SetByteData(GetHeaderByte(), size);
			size += SetByteData(Packet_Encoder.GetBytes(portalIndex_Event), size);

			return packetByte;
		}
	}

	//-----------------------------
	//Client->Server
	////CM_FIELD_HERO_PORTALWARP
	//요청 : 8+4(포탈 인덱스)
	//응답 : SM_FIELD_HERO_PORTALWARP
	//-----------------------------
	public class Request_PortalWarp : RequestPacket
	{
		public uint portalIndex_Event;

		/// <summary>
		/// Identical layout to Request_MapPortalWarp; only the protocol value passed in differs.
		/// </summary>
		public Request_PortalWarp(WorldMap_CM_Protocol _protocol,
			uint _portalIndex_Event = 0)
		{
            protocol = _protocol;
			header.m_message = (uint)protocol;
			header.m_size = 8 + 4;
			portalIndex_Event = _portalIndex_Event;
			packetByte = new byte[(int)header.m_size];
		}

		public override byte[] PacketEncoder()
		{
			int size = 0;

			size += SetByteData(GetHeaderByte(), size);
			size += SetByteData(Packet_Encoder.GetBytes(portalIndex_Event), size);

			return packetByte;
		}
	}

	//-----------------------------
	//Server->Client
	////SM_FIELD_PORTALWARP
	//요청 : 8+4(포탈 인덱스)
	//응답 : 16+4
	//-----------------------------
	public class Receive_PortalWarp : ReceivePacket
	{
		public SOCKADDR_IN sockaddr_in;
        public uint portalIndex;

		/// <summary>
		/// SOCKADDR_IN is built from the 16 bytes at 8..23 and the portal index is read at 24, so
		/// the packet spans 28 bytes.
		/// </summary>
		public Receive_PortalWarp(WorldMap_SM_Protocol _protocol, byte[] _packet) : base(_protocol, _packet)
		{
			uint idx = 8;
			uint size = 16;

			sockaddr_in = new SOCKADDR_IN(Packet_Encoder.GetByte(size, idx, _packet)); //참조 : Packet_server.cs
			idx += size;
            size = 4;
            portalIndex = Packet_Encoder.GetUInt32(size, idx, _packet);
            idx += size;
        }
	}

	//-----------------------------
	//Server->Client
	////SM_FIELD_REGIONWARP
	//요청 : 20(맵이동)
	//응답 : 16+14
	//-----------------------------
	public class Receive_RegionWarp : ReceivePacket
	{
		public SOCKADDR_IN sockaddr_in;
		public uint regionCode;
		public vector2 pos;
		public ushort warptype;

		/// <summary>
		/// Layout: the address at 8..23, regionCode at 24, pos as an 8-byte vector at 28..35 and
		/// warptype at 36..37, ending at 38.
		/// </summary>
		public Receive_RegionWarp(WorldMap_SM_Protocol _protocol, byte[] _packet) : base(_protocol, _packet)
		{
			uint idx = 8;
			uint size = 16;

			sockaddr_in = new SOCKADDR_IN(Packet_Encoder.GetByte(size, idx, _packet)); //참조 : Packet_server.cs
			idx += size;

			size = 4;
			regionCode = Packet_Encoder.GetUInt32(size, idx, _packet);
			idx += size;

			size = 8;
			pos = Packet_Encoder.GetVector2(size, idx, _packet);
			idx += size;

			size = 2;
			warptype = Packet_Encoder.GetUInt16(size, idx, _packet);
			idx += size;
		}
	}
	//-----------------------------
	//Server->Client
	////SM_PORTALWARP_LASTPOS
	//요청 : 8
	//응답 : 16+12
	//-----------------------------
	public class Receive_PortalWarp_LastPos : ReceivePacket
	{
		public SOCKADDR_IN sockaddr_in;
		public uint regionCode;
		public vector2 lastPos;

		/// <summary>
		/// Same as the region warp reply without warptype: the address at 8..23, regionCode at 24
		/// and lastPos at 28..35.
		/// </summary>
		public Receive_PortalWarp_LastPos(WorldMap_SM_Protocol _protocol, byte[] _packet)
			: base(_protocol, _packet)
		{
			uint idx = 8;
			uint size = 16;

			sockaddr_in = new SOCKADDR_IN(Packet_Encoder.GetByte(size, idx, _packet)); //참조 : Packet_server.cs
			idx += size;

			size = 4;
			regionCode = Packet_Encoder.GetUInt32(size, idx, _packet);
			idx += size;

			size = 8;
			lastPos = Packet_Encoder.GetVector2(size, idx, _packet);
			idx += size;

			protocol = _protocol;
		}
	}

	//-----------------------------
	//Client->Server
	////CM_FIELD_HERO_RETURNTOWN
	//요청 : 8
	//응답 : SM_FIELD_HERO_RETURNTOWN
	//-----------------------------
	public class Request_Portal_ReturnToTown : RequestPacket
	{
		/// <summary>
		/// Header-only request. No packetByte is allocated, because PacketEncoder returns the
		/// header bytes directly.
		/// </summary>
		public Request_Portal_ReturnToTown(WorldMap_CM_Protocol _protocol)
		{
            protocol = _protocol;
			header.m_message = (uint)_protocol;
			header.m_size = 8;
		}

		public override byte[] PacketEncoder()
		{
            return GetHeaderByte();
        }
	}

	//-----------------------------
	//Client->Server
	////CM_FIELD_HERO_WARP
	//요청 : 16
	//응답 : SM_FIELD_HERO_WARP_END
	//-----------------------------
	public class Request_Zone_Warp : RequestPacket
	{
		public vector2 curPos;
		public vector2 targetPos;

		/// <summary>
		/// As with the move requests, the 24-byte size holds the header and two vectors, curPos and
		/// then targetPos.
		/// </summary>
		public Request_Zone_Warp(WorldMap_CM_Protocol _protocol, float _posX, float _posZ, float _targetX, float _targetZ)
		{
            protocol = _protocol;
			header.m_message = (uint)_protocol;
			header.m_size = 24;
			curPos = new vector2(_posX, _posZ);
			targetPos = new vector2(_targetX, _targetZ);
		}

		/// <summary>
		/// targetPos starts right after curPos, so its offset follows the encoded length of the
		/// first vector.
		/// </summary>
		public override byte[] PacketEncoder()
		{
			byte[] packetByte = new byte[this.header.m_size];

			byte[] header = GetHeaderByte();
			byte[] curPos = Packet_Encoder.GetBytes(this.curPos);
			byte[] targetPos = Packet_Encoder.GetBytes(this.targetPos);

			Array.Copy(header, 0, packetByte, 0, header.Length);
			Array.Copy(curPos, 0, packetByte, header.Length, curPos.Length);
			Array.Copy(targetPos, 0, packetByte, header.Length + curPos.Length, targetPos.Length);

			return packetByte;
		}
	}

	//-----------------------------
	//Server->Client
	////SM_FIELD_HERO_WARP
	//요청 : 8+16
	//응답 : SM_FIELD_HERO_WARP_END
	//-----------------------------
	public class Receive_Zone_Warp : ReceivePacket
	{
		public vector2 pos;
		public uint regionCode;

		/// <summary>
		/// No object id comes before the position here: pos is read from offset 8 and regionCode
		/// from offset 16.
		/// </summary>
		public Receive_Zone_Warp(WorldMap_SM_Protocol _protocol, byte[] _packetByte)
			: base(_protocol, _packetByte)
		{
			uint idx = 8;
			uint size = 4;

			size = 8;
			pos = Packet_Encoder.GetVector2(size, idx, _packetByte);
			idx += size;

			size = 4;
			regionCode = Packet_Encoder.GetUInt32(size, idx, _packetByte);
			idx += size;
		}
	}

	//-----------------------------
	//Server->Client
	////SM_FIELD_HERO_WARP_BEGIN
	//요청 : 8
	//응답 : 20
	//-----------------------------
	public class Receive_Zone_Warp_In : ReceivePacket
	{
		public vector2 pos;
		public vector2 dir;

		/// <summary>
		/// The 8-byte size is reused for both vectors: objectID at 8, pos at 12..19 and dir at
		/// 20..27.
		/// </summary>
		public Receive_Zone_Warp_In(WorldMap_SM_Protocol _protocol, byte[] _packetByte)
			: base(_protocol, _packetByte)
		{
			uint idx = 8;
			uint size = 4;

			objectID = Packet_Encoder.GetUInt32(size, idx, _packetByte); //참조 : Packet_server.cs
			idx += size;

			size = 8;
			pos = Packet_Encoder.GetVector2(size, idx, _packetByte);
			idx += size;

			dir = Packet_Encoder.GetVector2(size, idx, _packetByte);
			idx += size;
		}
	}

	//-----------------------------
	//Server->Client
	////SM_FIELD_HERO_WARP_REMOVE
	//요청 : 8
	//응답 : 12
	//-----------------------------
	public class Receive_Zone_Warp_Out : ReceivePacket
	{
		/// <summary>
		/// Reads only the 4-byte object id at offset 8.
		/// </summary>
		public Receive_Zone_Warp_Out(WorldMap_SM_Protocol _protocol, byte[] _packetByte)
			: base(_protocol, _packetByte)
		{
			uint idx = 8;
			uint size = 4;

			objectID = Packet_Encoder.GetUInt32(size, idx, _packetByte); //참조 : Packet_server.cs
		}
	}
}
