/*
 * Builds login requests in which part or all of the payload is encrypted with NetUtil.RsaEncrypt
 * under NetUtil.GetPublicKey. The first class encrypts a 33-byte token slot plus one platform
 * byte, then sends the header followed by the encrypted block. The guest and auth-code classes put
 * the header bytes into the plaintext itself, along with fixed-width UTF-8 fields. They encrypt
 * that whole buffer and send only a size value followed by the ciphertext. In each class the
 * constructor does the encryption and sizes packetByte, so PacketEncoder only copies bytes that
 * are already prepared.
 */
using System;
using Network;

namespace MMO
{

    public class Request_Account_Login_So7Sdk : RequestPacket
    {
        string token;
        byte[] encryptedData = null;

        public Request_Account_Login_So7Sdk(WorldMap_CM_Protocol protocol, string token, byte platformType)
        {
            header.m_message = (uint)protocol;

            // The plaintext is 34 bytes: the token in a 33-byte slot and the platform type at
            // offset 33.
            uint size = 33 + 1;

            byte[] temp = new byte[size];

            byte[] tempToken = Packet_Encoder.GetBytes(token);
            byte[] platform = new byte[1]; 
            platform[0] = platformType;

            int index = 0;
            Array.Copy(tempToken, 0, temp, index, tempToken.Length); index += 33;
            Array.Copy(platform, 0, temp, index, platform.Length); index += 1;

            encryptedData = NetUtil.RsaEncrypt(NetUtil.GetPublicKey(), temp, false);

            // This class has no plaintext token field, so the size is just the 8-byte header plus
            // the ciphertext.
            header.m_size = (uint)(8 + encryptedData.Length);

            packetByte = new byte[header.m_size];

            this.protocol = protocol;
        }

        public override byte[] PacketEncoder()
        {
            int sbIndex = 0;

            sbIndex += SetByteData(GetHeaderByte(), sbIndex);

            sbIndex += SetByteData(encryptedData, sbIndex);

            return packetByte;
        }
    }

    public class Request_Account_login_Guest_Android : RequestPacket
    {
        byte[] encryptedData = null;

        /// <summary>
        /// Holds the UUID's characters once the constructor has run; the UTF-8 encoding reads from
        /// this array.
        /// </summary>
        char[] chaAndroidUUID = null;

        public Request_Account_login_Guest_Android(WorldMap_CM_Protocol _protocol, string UUID, ulong _tempTockenKey)
        {
            header.m_message = (uint)_protocol;
            // 81 is the plaintext length: an 8-byte header, a 65-byte UUID slot and an 8-byte
            // token key.
            header.m_size = 81;

            byte[] temp = new byte[header.m_size];
            // GetHeaderByte is called while m_size still holds 81, so that value, and not the
            // final size, goes into the encrypted copy of the header.
            byte[] tempHeader = GetHeaderByte();
            byte[] byteAndroidUUID = new byte[65];
            byte[] tempTocken = Packet_Encoder.GetBytes(_tempTockenKey);
            chaAndroidUUID = UUID.ToCharArray();
            // The UTF-8 bytes of the UUID go into a zeroed 65-byte buffer, so a shorter UUID is
            // padded with zeros. A UUID whose UTF-8 form exceeds 65 bytes makes GetBytes throw.
            System.Text.Encoding.UTF8.GetBytes(chaAndroidUUID, 0, chaAndroidUUID.Length, byteAndroidUUID, 0);

            int index = 0;
            Array.Copy(tempHeader, 0, temp, index, 8);
            index += 8;

            Array.Copy(byteAndroidUUID, 0, temp, index, 65); 
            index += 65;

            Array.Copy(tempTocken, 0, temp, index, 8);

            encryptedData = NetUtil.RsaEncrypt(NetUtil.GetPublicKey(), temp, false);

            // m_size is replaced by the wire size: a 4-byte size prefix plus the ciphertext.
            header.m_size = (uint)(4 + encryptedData.Length);

            packetByte = new byte[header.m_size];
        }

        public override byte[] PacketEncoder()
        {
            int sbindex = 0;

            //서버에 전송할 Header 호출
            byte[] headerPacket = Packet_Encoder.GetBytes(header.m_size);
            //패킷에 Header 값 삽입
            //return head length
            sbindex += SetByteData(headerPacket, sbindex);

            // Only the size value is written in clear, ahead of the ciphertext.
            sbindex += SetByteData(encryptedData, sbindex);

            return packetByte;
        }
    }

    public class Request_Account_login_Guest_iOS : RequestPacket
    {
        byte[] encryptedData = null;

        char[] chaiOSUUID = null;

