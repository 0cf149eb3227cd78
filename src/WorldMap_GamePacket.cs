using UnityEngine;
using System;

#region 패킷 정리

// 패킷의 기본이 되는 base 클래스
public class WorldMap_GamePacket
{
	/// <summary>
	/// Used as a byte offset: the user ID starts at byte 8, after the 4-byte length and the 4-byte
	/// signal.
	/// </summary>
	protected const int USER_TOKEN_ID				= 8;
	protected const int USERID_SIZE					= 8;
	protected const int USERNICKNAME_SIZE			= 8;
	

	
	// packet size : 제네릭 패킷으로 받을경우- 상위 바이트 데이터를 판단하고 전송할 패킷 객체 생성.
	// packet signal : 제네릭 패킷으로 받을 경우 - 어떤 패킷인지를 우선 판단.
	public E_WorldMapGamePacket	packet;
	public int 					packetLength;
	public int					userTokenID;
	public string				userID;
	
	public WorldMap_GamePacket()
	{
		
	}
	
	public WorldMap_GamePacket( E_WorldMapGamePacket _packet )
	{
		packet = _packet;
	}
	
	// 패킷의 디코딩 ( 바이트 배열을 패킷 클래스에서 사용할 변수로 전환 )
	public virtual void      PacketDecoder(E_WorldMapGamePacket _packetType, byte[] _packet)
	{
		
	}
	
	// 패킷의 인코딩 ( 패킷의 클래스 변수를 바이트 배열로 전환 )
	public virtual byte[]    PacketEncoder()
	{
		return null;
	}
}

// 임시로 보내기 위한 패킷
public class WorldMap_GamePacket_Move : WorldMap_GamePacket
{
	public float[] pos			= new float[3];
	public float[] dir			= new float[2];

	public WorldMap_GamePacket_Move()
	{
		
	}
	
	public WorldMap_GamePacket_Move( string _userID, float[] _pos, float[] _dir )
	{
		userID						= _userID;
		pos 						= _pos;
		dir 						= _dir;
		// Layout: 4 length + 4 signal + 8 user ID + 12 pos + 8 dir = 36 bytes.
		packetLength				= 36;
	}

	// 패킷을 해독한다.
	public WorldMap_GamePacket_Move( E_WorldMapGamePacket _packetType, byte[] _packet )
	{
		PacketDecoder(_packetType, _packet);
	}
	
	public override void      PacketDecoder(E_WorldMapGamePacket packetType, byte[] _packet)
	{
		packet						= packetType;
		byte[] userIDArr			= new byte[USERID_SIZE];
		// Sizes follow the field arrays: pos gives 3×4 = 12 bytes and dir gives 2×4 = 8.
		byte[] floatLenghtArr		= new byte[pos.Length * 4];
		byte[] dirArr				= new byte[dir.Length * 4];
		byte[] floatArr				= new byte[4];
		
		// 0 부터 4 바이트 까지 패킷 사이즈에 관한 내용. 디코딩에선 무시.
		// 4부터 + 4 바이트 사이즈 까지 패킷 시그널
		// 8 부터 + 8 바이트 사이즈 까지 유저 아이디
		Array.Copy(_packet, USER_TOKEN_ID, userIDArr, 0, USERID_SIZE);
		userID						= MMO.Packet_Encoder.GetString( userIDArr );
		// pos is read from bytes 16–27 and dir from bytes 28–35, so _packet must hold at least 36
		// bytes.
		Array.Copy(_packet, 16, floatLenghtArr, 0, floatLenghtArr.Length);
		for(int i = 0; i < pos.Length; i++)
		{
			Array.Copy(floatLenghtArr, i * 4, floatArr, 0, 4);
			pos[i]					= MMO.Packet_Encoder.GetFloat( floatArr );
		}
		
		Array.Copy(_packet, 28, dirArr, 0, dirArr.Length);
		for(int i = 0; i < dir.Length; i++)
		{
			Array.Copy(dirArr, i * 4, floatArr, 0, 4);
			dir[i]					= MMO.Packet_Encoder.GetFloat( floatArr );
		}
	}
	
	// 인코딩은 보내는 경우 필요하다.
	public override byte[] PacketEncoder()
	{
		// 패킷 크기  byte로 만들어지기 4 바이트
		byte[] lengthByteArr		= MMO.Packet_Encoder.GetBytes( packetLength );
		// Signal value 3 is written whatever the packet field holds.
		byte[] pacetSignalArr		= MMO.Packet_Encoder.GetBytes( 3 );
		byte[] userIDArr			= MMO.Packet_Encoder.GetBytes( userID );
		byte[] posByteArr			= MMO.Packet_Encoder.GetBytes( pos );
		byte[] dirByteArr			= MMO.Packet_Encoder.GetBytes( dir );
		
		byte[] buffer				= new byte[packetLength];
		
		Array.Copy(lengthByteArr, 0, buffer, 0, lengthByteArr.Length);
		Array.Copy(pacetSignalArr, 0, buffer, lengthByteArr.Length, pacetSignalArr.Length);
		// The full encoded user ID is copied. Bytes longer than USERID_SIZE would run into pos,
		// which is written next at the fixed offset 16.
		Array.Copy(userIDArr, 0, buffer, lengthByteArr.Length + pacetSignalArr.Length, userIDArr.Length);
		Array.Copy(posByteArr, 0, buffer, lengthByteArr.Length + pacetSignalArr.Length + USERID_SIZE, posByteArr.Length);
		Array.Copy(dirByteArr, 0, buffer, lengthByteArr.Length + pacetSignalArr.Length + USERID_SIZE + posByteArr.Length, dirByteArr.Length);
		
		return buffer;
	}
}

