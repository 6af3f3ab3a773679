// Stand-in for the game server: the team deck of each roster (one TeamDeckTBL row a group: year, team,
// player kind, enchant). A deck is taken only when every lineup card meets its terms.
using System;
using Net;
using static GameServer.Reply;

namespace GameServer
{
    public static class DeckHandlers
    {
        public static void Register(Server server)
        {
            server.On(PROTOCOL_TYPE.R_TEAMDECK_REGIST, OnRegist);
            server.On(PROTOCOL_TYPE.N_TEAMDECK_REGIST, OnNotify);
        }

        /// <summary>Registers the four deck ids (all 0 clears the deck) and answers them back.</summary>
        static void OnRegist(ClientSession s, PacketRead r)
        {
            byte rosterNo = r.ReadByte();
            int[] ids = { r.ReadInt32(), r.ReadInt32(), r.ReadInt32(), r.ReadInt32() };
            using IDisposable view = LoggedIn(s) ? s.account.View(rosterNo) : null;
            byte result = LoggedIn(s) ? Check(s.account, rosterNo, ids) : (byte)Result.Code.NOT_EXIST;
            PacketWriter w = s.Packet(PROTOCOL_TYPE.A_TEAMDECK_REGIST);
            w.Serialize(result);
            if (result == 0)
            {
                s.account.teamDeck = ids;
                w.Serialize(rosterNo);
                foreach (int id in ids) w.Serialize(id);
            }
            s.Send(w);
            if (result == 0) s.Save();
        }

        /// <summary>The client's own change (an enchant filter dropped after an enchant): no answer.</summary>
        static void OnNotify(ClientSession s, PacketRead r)
        {
            int[] ids = { r.ReadInt32(), r.ReadInt32(), r.ReadInt32(), r.ReadInt32() };
            byte rosterNo = r.ReadByte();
            using IDisposable view = LoggedIn(s) ? s.account.View(rosterNo) : null;
            if (LoggedIn(s) && Check(s.account, rosterNo, ids) == 0)
            {
                s.account.teamDeck = ids;
                s.Save();
            }
        }

        /// <summary>0 when each id is 0 or a deck row of its group (year, team, kind, enchant) whose
        /// terms every lineup card of the roster meets.</summary>
        static byte Check(Account a, byte rosterNo, int[] ids)
        {
            if (rosterNo < 1 || rosterNo > a.rosterCount) return (byte)Result.Code.NOT_EXIST;
            for (int g = 0; g < ids.Length; ++g)
            {
                if (ids[g] == 0) continue;
                string[] deck = Tables.Row("TeamDeckTBL", ids[g]);
                if (deck == null || Tables.Int(deck, 1) != g + 1) return (byte)Result.Code.NOT_EXIST;
                foreach (Card c in a.cards)
                {
                    if (c.position >= 0 && !Meets(deck, c)) return (byte)Result.Code.CARD_NOT_BELONG;
                }
            }
            return 0;
        }

        /// <summary>A term of 0 asks nothing; a joker waives the year or team term.</summary>
        static bool Meets(string[] deck, Card c)
        {
            string[] player = Tables.Row("PlayerTBL", c.playerID);
            if (player == null) return false;
            int team = Tables.Int(deck, 4), kind = Tables.Int(deck, 5), year = Tables.Int(deck, 6), enchant = Tables.Int(deck, 7);
            return (year <= 0 || Tables.Int(deck, 10) == 1 || Tables.Int(player, 2) == year)
                && (team <= 0 || Tables.Int(deck, 11) == 1 || Tables.Int(player, 3) == team)
                && (kind <= 0 || Tables.Int(player, 5) == kind)
                && (enchant <= 0 || c.enchant >= enchant);
        }
    }
}
