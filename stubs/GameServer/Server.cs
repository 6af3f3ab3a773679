// Stand-in for the game server: accepts game clients on 127.0.0.1 and answers their requests.
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Net;

namespace GameServer
{
    /// <summary>Reads a request and answers it on the session.</summary>
    public delegate void Handler(ClientSession session, PacketRead request);

    /// <summary>
    /// The TCP listener and the table of request handlers (one handler a request id). Requests are
    /// handled one at a time under the server's lock, so the account state needs no more locking.
    /// </summary>
    public class Server
    {
        public int port { get; private set; }
        public AccountStore store { get; private set; }
        public readonly object gate = new object();

        readonly Dictionary<ushort, Handler> handlers = new Dictionary<ushort, Handler>();
        readonly List<ClientSession> sessions = new List<ClientSession>();
        TcpListener listener;

        public Server(int port, string dataDirectory)
        {
            this.port = port;
            store = new AccountStore(dataDirectory);
            LoginHandlers.Register(this);
            LobbyHandlers.Register(this);
            ModeHandlers.Register(this);
            MiscHandlers.Register(this);
            TutorialHandlers.Register(this);
            TeamManageHandlers.Register(this);
            InventoryHandlers.Register(this);
            ShopHandlers.Register(this);
            MailHandlers.Register(this);
            MissionHandlers.Register(this);
            SocialHandlers.Register(this);
            LuckyHandlers.Register(this);
            LobbyInfoHandlers.Register(this);
            RecruitHandlers.Register(this);
            AuctionHandlers.Register(this);
            ScoutHandlers.Register(this);
            MatchHandlers.Register(this);
            HomerunHandlers.Register(this);
            RecordHandlers.Register(this);
            SeasonHandlers.Register(this);
            ClubHandlers.Register(this);
            TradeHandlers.Register(this);
            StaffHandlers.Register(this);
            GrowthActionHandlers.Register(this);
            LineupViewHandlers.Register(this);
            SurvivalHandlers.Register(this);
            SmallHandlers.Register(this);
            InfoHandlers.Register(this);
            ExchangeHandlers.Register(this);
            TurnVersusHandlers.Register(this);
            DeckHandlers.Register(this);
            ExerciseHandlers.Register(this);
            OccupyHandlers.Register(this);
            EquipHandlers.Register(this);
        }

        public void On(PROTOCOL_TYPE request, Handler handler)
        {
            handlers[(ushort)request] = handler;
        }

        /// <summary>A request of the club server (the same listener serves it).</summary>
        public void On(PROTOCOL_TYPE_CX request, Handler handler)
        {
            handlers[(ushort)request] = handler;
        }

        /// <summary>A request of the versus match server (the same listener serves it).</summary>
        public void On(PROTOCOL_TYPE_AX request, Handler handler)
        {
            handlers[(ushort)request] = handler;
        }

        /// <summary>The game server connection of a team on line, or null: the one its login ticket
        /// resumed, else its first (the login's; its club and match connections come later).</summary>
        public ClientSession GameSession(int userKey)
        {
            List<ClientSession> on;
            lock (sessions) on = sessions.FindAll(cs => cs.connected && cs.account != null && cs.account.userKey == userKey);
            return on.Find(cs => cs.ticket == cs.account.ticket) ?? (on.Count > 0 ? on[0] : null);
        }

        /// <summary>Listens on 127.0.0.1 and accepts on a background thread; returns once listening.</summary>
        public void Start()
        {
            listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            Thread thread = new Thread(AcceptLoop);
            thread.IsBackground = true;
            thread.Name = "gameserver-accept";
            thread.Start();
            Console.WriteLine("GameServer: listening on 127.0.0.1:{0}", port);
        }

        public void Stop()
        {
            listener.Stop();
            lock (sessions)
            {
                foreach (ClientSession session in sessions)
                {
                    session.Close();
                }
            }
        }

        void AcceptLoop()
        {
            while (true)
            {
                TcpClient client;
                try
                {
                    client = listener.AcceptTcpClient();
                }
                catch (Exception)
                {
                    return; // stopped
                }
                Thread thread = new Thread(() => Serve(client));
                thread.IsBackground = true;
                thread.Name = "gameserver-client";
                thread.Start();
            }
        }

        void Serve(TcpClient client)
        {
            NetSession net;
            try
            {
                net = NetSession.Accept(client);
            }
            catch (Exception)
            {
                client.Dispose(); // a probe or a client that left before the key exchange
                return;
            }
            ClientSession session = new ClientSession(this, net);
            lock (sessions)
            {
                sessions.Add(session);
            }
            lock (gate)
            {
                session.Resume(net.ticket);
            }
            try
            {
                PacketRead request;
                while ((request = net.Receive()) != null)
                {
                    Dispatch(session, request);
                }
            }
            catch (Exception e)
            {
                Console.WriteLine("GameServer: connection dropped: {0}", e.Message);
            }
            finally
            {
                session.Close();
                lock (sessions)
                {
                    sessions.Remove(session);
                }
            }
        }

        void Dispatch(ClientSession session, PacketRead request)
        {
            Handler handler;
            string name = request.id >= (ushort)PROTOCOL_TYPE_CX.PROTOCOL_BEGIN && request.id < 12000 ? ((PROTOCOL_TYPE_CX)request.id).ToString() : ((PROTOCOL_TYPE)request.id).ToString();
            if (!handlers.TryGetValue(request.id, out handler))
            {
                Console.WriteLine("GameServer: no handler for {0} ({1})", name, request.id);
                return;
            }
            lock (gate)
            {
                try
                {
                    handler(session, request);
                }
                catch (Exception e)
                {
                    Console.WriteLine("GameServer: {0} failed: {1}", name, e);
                }
            }
        }
    }
}
