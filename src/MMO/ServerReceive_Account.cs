/*
 * Defines the account check-in, check-out and lobby messages exchanged with the server. Each
 * Receive type lets ReceivePacket read the header, then reads fixed-size fields from offset 8,
 * advancing a start offset by each field's width. Request types fill packetByte through
 * SetByteData or build a fresh array in PacketEncoder. Request_AccountCheckIn and
 * Request_WEBLobby_CheckIn instead assemble a plain packet in the constructor, RSA-encrypt it with
 * NetUtil, and send a 4-byte size followed by the ciphertext.
 */
using MMO;
using Network;
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using UnityEngine;

namespace MMO
{
public class Receive_AccountCheckIn : ReceivePacket
{
	public ushort result;

	public Receive_AccountCheckIn(WorldMap_SM_Protocol _protocol, byte[] packetByte)
		: base( _protocol, packetByte)
	{
		int length = 2;
		byte[] data = new byte[length];
		// The 2-byte result follows the 8-byte header at offset 8.
		Array.Copy(packetByte, 8, data, 0, length);
		this.result = Packet_Encoder.GetUInt16(data);
	}
}
public class Request_AccountCheckIn : RequestPacket
{
	public ulong accountID;

	public ulong tokenID;

	public byte reconnect;

	private byte[] encryptedData;

	public Request_AccountCheckIn(WorldMap_CM_Protocol _protocol, ulong _account, ulong _token, bool _reconnect)
	{
		this.protocol = _protocol;
		this.header.m_message = (uint)this.protocol;
		// 25 is the plain length: 8 header, 8 account, 8 token and 1 reconnect byte. It is set
		// before GetHeaderByte so that the encrypted header carries it.
		this.header.m_size = 25u;
		this.accountID = _account;
		this.tokenID = _token;
		// reconnect is stored as 1 for true and 0 for false.
		this.reconnect = (byte)((!_reconnect) ? 0 : 1);
		byte[] data = new byte[this.header.m_size];
		byte[] headerByte = this.GetHeaderByte();
		byte[] accountByte = Packet_Encoder.GetBytes(this.accountID);
		byte[] tokenIDByte = Packet_Encoder.GetBytes(this.tokenID);
		byte[] value = new byte[1];
		// Only the first byte of this encoding is copied into the packet, at offset 24.
		value = Packet_Encoder.GetBytes((ushort)this.reconnect);
		int startPoint = 0;
		Array.Copy(headerByte, 0L, data, startPoint, 8L);
		startPoint += 8;
		Array.Copy(accountByte, 0, data, startPoint, 8);
		startPoint += 8;
		Array.Copy(tokenIDByte, 0, data, startPoint, 8);
		startPoint += 8;
		Array.Copy(value, 0, data, startPoint, 1);
		startPoint++;
		string publicKey = NetUtil.GetPublicKey();
		this.encryptedData = NetUtil.RsaEncrypt(publicKey, data, false);
		// After encryption m_size becomes the length actually sent, 4 size bytes plus the
		// ciphertext, and packetByte is sized to match for PacketEncoder.
		this.header.m_size = (uint)(4 + this.encryptedData.Length);
		this.packetByte = new byte[this.header.m_size];
	}

	public override byte[] PacketEncoder()
	{
		int currenByte = 0;
		byte[] byteResult = Packet_Encoder.GetBytes(this.header.m_size);
		// The outer packet has no message ID: just the 4-byte size and then the ciphertext.
		currenByte += this.SetByteData(byteResult, currenByte);
		currenByte += this.SetByteData(this.encryptedData, currenByte);
		return this.packetByte;
	}
}
public class Request_Field_AccountCheckIn : RequestPacket
{
	/// <summary>
	/// The second constructor replaces this with name.ToCharArray(), so the array length then
	/// follows the name rather than 32.
	/// </summary>
	public char[] stUser_id = new char[32u];

	public uint fieldID;

	public bool nReconnect;

	public Request_Field_AccountCheckIn()
	{
	}

	public Request_Field_AccountCheckIn(WorldMap_CM_Protocol _protocol, string name, bool reConnect, uint _fieldID)
	{
		this.protocol = _protocol;
		this.header.m_message = (uint)this.protocol;
		// 46 bytes: header at 0, user ID bytes from 8, fieldID at 41 after a 32-byte name area and
		// one more byte, and reconnect at 45.
		this.header.m_size = 46u;
		this.fieldID = _fieldID;
		this.stUser_id = name.ToCharArray();
		this.nReconnect = reConnect;
	}

