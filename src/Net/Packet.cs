using System.Collections.Generic;
using System.Diagnostics;

namespace Net
{
	/// <summary>
	/// Request locks: a request is locked while its answer is awaited, so the same request is not
	/// sent twice. A lock older than lockTimeout seconds (the network latency setting) no longer
	/// holds, so a lost answer does not block the request for good.
	/// </summary>
	public static class Packet
	{
		const int GAME = 0, MATCH = 1, CLUB = 2;

		static readonly Dictionary<int, double> locks = new Dictionary<int, double>();
		static readonly Stopwatch clock = Stopwatch.StartNew();

		public static float lockTimeout = 20f;

		static int Key(int server, int id) { return (server << 16) | id; }

		public static bool Lock(PROTOCOL_TYPE type) { return Lock(Key(GAME, (int)type)); }
		public static bool Lock(PROTOCOL_TYPE_AX type) { return Lock(Key(MATCH, (int)type)); }
		public static bool Lock(PROTOCOL_TYPE_CX type) { return Lock(Key(CLUB, (int)type)); }

		public static void Unlock(PROTOCOL_TYPE type) { Unlock(Key(GAME, (int)type)); }
		public static void Unlock(PROTOCOL_TYPE_AX type) { Unlock(Key(MATCH, (int)type)); }
		public static void Unlock(PROTOCOL_TYPE_CX type) { Unlock(Key(CLUB, (int)type)); }

		static bool Held(int key)
		{
			double since;
			return locks.TryGetValue(key, out since) && clock.Elapsed.TotalSeconds - since < lockTimeout;
		}

		static bool Lock(int key)
		{
			lock (locks)
			{
				if (Held(key))
				{
					return false;
				}
				locks[key] = clock.Elapsed.TotalSeconds;
				return true;
			}
		}

		static void Unlock(int key)
		{
			lock (locks)
			{
				locks.Remove(key);
			}
		}

		public static void UnlockAll()
		{
			lock (locks)
			{
				locks.Clear();
			}
		}

		/// <summary>Drops the match server's locks, as a match ends.</summary>
		public static void UnlockAllAX()
		{
			lock (locks)
			{
				List<int> keys = new List<int>(locks.Keys);
				foreach (int key in keys)
				{
					if ((key >> 16) == MATCH)
					{
						locks.Remove(key);
					}
				}
			}
		}
	}
}
