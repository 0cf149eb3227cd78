using CLIENT;

namespace MMO
{
    /// <summary>
    /// [명령어] CM_VEHICLE_INFO
    /// [설명] 탈것 정보를 요청
    /// </summary>
    public class Request_VehiclInfo : RequestPacket
    {
        public Request_VehiclInfo(WorldMap_CM_Protocol _protocol)
		{
			this.protocol = _protocol;
			this.header.m_message = (uint)this.protocol;
			// Header-only request, with no body after the message id.
			this.header.m_size = CLIENT.Packet_Encoder.BASIC_HEADER_SIZE;   //request packet base 8byte
			this.packetByte = new byte[this.header.m_size];
		}
		public override byte[] PacketEncoder()
		{
			int offset = 0;

			//msg id
			offset += SetByteData(GetHeaderByte(), offset);

			return packetByte;
		}
    }// public class Request_VehiclInfo : RequestPacket
} // namespace MMO