	public override byte[] PacketEncoder()
	{
		// The buffer is built fresh on each call instead of using packetByte, so any byte not
		// written stays zero.
		byte[] data = new byte[this.header.m_size];
		byte[] headerByte = this.GetHeaderByte();
		byte[] userIdByte = Packet_Encoder.GetBytes(this.stUser_id);
		byte[] fieldByte = Packet_Encoder.GetBytes(this.fieldID);
		byte[] reconnectByte = new byte[1];
		reconnectByte = Packet_Encoder.GetBytes(this.nReconnect);
		Array.Copy(headerByte, 0, data, 0, headerByte.Length);
		Array.Copy(userIdByte, 0, data, headerByte.Length, userIdByte.Length);
		Array.Copy(fieldByte, 0, data, headerByte.Length + 32 + 1, fieldByte.Length);
		Array.Copy(reconnectByte, 0, data, headerByte.Length + 32 + 1 + fieldByte.Length, reconnectByte.Length);
		return data;
	}
}
public class Request_Lobby_AccountCheckIn : RequestPacket
{
	public char[] stUser_id = new char[32u];

	public bool nReconnect;

	public Request_Lobby_AccountCheckIn()
	{
	}

	public Request_Lobby_AccountCheckIn(WorldMap_CM_Protocol _protocol, string name, bool reConnect)
	{
		this.protocol = _protocol;
		this.header.m_message = (uint)this.protocol;
		// 42 bytes: header at 0, user ID bytes from 8 and the reconnect byte at 41.
		this.header.m_size = 42u;
		this.stUser_id = name.ToCharArray();
		this.nReconnect = reConnect;
	}

	public override byte[] PacketEncoder()
	{
		byte[] data = new byte[this.header.m_size];
		byte[] headerByte = this.GetHeaderByte();
		byte[] userIdByte = Packet_Encoder.GetBytes(this.stUser_id);
		byte[] reconnectByte = new byte[1];
		reconnectByte = Packet_Encoder.GetBytes(this.nReconnect);
		Array.Copy(headerByte, 0, data, 0, headerByte.Length);
		Array.Copy(userIdByte, 0, data, headerByte.Length, userIdByte.Length);
		Array.Copy(reconnectByte, 0, data, headerByte.Length + 32 + 1, reconnectByte.Length);
		return data;
	}
}
public class Receive_AccountCheckOut : ReceivePacket
{
	public ushort result;

	public Receive_AccountCheckOut(WorldMap_SM_Protocol _protocol, byte[] packetByte)
		: base( _protocol, packetByte)
	{
		int length = 2;
		byte[] data = new byte[length];
		Array.Copy(packetByte, 8, data, 0, length);
		// Same layout as Receive_AccountCheckIn: a 2-byte result at offset 8.
		this.result = Packet_Encoder.GetUInt16(data);
	}
}
public class Request_AccountCheckOut : RequestPacket
{
	public Request_AccountCheckOut()
	{
	}

	public Request_AccountCheckOut(WorldMap_CM_Protocol _protocol)
	{
		this.protocol = _protocol;
		// Header only: the encoder returns the 8 header bytes directly, so packetByte is never
		// allocated.
		this.header.m_size = 8;
		this.header.m_message = (uint)this.protocol;
	}

	public override byte[] PacketEncoder()
	{
		byte[] data = this.GetHeaderByte();
		return data;
	}
}
public class Request_WEBLobby_CheckIn : RequestPacket
{
	private ulong accountID;

	private ulong tokenKey;

	private byte reconnect;

	private byte dungeonType;

	private byte[] encryptedData;

	public Request_WEBLobby_CheckIn(WorldMap_CM_Protocol _protocol, ulong _accountID, ulong _tokenKey, bool _isReconnect, int _dungeonType)
	{
		this.protocol = _protocol;
		this.header.m_message = (uint)this.protocol;
		// 26 plain bytes: 8 header, 8 account, 8 token, then one reconnect byte and one dungeon
		// type byte.
		this.header.m_size = 26u;
		this.accountID = _accountID;
		this.tokenKey = _tokenKey;
		this.reconnect = (byte)((!_isReconnect) ? 0 : 1);
		// The cast keeps only the low 8 bits, so a dungeon type of 257 is sent as 1.
		this.dungeonType = (byte)_dungeonType;
		byte[] data = new byte[this.header.m_size];
		byte[] headerByte = this.GetHeaderByte();
		byte[] accByte = Packet_Encoder.GetBytes(this.accountID);
		byte[] tokenByte = Packet_Encoder.GetBytes(this.tokenKey);
		byte[] value = new byte[1];
		value = Packet_Encoder.GetBytes((ushort)this.reconnect);
		byte[] data2 = Packet_Encoder.GetBytes((ushort)this.dungeonType);
		int startPoint = 0;
		Array.Copy(headerByte, 0L, data, startPoint, 8L);
		startPoint += 8;
		Array.Copy(accByte, 0, data, startPoint, 8);
		startPoint += 8;
		Array.Copy(tokenByte, 0, data, startPoint, 8);
		startPoint += 8;
		Array.Copy(value, 0, data, startPoint, 1);
		startPoint++;
		Array.Copy(data2, 0, data, startPoint, 1);
		startPoint++;
		string publicKey = NetUtil.GetPublicKey();
		// Same encryption as Request_AccountCheckIn: m_size becomes 4 plus the ciphertext length,
		// and PacketEncoder writes that size and then the ciphertext.
		this.encryptedData = NetUtil.RsaEncrypt(publicKey, data, false);
		this.header.m_size = (uint)(4 + this.encryptedData.Length);
		this.packetByte = new byte[this.header.m_size];
	}

