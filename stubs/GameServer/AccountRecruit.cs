// Stand-in for the game server: what an account keeps of recruit and items (draft slots opened,
// its scouters, its item exchanges, the shop's chain, mission packages, draft agent and its auction
// favorites, the in-app purchase opened, the monthly passes and the store goods bought). The
// auction's listings are shared: AccountStore.auction.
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
        /// <summary>The shop's chain goods bought on chainDay.</summary>
        public int chainBought;
        public DateTime chainDay;
        /// <summary>Mission packages bought: package -> (ticks bought, steps rewarded, games played and won then).</summary>
        public Dictionary<int, long[]> missionPackages = new Dictionary<int, long[]>();
        /// <summary>The draft agent's cards (player, enchant), its draws left and its end.</summary>
        public List<int[]> agentCards = new List<int[]>();
        public int agentReopen;
        /// <summary>The slots (from 1) of the agent's cards kept at its last reopen.</summary>
        public List<int> agentKept = new List<int>();
        public DateTime agentEnd;
        /// <summary>The auction's favorite players (player ids), in the order marked.</summary>
        public List<int> favorites = new List<int>();
        /// <summary>The in-app purchase opened last (R_IAP_INIT): its transaction (0 once verified) and product.</summary>
        public long iapTransaction;
        public string iapProduct = "";
        /// <summary>Monthly passes bought: ChargeMonthTBL UID -> the pass's end.</summary>
        public Dictionary<int, DateTime> monthlyPasses = new Dictionary<int, DateTime>();
        /// <summary>Goods of a personal count bought through the store: goods -> times.</summary>
        public Dictionary<int, int> goodsBought = new Dictionary<int, int>();
    }
}
