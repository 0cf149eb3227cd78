/*
 * Builds a login request in three parts: the header, the token in a zero-padded 513-byte field,
 * and an encrypted block. The encrypted block is the user ID in a 65-byte field, encrypted with
 * NetUtil.RsaEncrypt under the key from NetUtil.GetPublicKey.
 */
using System;
using Network;

namespace MMO
{
    public class Request_Account_Login_DranetecSdk : RequestPacket
    {
        string token;
        byte[] encryptedData = null;

        public Request_Account_Login_DranetecSdk(WorldMap_CM_Protocol protocol, string userID, string token)
        {
            header.m_message = (uint)protocol;

            this.token = token;

            uint size = 65;

            byte[] temp = new byte[size];

            byte[] tempUserID = Packet_Encoder.GetBytes(userID);

            int index = 0;
            Array.Copy(tempUserID, 0, temp, index, tempUserID.Length); index += 65;

            encryptedData = NetUtil.RsaEncrypt(NetUtil.GetPublicKey(), temp, false);

            // The total size adds the 8-byte header, the 513-byte token field and the encrypted
            // block. PacketEncoder writes these into packetByte in that order.
            header.m_size = (uint)(8 + 513 + encryptedData.Length);

            packetByte = new byte[header.m_size];
            this.protocol = protocol;
        }

        public override byte[] PacketEncoder()
        {
            int sbIndex = 0;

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
