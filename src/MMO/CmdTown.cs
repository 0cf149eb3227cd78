/*
 * Sends and receives nickname and guild name changes, each name carried in a fixed-width UTF-16
 * little-endian field: 34 bytes for nicknames, 50 for guild names. Requests encode the name into a
 * zeroed field of that width, so unused bytes act as terminators. Receivers read the whole field
 * after EmSoc.SocketSize and cut the string at the first null character. The notify packets also
 * carry the affected object or guild id ahead of the name.
 */
using UnityEngine;

namespace MMO
{
	/// <summary>
	/// 닉네임 변경
	/// 0x00020305
	/// </summary>
	public class Request_Hero_Nickname_Change : RequestPacket
	{
        public string wstrNewNickName;

		public Request_Hero_Nickname_Change(WorldMap_CM_Protocol protocol, string name)
		{
			this.protocol = protocol;
			header.m_message = (uint)protocol;
            // 34 payload bytes hold up to 17 UTF-16 characters. The field width here, in
            // PacketEncoder and in both receivers must agree.
            header.m_size = EmSoc.DefSize + 34;
			packetByte = new byte[header.m_size];

			wstrNewNickName = name;
		}
		public override byte[] PacketEncoder()
		{
			int offset = 0;
			offset += SetByteData(GetHeaderByte(), offset);

            int nMaxlen = 34;
			byte[] pGuildNameBytes = new byte[nMaxlen];
			// Encoding.Unicode writes 2 bytes per character, so a 5-character name fills 10 bytes
			// and leaves 24 zero bytes.
			System.Text.Encoding.Unicode.GetBytes(wstrNewNickName, 0, wstrNewNickName.Length, pGuildNameBytes, 0);
			offset += SetByteData(pGuildNameBytes, offset);

			return packetByte;
		}
	}

	/// <summary>
	/// 닉네임 변경 요청 결과
	/// 0x00020305
	/// </summary>
	public class Receive_Hero_NickName_Change : ReceivePacket
	{
		public string wstrNewNickName;

		public Receive_Hero_NickName_Change(WorldMap_SM_Protocol protocol, byte[] packet)
			: base(protocol, packet)
		{
			uint offset = EmSoc.SocketSize;
			uint size = 34;
			// The full 34-byte field is decoded, including any trailing zero padding, which the
			// next step removes.
			wstrNewNickName = Packet_Encoder.GetStringToUnicode(size, offset, packet); offset += size;
			// Keeps the text before the first null, or the whole field when it holds no null.
			int nNullIndex = wstrNewNickName.IndexOf('\0');
			if (nNullIndex >= 0) wstrNewNickName = wstrNewNickName.Substring(0, nNullIndex);
		}
	}

	/// <summary>
	/// 닉네임 변경 Notify
	/// 0x00020306
	/// </summary>
	public class Receive_Hero_NickName_Changed : ReceivePacket
	{
		public uint nObjectID;
		public string wstrNewNickName;

		public Receive_Hero_NickName_Changed(WorldMap_SM_Protocol protocol, byte[] packet)
			: base(protocol, packet)
		{
			uint offset = EmSoc.SocketSize;
			uint size = 4;
			// The 4-byte object id of the hero whose name changed, followed by the same 34-byte
			// name field.
			nObjectID = Packet_Encoder.GetUInt32(size, offset, packet); offset += size;
			size = 34;
			wstrNewNickName = Packet_Encoder.GetStringToUnicode(size, offset, packet); offset += size;
			// Same truncation at the first null as the result packet, keeping the whole field when
			// it holds no null.
			int nNullIndex = wstrNewNickName.IndexOf('\0');
			if (nNullIndex >= 0) wstrNewNickName = wstrNewNickName.Substring(0, nNullIndex);
		}
	}

	/// <summary>
	/// Request_길드이름 변경
	/// 0x00020505
	/// </summary>
	public class Request_Guild_Name_Change : RequestPacket
	{
		public string wstrNewGuildName;

		public Request_Guild_Name_Change(WorldMap_CM_Protocol protocol, string name)
		{
			this.protocol = protocol;
			header.m_message = (uint)protocol;
            header.m_size = EmSoc.DefSize + 50;
			packetByte = new byte[header.m_size];

			wstrNewGuildName = name;
		}
		public override byte[] PacketEncoder()
		{
			int offset = 0;
			offset += SetByteData(GetHeaderByte(), offset);

			// 25 UTF-16 characters at 2 bytes each, matching the 50 bytes added to DefSize.
			int nMaxlen = 2 * 25;
			byte[] pGuildNameBytes = new byte[nMaxlen];
			System.Text.Encoding.Unicode.GetBytes(wstrNewGuildName, 0, wstrNewGuildName.Length, pGuildNameBytes, 0);
			offset += SetByteData(pGuildNameBytes, offset);

			return packetByte;
		}
	}

	/// <summary>
	/// Receive_길드 이름 변경
	/// 0x00020506
	/// </summary>
	public class Receive_Guild_Name_Change : ReceivePacket
	{
		public ulong nGuildID;
		public string wstrNewGuildName;

		public Receive_Guild_Name_Change(WorldMap_SM_Protocol protocol, byte[] packet)
			: base(protocol, packet)
		{
			uint offset = EmSoc.SocketSize;
			uint size = 4;
			// The id occupies 4 bytes on the wire and is widened into the 64-bit field; the
			// 50-byte name starts right after it.
			nGuildID = Packet_Encoder.GetUInt32(size, offset, packet); offset += size;
			size = 50;
			wstrNewGuildName = Packet_Encoder.GetStringToUnicode(size, offset, packet); offset += size;
			// Cuts at the first null, dropping the zero padding after the name.
			wstrNewGuildName = wstrNewGuildName.Substring(0, wstrNewGuildName.IndexOf('\0'));
		}
	}
}
