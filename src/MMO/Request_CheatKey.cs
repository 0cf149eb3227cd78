/*
 * Builds a fixed 136-byte packet: the 8-byte header followed by a 128-byte command field.
 */
using UnityEngine;

namespace MMO
{
    //치트 명령 
    public class Request_CheatKey : RequestPacket
    {
        public char[] wstrCommand = new char[128];
		public Request_CheatKey(WorldMap_CM_Protocol _protocol,string _command)
		{
			protocol = _protocol;

			header.m_message = (uint)_protocol;
			header.m_size = (ushort)(8 + 128);//Header 8 + 128
			wstrCommand = _command.ToCharArray();
			packetByte = new byte[header.m_size];
		}

		public override byte[] PacketEncoder()
		{
			int index = 0;
			index += SetByteData(GetHeaderByte(), index);
			var bytes = new byte[128];
			// Each char is cast to byte, which keeps only its low 8 bits. Commands longer than 128
			// chars are cut, and shorter ones are zero-padded.
			for (var i = 0; i < wstrCommand.Length && i < bytes.Length; i++)
				bytes[i] = (byte) wstrCommand[i];
			index += SetByteData(bytes, index);
			return packetByte;
		}
	}
}
