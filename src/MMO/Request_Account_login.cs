/*
 * Builds a login request from a CSPACKET_USER_LOGIN_INFO. The header, the 64-bit user ID, the
 * 64-bit timestamp and the sign string in a 33-byte slot form a 57-byte plaintext, which the
 * constructor encrypts. PacketEncoder then sends a size value followed by the ciphertext.
 */
using System;
using Network;

namespace MMO
{
    // Worldmap에 접속하는 prtocol 생성자
    public class Request_Account_login : RequestPacket
    {
        public CSPACKET_USER_LOGIN_INFO sinfo;
        byte[] encryptedData = null;

        public Request_Account_login(WorldMap_CM_Protocol _protocol, CSPACKET_USER_LOGIN_INFO data)
        {
            header.m_message = (uint)_protocol;
            header.m_size = 57;

            sinfo = data;

            byte[] temp = new byte[header.m_size];
            // The header is captured while m_size is 57, before it is replaced with the wire size.
            byte[] tempHeader = GetHeaderByte();
            byte[] tempUserID = Packet_Encoder.GetBytes(sinfo.nUserID);
            byte[] tempStamp = Packet_Encoder.GetBytes(sinfo.nTimeStamp);
            byte[] tempSign = new byte[33];

            // The sign is UTF-8 encoded into a zeroed 33-byte buffer. An encoding longer than 33
            // bytes makes GetBytes throw.
            System.Text.Encoding.UTF8.GetBytes(data.strSign, 0, data.strSign.Length, tempSign, 0);
            
            int index = 0;
            Array.Copy(tempHeader, 0, temp, index, 8);
            index += 8;

            Array.Copy(tempUserID, 0, temp, index, 8);
            index += 8;

            Array.Copy(tempStamp, 0, temp, index, 8);
            index += 8;

            Array.Copy(tempSign, 0, temp, index, 33);

            string publicKey = NetUtil.GetPublicKey();
            encryptedData = NetUtil.RsaEncrypt(publicKey, temp, false);
                      
            // The wire size is the 4-byte size prefix plus the ciphertext, which matches what
            // PacketEncoder writes.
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
