/*
 * Finish notice that reads no payload beyond what the base constructor handles.
 */
using UnityEngine;

namespace MMO
{
	public class Receive_Indun_Finish : ReceivePacket
	{
		public Receive_Indun_Finish(WorldMap_SM_Protocol _protocol, byte[] _packetByte) : base(_protocol, _packetByte)
		{
		}
	}
}
