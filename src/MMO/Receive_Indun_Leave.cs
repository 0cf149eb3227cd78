/*
 * Leave notice with no payload of its own; parsing is left entirely to the base constructor.
 */
using UnityEngine;

namespace MMO
{
	public class Receive_Indun_Leave : ReceivePacket
	{
		public Receive_Indun_Leave(WorldMap_SM_Protocol _protocol, byte[] _packetByte) : base(_protocol, _packetByte)
		{
		}
	}
}
