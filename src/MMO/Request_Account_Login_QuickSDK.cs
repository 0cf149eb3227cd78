/*
 * Builds a login request whose plaintext is 73 bytes: a 4-byte channel code, a 65-byte user ID
 * field and a 4-byte product key. The constructor encrypts this plaintext. PacketEncoder then
 * writes the header, the token zero-padded into 513 bytes, and the encrypted block.
 */
using System;
using Network;

namespace MMO
{
    public class Request_Account_Login_QuickSDK : RequestPacket
    {
        string token;
        byte[] encryptedData = null;

        public Request_Account_Login_QuickSDK(WorldMap_CM_Protocol protocol, int channelCode, string userID, string token, int productKey)
        {
            header.m_message = (uint)protocol;

            this.token = token;

            uint size = 65 + 4 + 4;

            byte[] temp = new byte[size];

            byte[] tempChannelCode = Packet_Encoder.GetBytes(channelCode);
            byte[] tempUserID = Packet_Encoder.GetBytes(userID);
            byte[] tempproductKey = Packet_Encoder.GetBytes(productKey);

            int index = 0;
            Array.Copy(tempChannelCode, 0, temp, index, 4); index += 4;
            // The offset advances by the fixed 65-byte slot rather than by the ID's byte count, so
            // the product key starts at offset 69.
            Array.Copy(tempUserID, 0, temp, index, tempUserID.Length); index += 65;
            Array.Copy(tempproductKey, 0, temp, index, 4); index += 4;

            encryptedData = NetUtil.RsaEncrypt(NetUtil.GetPublicKey(), temp, false);

            // Encryption runs before this line because the packet size depends on the encrypted
            // length.
            header.m_size = (uint)(8 + 513 + encryptedData.Length);

            packetByte = new byte[header.m_size];
            this.protocol = protocol;
        }

        public override byte[] PacketEncoder()
        {
            int sbIndex = 0;

            //패킷에 Header 값 삽입
            //return head length
            sbIndex += SetByteData(GetHeaderByte(), sbIndex);

            byte[] tempToken = Packet_Encoder.GetBytes(token);
            byte[] tempBuf = new byte[513];
            Array.Copy(tempToken, 0, tempBuf, 0, tempToken.Length);

            sbIndex += SetByteData(tempBuf, sbIndex);

            sbIndex += SetByteData(encryptedData, sbIndex);

            return packetByte;
        }
    }

}
