/*
 * Checks the world-map wire format in both directions: a request is encoded and its header and
 * fields read back, and a hand-built server frame is decoded into its receive class. Frame lays
 * out the header, and WorldRecord fills one fixed-size world entry for the decode test;
 * PartyTests.Send also reuses Frame to write client requests.
 */
using System;
using System.Collections.Generic;
using System.Text;
using MMO;
using Xunit;

namespace Game.Tests
{
    /// <summary>The world-map protocol: requests as the client encodes them, server packets as it decodes them.</summary>
    public class MmoPacketTests
    {
        // A server frame: 4-byte little-endian length (header included), 4-byte message id, then the body.
        internal static byte[] Frame(WorldMap_SM_Protocol id, byte[] body)
        {
            var frame = new List<byte>();
            // The length counts the 8 header bytes too, so an empty body gives 8 and an 86-byte
            // body gives 94.
            frame.AddRange(BitConverter.GetBytes((uint)(8 + body.Length)));
            frame.AddRange(BitConverter.GetBytes((uint)id));
            frame.AddRange(body);
            return frame.ToArray();
        }

        internal static byte[] WorldRecord(ushort id, ushort realId, string name, byte eventTab, byte status)
        {
            // Layout: id at 0, real id at 2, name as UTF-16 in bytes 4 to 37 (up to 17 characters,
            // zero-padded), event tab at 38, status at 39.
            var record = new byte[40];
            BitConverter.GetBytes(id).CopyTo(record, 0);
            BitConverter.GetBytes(realId).CopyTo(record, 2);
            Encoding.Unicode.GetBytes(name).CopyTo(record, 4);
            record[38] = eventTab;
            record[39] = status;
            return record;
        }

        [Fact]
        public void VersionCheckRequestIsHeaderThenFourInts()
        {
            byte[] bytes = new Request_Client_Version_Check(WorldMap_CM_Protocol.CM_CLIENT_VERSION_CHECK, 1, 2, 3, 4).PacketEncoder();

            // An 8-byte header plus four 4-byte ints makes 24, which the length field must repeat.
            Assert.Equal(24, bytes.Length);
            Assert.Equal(24u, BitConverter.ToUInt32(bytes, 0));
            Assert.Equal((uint)WorldMap_CM_Protocol.CM_CLIENT_VERSION_CHECK, BitConverter.ToUInt32(bytes, 4));
            Assert.Equal(new[] { 1, 2, 3, 4 }, new[] { BitConverter.ToInt32(bytes, 8), BitConverter.ToInt32(bytes, 12), BitConverter.ToInt32(bytes, 16), BitConverter.ToInt32(bytes, 20) });
        }

        [Fact]
        public void WorldListDecodesIntoItsReceiveClass()
        {
            // Last world id, world count, two 40-byte records and two trailing bytes: 86 bytes in
            // all.
            var body = new List<byte>();
            body.AddRange(BitConverter.GetBytes((ushort)7));
            body.AddRange(BitConverter.GetBytes((ushort)2));
            body.AddRange(WorldRecord(7, 107, "Alpha", 1, 0));
            body.AddRange(WorldRecord(8, 108, "Beta", 0, 2));
            // Only the first trailing byte is checked, as nPushAgreement.
            body.Add(1);
            body.Add(0);

            var packet = Assert.IsType<Receive_World_infos>(MMO.Packet_Encoder.GetPackets(Frame(WorldMap_SM_Protocol.SM_WORLD_INFOS, body.ToArray())));

            Assert.Equal(WorldMap_SM_Protocol.SM_WORLD_INFOS, packet.protocol);
            Assert.Equal(7, packet.nLastWorldId);
            Assert.Equal(new[] { "Alpha", "Beta" }, packet.listWorlds.ConvertAll(w => w.wstrWorldName));
            Assert.Equal(108, packet.listWorlds[1].nRealWorldID);
            Assert.Equal(2, packet.listWorlds[1].nWorldStatus);
            Assert.Equal(1, packet.nPushAgreement);
        }
    }
}