	public override byte[] PacketEncoder()
	{
		int currenByte = 0;
		byte[] byteResult = Packet_Encoder.GetBytes(this.header.m_size);
		currenByte += this.SetByteData(byteResult, currenByte);
		currenByte += this.SetByteData(this.encryptedData, currenByte);
		return this.packetByte;
	}
}
public class Receive_WEBLobby_CheckIn : ReceivePacket
{
	public ushort result;

	public Receive_WEBLobby_CheckIn(WorldMap_SM_Protocol _protocol, byte[] _packet)
		: base( _protocol, _packet)
	{
		uint startPoint = 8u;
		// Reads the 2-byte result at offset 8 through the overload that takes startPoint by
		// reference.
		this.result = Packet_Encoder.GetUInt16(ref startPoint, _packet);
	}
}
public class Request_AccountCheckin : RequestPacket
{
	public ACCOUNT_ID idAccount;

	public Request_AccountCheckin(WorldMap_CM_Protocol _protocl, ACCOUNT_ID id)
	{
		this.protocol = _protocl;
		this.header.m_message = (uint)this.protocol;
		this.header.m_size = 61u;
		this.idAccount = id;
		this.packetByte = new byte[this.header.m_size];
	}

	public override byte[] PacketEncoder()
	{
		int currenByte = 0;
		currenByte += this.SetByteData(this.GetHeaderByte(), currenByte);
		// deviceID is written from offset 8, then the position is reset to 41 whatever its length
		// was. account, loginKey and tocken follow from 41 one after another, and SetByteData
		// clips anything past byte 61.
		currenByte += this.SetByteData(Packet_Encoder.GetBytes(this.idAccount.deviceID), currenByte);
		currenByte = 41;
		currenByte += this.SetByteData(Packet_Encoder.GetBytes(this.idAccount.account), currenByte);
		currenByte += this.SetByteData(Packet_Encoder.GetBytes(this.idAccount.loginKey), currenByte);
		currenByte += this.SetByteData(Packet_Encoder.GetBytes(this.idAccount.tocken), currenByte);
		return this.packetByte;
	}
}
public class Receive_AccountCheckin : ReceivePacket
{
	public uint idTransaction;

	public int result;

	public ACCOUNT_ID account;

	public Receive_AccountCheckin(WorldMap_SM_Protocol _protocol, byte[] _b)
		: base( _protocol, _b)
	{
		uint startPoint = 8u;
		uint scopPoint = 4u;
		// Fields from offset 8: a 4-byte idTransaction, a 4-byte result at 12, and a 53-byte
		// account block at 16 that ACCOUNT_ID decodes, ending at 69.
		this.idTransaction = Packet_Encoder.GetUInt32(scopPoint, startPoint, _b);
		startPoint += scopPoint;
		scopPoint = 4u;
		this.result = Packet_Encoder.GetInt(scopPoint, startPoint, _b);
		startPoint += scopPoint;
		scopPoint = 53u;
		this.account = new ACCOUNT_ID(Packet_Encoder.GetByte(scopPoint, startPoint, _b));
		startPoint += scopPoint;
	}
}
public class Receive_AccountEnterRoom : ReceivePacket
{
	public ushort result;

	public Receive_AccountEnterRoom(WorldMap_SM_Protocol _protocol, byte[] _packet)
		: base( _protocol, _packet)
	{
		uint startPoint = 8u;
		uint scopPoint = 2u;
		// The 2-byte result sits right after the header at offset 8.
		this.result = Packet_Encoder.GetUInt16(scopPoint, startPoint, _packet);
		startPoint += scopPoint;
	}
}
public class Receive_Map_Web_Enter : ReceivePacket
{
	public uint portalIndex;

	public uint regionCode;

	public vector2 position;

