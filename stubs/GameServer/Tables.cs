// Stand-in for the game server: the rows of the game's tables (Resources/TBL, tab-separated) that
// the server's rules read: player ids, missions, lucky ball slots.
using System;
using System.Collections.Generic;
using System.IO;

namespace GameServer
{
    public static class Tables
    {
        static readonly Dictionary<string, List<string[]>> cache = new Dictionary<string, List<string[]>>();

        /// <summary>The rows of Resources/TBL/name.txt (comment lines left out); empty when missing.</summary>
        public static List<string[]> Rows(string name)
        {
            lock (cache)
            {
                List<string[]> rows;
                if (cache.TryGetValue(name, out rows))
                {
                    return rows;
                }
                rows = new List<string[]>();
                string path = ServerHost.FindResource(Path.Combine("TBL", name + ".txt"));
                if (path != null)
                {
                    foreach (string line in File.ReadAllLines(path))
                    {
                        if (line.Length > 0 && !line.StartsWith("#"))
                        {
                            rows.Add(line.Split('\t'));
                        }
                    }
                }
                cache[name] = rows;
                return rows;
            }
        }

        /// <summary>The first row of the table whose first column is id; null when none is.</summary>
        public static string[] Row(string name, int id)
        {
            return Rows(name).Find(x => Int(x, 0) == id);
        }

        public static int Int(string[] row, int column)
        {
            int v;
            return column < row.Length && int.TryParse(row[column], out v) ? v : 0;
        }

        static List<int> playerIDs;

        /// <summary>Every player id of PlayerTBL.</summary>
        public static List<int> PlayerIDs()
        {
            if (playerIDs == null)
            {
                List<int> ids = new List<int>();
                foreach (string[] row in Rows("PlayerTBL"))
                {
                    ids.Add(Int(row, 0));
                }
                playerIDs = ids;
            }
            return playerIDs;
        }

        public static bool IsPlayer(int id)
        {
            return PlayerIDs().Contains(id);
        }

        public static int RandomPlayer(Random random)
        {
            List<int> ids = PlayerIDs();
            return ids.Count == 0 ? 0 : ids[random.Next(ids.Count)];
        }
    }
}
