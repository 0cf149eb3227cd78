/*
 * Builds the encrypted check-in request. The constructor lays out a 25-byte plaintext: the 8-byte
 * header, the 64-bit account and token ids, and one reconnect byte. It encrypts this with the
 * public key from NetUtil, then replaces m_size with 4 plus the ciphertext length. PacketEncoder
 * sends only that 4-byte size followed by the ciphertext, so the message id travels inside the
 * encrypted block.
 */
namespace CHAT
{
    public class Request_AccountCheckIn : RequestPacket
    {
        public ulong accountID;
        public ulong tokenID;
        public byte reconnect;
        byte[] encryptedData;

        public Request_AccountCheckIn(Chat_CM_Protocol _protocol, ulong _account, ulong _token, bool _reconnect)
        {
            protocol = _protocol;
            header.m_message = (uint)protocol;
            // At this point m_size is the plaintext length, 8 + 8 + 8 + 1 = 25, and GetHeaderByte
            // below writes that value into the encrypted header.
            header.m_size = (uint)(8 + 8 + 8 + 1); // accountId + tokenId + bool 더해주기
            accountID = _account;
            tokenID = _token;
            reconnect = _reconnect ? (byte)1 : (byte)0;

            byte[] baseByte = new byte[header.m_size];
            
            byte[] headerByte = GetHeaderByte();
            byte[] accountByte = MMO.Packet_Encoder.GetBytes(accountID);
            byte[] tokenByte = MMO.Packet_Encoder.GetBytes(tokenID);
            byte[] reconnectByte = new byte[1];
            reconnectByte = MMO.Packet_Encoder.GetBytes((ushort)reconnect);

            int copyStartIndex = 0;

            System.Array.Copy(headerByte, 0, baseByte, copyStartIndex, headerByte.Length);
            copyStartIndex += headerByte.Length;
            System.Array.Copy(accountByte, 0, baseByte, copyStartIndex, accountByte.Length);
            copyStartIndex += accountByte.Length;
            System.Array.Copy(tokenByte, 0, baseByte, copyStartIndex, tokenByte.Length);
            copyStartIndex += tokenByte.Length;
            // Only the first byte of the encoded reconnect value is copied, filling the last
            // plaintext slot.
            System.Array.Copy(reconnectByte, 0, baseByte, copyStartIndex, 1);
            copyStartIndex += 1;

            string publicKey = Network.NetUtil.GetPublicKey();

            encryptedData = Network.NetUtil.RsaEncrypt(publicKey, baseByte, false);

            header.m_size = (uint)(4 + encryptedData.Length);

            packetByte = new byte[header.m_size];
        }

        public override byte[] PacketEncoder()
        {
            int startPoint = 0;

            byte[] packetSizeByte = MMO.Packet_Encoder.GetBytes(header.m_size);
            startPoint += SetByteData(packetSizeByte, startPoint);
            startPoint += SetByteData(encryptedData, startPoint);

            return packetByte;
        }
    }
}
