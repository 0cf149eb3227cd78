using UnityEngine;

namespace MMO
{
    public class Receive_Party_InviteReply_OutServer : ReceivePacket
    {
        /// <summary>
        /// Body is the 34-byte UTF-16 nickname then a 2-byte reply code at offset 42.
        /// </summary>
        public string nickName;//전송자 닉네임
        public ushort reply;

        public Receive_Party_InviteReply_OutServer(WorldMap_SM_Protocol _protocol, byte[] _packet) :
            base(_protocol, _packet)
        {
            uint index = 8;

            uint size = 34;
            nickName = Packet_Encoder.GetStringToUnicode(size, index, _packet);
            index += size;
            // Trimmed at the first null; a field with no null keeps its full length.
            int nullIndex = nickName.IndexOf('\0');
            if (nullIndex >= 0)
                nickName = nickName.Substring(0, nullIndex);

            size = sizeof(ushort);
            reply = Packet_Encoder.GetUInt16(size, index, _packet);
            index += size;
        }
    }
}
