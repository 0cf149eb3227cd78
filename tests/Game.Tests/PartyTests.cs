using System;
using System.Net.Sockets;
using System.Text;
using MMO;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>The party job (46): the requests the client sends for the party actions.</summary>
    public class PartyTests : IDisposable
    {
        public void Dispose()
        {
        }

        [Fact]
        public void InvitingAPlayerFromTheFieldSendsTheFieldInviteWithTheNickname()
        {
            using NetworkStream stream = LobbyLink.ConnectWorld();
            Assert.NotNull(stream);

            // No lobby scene is loaded, so the invite goes out as the field's.
            CommonMethod.PartyJoin("Mira");

            byte[] request = FakeGameServer.ReadFrameWhileRunning(stream);
            Assert.NotNull(request);
            Assert.Equal(42, request.Length);
            Assert.Equal((uint)WorldMap_CM_Protocol.WORLDMAPFIELD_CM_PARTY_INVITE_OUTSERVER, BitConverter.ToUInt32(request, 4));
            Assert.Equal("Mira", Encoding.Unicode.GetString(request, 8, 34).TrimEnd('\0'));
        }
    }
}
