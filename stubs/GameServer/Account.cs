// Stand-in for the game server: the account and its team as the server keeps them.
using System;
using System.Collections.Generic;

namespace GameServer
{
    /// <summary>One player card the team owns.</summary>
    public class Card
    {
        public int uniqueID;
        public int playerID;
        public byte pickup;
        public int trainingExp;
        public int trainingPoint;
        public byte recharter;
        public bool locked;
        public int skillUID;
        public long price;
        public int enchantPoint;
        /// <summary>Lineup position (PlayerPosition) in roster 1, or -1 when not in the lineup.</summary>
        public int position = -1;
    }

    /// <summary>One inventory item stack.</summary>
    public class Item
    {
        public int uniqueID;
        public int itemID;
        public int count;
        public bool inUse;
        public int registered;
    }

    /// <summary>One staff card.</summary>
    public class Staff
    {
        public int uniqueID;
        public int staffID;
        public int exp;
        public byte trainingCount;
        public bool locked;
    }

    /// <summary>One mail waiting in the mailbox.</summary>
    public class Mail
    {
        public int uid;
        public int mailType;
        public int itemID;
        public int count;
        public string teamName = "";
        public DateTime sent;
    }

    /// <summary>How far the team has come in each mode, as the mode lobby shows it.</summary>
    public class ModeProgress
    {
        public byte seasonSeriesType;
        public byte seasonLevel = 1;
        public byte seasonRound;
        public byte seasonWin;
        public byte seasonLose;
        public byte seasonDraw;
        public int actionRankPoint;
        public int simulRankPoint;
        public int homerunPoint;
        public int turnVersusActivePoint;
        public byte turnCount;
        public byte survivalState;
        public int survivalWin;
        public byte survivalLose;
    }

    /// <summary>The account: sign-in ids, the team made at team creation and what it owns.</summary>
    public class Account
    {
        public string pid = "";
        public int userKey;
        public int ticket;
        public bool teamCreated;
        public byte teamNo;
        public string teamName = "";
        public byte nation;
        public long point;
        public long cash;
        public long mileage;
        public byte cardInvenCount = 50;
        public byte staffInvenCount = 20;
        public byte tutorialCompleteCount;
        public int nextUniqueID = 1;
        public int nextMailUID = 1;
        public int eventPopupID;

        // attendance
        public DateTime lastLogin;
        public DateTime lastAttendance;
        public byte totalLoginCount;
        public byte monthLoginCount;
        public byte attendanceCount;

        public List<Card> cards = new List<Card>();
        public List<Item> items = new List<Item>();
        public List<Staff> staffs = new List<Staff>();
        public List<Mail> mails = new List<Mail>();
        public ModeProgress progress = new ModeProgress();

        // friends, by user key
        public int friendShipPoint;
        public List<int> friends = new List<int>();
        public List<int> friendRequestsSent = new List<int>();

        public int NewUniqueID()
        {
            return nextUniqueID++;
        }

        public Card FindCard(int uniqueID)
        {
            return cards.Find(c => c.uniqueID == uniqueID);
        }

        public Card AddCard(int playerID)
        {
            Card card = new Card();
            card.uniqueID = NewUniqueID();
            card.playerID = playerID;
            cards.Add(card);
            return card;
        }
    }
}
