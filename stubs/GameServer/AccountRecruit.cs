// Stand-in for the game server: what an account keeps of recruit and items (draft slots opened,
// its scouters, its item exchanges). The auction's listings are shared: AccountStore.auction.
using System;
using System.Collections.Generic;

namespace GameServer
{
    /// <summary>A scouter dispatched for one kind and the players it found.</summary>
    public class ScoutTrip
    {
        public byte kind;
        public DateTime expire;
        /// <summary>The players found: player id, enchant, recruit cost, recruited (0/1).</summary>
        public List<int[]> players = new List<int[]>();
    }

    public partial class Account
    {
        /// <summary>The slots of the draft running that were opened for their cost.</summary>
        public List<int> draftOpenSlots = new List<int>();
        public List<ScoutTrip> scouts = new List<ScoutTrip>();
        /// <summary>ItemExchangeTBL row -> exchanges made.</summary>
        public Dictionary<int, int> exchanges = new Dictionary<int, int>();
    }
}
