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

        /// <summary>Sends the answer to a request that changed the account, and saves the account.</summary>
        public void Answer(PacketWriter packet)
        {
            Send(packet);
            Save();
        }

        /// <summary>An answer of plain fields, written in order, sent, and the account saved.</summary>
        public void Answer(PROTOCOL_TYPE id, params object[] fields)
        {
            Answer(Fields(id, fields));
        }

        /// <summary>An answer of plain fields, written in order and sent.</summary>
        public void Send(PROTOCOL_TYPE id, params object[] fields)
        {
            Send(Fields(id, fields));
        }

        PacketWriter Fields(PROTOCOL_TYPE id, object[] fields)
        {
            PacketWriter w = Packet(id);
            foreach (object f in fields)
            {
                switch (f)
                {
                    case byte v: w.Serialize(v); break;
                    case bool v: w.Serialize(v); break;
                    case short v: w.Serialize(v); break;
                    case int v: w.Serialize(v); break;
                    case long v: w.Serialize(v); break;
                    case string v: w.Serialize(v); break;
                    case null: w.Serialize(string.Empty); break;
                    default: throw new ArgumentException("no packet field of type " + f.GetType());
                }
            }
            return w;
        }

        public void Close()
        {
            net.Close();
        }
    }
}
