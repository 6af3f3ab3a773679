// Stand-in for the game server: keeps the accounts in memory and saves them to a file between runs.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace GameServer
{
    public class AccountStore
    {
        static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true, WriteIndented = true };

        readonly string path;
        readonly string clubPath;
        readonly string auctionPath;
        public List<ClubData> clubs = new List<ClubData>();
        /// <summary>The auction's listings and their records, shared by the accounts.</summary>
        public List<RecruitHandlers.Listing> auction = new List<RecruitHandlers.Listing>();
        readonly Random random = new Random();
        List<Account> accounts = new List<Account>();

        public AccountStore(string directory)
        {
            path = Path.Combine(directory, "accounts.json");
            clubPath = Path.Combine(directory, "clubs.json");
            auctionPath = Path.Combine(directory, "auction.json");
            if (File.Exists(path))
            {
                accounts = JsonSerializer.Deserialize<List<Account>>(File.ReadAllText(path), options) ?? new List<Account>();
            }
            if (File.Exists(clubPath))
            {
                clubs = JsonSerializer.Deserialize<List<ClubData>>(File.ReadAllText(clubPath), options) ?? new List<ClubData>();
            }
            if (File.Exists(auctionPath))
            {
                auction = JsonSerializer.Deserialize<List<RecruitHandlers.Listing>>(File.ReadAllText(auctionPath), options) ?? new List<RecruitHandlers.Listing>();
            }
        }

        public IReadOnlyList<Account> all { get { return accounts; } }

        public Account FindByUserKey(int userKey)
        {
            return accounts.Find(a => a.userKey == userKey);
        }

        public Account FindByPid(string pid)
        {
            return accounts.Find(a => a.pid == pid);
        }

        public ClubData FindClub(int clubKey)
        {
            return clubKey == 0 ? null : clubs.Find(c => c.clubKey == clubKey);
        }

        public Account FindByTicket(int ticket)
        {
            return accounts.Find(a => a.ticket == ticket);
        }

        public bool IsTeamNameTaken(string name, Account except)
        {
            return accounts.Exists(a => a != except && a.teamCreated && string.Equals(a.teamName, name, StringComparison.OrdinalIgnoreCase));
        }

        public Account Create(string pid)
        {
            Account account = new Account();
            account.pid = pid;
            account.userKey = accounts.Count + 1;
            accounts.Add(account);
            return account;
        }

        /// <summary>A new session ticket, never 0.</summary>
        public int NewTicket()
        {
            return random.Next(1, int.MaxValue);
        }

        public void Save()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            string temp = path + ".tmp";
            foreach (Account a in accounts) a.SwapView();   // each roster 1 as kept
            try { File.WriteAllText(temp, JsonSerializer.Serialize(accounts, options)); }
            finally { foreach (Account a in accounts) a.SwapView(); }
            File.Move(temp, path, true);
            File.WriteAllText(temp, JsonSerializer.Serialize(clubs, options));
            File.Move(temp, clubPath, true);
            File.WriteAllText(temp, JsonSerializer.Serialize(auction, options));
            File.Move(temp, auctionPath, true);
        }
    }
}