	public Receive_Map_Web_Enter(WorldMap_SM_Protocol _protocol, byte[] _bytes)
		: base( _protocol, _bytes)
	{
		LogMgr.Log(LogEnum.Default, "Receive_Map_Web_Enter START ", new object[0]);
		uint startPoint = 8u;
		uint scopPoint = 4u;
		// portalIndex at 8, regionCode at 12 and an 8-byte position at 16, so the body ends at 24.
		this.portalIndex = Packet_Encoder.GetUInt32(scopPoint, startPoint, _bytes);
		startPoint += scopPoint;
		this.regionCode = Packet_Encoder.GetUInt32(scopPoint, startPoint, _bytes);
		startPoint += scopPoint;
		scopPoint = 8u;
		this.position = Packet_Encoder.GetVector2(scopPoint, startPoint, _bytes);
		startPoint += scopPoint;
		LogMgr.Log(LogEnum.Default, "OK ", new object[0]);
	}
}
public class Receive_Map_Dungeon_Enter : ReceivePacket
{
	public Receive_Map_Dungeon_Enter()
	{
	}

	/// <summary>
	/// Carries only the header; no body fields are read.
	/// </summary>
	public Receive_Map_Dungeon_Enter(WorldMap_SM_Protocol _protocol, byte[] _packet)
		: base( _protocol, _packet)
	{
	}
}
public class Receive_Hero_Wealth_Info : ReceivePacket
{
	public uint wealth_id;

	public ulong final_value;

	public Receive_Hero_Wealth_Info(WorldMap_SM_Protocol _protocol, byte[] _packet)
		: base( _protocol, _packet)
	{
		uint startPoint = 8u;
		uint scopPoint = 4u;
		// wealth_id at 8, then an 8-byte final_value at 12, ending at 20.
		this.wealth_id = Packet_Encoder.GetUInt32(scopPoint, startPoint, _packet);
		startPoint += scopPoint;
		scopPoint = 8u;
		this.final_value = Packet_Encoder.GetUInt64(scopPoint, startPoint, _packet);
		startPoint += scopPoint;
	}
}
public class Receive_Hero_Wealth_Point_Info : ReceivePacket
{
	public uint wealth_id;

	public uint cur_value;

	public uint final_value;

	public Receive_Hero_Wealth_Point_Info(WorldMap_SM_Protocol _protocol, byte[] _packet)
		: base( _protocol, _packet)
	{
		uint startPoint = 8u;
		uint scopPoint = 4u;
		// Three 4-byte fields at offsets 8, 12 and 16.
		this.wealth_id = Packet_Encoder.GetUInt32(scopPoint, startPoint, _packet);
		startPoint += scopPoint;
		scopPoint = 4u;
		this.cur_value = Packet_Encoder.GetUInt32(scopPoint, startPoint, _packet);
		startPoint += scopPoint;
		scopPoint = 4u;
		this.final_value = Packet_Encoder.GetUInt32(scopPoint, startPoint, _packet);
		startPoint += scopPoint;
	}
}
public class Request_LobbyInfo : RequestPacket
{
	public Request_LobbyInfo(WorldMap_CM_Protocol _protocol)
	{
		this.protocol = _protocol;
		this.header.m_message = (uint)_protocol;
		// Header-only request: 8 bytes carrying just the size and the message ID.
		this.header.m_size = 8;
		this.packetByte = new byte[this.header.m_size];
	}

	public override byte[] PacketEncoder()
	{
		int currenByte = 0;
		currenByte += this.SetByteData(this.GetHeaderByte(), currenByte);
		return this.packetByte;
	}
}
public class Receive_LobbyInfo : ReceivePacket
{
	public uint channel_id;

	public ushort obj_count;

	public List<CSPACKET_LOBBY_HEROINFO> lst_player;

	public Receive_LobbyInfo()
	{
	}

	public Receive_LobbyInfo(WorldMap_SM_Protocol _protocol, byte[] packetByte)
		: base( _protocol, packetByte)
	{
		uint startPoint = 8u;
		uint scopPoint = 4u;
		this.channel_id = Packet_Encoder.GetUInt32(scopPoint, startPoint, packetByte);
		startPoint += scopPoint;
		scopPoint = 2u;
		this.obj_count = Packet_Encoder.GetUInt16(scopPoint, startPoint, packetByte);
		startPoint += scopPoint;
		this.lst_player = new List<CSPACKET_LOBBY_HEROINFO>();
		// Hero records are 169 bytes each, starting at offset 14. The loop stops at obj_count or
		// when the next record would pass the end of the buffer. With obj_count 3 and a 352-byte
		// packet, 14 + 169 * 2 = 352, so the third record is skipped and lst_player holds 2.
		scopPoint = 169u;
		byte[] lobby_byte = new byte[scopPoint];
		for (uint i = 0u; i < this.obj_count && (long)startPoint + scopPoint <= packetByte.Length; i += 1u)
		{
			lobby_byte = Packet_Encoder.GetByte(scopPoint, startPoint, packetByte);
			this.lst_player.Add(new CSPACKET_LOBBY_HEROINFO(lobby_byte));
			startPoint += scopPoint;
		}
	}
}
}
