/*
 * Builds a login request that encrypts a 65-byte user ID field followed by a 4-byte app ID. It
 * then sends the header, the token zero-padded into 513 bytes, and the encrypted block.
 */
using System;
using Network;

namespace MMO
{
    public class Request_Account_Login_SelviMexSdk : RequestPacket
    {
        string token;
        byte[] encryptedData = null;

        public Request_Account_Login_SelviMexSdk(WorldMap_CM_Protocol protocol, string userID, string token, int appID)
        {
            header.m_message = (uint)protocol;

            this.token = token;

            uint size = 65 + 4;

            byte[] temp = new byte[size];

            byte[] tempUserID = Packet_Encoder.GetBytes(userID);
            byte[] tempAppID = Packet_Encoder.GetBytes(appID);

            int index = 0;
            Array.Copy(tempUserID, 0, temp, index, tempUserID.Length); index += 65;
            // The app ID starts at offset 65 because the user ID slot has a fixed width. Bytes the
            // ID does not fill stay zero.
            Array.Copy(tempAppID, 0, temp, index, 4); index += 4;

            encryptedData = NetUtil.RsaEncrypt(NetUtil.GetPublicKey(), temp, false);

            // The size is 8 for the header, plus 513 for the token field, plus the encrypted
            // length.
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
