using UnityEngine;
using System.Text;

namespace MMO
{
    /// <summary>
    /// Login request whose whole plain packet (header plus token) is RSA-encrypted, then sent
    /// behind a 4-byte length prefix.
    /// </summary>
    public class Request_Account_login_Facebook_AccessToken : RequestPacket
    {
        byte[]  encryptedData;
        // 페이스북 엑세스 토큰
        // 128 byte + 1(null)
        // string -> byte array -> char Array 번거로운 과정, 이유는 바이트로 변경했을때 센드하면 패킷이 짤림
        char[] chaFacebookAccessToken; // 2 byte X
        public string strFacebookAccessToken;
        public Request_Account_login_Facebook_AccessToken(WorldMap_CM_Protocol _protocol,string AccessToken )
        {
            header.m_message = (uint)_protocol;
            // 8-byte header plus a fixed 129-byte token field: 128 bytes of token and one
            // terminating zero byte.
            header.m_size = 8 + 129;
            // 전체 패킷 길이 만큼 생성
            byte[] fullPacket = new byte[header.m_size];
            byte[] headerByte = GetHeaderByte();
            // string을 char array로
            byte[] StrFacebookAccessToken = new byte[129];
            // string->byte
            chaFacebookAccessToken = AccessToken.ToCharArray();
            // Unused bytes stay zero, so a shorter token is zero-terminated; a token over 129
            // UTF-8 bytes makes GetBytes throw.
            System.Text.Encoding.UTF8.GetBytes(chaFacebookAccessToken, 0 , chaFacebookAccessToken.Length, StrFacebookAccessToken, 0);


            //패킷합치기
            int offset = 0;
            System.Array.Copy(headerByte, 0, fullPacket, offset, 8);
            offset += 8;
            System.Array.Copy(StrFacebookAccessToken, 0, fullPacket, offset, 129);
            offset += 129;
            // 공개 키를 읽어온다.
            string strPublicKey = Network.NetUtil.GetPublicKey();

            //                         공개키,    실제 바이너리에 쓸 데이터byte[] 배열
            encryptedData = Network.NetUtil.RsaEncrypt(strPublicKey, fullPacket, false);

            // The sent size is the 4-byte length prefix plus the ciphertext length, not the plain
            // 137 bytes.
            header.m_size = (uint)(4 + encryptedData.Length);
            packetByte = new byte[header.m_size];
        }
        public override byte[] PacketEncoder()
        {
            int offset = 0;
            byte[] packetSize = Packet_Encoder.GetBytes(header.m_size);
            offset += SetByteData(packetSize, offset);
            // Only the length and ciphertext go out; the plain header is inside the encrypted
            // block.
            offset += SetByteData(encryptedData, offset);
            return packetByte;
        }
    }
}
