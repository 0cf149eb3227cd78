/*
 * Carries the party-move exchange around a portal warp: the client sends a one-byte reply, and the
 * server packets announce the request, report a member's reply or signal a timeout. The receive
 * classes parse in their constructors. Their cursor starts at byte 8, reads a 4-byte objectID
 * first and moves forward by each field's width.
 */
using UnityEngine;
using System;

namespace MMO
{
    public class Request_Portal_PartyMove_Reply : RequestPacket
    {
        public byte reply;
        /// <summary>
        /// Sets only reply; only the other constructor fills the header and allocates packetByte.
        /// </summary>
        public Request_Portal_PartyMove_Reply()
        {
            reply = 0;
        }
        public Request_Portal_PartyMove_Reply(WorldMap_CM_Protocol _protocol, byte _reply)
        {
            protocol = _protocol;
            header.m_message = (UInt32)protocol;
            // 9 bytes: the 8-byte header plus the reply byte.
            header.m_size = 9;
            reply = _reply;
            packetByte = new Byte[header.m_size];
        }
        public override Byte[] PacketEncoder()
        {
            int nTotalField = 0;
            nTotalField += SetByteData(GetHeaderByte(), nTotalField);
            nTotalField += SetByteData(reply, nTotalField);
            return packetByte;
        }
    }


    public class Receive_PortalWarp_PartyMove_Ask : ReceivePacket
    {
        public UInt32 portalID = 0;
        public UInt32 indunID = 0;
        public uint remainOpenTime;
        public Receive_PortalWarp_PartyMove_Ask(WorldMap_SM_Protocol _protocol, byte[] _packetByte) : base(_protocol, _packetByte)
        {
            // Four 4-byte fields follow the header: objectID at 8, portalID at 12, indunID at 16
            // and remainOpenTime at 20.
            UInt32 nTotalField = 8;
            UInt32 nFieldSize = 1;
            nFieldSize = 4;
            objectID = Packet_Encoder.GetUInt32(nFieldSize, nTotalField, _packetByte);
            nTotalField += nFieldSize;
            nFieldSize = 4;
            portalID = Packet_Encoder.GetUInt32(nFieldSize, nTotalField, _packetByte);
            nTotalField += nFieldSize;
            nFieldSize = 4;
            indunID = Packet_Encoder.GetUInt32(nFieldSize, nTotalField, _packetByte);
            nTotalField += nFieldSize;
            nFieldSize = 4;
            remainOpenTime = Packet_Encoder.GetUInt32(nFieldSize, nTotalField, _packetByte);
            nTotalField += nFieldSize;
        }
    }

    public class Receive_PortalWarp_PartyMove_Reply : ReceivePacket
    {
        public Byte reply;
        public Receive_PortalWarp_PartyMove_Reply(WorldMap_SM_Protocol _protocol, byte[] _packetByte) : base(_protocol, _packetByte)
        {
            // objectID at byte 8, then the one-byte reply at byte 12.
            UInt32 nTotalField = 8;
            UInt32 nFieldSize = 1;
            nFieldSize = 4;
            objectID = Packet_Encoder.GetUInt32(nFieldSize, nTotalField, _packetByte);
            nTotalField += nFieldSize;
            nFieldSize = 1;
            reply = Packet_Encoder.GetByte(nTotalField, _packetByte);
            nTotalField += nFieldSize;
        }
    }

    public class Receive_PortalWarp_PartyMove_Timeout : ReceivePacket
    {
        public UInt32 portalID;
        public Receive_PortalWarp_PartyMove_Timeout(WorldMap_SM_Protocol _protocol, byte[] _packetByte) : base(_protocol, _packetByte)
        {
            // Only objectID, at byte 8, is read from the body; portalID keeps its default of 0.
            UInt32 nTotalField = 8;
            UInt32 nFieldSize = 1;
            nFieldSize = 4;
            objectID = Packet_Encoder.GetUInt32(nFieldSize, nTotalField, _packetByte);
            nTotalField += nFieldSize;
        }
    }
}
