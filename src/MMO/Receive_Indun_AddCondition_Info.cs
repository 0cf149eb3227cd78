/*
 * Parses two condition messages: a full list of condition index/value pairs for an object, and a
 * single changed pair. Both read the object ID first, then each field in strict wire order,
 * advancing the offset by that field's size.
 */
using System.Collections.Generic;

namespace MMO
{
	public class Receive_Indun_AddCondition_Info : ReceivePacket
	{
		public ushort conditionConut;
		public List<ushort> lst_conditionIndex;
		public List<int> lst_conditionValue;

		public Receive_Indun_AddCondition_Info(WorldMap_SM_Protocol _protocol, byte[] _packetByte) : base(_protocol, _packetByte)
		{
			uint offset = PACKET_RECEIVE_HEADER_SIZE;
			uint size = 0;

			size = sizeof(uint);
			objectID = Packet_Encoder.GetUInt32(size, offset, _packetByte); offset += size;
				size = sizeof(ushort);
			conditionConut = Packet_Encoder.GetUInt16(size, offset, _packetByte); offset += size;

			lst_conditionIndex = new List<ushort>();
			lst_conditionValue = new List<int>();

			// Each entry is a ushort index followed by an int value, 6 bytes in all; with a count
			// of 2 the payload is 4 + 2 + 12 = 18 bytes. A count of 0 leaves both lists empty, not
			// null, and the two lists stay index-aligned.
			for (int i = 0; i < (int)conditionConut; i++)
			{
				size = sizeof(ushort);
				lst_conditionIndex.Add(Packet_Encoder.GetUInt16(size, offset, _packetByte));
				offset += size;
				size = sizeof(int);
				lst_conditionValue.Add(Packet_Encoder.GetInt(size, offset, _packetByte));
				offset += size;
			}
		}
	}
	public class Receive_Indun_AddCondition_Changed : ReceivePacket
	{
		public ushort conditionIndex;
		public int conditionValue;

		public Receive_Indun_AddCondition_Changed(WorldMap_SM_Protocol _protocol, byte[] _packetByte) : base(_protocol, _packetByte)
		{
			uint offset = PACKET_RECEIVE_HEADER_SIZE;
			uint size = 0;
			
			size = sizeof(uint);
			objectID = Packet_Encoder.GetUInt32(size, offset, _packetByte); offset += size;
			size = sizeof(ushort);
			conditionIndex = Packet_Encoder.GetUInt16(size, offset, _packetByte); offset += size;
			size = sizeof(int);
			conditionValue = Packet_Encoder.GetInt(size, offset, _packetByte); offset += size;
		}
	}
}
