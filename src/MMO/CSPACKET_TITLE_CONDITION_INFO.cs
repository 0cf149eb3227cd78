/*
 * Decodes a title's id and its MAX_TITLE_CONDITION 32-bit condition values. One constructor reads
 * from a packet holding just this record at index zero, with explicit widths. The other reads from
 * a shared buffer through a ref position, so several titles can be read in sequence.
 */
using UnityEngine;

namespace MMO {
///////////////////////////////////////////////
public struct	CSPACKET_TITLE_CONDITION_INFO
{
	public	uint			nTitleID;
	public	uint[]			nValue;

	// 생성자
	public CSPACKET_TITLE_CONDITION_INFO(byte[] packet)
	{
		uint offset = 0;

		uint size = Packet_Encoder._UIntSize;
		nTitleID = Packet_Encoder.GetUInt32(size, offset, packet);
		offset += size;

		size = Packet_Encoder._UIntSize;
		nValue		= new uint[Protocol_Item.MAX_TITLE_CONDITION];
		for( int i = 0; i < Protocol_Item.MAX_TITLE_CONDITION; ++i )
		{
			nValue[i] = Packet_Encoder.GetUInt32( size, offset, packet );
			offset += size;
		}
	}
	// 생성자
	public CSPACKET_TITLE_CONDITION_INFO( ref uint _startPoint, byte[] _bytes )
	{
		nTitleID		= Packet_Encoder.GetUInt32( ref _startPoint, _bytes );
		// Both constructors allocate nValue at the constant length; the count isn't read from the
		// packet.
		nValue			= new uint[Protocol_Item.MAX_TITLE_CONDITION];
		for( int i = 0; i < Protocol_Item.MAX_TITLE_CONDITION; ++i )
			nValue[i]	= Packet_Encoder.GetUInt32( ref _startPoint, _bytes );

	}

	public void Init()
	{
		nTitleID = 0;
	}
};//
}
