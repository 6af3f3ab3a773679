/*
 * Builds one request holding a value of each kind the writer handles, sends it from a client
 * session to a server session over a loopback listener, and checks that the reader returns every
 * value in the same order with nothing left over. Check's reads must follow Sample's writes one
 * for one. Once the client closes, the server's Receive returns null and its session reports it is
 * disconnected.
 */
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;
using Net;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// The packet format: a request written by the game's PacketWriter crosses a real
    /// loopback connection, key exchange and AES included, and reads back through PacketRead.
    /// </summary>
    public class NetPacketTests
    {
        /// <summary>
        /// The values sit at range edges (a negative short, 65000 above short.MaxValue,
        /// long.MinValue), so a wrong width or sign on either side shows up as a mismatch.
        /// </summary>
        static PacketWriter Sample()
        {
            PacketWriter w = new PacketWriter((ushort)PROTOCOL_TYPE.R_TEAM_CREATE2, PACKET_ENCRYPT_TYPE.pET_AES);
            w.Serialize("팀 Name");
            w.Serialize((byte)7);
            w.Serialize(true);
            w.Serialize((short)-2);
            w.Serialize((ushort)65000);
            w.Serialize(-123456);
            w.Serialize(long.MinValue);
            w.Serialize(1.5f);
            w.Serialize(2.25);
            w.SerializeA("pid-01");
            return w;
        }

        static void Check(PacketRead r)
        {
            Assert.Equal((ushort)PROTOCOL_TYPE.R_TEAM_CREATE2, r.id);
            Assert.Equal("팀 Name", r.ReadString());
            Assert.Equal(7, r.ReadByte());
            Assert.True(r.ReadBoolean());
            Assert.Equal(-2, r.ReadInt16());
            Assert.Equal(65000, r.ReadUInt16());
            Assert.Equal(-123456, r.ReadInt32());
            Assert.Equal(long.MinValue, r.ReadInt64());
            Assert.Equal(1.5f, r.ReadFloat());
            Assert.Equal(2.25, r.ReadDouble());
            Assert.Equal("pid-01", r.ReadStringA());
            // A remain of zero shows nothing trails the last field, and the read after it must
            // throw.
            Assert.Equal(0, r.remain);
            Assert.Throws<System.IO.EndOfStreamException>(() => r.ReadByte());
        }

        [Fact]
        public async Task FramedAesRoundTripOverLoopback()
        {
            // Port 0 lets the system pick a free port, which is read back from LocalEndpoint.
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            // Accept runs on a worker task so that it and Connect on this thread can proceed at
            // the same time.
            Task<NetSession> accept = Task.Run(async () => NetSession.Accept(await listener.AcceptTcpClientAsync()));
            using (NetSession client = NetSession.Connect("127.0.0.1", port, 42, 5000))
            using (NetSession server = await accept)
            {
                // The server sees the 42 that the client passed to Connect.
                Assert.Equal(42, server.ticket);
                client.Send(Sample());
                Check(server.Receive());

                // The server's read loop ends when the client goes away.
                client.Close();
                Assert.Null(server.Receive());
                Assert.False(server.connected);
            }
            listener.Stop();
        }
    }
}
