// Stand-in for the game server: the entry the player uses to start it in-process.
using System;
using System.IO;
using System.Net.Sockets;
using System.Text.Json;
using System.Threading;

namespace GameServer
{
    public static class ServerHost
    {
        static Server running;

        /// <summary>Starts the server on a background thread unless one already listens on the
        /// configured port; returns once it listens.</summary>
        public static void EnsureRunning()
        {
            lock (typeof(ServerHost))
            {
                if (running != null)
                {
                    return;
                }
                int port = ConfiguredPort();
                if (IsListening(port))
                {
                    Console.WriteLine("GameServer: already listening on 127.0.0.1:{0}", port);
                    return;
                }
                running = new Server(port, DataDirectory());
                running.Start();
            }
        }

        /// <summary>True when something accepts connections on 127.0.0.1:port.</summary>
        public static bool IsListening(int port)
        {
            try
            {
                using (TcpClient probe = new TcpClient())
                {
                    return probe.ConnectAsync("127.0.0.1", port).Wait(500) && probe.Connected;
                }
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>The port of the selected entry of Resources/server_config.json.</summary>
        public static int ConfiguredPort()
        {
            string path = FindResource("server_config.json");
            if (path == null)
            {
                throw new FileNotFoundException("Resources/server_config.json not found");
            }
            using (JsonDocument doc = JsonDocument.Parse(File.ReadAllText(path)))
            {
                string selected = doc.RootElement.GetProperty("selected_config").GetString();
                foreach (JsonElement entry in doc.RootElement.GetProperty("config_list").EnumerateArray())
                {
                    if (entry.GetProperty("type").GetString() == selected)
                    {
                        return int.Parse(entry.GetProperty("serverPort").GetString());
                    }
                }
            }
            throw new InvalidDataException("server_config.json: no entry named by selected_config");
        }

        /// <summary>Resources/ beside the program, or in the current folder or one above it.</summary>
        public static string FindResource(string name)
        {
            string[] roots = { AppContext.BaseDirectory, Directory.GetCurrentDirectory() };
            foreach (string root in roots)
            {
                for (DirectoryInfo dir = new DirectoryInfo(root); dir != null; dir = dir.Parent)
                {
                    string path = Path.Combine(dir.FullName, "Resources", name);
                    if (File.Exists(path))
                    {
                        return path;
                    }
                }
            }
            return null;
        }

        /// <summary>Where the account is saved between runs: GAMESERVER_DATA, or GameServerData beside the program.</summary>
        public static string DataDirectory()
        {
            string dir = Environment.GetEnvironmentVariable("GAMESERVER_DATA");
            return string.IsNullOrEmpty(dir) ? Path.Combine(AppContext.BaseDirectory, "GameServerData") : dir;
        }
    }
}
