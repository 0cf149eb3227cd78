/*
 * Decodes an incoming whisper through a shared ref cursor: the character index, sender nickname
 * and message, then a guild flag. The grade, guild name and mark id follow only when the flag is
 * set; otherwise those fields keep their defaults.
 */
using UnityEngine;

namespace CHAT
{
    public class Receive_ChatWhisper : ReceivePacket
    {
        public uint character_index;
        public string sender_user_nickname;
        public string chat_msg;

        public bool isGuildMember;
        public byte gradeInGuild;
        public string guild_name;
        public uint guild_mark_id;        

        public Receive_ChatWhisper() {
        }

        public Receive_ChatWhisper(Chat_SM_Protocol _protocol, byte[] packetByte) : base(_protocol, packetByte)
        {
            uint pos = 8;
            character_index = MMO.Packet_Encoder.GetUInt32(ref pos, packetByte);
            sender_user_nickname = MMO.Packet_Encoder.GetString(ref pos, packetByte);
            chat_msg = MMO.Packet_Encoder.GetString(ref pos, packetByte);

            isGuildMember = MMO.Packet_Encoder.GetBool(ref pos, packetByte);
            // The flag must be read before branching, since it decides whether any more bytes
            // belong to this packet.
            if(isGuildMember)
            {
                // 길드멤버라면 한번 더.
                gradeInGuild = MMO.Packet_Encoder.GetByte(ref pos, packetByte);
                guild_name = MMO.Packet_Encoder.GetString(ref pos, packetByte);
                guild_mark_id = MMO.Packet_Encoder.GetUInt32(ref pos, packetByte);
            }
        }
    }
}
