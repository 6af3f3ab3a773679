/*
 * Holds auction data: weekly price graphs, card identities, trade and lobby records, search
 * filters, favorite and roster selections, and sale rewards. Price-graph dates are ints built as
 * year*10000 + month*100 + day. WeeklyPrice keeps past entries only from six days before today
 * onward, and keeps today's entry apart in todayInfo, which SetToday fills. TradeRecord takes its
 * list through Apply and re-sorts it with TradeRecordInfo.CompareByAuctionRegist after each insert
 * or type change. Some Copy methods share lists or objects by reference rather than duplicating
 * them, so a change through one instance can show in another.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

namespace Auction
{
    /// <summary>
    /// Price history for one player: nowPrice and nowDate for the current point plus PriceAtDay
    /// entries. The 7 is only the list's starting capacity, not a limit on entries.
    /// </summary>
    public class WeeklyPriceInfo
    {
        public int playerID = 0;
        public long nowPrice = 0;
        public int nowDate = 0;
        public List<PriceAtDay> lstPriceInfo = new List<PriceAtDay>(7);

        /// <summary>
        /// Empties only the day list; playerID, nowPrice and nowDate keep their values.
        /// </summary>
        public void Clear()
        {
            this.lstPriceInfo.Clear();
        }

        /// <summary>
        /// Copies playerID and nowPrice and appends the source's day entries after any already held
        /// here. The PriceAtDay objects are shared by reference, so editing one through either
        /// instance shows in both.
        /// </summary>
        public void Copy(WeeklyPriceInfo info)
        {
            this.playerID = info.playerID;
            this.nowPrice = info.nowPrice;
            for (int i = 0; i < info.lstPriceInfo.Count; ++i)
            {
                this.lstPriceInfo.Add(info.lstPriceInfo[i]);
            }
        }

        public class PriceAtDay
        {
            public int day = 0;
            public long price = 0;

            public PriceAtDay() { }

            public PriceAtDay(int day, long price)
            {
                this.day = day;
                this.price = price;
            }
        }
    }

    /// <summary>
    /// Price graph for one listing, identified by playerID, enchant and breakValue. lst holds past
    /// DayInfo entries inside the seven-day window, and todayInfo holds today's entry on its own.
    /// </summary>
    public class WeeklyPrice
    {
        public int playerID = 0;
        public int enchant = 0;
        public byte breakValue = 0;
        /// <summary>
        /// Stays null until SetToday runs. todayDate, todayPrice and todayStaticCost dereference
        /// it, so SetToday must come before reading them.
        /// </summary>
        public DayInfo todayInfo = null;

        /// <summary>
        /// Entries enter only through AddAuctionInfo's date filter. They stay in insertion order
        /// until Sort is called.
        /// </summary>
        public List<DayInfo> lst = new List<DayInfo>();

        #region get; set;

        public int todayDate
        {
            get { return this.todayInfo.date; }
        }

        public long todayPrice
        {
            get { return this.todayInfo.price; }
        }

        public long todayStaticCost
        {
            get { return todayInfo.staticCost; }
        }

        /// <summary>
        /// Local midnight six days before today. Together with today this spans seven calendar
        /// days, the same range IsMatchingDate walks.
        /// </summary>
        public DateTime dtPrevDate
        {
            get { return new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day).AddDays(-6); }
        }

        /// <summary>
        /// 일주일간의 날자와 오늘 날짜가 일치 하지 않는다.
        /// </summary>
        /// <returns>True: 일치하지 않는다.</returns>
        public bool isMatchDate
        {
            get { return this.IsMatchingDate(); }
        }
        #endregion

        /// <summary>
        /// Returns the entry with the strictly highest price and keeps the earliest one on ties.
        /// The running maximum starts at 0, so entries priced 0 or less are never picked, and a
        /// list with no positive price returns null. Example: prices 5, 9, 9 return the entry at
        /// index 1.
        /// </summary>
        public DayInfo GetHighAuctionInfo()
        {
            if( this.lst != null )
            {
                long high = 0;
                int find_index = -1;
                for( int i = 0; i < this.lst.Count; ++i )
                {
                    if( high < this.lst[i].price )
                    {
                        high = this.lst[i].price;
                        find_index = i;
                    }
                }

                if( 0 <= find_index )
                    return this.lst[find_index];
            }
            return null;
        }

        /// <summary>
        /// Walks the seven days from dtPrevDate through today, encoding each as year*10000 +
        /// month*100 + day. Returns true at the first list entry that falls on one of those days
        /// and differs from todayInfo's date. An empty list gives false, and so does a list holding
        /// only today's date or dates outside the window. todayInfo is read only after a date
        /// match, so it must be set once any in-window entry exists.
        /// </summary>
        private bool IsMatchingDate()
        {
            if (this.lst != null && 0 < this.lst.Count)
            {
                for (int i = 0; i < 7; ++i)
                {
                    DateTime dt = dtPrevDate.AddDays(i);
                    int index = (dt.Year * 10000) + (dt.Month * 100) + dt.Day;

                    foreach(DayInfo info in lst)
                    {
                        if( info.date == index && info.date != todayInfo.date )
                        {
                            return true;
                        }
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Adds the entry only if its date is on or after dtPrevDate (a Compare result of 0 or
        /// less), so older entries are dropped silently. An existing entry with the same date is
        /// not checked for. Reading info.dateTime throws ArgumentOutOfRangeException when the
        /// encoded date is not a real calendar day.
        /// </summary>
        public void AddAuctionInfo(DayInfo info)
        {
            if (this.lst == null)
                this.lst = new List<DayInfo>();

            int result = DateTime.Compare(this.dtPrevDate, info.dateTime);
            if (result <= 0)
            {
                this.lst.Add(info);
            }
        }

        public void ClearList()
        {
            if (this.lst != null)
                this.lst.Clear();
        }

        /// <summary>
        /// Reuses the existing DayInfo when there is one, so any reference to todayInfo held
        /// elsewhere sees the new date and price.
        /// </summary>
        public void SetToday(int _todayDate, long _todayPrice)
        {
            if (todayInfo == null)
                this.todayInfo = new DayInfo(_todayDate, _todayPrice);
            else
                todayInfo.SetDate(_todayDate, _todayPrice);
        }

        /// <summary>
        /// Encodes the local current date in the same year*10000 + month*100 + day form that
        /// DayInfo.date uses, then delegates.
        /// </summary>
        public void SetToday(long _price)
        {
            DateTime dt = DateTime.Now;
            int today = (dt.Year * 10000) + (dt.Month * 100) + dt.Day;
            this.SetToday(today, _price);
        }

        /// <summary>
        /// Indexes follow the list's current order, which is by date only after Sort. An index at
        /// or beyond Count returns null.
        /// </summary>
        public DayInfo GetData(int _index)
        {
            if (this.lst != null && _index < this.lst.Count)
                return this.lst[_index];

            return null;
        }

        /// <summary>
        /// Linear search that returns the first entry whose encoded date equals _date, or null.
        /// </summary>
        public DayInfo FindByDate(int _date)
        {
            if (this.lst != null)
            {
                foreach (DayInfo info in this.lst)
                {
                    if (info.date == _date)
                        return info;
                }
            }
            return null;
        }

        /// <summary>
        /// Sorts in place by ascending encoded date using DayInfo.Compare.
        /// </summary>
        public void Sort()
        {
            if (this.lst != null && 0 < this.lst.Count)
            {
                this.lst.Sort(DayInfo.Compare);
            }
        }

        /// <summary>
        /// One day's price keyed by an int date of the form year*10000 + month*100 + day. Year,
        /// month and day are decoded from it on every read.
        /// </summary>
        public class DayInfo
        {
            public DayInfo(int date, long price = 0)
            {
                this.date = date;
                this.price = price;
            }


            #region get; set;
            public int date { get; private set; }

            public int year
            {
                get { return date / (10000); }
            }

            public int month
            {
                // Example: a date ending in 0315 gives 315 after % 10000, then month 3 after /
                // 100; the day property gives 15 from % 100.
                get { return date % 10000 / 100; }
            }

            public int day
            {
                get { return date % 100; }
            }

            /// <summary>
            /// Throws ArgumentOutOfRangeException when the decoded parts are not a valid calendar
            /// date, such as month 0.
            /// </summary>
            public DateTime dateTime
            {
                get { return new DateTime(year, month, day); }
            }

            public long price { get; private set; }

            public long staticCost
            {
                get { return GetStaticCost(); }
            }
            #endregion

            public void SetDate(int date, long price)
            {
                this.date = date;
                this.price = price;
            }

            /// <summary>
            /// The floor of log10(price) is the digit count minus one. Any result of 2 or less
            /// becomes 4, and the method returns 10^(exponent-2). Examples: 12,345 gives exponent 4
            /// and returns 100. 2,500,000 gives exponent 6 and returns 10,000. 500 gives exponent
            /// 2, which is raised to 4, so it returns 100.
            /// </summary>
            private long GetStaticCost()
            {
                int exponent = (int)Math.Log10(this.price);
                if (exponent <= 2)
                    exponent = 4;

                return (long)Math.Pow(10, exponent - 2);
            }

            /// <summary>
            /// Ascending comparison by encoded date, usable as a Comparison for List.Sort. The
            /// encoding weights year, then month, then day, so integer order matches calendar
            /// order.
            /// </summary>
            public static int Compare(DayInfo left, DayInfo right)
            {
                if (left.date > right.date)
                    return 1;
                else if (left.date < right.date)
                    return -1;

                return 0;
            }
        }

    }


    /// <summary>
    /// Identity and listing fields of one card. playerID, enchant and breakValue together identify
    /// the card; count, price, tradeNo, buyDate and breakTeamName describe the listing.
    /// </summary>
    public class DefaultInfo
    {
        public int playerID = 0;
        public int enchant = 0;
        public int count = 0;
        public long price = 0;
        public long tradeNo = 0;
        /// <summary>
        /// A double; CompareByBuyDate orders records by it with the largest value first.
        /// </summary>
        public Double buyDate = 0;

        public int breakValue = 0;
        public string breakTeamName = string.Empty;
        public void Copy(DefaultInfo info)
        {
            this.playerID = info.playerID;
            this.enchant = info.enchant;
            this.count = info.count;
            this.price = info.price;
            this.tradeNo = info.tradeNo;
            this.buyDate = info.buyDate;
            this.breakValue = info.breakValue;
            this.breakTeamName = info.breakTeamName;
        }

        /// <summary>
        /// Resets identity, count, price, tradeNo and break fields to their defaults; buyDate keeps
        /// its value.
        /// </summary>
        public void Clear()
        {
            this.playerID = 0;
            this.enchant = 0;
            this.count = 0;
            this.price = 0;
            this.tradeNo = 0;
            this.breakValue = 0;
            this.breakTeamName = string.Empty;
        }

        /// <summary>
        /// Updates count and price from info only when IsEquals finds both describe the same card,
        /// and reports whether it did. Every other field, tradeNo included, stays as it was.
        /// </summary>
        public bool SetEquals(DefaultInfo info)
        {
            if (IsEquals(info))
            {
                count = info.count;
                price = info.price;
                return true;
            }
            return false;
        }

        /// <summary>
        /// Compares only playerID, enchant and breakValue, ignoring count, price, tradeNo, buyDate
        /// and breakTeamName. A null info is never equal.
        /// </summary>
        public bool IsEquals(DefaultInfo info)
        {
            if (info != null && this.playerID == info.playerID && this.enchant == info.enchant && this.breakValue == info.breakValue)
            {
                return true;
            }
            return false;
        }
    }

    /// <summary>
    /// One auction record, either RECRUIT or REGIST by recordType. It holds its card in defInfo,
    /// plus market prices, event flags, a state and an expiry timer.
    /// </summary>
    public class TradeRecordInfo
    {
        public const int RECORDTYPE_RECRUIT = 1;
        public const int RECORDTYPE_REGIST = 2;

        public int uID = 0;
        public long prevPrice = 0;
        public long minPrice = 0;
        public long maxPrice = 0;
        public long avgPrice = 0;
        public long userPrice = 0;
        public long oldTradeNo = 0;
        /// <summary>
        /// Both expireTime and remainTime delegate to this timer. Copy assigns the source's timer
        /// value directly.
        /// </summary>
        public ExpireTimer expireTimer;

        public byte btEventSell = 0;
        public byte btEventFees = 0;

        public DefaultInfo defInfo = new DefaultInfo();


        public AuctionRegistState stat = AuctionRegistState.None;
        // 이력정보 타입 
        // 1 : 영입 이력
		// 2 : 등록 이력
        public int recordType = RECORDTYPE_RECRUIT;

        // 만료시간 설정 함수
        public int expireTime
        {
            set { expireTimer.Active(value); }
        }

        // 남은 시간 반환 함수
        public TimeSpan remainTime
        {
            get { return expireTimer.remainTime; }
        }

        /// <summary>
        /// Any non-zero flag byte counts as active, and isEventFees follows the same rule.
        /// </summary>
        public bool isEventSell
        {
            get { return 0 < btEventSell ? true : false; }
        }

        public bool isEventFees
        {
            get { return 0 < btEventFees ? true : false; }
        }

        /// <summary>
        /// Copies every field. defInfo is copied field by field into this record's own DefaultInfo,
        /// so the two records do not share it.
        /// </summary>
        public void Copy(TradeRecordInfo info)
        {
            this.defInfo.Copy(info.defInfo);
            this.stat = info.stat;
            this.recordType = info.recordType;
            this.uID = info.uID;
            this.expireTimer = info.expireTimer;
            this.prevPrice = info.prevPrice;
            this.minPrice = info.minPrice;
            this.maxPrice = info.maxPrice;
            this.avgPrice = info.avgPrice;
            this.userPrice = info.userPrice;
            this.oldTradeNo = info.oldTradeNo;
            this.btEventSell = info.btEventSell;
            this.btEventFees = info.btEventFees;
        }

        /// <summary>
        /// Resets prices, IDs, flags and state to zero or None, and calls Active(0) on the timer
        /// through expireTime.
        /// </summary>
        public void Clear()
        {
            this.defInfo.Clear();
            this.uID = 0;
            this.expireTime = 0;
            this.prevPrice = 0;
            this.minPrice = 0;
            this.maxPrice = 0;
            this.avgPrice = 0;
            this.userPrice = 0;
            this.oldTradeNo = 0;
            this.stat = AuctionRegistState.None;
            this.btEventSell = 0;
            this.btEventFees = 0;
        }

        /// <summary>
        /// 판매 기록 비교/정렬
        /// </summary>
        /// <param name="left"></param>
        /// <param name="right"></param>
        /// <returns></returns>
        public static int CompareByAuctionRegist(TradeRecordInfo left, TradeRecordInfo right)
        {
            // Chains four keys, each consulted only on a tie: recordType descending, so REGIST (2)
            // sorts before RECRUIT (1); stat descending by enum value; remaining time ascending,
            // soonest expiry first; then buyDate descending. TradeRecord sorts with this every
            // time its list changes order.
            int result = CompareByType(left, right);
            if (result == 0)
                result = CompareByState(left, right);

            if (result == 0)
                result = CompareByRemainTime(left, right);

            if (result == 0)
                result = CompareByBuyDate(left, right);

            return result;
        }

        /// <summary>
        /// 판매 기록 종류 비교/정렬
        /// </summary>
        /// <param name="left"></param>
        /// <param name="right"></param>
        /// <returns></returns>
        public static int CompareByType(TradeRecordInfo left, TradeRecordInfo right)
        {
            // The return signs are inverted, which gives descending order, so the higher record
            // type comes first.
            if( left.recordType > right.recordType )
                return -1;

            else if( left.recordType < right.recordType )
                return 1;

            return 0;
        }

        /// <summary>
        /// 판매 기록 상태 비교/정렬
        /// </summary>
        /// <param name="left"></param>
        /// <param name="right"></param>
        /// <returns></returns>
        public static int CompareByState(TradeRecordInfo left, TradeRecordInfo right)
        {
            // Descending by the enum's underlying value.
            if (left.stat > right.stat)
                return -1;

            else if (left.stat < right.stat)
                return 1;

            return 0;
        }

        /// <summary>
        /// 판매 기록 등록 시간 비교/정렬
        /// </summary>
        /// <param name="left"></param>
        /// <param name="right"></param>
        /// <returns></returns>
        public static int CompareByBuyDate(TradeRecordInfo left, TradeRecordInfo right)
        {
            // Descending, so the largest buyDate comes first.
            if (left.defInfo.buyDate > right.defInfo.buyDate)
                return -1;

            else if (left.defInfo.buyDate < right.defInfo.buyDate)
                return 1;

            return 0;
        }

        /// <summary>
        /// 판매 기록 거래 번호 기준 비교/정렬
        /// </summary>
        /// <param name="left"></param>
        /// <param name="right"></param>
        /// <returns></returns>
        public static int CompareByTradeNo(TradeRecordInfo left, TradeRecordInfo right)
        {
            // Descending by tradeNo. This comparer is not part of the CompareByAuctionRegist
            // chain.
            if (left.defInfo.tradeNo > right.defInfo.tradeNo)
                return -1;

            else if (left.defInfo.tradeNo < right.defInfo.tradeNo)
                return 1;

            return 0;
        }

        /// <summary>
        /// Ascending by remaining TimeSpan, the only ascending key in the chain, so records closest
        /// to expiry come first.
        /// </summary>
        public static int CompareByRemainTime(TradeRecordInfo left, TradeRecordInfo right)
        {
            if (left.remainTime > right.remainTime)
                return 1;

            else if (left.remainTime < right.remainTime)
                return -1;

            return 0;
        }
    }


    /// <summary>
    /// The four price figures used when registering a card, the same ones TradeRecordInfo carries.
    /// </summary>
    public class RegistPriceInfo
    {
        public long minPrice = 0;
        public long maxPrice = 0;
        public long avgPrice = 0;
        public long userPrice = 0;

        public void Clear()
        {
            this.minPrice = 0;
            this.maxPrice = 0;
            this.avgPrice = 0;
            this.userPrice = 0;
        }

        public void Copy(RegistPriceInfo info)
        {
            this.minPrice = info.minPrice;
            this.maxPrice = info.maxPrice;
            this.avgPrice = info.avgPrice;
            this.userPrice = info.userPrice;
        }
    }


    /// <summary>
    /// 선수 검색할때 필요한 정보
    /// </summary>
    public class SearchInfo
    {
        public string name = string.Empty;
        /// <summary>
        /// Position IDs for the filter; AllPositionSelect fills it with twelve IDs.
        /// </summary>
        public List<int> lstPosition = new List<int>();
        /// <summary>
        /// teamGroupNo values from TeamGroupTBL, filled by AllTeamSelect or AllTeamSelectByLeague.
        /// </summary>
        public List<int> lstTeam = new List<int>();
        public int team = 0;
        public int year = 0;
        public int kind = 0;
        public int league = 0;
        /// <summary>
        /// The three last-search fields cache the previous results, the selected card and its price
        /// graph between uses; Clear nulls them.
        /// </summary>
        public List<DefaultInfo> lstLastSearchResult = null;
        public DefaultInfo lastSelectInfo = null;
        public WeeklyPrice lastSearchGraph = null;

        /// <summary>
        /// Resets filters and drops cached results; league keeps its value.
        /// </summary>
        public void Clear()
        {
            this.lstPosition.Clear();
            this.lstTeam.Clear();
            this.name = string.Empty;
            this.team = 0;
            this.year = 0;
            this.kind = 0;
            this.lstLastSearchResult = null;
            this.lastSelectInfo = null;
            this.lastSearchGraph = null;
        }

        /// <summary>
        /// Copies name, team, year, kind and the position IDs into this instance's own list, so
        /// later edits to either list do not affect the other. Teams, league and cached results are
        /// not copied.
        /// </summary>
        public void Copy(SearchInfo data)
        {
            this.name = data.name;
            this.team = data.team;
            this.year = data.year;
            this.kind = data.kind;

            if (data.lstPosition == null)
                this.lstPosition = new List<int>();

            this.lstPosition.Clear();
            for (int i = 0; i < data.lstPosition.Count; ++i)
            {
                this.lstPosition.Add(data.lstPosition[i]);
            }
        }

        /// <summary>
        /// Replaces the positions with 0 and 2 through 12, twelve entries in all.
        /// </summary>
        public void AllPositionSelect()
        {
            ClearPosition();

            // 포지션은 총 13개이고 투수포지션(1)은 회사요구로 인한 빠짐
            for( int i = 0; i < 13; ++i )
            {
                if( i == 1 )
                    continue;

                lstPosition.Add(i);
            }
        }

        /// <summary>
        /// League 0 selects every team. Any other league replaces the team list with the
        /// teamGroupNo of each team TeamGroupTBL returns for it. The league field itself is not
        /// updated here.
        /// </summary>
        public void AllTeamSelectByLeague(int league)
        {
            if( league == 0 )
            {
                AllTeamSelect();
                return;
            }

            lstTeam.Clear();
            List<TeamGroupData> teamList = TeamGroupTBL.GetTeamListByLeague(league);
            for (int i = 0; i < teamList.Count; ++i)
            {
                lstTeam.Add(teamList[i].teamGroupNo);
            }
        }

        /// <summary>
        /// Replaces the team list with every team group in TeamGroupTBL.
        /// </summary>
        public void AllTeamSelect()
        {
            lstTeam.Clear();
            List<TeamGroupData> teamList = TeamGroupTBL.GetListData();
            for( int i = 0; i < teamList.Count; ++i )
            {
                lstTeam.Add(teamList[i].teamGroupNo);
            }
        }

        public void ClearPosition()
        {
            if (this.lstPosition != null)
                this.lstPosition.Clear();
        }


        /// <summary>
        /// Passes lstTeam and lstPosition themselves, not copies. league is not passed, so a league
        /// acts on the filter only through the team list.
        /// </summary>
        public PlayerSearch.Filter GetFilter()
        {
            return new PlayerSearch.Filter(this.name, this.kind, this.year, this.lstTeam, this.lstPosition);
        }
    }


    /// <summary>
    /// 즐겨찾기----------------
    /// </summary>
    public class FavoriteInfo : RecruitInfo
    {
        /// <summary>
        /// IDs added through FavoriteInfo.AddListPlayerID; IsNew answers by membership here.
        /// </summary>
        public List<int> lstNewPlayerID;

        public FavoriteInfo( int capacity ) : base(capacity)
        {
            this.selectInfo = new DefaultInfo();
            this.lstPlayerID = new List<int>(capacity);
            this.lstSortByPrice = new List<DefaultInfo>(capacity);

            this.lstNewPlayerID = new List<int>(capacity);
        }


        /// <summary>
        /// Hides RecruitInfo.AddListPlayerID instead of overriding it. Only a call through a
        /// FavoriteInfo-typed reference also records the ID as new. IDs of 0 or less are rejected,
        /// and duplicates are appended again.
        /// </summary>
        public bool AddListPlayerID(int playerID)
        {
            if (playerID <= 0)
                return false;

            this.lstPlayerID.Add(playerID);
            this.lstNewPlayerID.Add(playerID);
            return true;
        }

        /// <summary>
        /// Also hides the base method. It removes the first matching occurrence from each list
        /// independently.
        /// </summary>
        public void RemovePlayerID( int playerID )
        {
            if( this.lstPlayerID.Count < 0 )
                return;

            for( int i = 0; i < this.lstPlayerID.Count; ++i )
            {
                if( playerID == this.lstPlayerID[i] )
                {
                    this.lstPlayerID.RemoveAt(i);
                    break;
                }
            }

            for( int i = 0; i < this.lstNewPlayerID.Count; ++i )
            {
                if( playerID == this.lstNewPlayerID[i] )
                {
                    this.lstNewPlayerID.RemoveAt(i);
                    break;
                }
            }
        }

        /// <summary>
        /// Clears lstPlayerID only. lstNewPlayerID is kept, so IsNew still returns true for IDs
        /// added earlier.
        /// </summary>
        public void ClearListPlayerID()
        {
            this.lstPlayerID.Clear();
        }

        /// <summary>
        /// The only virtual member here, so it is reached even through a RecruitInfo-typed
        /// reference.
        /// </summary>
        public override bool IsNew(int playerID)
        {
            for (int i = 0; i < this.lstNewPlayerID.Count; ++i)
            {
                if( playerID == this.lstNewPlayerID[i] )
                    return true;
            }
            return false;
        }
    }



    /// <summary>
    /// Selection state for a recruit screen: the chosen card in selectInfo, player IDs queued for
    /// search, and a list of cards for price-ordered results. The constructor allocates all three,
    /// and capacity only presizes the lists.
    /// </summary>
    public class RecruitInfo
    {
        public DefaultInfo selectInfo = null;
        public List<int> lstPlayerID = null;
        public List<DefaultInfo> lstSortByPrice = null;

        public RecruitInfo(int capacity)
        {
            this.selectInfo = new DefaultInfo();
            this.lstPlayerID = new List<int>(capacity);
            this.lstSortByPrice = new List<DefaultInfo>(capacity);
        }

        /// <summary>
        /// True when at least one player ID is queued.
        /// </summary>
        public bool isSearchPlayerID
        {
            get { return 0 < lstPlayerID.Count ? true : false; }
        }

        public virtual bool IsNew(int playerID) { return false; }

        /// <summary>
        /// Rejects IDs of 0 or less; duplicates are appended again.
        /// </summary>
        public bool AddListPlayerID(int playerID)
        {
            if (playerID <= 0)
                return false;

            this.lstPlayerID.Add(playerID);
            return true;
        }

        /// <summary>
        /// Removes only the first occurrence of playerID.
        /// </summary>
        public void RemovePlayerID(int playerID)
        {
            if (this.lstPlayerID.Count < 0)
                return;

            for (int i = 0; i < this.lstPlayerID.Count; ++i)
            {
                if (playerID == this.lstPlayerID[i])
                {
                    this.lstPlayerID.RemoveAt(i);
                    break;
                }
            }
        }

        public void ClearListPlayerID()
        {
            this.lstPlayerID.Clear();
        }

        /// <summary>
        /// Membership test with List.Contains; a null or empty list gives false.
        /// </summary>
        public bool IsPlayerID(int plyaerID)
        {
            if (this.lstPlayerID != null && 0 < lstPlayerID.Count)
            {
                if (lstPlayerID.Contains(plyaerID))
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Resets the selected card in place instead of replacing the object, so references to
        /// selectInfo stay valid.
        /// </summary>
        public void ClearSelectInfo()
        {
            this.selectInfo.Clear();
        }
    }

    /// <summary>
    /// 로스터-------------
    /// </summary>
    public class RosterRecruitInfo : RecruitInfo
    {
        public RosterRecruitInfo( int capacity ) : base(capacity)
        {
        }

        /// <summary>
        /// Set only by a successful SetRoster; Clear leaves it unchanged.
        /// </summary>
        public int selectedRoster { get; private set; }

        /// <summary>
        /// Shortcut to the CardManager singleton.
        /// </summary>
        public CardManager cardMgr
        {
            get { return Singleton<CardManager>.Inst; }
        }

        /// <summary>
        /// Empties the ID and sorted-card lists; selectInfo and selectedRoster are kept.
        /// </summary>
        public void Clear()
        {
            if (this.lstPlayerID != null)
                this.lstPlayerID.Clear();

            if (this.lstSortByPrice != null)
                this.lstSortByPrice.Clear();
        }

        /// <summary>
        /// When RosterManager accepts the roster number, fills lstPlayerID with the playerID of
        /// each card CardManager returns for that roster. An invalid roster, or a null player list,
        /// returns false and leaves the previous IDs and selectedRoster untouched.
        /// </summary>
        public bool SetRoster(int roster)
        {
            if( Singleton<RosterManager>.Inst.IsValidRoster(roster) )
            {
                List<PlayerBase> players = this.cardMgr.GetRosterPlayers(roster);
                if (players == null)
                    return false;

                this.lstPlayerID.Clear();
                for( int i = 0; i < players.Count; ++i )
                {
                    this.lstPlayerID.Add(players[i].playerID);
                }
                this.selectedRoster = roster;
                return true;
            }
            return false;
        }
    }


    /// <summary>
    /// 등록하기---------------
    /// </summary>
    public class RegistInfo
    {
        public TradeRecordInfo selectInfo = null;  // 등록할때는 오픈할 카드 정보와 시세 정보만 필요함...
        public byte btEventSell = 0; //판매x2,판매수수료이벤트 플래그(중첩가능)

        /// <summary>
        /// Owns one TradeRecordInfo that CopyRegistInfo overwrites and ClearRegistInfo resets, so
        /// references to selectInfo stay valid across registrations.
        /// </summary>
        public RegistInfo()
        {
            selectInfo = new TradeRecordInfo();
        }

        /// <summary>
        /// Reads RegistInfo's own flag byte, not selectInfo.btEventSell.
        /// </summary>
        public bool isEventSell
        {
            get { return btEventSell == 0 ? false : true; }
        }

        public void CopyRegistInfo(TradeRecordInfo info)
        {
            selectInfo.Copy(info);
        }

        public void ClearRegistInfo()
        {
            selectInfo.Clear();
        }
    }


    /// <summary>
    /// 판매기록------------------
    /// </summary>
    public class TradeRecord
    {
        /// <summary>
        /// Null until Apply; the other methods return early or count zero while it is null. After
        /// Apply it is the caller's own list object.
        /// </summary>
        public List<TradeRecordInfo> lstTradeRecord { get; private set; }

        /// <summary>
        /// True when at least one record is in the SaleOk state.
        /// </summary>
        public bool existSoldOutRecord
        {
            get { return 0 < CheckRecordState(AuctionRegistState.SaleOk) ? true : false; }
        }

        public void Clear()
        {
        }


        /// <summary>
        /// Adopts the given list instead of copying it and sorts it in place, so the caller's list
        /// is reordered too. A null argument keeps the previous list.
        /// </summary>
        public void Apply( List<TradeRecordInfo> records )
        {
            if (records == null)
                return;

            this.lstTradeRecord = records;
            this.lstTradeRecord.Sort(TradeRecordInfo.CompareByAuctionRegist);
        }

        /// <summary>
        /// 판매기록 업데이트 (신규기록추가/기존기록업데이트)
        /// </summary>
        /// <param name="inData"></param>
        public void Refresh(long oldTradeNo, TradeRecordInfo inData)
        {
            // Removes the first record with the same recordType whose tradeNo equals oldTradeNo,
            // then appends inData. When nothing matches, inData is simply added. The re-sort
            // afterwards moves the appended record into its ordered place.
            if (this.lstTradeRecord == null)
                return;

            // 유저 보유 기록에 기록이 있으면 해당 기록 삭제후 새로 생성
            for (int i = 0; i < this.lstTradeRecord.Count; ++i)
            {
                TradeRecordInfo recordInfo = this.lstTradeRecord[i];
                if (recordInfo == null)
                    return;

                if (recordInfo.recordType == inData.recordType && recordInfo.defInfo.tradeNo == oldTradeNo)
                {
                    this.lstTradeRecord.Remove(recordInfo);
                    break;
                }
            }
            this.lstTradeRecord.Add(inData);
            this.lstTradeRecord.Sort(TradeRecordInfo.CompareByAuctionRegist);
        }

        /// <summary>
        /// Removes each trade number in turn. Removal keeps the relative order of the rest, so no
        /// re-sort is needed.
        /// </summary>
        public void Remove(List<long> tradeNoList)
        {
            if (tradeNoList == null || this.lstTradeRecord == null)
                return;

            for (int i = 0; i < tradeNoList.Count; ++i )
            {
                this.Remove(tradeNoList[i]);
            }
        }

        /// <summary>
        /// Removes only the first record with this tradeNo, whatever its recordType.
        /// </summary>
        public void Remove(long tradeNo)
        {
            if (this.lstTradeRecord == null)
                return;

            for (int i = 0; i < this.lstTradeRecord.Count; ++i )
            {
                if( this.lstTradeRecord[i].defInfo.tradeNo == tradeNo )
                {
                    this.lstTradeRecord.Remove(this.lstTradeRecord[i]);
                    return;
                }
            }
        }

        /// <summary>
        /// Changes the type of each listed trade, then sorts once after all the changes, because
        /// recordType is the first sort key.
        /// </summary>
        public void ChangeRecordType(List<long> tradeNoList, int recordType)
        {
            if (tradeNoList == null || this.lstTradeRecord == null)
                return;

            for (int i = 0; i < tradeNoList.Count; ++i )
            {
                this.ChangeRecordType(tradeNoList[i], recordType);
            }
            this.lstTradeRecord.Sort(TradeRecordInfo.CompareByAuctionRegist);
        }

        /// <summary>
        /// Updates the first record with this tradeNo. Switching to RECRUIT also sets stat back to
        /// None, so the record drops its registration state.
        /// </summary>
        private void ChangeRecordType(long tradeNo, int recordType)
        {
            if (this.lstTradeRecord == null)
                return;

            for (int i = 0; i < this.lstTradeRecord.Count; ++i)
            {
                if( this.lstTradeRecord[i].defInfo.tradeNo == tradeNo )
                {
                    this.lstTradeRecord[i].recordType = recordType;
					
					if (recordType == TradeRecordInfo.RECORDTYPE_RECRUIT)
						this.lstTradeRecord[i].stat = AuctionRegistState.None;
                    return;
                }
            }
        }

        /// <summary>
        /// Counts records in the given state; returns 0 before Apply.
        /// </summary>
        private int CheckRecordState( AuctionRegistState state )
        {
            int count = 0;
            if (this.lstTradeRecord != null)
            {
                for (int i = 0; i < lstTradeRecord.Count; ++i)
                {
                    if (this.lstTradeRecord[i].stat == state)
                        ++count;
                }
            }
            return count;
        }
    }

    public class RecruitRecord
    {
        /// <summary>
        /// Cards recruited, as DefaultInfo entries; Clear empties the list in place.
        /// </summary>
        public List<DefaultInfo> lstRecordInfo = new List<DefaultInfo>();

        public void Clear()
        {
            this.lstRecordInfo.Clear();
        }
    }

    /// <summary>
    /// 최근 판매 기록 정보
    /// </summary>
    public class RegistRecord
    {
        public List<TradeRecordInfo> lstRecordInfo = new List<TradeRecordInfo>();

        public void Clear()
        {
            this.lstRecordInfo.Clear();
        }

        /// <summary>
        /// 로비 정보에 최근 판매 기록 갱신
        /// 재판매중인 기록의 경우 로비 기록에 새로 추가됨
        /// 로비 기록을 새로 쓰는 대신 기존 기록을 갱신
        /// </summary>
        /// <param name="inData"></param>
        public void Refresh(long oldTradeNo, TradeRecordInfo inData)
        {
            // Adds nothing when the list is empty or inData is null. Otherwise removes entries
            // whose tradeNo equals oldTradeNo and appends inData at the end. Unlike
            // TradeRecord.Refresh, recordType is not compared and no sort follows.
            if (this.lstRecordInfo == null || lstRecordInfo.Count < 1 || inData == null)
                return;

            // 로비에 기록이 있으면 해당 기록 삭제후 새로 생성
            for (int i = 0; i < this.lstRecordInfo.Count; ++i)
            {
                TradeRecordInfo recordInfo = this.lstRecordInfo[i];
                if (recordInfo == null)
                    return;

                if (recordInfo.defInfo.tradeNo == oldTradeNo)
                {
                    this.lstRecordInfo.Remove(recordInfo);
                }
            }

            this.lstRecordInfo.Add(inData);
        }

        /// <summary>
        /// Returns the first record with this trade number, or null.
        /// </summary>
        public TradeRecordInfo GetInfoByTradeNo(long tradeNo)
        {
            if (this.lstRecordInfo == null || lstRecordInfo.Count < 1)
                return null;

            foreach (TradeRecordInfo info in this.lstRecordInfo)
            {
                if (info.defInfo.tradeNo == tradeNo)
                    return info;
            }
            return null;
        }
    }



    /// <summary>
    /// 판매 시 획득 골드 정보
    /// </summary>
    public class RegistReward
    {
        public long totalGold = 0;
        public long commissionGold = 0;
        public byte commissionPercent = 0;
        public int discountPercent = 0;
        public long discountGold = 0;
        public long rewardGold = 0;
        public List<long> lstRewardTradeNo = new List<long>();

        /// <summary>
        /// lstRewardTradeNo is shared with the source rather than duplicated, so a later Clear on
        /// either instance empties the list both hold.
        /// </summary>
        public void Copy(RegistReward reward)
        {
            this.totalGold = reward.totalGold;
            this.commissionGold = reward.commissionGold;
            this.commissionPercent = reward.commissionPercent;
            this.discountGold = reward.discountGold;
            this.discountPercent = reward.discountPercent;
            this.rewardGold = reward.rewardGold;
            this.lstRewardTradeNo = reward.lstRewardTradeNo;
        }

        /// <summary>
        /// Empties the trade-number list in place, which also affects any instance that took it
        /// through Copy.
        /// </summary>
        public void Clear()
        {
            this.totalGold = 0;
            this.commissionGold = 0;
            this.discountPercent = 0;
            this.discountGold = 0;
            this.rewardGold = 0;
            this.lstRewardTradeNo.Clear();
        }
    }

    /// <summary>
    /// 기본정보
    /// </summary>
    public class LobbyInfo
    {
        public byte btSell = 0;         //판매기록
        public byte btSellMax = 0;      //판매기록최대
        public ushort usSold = 0;       //판매완료통계
        public ushort usSoldFail = 0;   //판매실패통계
        public byte btEventPer = 0;     //판매수수료이벤트 비율
        public byte btEventSell = 0;    //판매+ 이벤트플래그

        /// <summary>
        /// Copies all six counters and flags from info.
        /// </summary>
        public void SetData(LobbyInfo info)
        {
            this.btSell = info.btSell;
            this.btSellMax = info.btSellMax;
            this.usSold = info.usSold;
            this.usSoldFail = info.usSoldFail;
            this.btEventPer = info.btEventPer;
            this.btEventSell = info.btEventSell;
        }


        public void Clear()
        {
            this.btSell = 0;
            this.btSellMax = 0;
            this.usSold = 0;
            this.usSoldFail = 0;
            this.btEventPer = 0;
            this.btEventSell = 0;
        }

        //판매수수료이벤트 활성 여부
        public bool IsActiveConcessionEvent()
        {
            if (0 < this.btEventPer)
                return true;

            return false;
        }


        //판매수수료이벤트 비율 반환
        public byte GetConcessionEventPer()
        {
            if (this.IsActiveConcessionEvent())
                return this.btEventPer;

            return 0;
        }


        //판매x2,판매수수료이벤트 활성 여부
        public bool IsActiveSellEvent()
        {
            if (0 < this.btEventSell)
                return true;

            return false;
        }

        /// <summary>
        /// Registering adds one to btSell and stops at 255, the byte maximum, so it cannot wrap.
        /// Any other call subtracts one and stops at 0. Example: btSell 255 with IsRegist true
        /// stays 255; btSell 0 with the default false stays 0.
        /// </summary>
        public void SetSellCount(bool IsRegist = false)
        {
            if (IsRegist)
            {
                if (btSell < 255)
                    btSell += 1;
            }
            else
            {
                if (btSell > 0)
                    btSell -= 1;
            }
        }


    }

    /// <summary>
    /// 판매 완료 정보
    /// </summary>
    public class SellPlayerInfo
    {
        public long tradeNo = 0;
        public int playerID = 0;
        public byte enchant = 0;
        public byte breakValue = 0;
        public string breakTeamName;
    }

    /// <summary>
    /// 판매 예상 정보
    /// </summary>
    public class EventSellInfo
    {
        public SellPlayerInfo playerInfo = new SellPlayerInfo();
        public long priceScout = 0;   //수수료포함가격
        public long priceSell = 0;    //수수료없는가격(판매가)
        public long priceMin = 1000;   //최소가격
        public long priceMax = 0;      //최대가격
        public byte commisionBase = 0;      //판매수수료비율 기본치
        /// <summary>
        /// isCommisionEvent compares this with commisionBase and is true only when the current rate
        /// is lower, for example 5 against a base of 10.
        /// </summary>
        public byte commisiionPer = 0;      //판매수수료비율 현재

        /// <summary>
        /// Example: priceScout 11,000 and priceSell 10,000 give a commission of 1,000.
        /// </summary>
        public long priceCommission { get { return this.priceScout - this.priceSell; } }
        // 수수료 증가 이벤트 적용 여부
        public bool isCommisionEvent { get { return this.commisiionPer < this.commisionBase ? true : false; } }
    }

    public class EventSellResult
    {
        public long rewardGold = 0;     //획득골드
        public SellPlayerInfo playerInfo = new SellPlayerInfo();      //판매완료정보
    }


    /// <summary>
    /// One entry in a hot-player ranking, with card identity and price inherited from DefaultInfo.
    /// rankType holds one of the three constants below.
    /// </summary>
    public class HotRankListData : DefaultInfo
    {
        public const int HIGHEST_RISE = 1;    // 가격 상승
        public const int HIGHEST_PRICE = 2;   // 최고가 경신
        public const int HIGHEST_SOLD = 3;    // 최다 판매

        public int rankType { get; set; }
        public long prevPrice { get; set; }
        /// <summary>
        /// Aliases the inherited price field, so DefaultInfo.Copy, Clear and SetEquals also change
        /// risePrice.
        /// </summary>
        public long risePrice { get { return this.price; } set { this.price = value; } }
        public float rate { get; set; }
        public int soldCount { get; set; }
    }

    public class HotPlayerList
    {
        /// <summary>
        /// Creates the three ranking lists once. Their setters are private, so they are never
        /// replaced, and Clear empties them in place.
        /// </summary>
        public HotPlayerList()
        {
            quickPriceList = new List<HotRankListData>();
            topPriceList = new List<HotRankListData>();
            bestSellerList = new List<HotRankListData>();
        }

        public double lastUpdateTime { get; set; }
        public List<HotRankListData> quickPriceList { get; private set; }
        public List<HotRankListData> topPriceList { get; private set; }
        public List<HotRankListData> bestSellerList { get; private set; }

        /// <summary>
        /// lastUpdateTime is an OLE Automation date stored as a double, converted with
        /// DateTime.FromOADate.
        /// </summary>
        public DateTime updateTime { get { return DateTime.FromOADate(this.lastUpdateTime); } }

        public void Clear()
        {
            this.quickPriceList.Clear();
            this.topPriceList.Clear();
            this.bestSellerList.Clear();
        }
    }
}
