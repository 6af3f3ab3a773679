// Stand-in for the game server: listens on 127.0.0.1 at the port from Resources/server_config.
using System;

namespace GameServer
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            Console.WriteLine("GameServer: not written yet");
            return 0;
        }
    }
}
