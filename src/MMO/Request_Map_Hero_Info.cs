/*
 * Builds a 12-byte lookup request: the 8-byte header, then the 4-byte object id.
 */
using UnityEngine;

namespace MMO
{
    //;랭킹보기
	public class Request_Map_Hero_Info : RequestPacket
	{
        public uint objectID;
		public Request_Map_Hero_Info(WorldMap_CM_Protocol _protocol, uint _objectID)
		{
            protocol = _protocol;

            header.m_message = (uint)_protocol;
            header.m_size = 12;//Header 4 + 8
            objectID = _objectID;
            packetByte = new byte[header.m_size];
		}

		public override byte[] PacketEncoder()
		{
			int index = 0;
			index += SetByteData(GetHeaderByte(), index);
            // The uint id fills offsets 8 to 11, ending at the last byte of packetByte.
            index += SetByteData(Packet_Encoder.GetBytes(objectID), index);

			return packetByte;
		}
	}
}
