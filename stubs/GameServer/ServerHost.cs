// Stand-in for the game server: the entry the player uses to start it in-process.
namespace GameServer
{
    public static class ServerHost
    {
        /// <summary>Starts the server on a background thread unless one already listens on the
        /// configured port; returns once it listens.</summary>
        public static void EnsureRunning()
        {
        }
    }
}
