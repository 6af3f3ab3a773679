// Stand-in for the game server: helpers the request handlers share.
using System;
using Net;

namespace GameServer
{
    public static class Reply
    {
        /// <summary>The server's dice (a test may put one of a known roll in its place).</summary>
        public static Random random = new Random();

        public static bool LoggedIn(ClientSession s)
        {
            return s.account != null && s.account.teamCreated;
        }

        /// <summary>Sends an answer holding only a nonzero result byte.</summary>
        public static void Fail(ClientSession s, PROTOCOL_TYPE id, byte code = 1)
        {
            s.Send(id, code);
        }

        /// <summary>Sends an answer holding only the result 1 in four bytes (the market's answers).</summary>
        public static void FailInt(ClientSession s, PROTOCOL_TYPE id)
        {
            s.Send(id, 1);
        }

        /// <summary>Ends an answer with the team's gold and cash, sends it and saves the account.</summary>
        public static void SendWithMoney(ClientSession s, Account a, PacketWriter w)
        {
            w.Serialize(a.point);
            w.Serialize(a.cash);
            s.Answer(w);
        }

        /// <summary>The price of a card of overall 50 (RecruitHandlers.BasePrice scales it by the player's overall): grows with its enchant and limit break.</summary>
        public static long CardPrice(int enchant, int breakValue)
        {
            return 1000L * (1 + enchant) * (1 + enchant) + 5000L * breakValue;
        }

        /// <summary>A card the team gets, as the card readers take it: ids, enchant, recharter, skill and price.</summary>
        public static void WriteCard(PacketWriter w, Card c)
        {
            w.Serialize(c.uniqueID);
            w.Serialize(c.playerID);
            w.Serialize(c.enchant);
            w.Serialize(c.recharter);
            w.Serialize(c.skillUID);
            w.Serialize(c.price);
        }

        /// <summary>Lineup positions as the game's PlayerPosition numbers them.</summary>
        public const int POS_DH = 0, POS_P = 1, POS_SP = 10, POS_RP = 11, POS_CP = 12;
        /// <summary>The buff kinds of the homerun derby (BuffItemEffectType.e_MAX).</summary>
        public const int HOMERUN_BUFFS = 4;

        public static bool IsPitcherPosition(int position)
        {
            return position == POS_SP || position == POS_RP || position == POS_CP || position == POS_P;
        }

        public static int Clamp(double seconds)
        {
            return (int)Math.Max(0, Math.Min(int.MaxValue, seconds));
        }
    }
}
