/*
 * Builds a login request by encrypting a 24-byte plaintext made of the header, the 64-bit user ID
 * and the 64-bit token key. It then sends a size value followed by the ciphertext.
 */
using System;
using Network;
namespace MMO
{
    public class Request_Account_login_UserID : RequestPacket
    {
        public CSPACKET_USER_LOGIN_INFO_USERID sinfo;
        byte[] encryptedData = null;

        public Request_Account_login_UserID(WorldMap_CM_Protocol _protocol, ulong _user_id, ulong _tempTockenKey)
        {
            header.m_message = (uint)_protocol;
            header.m_size = 24;

            byte[] temp = new byte[header.m_size];
            // The header is serialized while m_size is still 24, so that value ends up inside the
            // encrypted plaintext.
            byte[] tempHeader = GetHeaderByte();
            byte[] tempUserID = Packet_Encoder.GetBytes(_user_id);
            byte[] tempTocken = Packet_Encoder.GetBytes(_tempTockenKey);

            int index = 0;
            Array.Copy(tempHeader, 0, temp, index, 8);
            index += 8;
            Array.Copy(tempUserID, 0, temp, index, 8);
            index += 8;
            Array.Copy(tempTocken, 0, temp, index, 8);
            index += 8;

            string publicKey = NetUtil.GetPublicKey();
            encryptedData = NetUtil.RsaEncrypt(publicKey, temp, false);

            // After encryption, m_size becomes 4 plus the ciphertext length. This value sizes
            // packetByte and is what PacketEncoder writes first.
            header.m_size = (uint)(4 + encryptedData.Length);

            packetByte = new byte[header.m_size];
            protocol = _protocol;
        }

        public override byte[] PacketEncoder()
        {
            int index_sb = 0;

            //서버에 전송할 Header 호출
            byte[] headerPacket = Packet_Encoder.GetBytes(header.m_size);
            //패킷에 Header 값 삽입
            //return head length
            index_sb += SetByteData(headerPacket, index_sb);
            index_sb += SetByteData(encryptedData, index_sb);

            return packetByte;
        }
    }
}
