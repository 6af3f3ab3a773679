// Stand-in for the game server: the account state of the running events.
using System.Collections.Generic;

namespace GameServer
{
    public partial class Account
    {
        /// <summary>The events (ids of Resources/server_events.txt) whose reward the account received.</summary>
        public List<int> eventsRewarded = new List<int>();
    }
}
