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
        /// <summary>Matches left on the contract; a new card comes with a full contract.</summary>
        public byte recharter = (byte)PlayerConst.RecharterMax;
        public bool locked;
        public int skillUID;
        public long price;
        public int enchantPoint;
        /// <summary>Lineup position (PlayerPosition) in roster 1 (the others': extraRosters), or -1 when not in the lineup.</summary>
        public int position = -1;
        /// <summary>Index in the lineup (batting order or pitching slot), -1 when not set.</summary>
        public int slot = -1;
        /// <summary>The card's enchant value (the client's "playerpos" byte of E_LOAD_CARDINFO); a new card is +1.</summary>
        public byte enchant = 1;
        public byte breakValue;
        public int breakPoint;
        public int exp;
        public int statPoint;
        /// <summary>Training stats added by the team: (stat type, value) pairs.</summary>
        public Dictionary<byte, byte> stats = new Dictionary<byte, byte>();
        /// <summary>Equipment worn, by slot (item unique ids).</summary>
        public int[] equips = new int[6];
    }

    /// <summary>One piece of equipment; cardUID is the card wearing it (0 when none).</summary>
    public class Equip
    {
        public int uniqueID;
        public int itemID;
        public int enchant;
        public byte transcend;
        public byte slot;
        public int cardUID;
    }

    /// <summary>A turn versus match: the opponent team and the runs of each half inning played.</summary>
    public class TurnMatch
    {
        public uint matchID;
        public int opponentKey;
        public byte inning = 1;
        /// <summary>0 top (the team bats), 1 bottom (the opponent bats).</summary>
        public byte inningType;
        public List<int> halfScores = new List<int>();
        /// <summary>The next batter (batting order index) of the away and the home side, and the
        /// match's plays as the turns told them (sequence, then GameSituationInfo's values).</summary>
        public byte[] batters = new byte[2];
        public List<int[]> situations = new List<int[]>();
        /// <summary>The hold condition and the pitcher's pitch count of the away and the home side.</summary>
        public byte[] holds = new byte[2];
        public int[] pitches = new int[2];
        /// <summary>The lines of the match (its record view): the team's and the rival's batting and pitching
        /// (the rival's as they stood at the last half inning's end); the winning, losing and saving pitchers
        /// (unique ids) the client last named, and the team's player changes (out, in: unique ids).</summary>
        public Dictionary<int, int[]> bat = new Dictionary<int, int[]>(), pit = new Dictionary<int, int[]>();
        public Dictionary<int, int[]> rivalBat = new Dictionary<int, int[]>(), rivalPit = new Dictionary<int, int[]>();
        public int[] pitchers = new int[3];
        public List<int[]> changes = new List<int[]>();
    }

    /// <summary>A card in a training slot.</summary>
    public class TrainingSlot
    {
        public byte slotNo;
        public int cardUID;
        public byte enchantStep;
        public byte trainStep;
        public DateTime end;
        public bool staff;
        /// <summary>Staff training: the stats it raises.</summary>
        public List<byte> stats = new List<byte>();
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
        public byte grade = 1;
        public bool locked;
        /// <summary>Staff lineup position in roster 1, or -1 when not in the lineup.</summary>
        public int position = -1;
        public int breakPoint;
        /// <summary>Stats added by training: stat index to value.</summary>
        public Dictionary<byte, byte> stats = new Dictionary<byte, byte>();
        /// <summary>The staff's skills (StaffSkillListTBL ids), slot 0 first.</summary>
        public List<int> skills = new List<int>();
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
        /// <summary>The enchant and limit break of the card a player card mail gives.</summary>
        public byte enchant, breakValue;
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
        /// <summary>The season's homerun derby and all-star game: 1 when due (before the schedule round flagging it), 0 when none or done.</summary>
        public byte seasonHRDerby, seasonAllStar;
        public int actionRankPoint;
        public int simulRankPoint;
        public int homerunPoint;
        public int turnVersusActivePoint;
        public byte turnCount;
        public byte survivalState;
        public byte survivalTeam;
        public byte survivalStep;
        public byte survivalPlayCount;
        /// <summary>SurvivalRosterTBL indexes picked for the survival lineup.</summary>
        public List<int> survivalPicks = new List<int>();
        /// <summary>The survival lineup's batters (player ids) in batting order.</summary>
        public List<int> survivalOrder = new List<int>();
        public int survivalWin;
        public byte survivalLose;
        /// <summary>The survival wins up to which the basic win rewards were taken.</summary>
        public byte survivalBasicRecv;
    }

    /// <summary>The account: sign-in ids, the team made at team creation and what it owns.</summary>
    public partial class Account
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
        public byte tutorialDone;   // bit per TutorialInfoTBL.TYPE id done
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
        public List<Equip> equipment = new List<Equip>();
        public ModeProgress progress = new ModeProgress();

        // friends, by user key
        public int friendShipPoint;
        /// <summary>The FriendRewardTBL step whose reward comes next.</summary>
        public int friendRewardUID = 1;
        public List<int> friends = new List<int>();
        public List<int> friendRequestsSent = new List<int>();
        /// <summary>Friends the team sent friendship points to today (user keys), and points waiting.</summary>
        public List<int> friendGiftsSent = new List<int>();
        public List<int> friendGiftsWaiting = new List<int>();
        public DateTime friendGiftDay;

        public List<TrainingSlot> trainings = new List<TrainingSlot>();
        public byte trainingSlotCount = 2;
        /// <summary>Missions: id to progress count, and the ids rewarded.</summary>
        public Dictionary<int, int> missionCount = new Dictionary<int, int>();
        public List<int> missionRewarded = new List<int>();
        public DateTime missionDay;
        public int stepMission;
        public bool stepMissionRunning;
        /// <summary>Step mission: count reached, steps rewarded, chosen player, next reward and end time, last login counted.</summary>
        public int stepMissionCount, stepMissionRecv, stepMissionPlayer, stepMissionSkill;
        public DateTime stepMissionNext, stepMissionEnd, stepMissionLoginDay;
        /// <summary>Achievement levels cleared, by MissionAchievementTBL uid.</summary>
        public Dictionary<int, int> achievements = new Dictionary<int, int>();
        /// <summary>Card collections rewarded (CollectionTBL uids).</summary>
        public List<int> collections = new List<int>();
        /// <summary>Push notices the team allows (game kinds as flags) and night pushes, from the options screen.</summary>
        public byte pushOption;
        public bool pushNight;
        /// <summary>The draft running (DraftListTBL type, 0 none), its end and the nomination tokens left.</summary>
        public byte draftType;
        public DateTime draftEnd;
        public int draftTokens;
        /// <summary>The draft's tokens given on its token day, and when the next comes.</summary>
        public int draftTokensToday;
        public DateTime draftTokenDay, draftTokenNext;
        /// <summary>The players nominated in the draft, by slot (0 an empty slot).</summary>
        public List<int> draftPicks = new List<int>();
        public int luckyBallCount;
        public DateTime luckyDay;
        public List<int> luckyBalls = new List<int>();
        public DateTime rouletteDay;
        public int clubKey;
        /// <summary>Results by mode: wins, losses, draws, current streak, best streak (homerun: homeruns, -, best distance).</summary>
        public Dictionary<string, int[]> records = new Dictionary<string, int[]>();
        public int seasonNo;
        public bool seasonStarted;
        /// <summary>The level the last season's end opened (0 none), announced on the season create screen.</summary>
        public byte seasonOpened;
        public ushort seasonYear;
        /// <summary>Season standings by team id: wins, losses, draws, streak (+ wins, - losses).</summary>
        public Dictionary<int, int[]> seasonStandings = new Dictionary<int, int[]>();
        /// <summary>The season's games played: round, away id, home id, away score, home score.</summary>
        public List<int[]> seasonGames = new List<int[]>();
        /// <summary>The post-season's games: series, round, away id, home id, away score, home score, away and home starters.</summary>
        public List<int[]> postSeasonGames = new List<int[]>();
        /// <summary>The season's missions cleared (their rewards paid): SeasonMissionTBL id, the card that cleared it.</summary>
        public List<int[]> seasonMissions = new List<int[]>();
        public bool inMatch;
        public int homerunTicket = 5;
        public DateTime homerunDay;
        public int homerunPlayer;
        /// <summary>Homerun mode: the week (LobbyInfoHandlers.WeekNo) the best point is of (0: none yet), and the
        /// last ended week with the point and rank it left.</summary>
        public int homerunWeek, homerunEndedWeek, homerunEndedPoint, homerunEndedRank;
        public int pieceCount;
        /// <summary>Turn versus: the running matches, the one whose turn is in play (the last played), and the
        /// one match an account saved before several could run (moved into turnMatches when next read).</summary>
        public List<TurnMatch> turnMatches = new List<TurnMatch>();
        public uint turnPlaying;
        public TurnMatch turnMatch;
        /// <summary>Waiting in the versus matching queue (cleared at login).</summary>
        public bool versusWaiting;
        public uint nextMatchID = 1;
        /// <summary>Trade offers waiting for a choice: type (0 player, 1 money), money, player id.</summary>
        public List<int[]> tradeOffers = new List<int[]>();
        /// <summary>Uniform item unique id worn by each roster (index = roster no).</summary>
        public int[] uniforms = new int[8];
        /// <summary>Team deck of roster 1 (the others': extraRosters): TeamDeckTBL ids of the year, team, kind and enchant groups (0 none).</summary>
        public int[] teamDeck = new int[4];
        public List<int> hallOfFame = new List<int>();

        public int NewUniqueID()
        {
            return nextUniqueID++;
        }

        public Card FindCard(int uniqueID)
        {
            return cards.Find(c => c.uniqueID == uniqueID);
        }

        public Item FindItem(int uniqueID)
        {
            return items.Find(i => i.uniqueID == uniqueID);
        }

        public Staff FindStaff(int uniqueID)
        {
            return staffs.Find(st => st.uniqueID == uniqueID);
        }

        /// <summary>Adds count of an item to its stack (a new stack when the account has none).</summary>
        public Item AddItem(int itemID, int count)
        {
            Item it = items.Find(i => i.itemID == itemID);
            if (it == null)
            {
                it = new Item();
                it.uniqueID = NewUniqueID();
                it.itemID = itemID;
                items.Add(it);
            }
            it.count += count;
            return it;
        }

        /// <summary>Takes count from a stack; false when it holds fewer. An emptied stack is removed.</summary>
        public bool UseItem(int uniqueID, int count)
        {
            Item it = FindItem(uniqueID);
            if (it == null || it.count < count || count < 0)
            {
                return false;
            }
            it.count -= count;
            if (it.count == 0)
            {
                items.Remove(it);
            }
            return true;
        }

        public int ItemCount(int uniqueID)
        {
            Item it = FindItem(uniqueID);
            return it == null ? 0 : it.count;
        }

        /// <summary>Pays game money (point); false when the account has too little.</summary>
        public bool Pay(long cost)
        {
            if (cost < 0 || point < cost)
            {
                return false;
            }
            point -= cost;
            return true;
        }

        public int[] Record(string mode)
        {
            int[] r;
            if (!records.TryGetValue(mode, out r))
            {
                records[mode] = r = new int[5];
            }
            return r;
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
