using UnityEngine;

namespace MMO
{
    public class Receive_Party_Invite_OutServer : ReceivePacket
    {
        /// <summary>
        /// Body is a 4-byte invite key then the 34-byte UTF-16 nickname.
        /// </summary>
        public uint partyInviteKey;
        public string nickName;

        public Receive_Party_Invite_OutServer(WorldMap_SM_Protocol _protocol, byte[] _packet) :
            base(_protocol, _packet)
        {
            uint index = 8;

            uint size = sizeof(uint);
            partyInviteKey = Packet_Encoder.GetUInt32(size, index, _packet);
            index += size;

            size = 34;//유니코드
            nickName = Packet_Encoder.GetStringToUnicode(size, index, _packet);
            index += size;

            // Cut at the first null to drop padding. If all 34 bytes are used with no null,
            // the name is kept whole.
            int nullIndex = nickName.IndexOf('\0');
            if (nullIndex >= 0)
                nickName = nickName.Substring(0, nullIndex);

        }
    }
}
