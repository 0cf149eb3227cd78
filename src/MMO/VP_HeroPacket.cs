/*
 * Holds the hero-related messages: parsers for HP changes, speed changes, comeback, transform and
 * skill gauges, and resurrection, plus encoders for the transform and resurrection requests. Each
 * parser reads its fields in fixed wire order starting just past the receive header. Each encoder
 * writes the header and then its fields into a buffer its constructor sized to match. Field order
 * differs between messages, so the object ID does not always come first.
 */
using System.Collections.Generic;
using UnityEngine;

namespace MMO
{
	public class Receive_Object_HpChange : ReceivePacket
	{
		public byte hpType;
		public uint Hp;
		public uint maxHp;
		public Receive_Object_HpChange(WorldMap_SM_Protocol _protocol, byte[] _packet) : base(_protocol, _packet)
		{
			uint nOffset = PACKET_RECEIVE_HEADER_SIZE;

			uint size = sizeof(uint);

			objectID = Packet_Encoder.GetUInt32(size, nOffset, _packet); nOffset += size;

			size = sizeof(byte);

			hpType = Packet_Encoder.GetByte(nOffset, _packet);
			
			// The 1-byte hpType leaves Hp at header offset plus 5 and maxHp at plus 9, so these
			// reads are not 4-byte aligned.
			nOffset += size;
			size = sizeof(uint);

			Hp = Packet_Encoder.GetUInt32(size, nOffset, _packet); nOffset += size;
			maxHp = Packet_Encoder.GetUInt32(size, nOffset, _packet); nOffset += size;
		}
	}

	public class Receive_Hero_SpeedChange : ReceivePacket
	{
		public float moveSpeed;
		public float attackSpeed;
		public Receive_Hero_SpeedChange(WorldMap_SM_Protocol _protocol, byte[] _packetByte) : base(_protocol, _packetByte)
		{
			uint nOffset = PACKET_RECEIVE_HEADER_SIZE;

			// The code relies on each ref read moving nOffset past its value, so the two floats
			// follow the object ID at header offsets plus 4 and plus 8.
			objectID = Packet_Encoder.GetUInt32(ref nOffset, _packetByte);
			moveSpeed = Packet_Encoder.GetFloat(ref nOffset, _packetByte);
			attackSpeed = Packet_Encoder.GetFloat(ref nOffset, _packetByte);
		}
	}

	public class Receive_Object_Comeback : ReceivePacket
	{
		public Receive_Object_Comeback(WorldMap_SM_Protocol _protocol, byte[] _packet) : base(_protocol, _packet)
		{
			uint nOffset = PACKET_RECEIVE_HEADER_SIZE;
			uint size = sizeof(uint);

			objectID = Packet_Encoder.GetUInt32(size, nOffset, _packet); nOffset += size;
		}
	}

	public class Request_HeroTransform : RequestPacket
	{
		public vector2 pos;
		public vector2 dir;

		public Request_HeroTransform() : base()
		{
		}

		public Request_HeroTransform(WorldMap_CM_Protocol _protocol, vector2 _pos, vector2 _dir)
		{
			this.protocol = _protocol;
			header.m_message = (uint)_protocol;
			// Four floats of payload assume pos and dir each encode as two floats, 16 bytes in
			// all; the encoder writes pos before dir.
			header.m_size = (uint)PACKET_REQUEST_HEADER_SIZE + sizeof(float) * 4;
			pos = _pos;
			dir = _dir;
			packetByte = new byte[header.m_size];
		}

		public override byte[] PacketEncoder()
		{
			int nOffset = 0;
			nOffset += SetByteData(GetHeaderByte(), nOffset);
			nOffset += SetByteData(Packet_Encoder.GetBytes(pos), nOffset);
			nOffset += SetByteData(Packet_Encoder.GetBytes(dir), nOffset);
			return packetByte;
		}
	}

	public class Receive_HeroTransformGauge : ReceivePacket
	{
		public ushort maxGauge;
		public ushort currentGauge;
		public byte type;
		public Receive_HeroTransformGauge() : base()
		{

		}
		public Receive_HeroTransformGauge(WorldMap_SM_Protocol _protocol, byte[] _packet) : base(_protocol, _packet)
		{
			uint nOffset = PACKET_RECEIVE_HEADER_SIZE;
			uint size = sizeof(ushort);

			maxGauge = Packet_Encoder.GetUInt16(size, nOffset, _packet); nOffset += size;
			currentGauge = Packet_Encoder.GetUInt16(size, nOffset, _packet); nOffset += size;
			size = sizeof(uint);
			// Unlike the other parsers here, objectID comes after the two gauges, at header offset
			// plus 4, and type follows at plus 8.
			objectID = Packet_Encoder.GetUInt32(size, nOffset, _packet); nOffset += size;
			size = sizeof(byte);
			type = Packet_Encoder.GetByte(nOffset, _packet); nOffset += size;
		}
	}

	public class Receive_SkillGauge : ReceivePacket
	{
		public List<CSPACKET_GAUGEINFO> lst_gauge;
		public byte type;
		public Receive_SkillGauge(WorldMap_SM_Protocol _protocol, byte[] _packetByte) : base(_protocol, _packetByte)
		{
			uint nOffset = PACKET_RECEIVE_HEADER_SIZE;

			lst_gauge = new List<CSPACKET_GAUGEINFO>();
			uint size = 4;

			// Exactly three 4-byte gauge records are read, with no count field. objectID then sits
			// at header offset plus 12 and type at plus 16.
			for (int i = 0; i < 3; ++i)
			{
				lst_gauge.Add(new CSPACKET_GAUGEINFO(Packet_Encoder.GetByte(size, nOffset, _packetByte)));
				nOffset += size;
			}

			size = sizeof(uint);
			objectID = Packet_Encoder.GetUInt32(size, nOffset, _packetByte); nOffset += size;
			size = sizeof(byte);
			type = Packet_Encoder.GetByte(nOffset, _packetByte); nOffset += size;
		}
	}

	public class Request_HeroResurrection : RequestPacket
	{
		public ushort resurrectionType;

		public Request_HeroResurrection(WorldMap_CM_Protocol _protocol, int _type) : base()
		{
			this.protocol = _protocol;
			header.m_message = (uint)_protocol;
			header.m_size = (uint)PACKET_REQUEST_HEADER_SIZE + sizeof(ushort);
			// The int is narrowed to ushort without a check, so 65536 would be sent as 0.
			resurrectionType = (ushort)_type;
			packetByte = new byte[header.m_size];
		}
		public override byte[] PacketEncoder()
		{
			int nOffset = 0;

			// Starts nOffset at the length written for the header, which is where resurrectionType
			// goes.
			nOffset = SetByteData(GetHeaderByte(), 0);
			nOffset += SetByteData(Packet_Encoder.GetBytes(resurrectionType), nOffset);

			return packetByte;
		}
	}

	public class Receive_HeroResurrection : ReceivePacket
	{
		public vector2 pos;
		public Receive_HeroResurrection() : base()
		{

		}
		public Receive_HeroResurrection(WorldMap_SM_Protocol _protocol, byte[] _packet) : base(_protocol, _packet)
		{
			uint nOffset = PACKET_RECEIVE_HEADER_SIZE;
			uint size = sizeof(uint);

			objectID = Packet_Encoder.GetUInt32(size, nOffset, _packet); nOffset += size;
			// The position is read as two floats, 8 bytes, right after the object ID at header
			// offset plus 4.
			size = sizeof(float) * 2;
			pos = Packet_Encoder.GetVector2(size, nOffset, _packet); nOffset += size;
		}
	}
}