        public Request_Account_login_Guest_iOS(WorldMap_CM_Protocol _protocol, string UUID, ulong _tempTockenKey)
        {
            header.m_message = (uint)_protocol;
            // Same layout as the guest request above: an 8-byte header, a 65-byte UUID slot and an
            // 8-byte token key, 81 bytes before encryption.
            header.m_size = 81;

            byte[] temp = new byte[header.m_size];
            byte[] tempHeader = GetHeaderByte();
            byte[] byteiOSUUID = new byte[65];
            byte[] tempTocken = Packet_Encoder.GetBytes(_tempTockenKey);
            chaiOSUUID = UUID.ToCharArray();
            System.Text.Encoding.UTF8.GetBytes(chaiOSUUID, 0, chaiOSUUID.Length, byteiOSUUID, 0);

            int index = 0;
            Array.Copy(tempHeader, 0, temp, index, 8);
            index += 8;

            Array.Copy(byteiOSUUID, 0, temp, index, 65);
            index += 65;

            Array.Copy(tempTocken, 0, temp, index, 8);

            encryptedData = NetUtil.RsaEncrypt(NetUtil.GetPublicKey(), temp, false);

            header.m_size = (uint)(4 + encryptedData.Length);

            packetByte = new byte[header.m_size];
        }

        public override byte[] PacketEncoder()
        {
            int sbindex = 0;

            //서버에 전송할 Header 호출
            byte[] headerPacket = Packet_Encoder.GetBytes(header.m_size);
            //패킷에 Header 값 삽입
            //return head length
            sbindex += SetByteData(headerPacket, sbindex);

            sbindex += SetByteData(encryptedData, sbindex);

            return packetByte;
        }
    }

    public class Request_Account_login_Google_Auth : RequestPacket
    {
        byte[] encryptedData = null;

        char[] chaAuthCode = null;
        public Request_Account_login_Google_Auth(WorldMap_CM_Protocol _protocol, string AuthCode)
        {
            header.m_message = (uint)_protocol;
            // 109 bytes of plaintext: the 8-byte header and a 101-byte auth code slot.
            header.m_size = 109;

            byte[] temp = new byte[header.m_size];
            byte[] tempHeader = GetHeaderByte();
            byte[] byteAuthCode = new byte[101];

            chaAuthCode = AuthCode.ToCharArray();

            // An auth code longer than 101 UTF-8 bytes makes GetBytes throw; a shorter one is
            // zero-padded.
            System.Text.Encoding.UTF8.GetBytes(chaAuthCode, 0, chaAuthCode.Length, byteAuthCode, 0);

            int index = 0;
            Array.Copy(tempHeader, 0, temp, index, 8);
            index += 8;
            Array.Copy(byteAuthCode, 0, temp, index, 101);
            index += 101;

            encryptedData = NetUtil.RsaEncrypt(NetUtil.GetPublicKey(), temp, false);

            header.m_size = (uint)(4 + encryptedData.Length);

            packetByte = new byte[header.m_size];
        }

        public override byte[] PacketEncoder()
        {
            int sbindex = 0;

            //서버에 전송할 Header 호출
            byte[] headerPacket = Packet_Encoder.GetBytes(header.m_size);
            //패킷에 Header 값 삽입
            //return head length
            sbindex += SetByteData(headerPacket, sbindex);

            sbindex += SetByteData(encryptedData, sbindex);

            return packetByte;
        }
    }

    public class Request_Account_login_Apple_AccessToken : RequestPacket
    {
        byte[] encryptedData = null;

        char[] chaAppleAccessToken = null;
        public Request_Account_login_Apple_AccessToken(WorldMap_CM_Protocol _protocol, string AccessToken)
        {
            header.m_message = (uint)_protocol;
            // 137 bytes of plaintext: the 8-byte header and a 129-byte access token slot, encoded
            // as UTF-8 in the same way.
            header.m_size = 137;

            byte[] temp = new byte[header.m_size];
            byte[] tempHeader = GetHeaderByte();
            byte[] byteAppleAccessToken = new byte[129];
            chaAppleAccessToken = AccessToken.ToCharArray();

            System.Text.Encoding.UTF8.GetBytes(chaAppleAccessToken, 0, chaAppleAccessToken.Length, byteAppleAccessToken, 0);

            int index = 0;
            Array.Copy(tempHeader, 0, temp, index, 8);
            index += 8;
            Array.Copy(byteAppleAccessToken, 0, temp, index, 129);
            index += 129;

            encryptedData = NetUtil.RsaEncrypt(NetUtil.GetPublicKey(), temp, false);

            // As in the other classes here, the final size is the 4-byte prefix plus the
            // ciphertext length.
            header.m_size = (uint)(4 + encryptedData.Length);

            packetByte = new byte[header.m_size];
        }

        public override byte[] PacketEncoder()
        {
            int sbindex = 0;

            //서버에 전송할 Header 호출
            byte[] headerPacket = Packet_Encoder.GetBytes(header.m_size);
            //패킷에 Header 값 삽입
            //return head length
            sbindex += SetByteData(headerPacket, sbindex);

            sbindex += SetByteData(encryptedData, sbindex);

            return packetByte;
        }
    }

}
