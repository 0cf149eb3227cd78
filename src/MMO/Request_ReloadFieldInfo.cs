/*
 * Header-only request: its 8-byte packet carries only the protocol id and the size, and
 * PacketEncoder returns those header bytes.
 */
using System.Net.Sockets;
using UnityEngine;

namespace MMO
{
	public class Request_ReloadFieldInfo : RequestPacket
	{
		public Request_ReloadFieldInfo(WorldMap_CM_Protocol _protocol)
		{
			protocol = _protocol;
			header.m_message = (uint)_protocol;
			header.m_size = 8;
			packetByte = new byte[(int)header.m_size];
		}

		public override byte[] PacketEncoder()
		{
			return GetHeaderByte();
		}
	}
}
