// Stand-in for the game server: listens on 127.0.0.1 at the port from Resources/server_config.
using System;
using System.Threading;

namespace GameServer
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            int port = args.Length > 0 ? int.Parse(args[0]) : ServerHost.ConfiguredPort();
            Server server = new Server(port, ServerHost.DataDirectory());
            server.Start();
            Console.WriteLine("GameServer: Ctrl+C to stop");
            using (ManualResetEvent quit = new ManualResetEvent(false))
            {
                Console.CancelKeyPress += (s, e) => { e.Cancel = true; quit.Set(); };
                quit.WaitOne();
            }
            server.Stop();
            return 0;
        }
    }
}
