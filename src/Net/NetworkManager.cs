/*
 * Keeps one connection slot per server type and moves all network results onto the frame loop. A
 * connect starts its own thread, and each open session gets a reader thread. Both threads only
 * enqueue closures onto mainQueue, and Update runs them. Each slot has a generation counter:
 * connect, disconnect and loss bump it, so a result stamped with an older generation is thrown
 * away. Packets sent while a server is down can wait in sendQ until that server's next connect.
 * Actions can also be scheduled to run after a delay measured on the stopwatch.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using Stopwatch = System.Diagnostics.Stopwatch;
using System.Threading;
using UnityEngine;

namespace Net
{
	/// <summary>
	/// The client's connections to the game (GSERVER), match (ASERVER) and club (CSERVER) servers.
	/// Connects and reads run on background threads; their results are queued and handed to the
	/// registered callbacks on the frame loop (Update, called each frame by a kept GameObject).
	/// A packet id from 10000 to 10999 is a PROTOCOL_TYPE_AX, from 11000 to 11999 a
	/// PROTOCOL_TYPE_CX, any other a PROTOCOL_TYPE.
	/// </summary>
	public class NetworkManager : Singleton<NetworkManager>
	{
		/// <summary>
		/// Passed to NetSession.Connect as the time limit for each connect attempt.
		/// </summary>
		const int CONNECT_TIMEOUT_MS = 5000;

		/// <summary>
		/// Per-server state; an instance is created for every SERVER_TYPE in the constructor, so a
		/// slot is never null.
		/// </summary>
		class Server
		{
			public string ip;
			public ushort port;
			public NetSession session;
			/// <summary>
			/// A connect uses the last entry; if the list is empty it sends 0.
			/// </summary>
			public List<int> tickets = new List<int>();
			/// <summary>
			/// Stamped into each connect and reader thread; a queued result only counts while it
			/// still equals this value.
			/// </summary>
			public int generation;
		}

		/// <summary>Runs NetworkManager.Update each frame.</summary>
		public class Pump : MonoBehaviour
		{
			void Update()
			{
				NetworkManager.Inst.Update();
			}
		}

		readonly Server[] servers = new Server[(int)SERVER_TYPE.SERVER_MAX];
		/// <summary>
		/// Background threads only add to this queue; the closures run on the thread that calls
		/// Update.
		/// </summary>
		readonly ConcurrentQueue<Action> mainQueue = new ConcurrentQueue<Action>();
		/// <summary>
		/// Packets waiting for their server to connect, kept in the order they were sent; guarded
		/// by locking the list itself.
		/// </summary>
		readonly List<KeyValuePair<SERVER_TYPE, PacketWriter>> sendQ = new List<KeyValuePair<SERVER_TYPE, PacketWriter>>();
		/// <summary>
		/// Each entry pairs a due time in clock seconds with the action to run then.
		/// </summary>
		readonly List<KeyValuePair<double, Action>> delayed = new List<KeyValuePair<double, Action>>();
		readonly Stopwatch clock = Stopwatch.StartNew();

		INetworkAction action;
		NetworkCallBack.OnRecvMessage onRecv;
		NetworkCallBack.OnRecvMessageAx onRecvAx;
		NetworkCallBack.OnRecvMessageCx onRecvCx;
		Pump pump;

		public NetworkManager()
		{
			for (int i = 0; i < servers.Length; ++i)
			{
				servers[i] = new Server();
			}
		}

		/// <summary>
		/// Passing null keeps the handler set earlier, so calling Initialize again without an
		/// argument does not clear it.
		/// </summary>
		public void Initialize(INetworkAction networkAction = null)
		{
			if (networkAction != null)
			{
				action = networkAction;
			}
			EnsurePump();
		}

		/// <summary>
		/// Creates the pump object only once and keeps it across scene loads. Connect and Send also
		/// call this, so Update runs each frame even if Initialize was never called.
		/// </summary>
		void EnsurePump()
		{
			if (pump == null)
			{
				GameObject go = new GameObject("NetworkManager");
				UnityEngine.Object.DontDestroyOnLoad(go);
				pump = go.AddComponent<Pump>();
			}
		}

		public void ResetSendQ()
		{
			lock (sendQ)
			{
				sendQ.Clear();
			}
		}

		public void UpdateAddress(SERVER_TYPE type, string ip, ushort port)
		{
			Server server = servers[(int)type];
			server.ip = ip;
			server.port = port;
		}

		public void UpdateServerInfo(SERVER_TYPE type, string ip, ushort port)
		{
			UpdateAddress(type, ip, port);
		}

		/// <summary>
		/// Makes sure there is at least one ticket slot and returns the index of the last one; with
		/// an empty list it adds a 0 and returns 0.
		/// </summary>
		public int FindToken(SERVER_TYPE type)
		{
			List<int> tickets = servers[(int)type].tickets;
			if (tickets.Count == 0)
			{
				tickets.Add(0);
			}
			return tickets.Count - 1;
		}

		/// <summary>
		/// Pads the list with zeros up to index; for example, with 1 entry and index 3, it adds
		/// three zeros and then sets entry 3.
		/// </summary>
		public void UpdateTicket(SERVER_TYPE type, int index, int ticket)
		{
			List<int> tickets = servers[(int)type].tickets;
			while (tickets.Count <= index)
			{
				tickets.Add(0);
			}
			tickets[index] = ticket;
		}

		public bool IsConnected(SERVER_TYPE type)
		{
			NetSession session = servers[(int)type].session;
			return session != null && session.connected;
		}

		public void CallBackRecv(NetworkCallBack.OnRecvMessage callback) { onRecv = callback; }
		public void CallBackRecvAx(NetworkCallBack.OnRecvMessageAx callback) { onRecvAx = callback; }
		public void CallBackRecvCx(NetworkCallBack.OnRecvMessageCx callback) { onRecvCx = callback; }

		/// <summary>
		/// Connects to the address last given for the server type and runs the key exchange; the
		/// result comes to callback on the frame loop. An open connection is closed first.
		/// </summary>
		public void ConnectToServerEx(NetworkCallBack.OnConnectResult callback, SERVER_TYPE type)
		{
			EnsurePump();
			Server server = servers[(int)type];
			CloseSession(server);
			// Bumping first makes any connect still in flight for this server stale. Its session
			// is then closed in OnConnected instead of being used.
			int generation = ++server.generation;
			string ip = server.ip;
			ushort port = server.port;
			// The values are read here on the calling thread, so a later UpdateAddress or
			// UpdateTicket does not change this attempt.
			int ticket = server.tickets.Count > 0 ? server.tickets[server.tickets.Count - 1] : 0;

			Thread thread = new Thread(() =>
			{
				NetSession session = null;
				string error = null;
				try
				{
					// A missing address becomes an error message for the callback, the same as a
					// failed connect.
					if (string.IsNullOrEmpty(ip))
					{
						throw new InvalidOperationException(type + " has no address");
					}
					session = NetSession.Connect(ip, port, ticket, CONNECT_TIMEOUT_MS);
				}
				catch (Exception e)
				{
					error = e.Message;
				}
				// Success and failure both go through the queue, so OnConnected and the callback
				// run on the frame loop.
				mainQueue.Enqueue(() => OnConnected(type, generation, session, error, callback));
			});
			thread.IsBackground = true;
			thread.Name = "net-connect-" + type;
			thread.Start();
		}

		void OnConnected(SERVER_TYPE type, int generation, NetSession session, string error, NetworkCallBack.OnConnectResult callback)
		{
			Server server = servers[(int)type];
			// A newer connect or a disconnect bumped the generation after this attempt started;
			// its session must not replace the current one.
			if (generation != server.generation)
			{
				// A later connect or a disconnect came first.
				if (session != null)
				{
					session.Close();
				}
				return;
			}
			if (session != null)
			{
				server.session = session;
				StartReading(type, server, session, generation);
				Debug.LogFormat("[NET] {0} connected to {1}:{2}", type, server.ip, server.port);
			}
			else
			{
				Debug.LogWarningFormat("[NET] {0} connect failed: {1}", type, error);
			}
			// The callback runs before the queued packets go out.
			if (callback != null)
			{
				callback(new NetworkResult(type, session != null, error));
			}
			if (session != null)
			{
				FlushSendQ(type);
			}
		}

		void StartReading(SERVER_TYPE type, Server server, NetSession session, int generation)
		{
			Thread thread = new Thread(() =>
			{
				string error = null;
				try
				{
					PacketRead packet;
					// A null packet means the peer closed normally, so error stays null.
					while ((packet = session.Receive()) != null)
					{
						// Copied for each loop pass: the closure would otherwise capture the
						// shared packet variable and see a later value.
						PacketRead received = packet;
						mainQueue.Enqueue(() => Dispatch(type, received));
					}
				}
				catch (Exception e)
				{
					error = e.Message;
				}
				mainQueue.Enqueue(() => OnClosed(type, generation, error));
			});
			thread.IsBackground = true;
			thread.Name = "net-read-" + type;
			thread.Start();
		}

		void OnClosed(SERVER_TYPE type, int generation, string error)
		{
			Server server = servers[(int)type];
			// Disconnect and each new connect bump the generation, so a closure they caused is
			// ignored here.
			if (generation != server.generation)
			{
				return; // closed on purpose
			}
			CloseSession(server);
			// Bumped so that the generation of the closed session no longer matches.
			++server.generation;
			Debug.LogWarningFormat("[NET] {0} connection lost {1}", type, error);

			if (action == null)
			{
				return;
			}
			// A read error is reported as packet disorder for every server type. On a clean close,
			// only GSERVER and ASERVER cause an action; CSERVER only logs.
			if (error != null)
			{
				action.OnPacketDisorder();
				return;
			}
			switch (type)
			{
				case SERVER_TYPE.GSERVER:
					action.OnReconnectMode(Reconnect);
					break;
				case SERVER_TYPE.ASERVER:
					action.OnBreakGamePlay();
					break;
			}
		}

		/// <summary>Connects the game server again with the session's ticket; asks again on failure.</summary>
		void Reconnect()
		{
			// Passes itself as the retry action, so each failed attempt hands the handler a way to
			// try again.
			ConnectToServerEx(result =>
			{
				if (!result.bResult && action != null)
				{
					action.OnReconnectMode(Reconnect);
				}
			}, SERVER_TYPE.GSERVER);
		}

		void Dispatch(SERVER_TYPE type, PacketRead packet)
		{
			try
			{
				int id = packet.id;
				// Chooses the handler by id range: 10500 goes to the Ax handler, 11200 to the Cx
				// handler, and 500 to the general one. An Ax or Cx packet with no handler is
				// dropped without a log.
				if (id >= 10000 && id < 11000)
				{
					if (onRecvAx != null) onRecvAx((PROTOCOL_TYPE_AX)id, packet);
				}
				else if (id >= 11000 && id < 12000)
				{
					if (onRecvCx != null) onRecvCx((PROTOCOL_TYPE_CX)id, packet);
				}
				else if (onRecv != null)
				{
					onRecv((PROTOCOL_TYPE)id, packet);
				}
				else
				{
					Debug.LogWarningFormat("[NET] no handler for {0}", (PROTOCOL_TYPE)id);
				}
			}
			catch (Exception e)
			{
				// Handler exceptions are caught here, so one failing handler does not abort Update
				// while packets are still waiting in the queue.
				Debug.LogException(e);
				if (action != null)
				{
					action.OnException(string.Format("{0} {1}", packet.id, e.Message));
				}
			}
		}

		public void Disconnect(SERVER_TYPE type)
		{
			Server server = servers[(int)type];
			// Bumped before the close, so the OnClosed that the reader thread queues for this
			// session is ignored.
			++server.generation;
			CloseSession(server);
		}

		void CloseSession(Server server)
		{
			if (server.session != null)
			{
				server.session.Close();
				server.session = null;
			}
		}

		public PacketWriter PacketEx(PROTOCOL_TYPE id, PACKET_ENCRYPT_TYPE encrypt = PACKET_ENCRYPT_TYPE.pET_NONE)
		{
			return new PacketWriter((ushort)id, encrypt);
		}

		public PacketWriter PacketEx(PROTOCOL_TYPE_AX id, PACKET_ENCRYPT_TYPE encrypt = PACKET_ENCRYPT_TYPE.pET_NONE)
		{
			return new PacketWriter((ushort)id, encrypt);
		}

		public PacketWriter PacketEx(PROTOCOL_TYPE_CX id, PACKET_ENCRYPT_TYPE encrypt = PACKET_ENCRYPT_TYPE.pET_NONE)
		{
			return new PacketWriter((ushort)id, encrypt);
		}

		/// <summary>
		/// Sends on the server type's connection. Not connected: queue keeps the packet until the
		/// next connect of that server, otherwise it is dropped and false returned.
		/// </summary>
		public bool Send(SERVER_TYPE type, PacketWriter packet, bool queue)
		{
			EnsurePump();
			NetSession session = servers[(int)type].session;
			// A send that throws falls through, as if the server were not connected: the packet is
			// queued or false is returned.
			if (session != null && session.connected)
			{
				try
				{
					session.Send(packet);
					return true;
				}
				catch (Exception e)
				{
					Debug.LogWarningFormat("[NET] {0} send failed: {1}", type, e.Message);
				}
			}
			if (!queue)
			{
				return false;
			}
			lock (sendQ)
			{
				sendQ.Add(new KeyValuePair<SERVER_TYPE, PacketWriter>(type, packet));
			}
			return true;
		}

		void FlushSendQ(SERVER_TYPE type)
		{
			List<PacketWriter> pending = new List<PacketWriter>();
			lock (sendQ)
			{
				// Takes only this server's packets out, in their original order; packets for other
				// servers stay queued.
				sendQ.RemoveAll(entry =>
				{
					if (entry.Key != type) return false;
					pending.Add(entry.Value);
					return true;
				});
			}
			foreach (PacketWriter packet in pending)
			{
				// Each packet is passed with queue true, so if the connection fails again the
				// packet goes back into sendQ.
				Send(type, packet, true);
			}
		}

		/// <summary>Runs act on the frame loop after delay seconds.</summary>
		public void SendMessage(Action act, float delay)
		{
			lock (delayed)
			{
				// The due time is absolute; for example, 12.5 s elapsed plus a 2 s delay is due at
				// 14.5 s.
				delayed.Add(new KeyValuePair<double, Action>(clock.Elapsed.TotalSeconds + delay, act));
			}
		}

		/// <summary>Hands what the network threads received to the callbacks; call once a frame.</summary>
		public void Update()
		{
			Action next;
			// Also runs closures that are added while the loop drains the queue.
			while (mainQueue.TryDequeue(out next))
			{
				next();
			}

			List<Action> due = null;
			lock (delayed)
			{
				double now = clock.Elapsed.TotalSeconds;
				// Walks backwards so RemoveAt does not skip an entry. Due actions are collected in
				// reverse: entries A, B that are both due give due = [B, A].
				for (int i = delayed.Count - 1; i >= 0; --i)
				{
					if (delayed[i].Key <= now)
					{
						(due = due ?? new List<Action>()).Add(delayed[i].Value);
						delayed.RemoveAt(i);
					}
				}
			}
			// Runs outside the lock so an action can call SendMessage. The reverse loop restores
			// the order in which the actions were added: A, then B.
			if (due != null)
			{
				for (int i = due.Count - 1; i >= 0; --i)
				{
					due[i]();
				}
			}
		}
	}
}
