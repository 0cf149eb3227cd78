/*
 * Builds a login request from an account name and a token key. The header, the name encoded as
 * UTF-16 into a 92-byte slot, and the 64-bit key make a 108-byte plaintext that is encrypted
 * before sending.
 */
using System;
using Network;

namespace MMO
{
    public class Request_Account_login_unity : RequestPacket
    {
        public CSPACKET_USER_LOGIN_INFO_UNITY sinfo;
        byte[] encryptedData = null;
        public Request_Account_login_unity( WorldMap_CM_Protocol _protocol ,string _account_name , ulong _tempTockenKey)
        {
            header.m_message = (uint)_protocol;
            header.m_size = 108;

            byte[] temp = new byte[header.m_size];
            byte[] tempHeader = GetHeaderByte();
            byte[] tempAccountName = new byte[92];
            byte[] tempTocken = Packet_Encoder.GetBytes(_tempTockenKey);

            // Encoding.Unicode uses two bytes per char, so names of up to 46 chars fit the 92-byte
            // slot. A longer name makes GetBytes throw, and a shorter one leaves zero padding.
            System.Text.Encoding.Unicode.GetBytes(_account_name, 0, _account_name.Length, tempAccountName, 0);


            int index = 0;
            Array.Copy(tempHeader, 0, temp, index, 8);
            index += 8;
            Array.Copy(tempAccountName, 0, temp, index, 92);
            index += 92;
            Array.Copy(tempTocken, 0, temp, index, 8);
            index += 8;
            

            string publicKey = NetUtil.GetPublicKey();
            encryptedData = NetUtil.RsaEncrypt(publicKey, temp, false);

            // The final size is the 4-byte prefix plus the ciphertext.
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