// 유저가 접속하였다.
public class WorldMap_GamePacket_Join : WorldMap_GamePacket
{
	public string 				nickName;
	public int 					characterID;

	public WorldMap_GamePacket_Join()
	{
	
	}
	
	public WorldMap_GamePacket_Join( string _userID, string _nickName, int _characterID )
	{
		packet						= E_WorldMapGamePacket.WORLDMAP_PLAYER_JOIN;
		userID						= _userID;
		nickName					= _nickName;
		characterID 				= _characterID;			
		
		// The constructor sets 8 + 8 + 8 + 4 = 28 bytes. PacketEncoder does not use this value and
		// recomputes its own length.
		packetLength				= USER_TOKEN_ID + USERID_SIZE + USERNICKNAME_SIZE + 4;
	}
	
	// 패킷을 해독한다.
	public WorldMap_GamePacket_Join( E_WorldMapGamePacket _packetType, byte[] _packet )
	{
		PacketDecoder(_packetType, _packet);
	}
	
	public override void      PacketDecoder(E_WorldMapGamePacket _packetType, byte[] _packet)
	{
		packet						= _packetType;
		byte[] userIDArr			= new byte[USERID_SIZE];
		byte[] nickNameArr			= new byte[USERNICKNAME_SIZE];
		byte[] characterIDArr		= new byte[4];
		
		// 0 부터 4 바이트 까지 패킷 사이즈에 관한 내용. 디코딩에선 무시.
		// 4부터 + 4 바이트 사이즈 까지 패킷 시그널
		// 8 부터 + 8 바이트 사이즈 까지 유저 아이디
		// 16 부터 + 8 바이트 사이즈 까지 아바타 닉네임
		Array.Copy(_packet, USER_TOKEN_ID, userIDArr, 0, USERID_SIZE);
		userID						= MMO.Packet_Encoder.GetString( userIDArr );
		// Offsets are 8 for the user ID, 16 for the nickname and 24 for the character ID, so
		// _packet needs 28 bytes.
		Array.Copy(_packet, 8 + USERID_SIZE, nickNameArr, 0, USERNICKNAME_SIZE);
		nickName					= MMO.Packet_Encoder.GetString( nickNameArr );
		
		// 24 부터 + 4 바이트 까지 캐릭터ID.
		Array.Copy(_packet, 8 + USERID_SIZE + USERNICKNAME_SIZE, characterIDArr,0 ,4);
		characterID					= MMO.Packet_Encoder.GetInt( characterIDArr );
	}
	
	// 인코딩은 보내는 경우 필요하다.
	public override byte[] PacketEncoder()
	{
		// This length uses the fixed 8-byte fields: 8 + 8 + 8 + 4 = 28 bytes.
		int packetLengthTemp        = USER_TOKEN_ID + USERID_SIZE + USERNICKNAME_SIZE + 4;
		byte[] lengthByteArr		= MMO.Packet_Encoder.GetBytes(packetLengthTemp);
		// Signal value 1 is written; the packet field is not encoded.
		byte[] pacetSignalArr		= MMO.Packet_Encoder.GetBytes( 1 );
		byte[] userIDArr			= MMO.Packet_Encoder.GetBytes( userID );
		byte[] nickNameArr			= MMO.Packet_Encoder.GetBytes( nickName );
		byte[] characterIDArr		= MMO.Packet_Encoder.GetBytes( characterID );
		
        byte[] buffer = new byte[packetLengthTemp];

        Buffer.BlockCopy(lengthByteArr,  0, buffer, 0, lengthByteArr.Length);
        Buffer.BlockCopy(pacetSignalArr, 0, buffer, lengthByteArr.Length, pacetSignalArr.Length);
        // At most USERID_SIZE / USERNICKNAME_SIZE bytes are copied; shorter values are zero-padded.
        Buffer.BlockCopy(userIDArr, 	 0, buffer, lengthByteArr.Length + pacetSignalArr.Length, Math.Min(userIDArr.Length, USERID_SIZE));
        Buffer.BlockCopy(nickNameArr, 	 0, buffer, lengthByteArr.Length + pacetSignalArr.Length + USERID_SIZE, Math.Min(nickNameArr.Length, USERNICKNAME_SIZE));
        Buffer.BlockCopy(characterIDArr, 0, buffer, lengthByteArr.Length + pacetSignalArr.Length + USERID_SIZE + USERNICKNAME_SIZE, characterIDArr.Length);
		
		return buffer;
	}
}

// 서버에 설치된 몬스터 소환 패킷
public class WorldMap_GamePacket_GenerateMonster : WorldMap_GamePacket
{
	public float 				posX;
	public float 				posZ;
	
	public override void      PacketDecoder(E_WorldMapGamePacket packetType, byte[] _packet)
	{
		base.PacketDecoder(packetType, _packet);
		packet						= packetType;
	}
	
	public override byte[] PacketEncoder()
	{
		return base.PacketEncoder();
	}
}

// 몬스터가 이동하고 있다.
public class WorldMap_GamePacket_MonsterMove : WorldMap_GamePacket
{
	public WorldMap_GamePacket_MonsterMove()
	{
		
	}
	
	public override void      PacketDecoder(E_WorldMapGamePacket _packetType, byte[] _packet)
	{
		base.PacketDecoder(_packetType, _packet);
	}
	
	public override byte[] PacketEncoder()
	{
		return base.PacketEncoder();
	}
}
#endregion
