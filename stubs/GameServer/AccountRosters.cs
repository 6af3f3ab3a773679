// Stand-in for the game server: the rosters past the first (roster B): each keeps its own lineup
// (each card's position and order), its own staff lineup and its own team deck. Roster 1 is the cards'
// position and slot, the staff's position and the account's teamDeck; a handler of another roster works
// on it through View.
using System;
using System.Collections.Generic;

namespace GameServer
{
    /// <summary>A roster past the first: each lineup card's place (uniqueID: position, order), each lineup
    /// staff's position (uniqueID: position; none in a roster bought) and its team deck.</summary>
    public class ExtraRoster
    {
        public Dictionary<int, int[]> places = new Dictionary<int, int[]>();
        public Dictionary<int, int> staffPlaces = new Dictionary<int, int>();
        public int[] teamDeck = new int[4];
    }

    public partial class Account
    {
        /// <summary>Rosters 2 and on (index 0 is roster 2), one a roster bought.</summary>
        public List<ExtraRoster> extraRosters = new List<ExtraRoster>();

        /// <summary>Until disposed, the cards' position and slot, the staff's position and teamDeck are
        /// those of roster rosterNo (null, no change, for roster 1 or a roster the team does not have). A roster
        /// bought starts as a copy of roster 1's lineup and deck, with no staff (as the client builds it).</summary>
        public IDisposable View(int rosterNo)
        {
            if (rosterNo < 2 || rosterNo > rosterCount) return null;
            while (extraRosters.Count < rosterCount - 1)
            {
                ExtraRoster copy = new ExtraRoster { teamDeck = (int[])teamDeck.Clone() };
                foreach (Card c in cards)
                    if (c.position >= 0) copy.places[c.uniqueID] = new int[] { c.position, c.slot };
                extraRosters.Add(copy);
            }
            ExtraRoster r = extraRosters[rosterNo - 2];
            Swap(r);
            viewed = r;
            return new Restore(() => { Swap(r); viewed = null; });
        }

        ExtraRoster viewed;

        /// <summary>Puts roster 1 back while the account is saved in the middle of a roster's view
        /// (and the view back after: called in pairs).</summary>
        public void SwapView()
        {
            if (viewed != null) Swap(viewed);
        }

        /// <summary>The cards' and staff's places and the deck trade with the roster's.</summary>
        void Swap(ExtraRoster r)
        {
            Dictionary<int, int[]> shown = new Dictionary<int, int[]>();
            foreach (Card c in cards)
            {
                if (c.position >= 0) shown[c.uniqueID] = new int[] { c.position, c.slot };
                int[] p;
                bool placed = r.places.TryGetValue(c.uniqueID, out p);
                c.position = placed ? p[0] : -1;
                c.slot = placed ? p[1] : -1;
            }
            r.places = shown;
            Dictionary<int, int> staffShown = new Dictionary<int, int>();
            foreach (Staff st in staffs)
            {
                if (st.position >= 0) staffShown[st.uniqueID] = st.position;
                int p;
                st.position = r.staffPlaces.TryGetValue(st.uniqueID, out p) ? p : -1;
            }
            r.staffPlaces = staffShown;
            int[] deck = teamDeck;
            teamDeck = r.teamDeck;
            r.teamDeck = deck;
        }

        sealed class Restore : IDisposable
        {
            Action undo;
            public Restore(Action undo) { this.undo = undo; }
            public void Dispose() { undo?.Invoke(); undo = null; }
        }
    }
}
