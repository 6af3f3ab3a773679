// Stand-in for the game server: one connected client and the account it logged in with.
using System;
using Net;

namespace GameServer
{
    public class ClientSession
    {
        public Server server { get; private set; }
        public Account account;
        readonly NetSession net;
        public bool connected { get { return net.connected; } }
        public int ticket { get { return net.ticket; } }

        public ClientSession(Server server, NetSession net)
        {
            this.server = server;
            this.net = net;
        }

        /// <summary>A reconnect presents the ticket its login was given; it resumes that account.</summary>
        public void Resume(int ticket)
        {
            if (ticket != 0)
            {
                account = server.store.FindByTicket(ticket);
            }
        }

        public PacketWriter Packet(PROTOCOL_TYPE id, PACKET_ENCRYPT_TYPE encrypt = PACKET_ENCRYPT_TYPE.pET_NONE)
        {
            return new PacketWriter((ushort)id, encrypt);
        }

        public void Send(PacketWriter packet)
        {
            if (net.connected)
            {
                net.Send(packet);
            }
        }

        /// <summary>Saves the account after a request changed it.</summary>
        public void Save()
        {
            server.store.Save();
        }

        public void Close()
        {
            net.Close();
        }
    }
}
