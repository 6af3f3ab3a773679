/*
 * Keeps one batter's counting stats as an int array indexed by BatterRecord.Type, along with team,
 * player and lineup data. Rate stats (AB, AVG, OBP, SLG, OPS) are not stored; each read recomputes
 * them through RecordCalc from the current counters. Counters grow through AddRecord, through Add,
 * which merges another record category by category, or through the bounds-checked indexer. CopyTo
 * and Clone duplicate a record into a separate array. The static CompareBy methods share the
 * (left, right) → int shape, so they can be passed to List.Sort to rank batters.
 */
using System;
using System.Collections.Generic;

public class BatterRecord : IRecord
{
    /// <summary>
    /// Each member is an index into record. RecordMax is the number of counters and sizes the
    /// array, so any new category must go before it.
    /// </summary>
    public enum Type
    {
        Game = 0,
        Bat,
        SacrificeHit,
        Hit1,
        Hit2,
        Hit3,
        Homerun,
        RBI,
        Runs,
        StrikeOut,
        Balls,
        BallD,
        StealTry,
        StealSuccess,
        BError,

        RecordMax
    };

    /// <summary>
    /// The _pID argument is stored as subID, which playerUID returns. Enchant, break value,
    /// position, lineup, order and every counter start at 0.
    /// </summary>
    public BatterRecord(int _uID, int _pID, int _tID = 0)
    {
        uID             = _uID;
        subID           = _pID;
        teamID          = _tID;

        enchant         = 0;
        breakValue      = 0;
        position        = 0;

        lineup          = 0;
        order           = 0;

        this.record     = new int[(int)BatterRecord.Type.RecordMax];
    }

    // interface IRecord─Д┼╟ ▒и├╩йл балде ╛╞┴ш ┴╢йл еы╝з╟╧┴Ш ╛╩└╜
    public int uID { get; private set; } // interface IRecord─Д┼╟ ▒и├╩йл балде ╛╞┴ш ┴╢йл еы╝з╟╧┴Ш ╛╩└╜
    public int subID { get; private set; } // interface IRecord─Д┼╟ ▒и├╩йл балде ╛╞┴ш ┴╢йл еы╝з╟╧┴Ш ╛╩└╜
    public int teamID { get; private set; } // interface IRecord─Д┼╟ ▒и├╩йл балде ╛╞┴ш ┴╢йл еы╝з╟╧┴Ш ╛╩└╜

    /// <summary>
    /// uniqueID and playerUID are read-only aliases for uID and subID.
    /// </summary>
    public int  uniqueID { get { return uID; } }
    public int  playerUID { get { return subID; } }
    public RecordType recordType { get { return RecordType.Batter; } }
    /// <summary>
    /// The setter is private, but callers get the array itself, so they can still write its
    /// elements directly.
    /// </summary>
    public int[]  record { get; private set; }
    public byte enchant { get; private set; }
    public byte breakValue { get; private set; }
    public byte position { get; private set; }
    public byte lineup { get; private set; }
    public byte order { get; private set; }
    /// <summary>
    /// A record counts as playing only when order is above 0. The constructor and Reset both set
    /// order to 0, so isGamePlay stays false until SetGamePlay passes a positive order.
    /// </summary>
    public bool isGamePlay { get { return 0 < order ? true : false; } }

    /// <summary>
    /// Clears the counters, lineup and order. Ids, enchant, breakValue and position are kept.
    /// </summary>
    public void Reset()
    {
        for (int i = 0; i < this.record.Length; i++)
        {
            this.record[i] = 0;
        }

        lineup = 0;
        order = 0;
    }

    /// <summary> 嚢綬 и啪陛 臢啗熱蒂 氬頂棻. </summary>
    public void AddRecord(BatterRecord.Type type, int value = 1)
    {
        // Only positive values are added. Zero or a negative value leaves the counter unchanged,
        // and the log call runs either way.
        if(0 < value)
            this.record[(int)type] += value;

        LOG("[B.RECORD] P.{0} >> {1} = {2}, add({3})", playerUID, type.ToString(), this.record[(int)type], value);
    }

    /// <summary> 嚢綬 и啪陛 臢啗熱蒂 撲薑и棻. </summary>
    public void SetRecord(BatterRecord.Type type, int value)
    {
        // Uses the same positive-only rule as AddRecord, so this method cannot bring a counter
        // down to 0. Reset or the indexer setter can.
        if(0 < value)
            this.record[(int)type] = value;
    }

    /// <summary> 嚢綬 и啪陛 啗蒂 橢橫紫歷棻 </summary>
    public int GetRecord(BatterRecord.Type type)
    {
        // There is no range check here, unlike the indexer: a cast value outside 0..RecordMax-1
        // throws IndexOutOfRangeException.
        return this.record[(int)type];
    }

    // This method is used to get data from the state index.
    public int this[int index]
    {
        get
        {
            // An out-of-range read returns 0 and an out-of-range write is ignored. The setter
            // stores any value, including zero or a negative.
            if (( 0 <= index ) && ( index < (int)BatterRecord.Type.RecordMax ))
            {
                return this.record[index];
            }

            return 0;
        }

        set
        {
            if (( 0 <= index ) && ( index < (int)BatterRecord.Type.RecordMax ))
            {
                this.record[index] = value;
            }
        }
    }
    
    /// <summary>
    /// Bat is treated as all plate appearances and the non-at-bat outcomes are subtracted from it.
    /// Example: Bat 10, SacrificeHit 1, Balls 2, BallD 1 gives AB 6.
    /// </summary>
    public int AB { get { return RecordCalc.AB(GetRecord(Type.Bat), GetRecord(Type.SacrificeHit), GetRecord(Type.Balls), GetRecord(Type.BallD)); } }
    public int HIT { get { return RecordCalc.HIT(GetRecord(Type.Hit1), GetRecord(Type.Hit2), GetRecord(Type.Hit3), GetRecord(Type.Homerun)); } }

    public int BSD { get { return RecordCalc.BSD(GetRecord(Type.Balls), GetRecord(Type.BallD)); } }
    /// <summary>
    /// These rates are recomputed from the counters on every read, so a comparer that reads them
    /// several times repeats the arithmetic each time.
    /// </summary>
    public float AVG { get { return RecordCalc.AVG(HIT, AB); } }
    public float OBP { get { return RecordCalc.OBP(HIT, AB, GetRecord(Type.Balls), GetRecord(Type.BallD), GetRecord(Type.SacrificeHit)); } }
    public float SLG { get { return RecordCalc.SLG(HIT, AB, GetRecord(Type.Hit2), GetRecord(Type.Hit3), GetRecord(Type.Homerun)); } }
    public float OPS { get { return RecordCalc.OPS(OBP, SLG); } }

    public void SetBaseInfo(int _enchant, int _position, byte _breakValue)
    {
        // The int arguments are cast to byte. In the default unchecked context, values outside
        // 0..255 keep only their low 8 bits.
        this.enchant    = (byte)_enchant;
        this.breakValue = _breakValue;
        this.position   = (byte)_position;
    }

    public void SetGamePlay(int _lineup, int _order)
    {
        // Lineup and order are also cast to byte. A positive order is what makes isGamePlay true.
        this.lineup     = (byte)_lineup;
        this.order      = (byte)_order;

        LOG("[B.RECORD] P.{0} >> GamePlay : lineup.{1} order.{2}", playerUID, _lineup, _order);
    }

    /// <summary> 嚢綬 в菟 ⑽鷓Ы薛 曖 羲 陞曖 等檜攪蒂 殮溘 嫡朝棻 </summary>
    public void Add(BatterRecord objRecord)
    {
        // Reads the other record through its indexer and adds through AddRecord, so only positive
        // counts merge. Example: this Hit1 2 plus other Hit1 3 gives 5, while an entry of 0 or
        // less in the other record changes nothing.
        for (int i = 0; i < (int)BatterRecord.Type.RecordMax; i++)
        {
            this.AddRecord((BatterRecord.Type)i, objRecord[i]);
        }
    }

    /// <summary> 嚢綬 в菟 ⑽鷓Ы薛曖 等檜攪蒂 葆莖幗虜腆 嚢綬縑 匙薯и棻. </summary>
    public void CopyTo(BatterRecord objRecord)
    {
        // Private setters are reachable here because the target is the same class, so every
        // identity and lineup field is overwritten.
        objRecord.uID = this.uID;
        objRecord.subID = this.subID;
        objRecord.teamID = this.teamID;
        objRecord.enchant = this.enchant;
        objRecord.breakValue = this.breakValue;
        objRecord.position = this.position;
        objRecord.lineup = this.lineup;
        objRecord.order = this.order;

        for (int i = 0; i < (int)BatterRecord.Type.RecordMax; i++)
        {
            // Values are copied element by element into the target's existing array, so afterwards
            // the two records do not share storage.
            objRecord.record[i] = this.record[i];
        }
    }

    /// <summary> 嚢綬 в菟 ⑽鷓Ы薛曖 等檜攪蒂 葆莖幗虜腆 鼻煎遴 嚢綬蒂 儅擒и棻. </summary>
    public BatterRecord Clone()
    {
        // Starts from an all-zero record and lets CopyTo fill in every field and counter.
        BatterRecord batterRecord = new BatterRecord(0, 0, 0);

        this.CopyTo(batterRecord);

        return batterRecord;
    }

    protected void LOG(string format, params object[] args)
    {
    }

    // Comparers
    public static int CompareByTeam(BatterRecord left, BatterRecord right)
    {
        // Sorts ascending by teamID, so lower team ids come first.
        if(left.teamID > right.teamID) return 1;
        else if(left.teamID < right.teamID) return -1;
        return 0;
    }

    public static int CompareByGame(BatterRecord left, BatterRecord right)
    {
        // Like most comparers below, this returns 1 when left has the smaller value, so sorting
        // puts the larger value first. Example: Game 5 vs 3 returns -1, so the record with 5 sorts
        // first.
        if (left.GetRecord(Type.Game) < right.GetRecord(Type.Game)) return 1;
        else if (left.GetRecord(Type.Game) > right.GetRecord(Type.Game)) return -1;
        return 0;
    }

    public static int CompareByBat(BatterRecord left, BatterRecord right)
    {
        if (left.GetRecord(Type.Bat) < right.GetRecord(Type.Bat)) return 1;
        else if (left.GetRecord(Type.Bat) > right.GetRecord(Type.Bat)) return -1;
        return 0;
    }

    public static int CompareBySacrificeHit(BatterRecord left, BatterRecord right)
    {
        if (left.GetRecord(Type.SacrificeHit) < right.GetRecord(Type.SacrificeHit)) return 1;
        else if (left.GetRecord(Type.SacrificeHit) > right.GetRecord(Type.SacrificeHit)) return -1;
        return 0;
    }

    public static int CompareByHit1(BatterRecord left, BatterRecord right)
    {
        if (left.GetRecord(Type.Hit1) < right.GetRecord(Type.Hit1)) return 1;
        else if (left.GetRecord(Type.Hit1) > right.GetRecord(Type.Hit1)) return -1;
        return 0;
    }

    public static int CompareByHit2(BatterRecord left, BatterRecord right)
    {
        if (left.GetRecord(Type.Hit2) < right.GetRecord(Type.Hit2)) return 1;
        else if (left.GetRecord(Type.Hit2) > right.GetRecord(Type.Hit2)) return -1;
        return 0;
    }

    public static int CompareByHit3(BatterRecord left, BatterRecord right)
    {
        if (left.GetRecord(Type.Hit3) < right.GetRecord(Type.Hit3)) return 1;
        else if (left.GetRecord(Type.Hit3) > right.GetRecord(Type.Hit3)) return -1;
        return 0;
    }

    public static int CompareByHomerun(BatterRecord left, BatterRecord right)
    {
        if (left.GetRecord(Type.Homerun) < right.GetRecord(Type.Homerun)) return 1;
        else if (left.GetRecord(Type.Homerun) > right.GetRecord(Type.Homerun)) return -1;
        else return CompareBySLG(left, right);
    }

    public static int CompareByRBI(BatterRecord left, BatterRecord right)
    {
        if (left.GetRecord(Type.RBI) < right.GetRecord(Type.RBI)) return 1;
        else if (left.GetRecord(Type.RBI) > right.GetRecord(Type.RBI)) return -1;
        // Ties on RBI put the record with fewer at-bats first. Example: both have 10 RBI, left AB
        // 40 and right AB 30, so the result is 1 and right comes first.
        if(left.AB > right.AB) return 1;
        else if (left.AB < right.AB) return -1;
        return 0;
    }

    public static int CompareByRuns(BatterRecord left, BatterRecord right)
    {
        if (left.GetRecord(Type.Runs) < right.GetRecord(Type.Runs)) return 1;
        else if (left.GetRecord(Type.Runs) > right.GetRecord(Type.Runs)) return -1;
        if(left.AB > right.AB) return 1;
        else if (left.AB < right.AB) return -1;
        return 0;
    }

    public static int CompareByStrikeOut(BatterRecord left, BatterRecord right)
    {
        if (left.GetRecord(Type.StrikeOut) < right.GetRecord(Type.StrikeOut)) return 1;
        else if (left.GetRecord(Type.StrikeOut) > right.GetRecord(Type.StrikeOut)) return -1;
        return 0;
    }

    public static int CompareByBalls(BatterRecord left, BatterRecord right)
    {
        if (left.GetRecord(Type.Balls) < right.GetRecord(Type.Balls)) return 1;
        else if (left.GetRecord(Type.Balls) > right.GetRecord(Type.Balls)) return -1;
        if (left.AB > right.AB) return 1;
        else if (left.AB < right.AB) return -1;
        return 0;
    }

    public static int CompareByBallD(BatterRecord left, BatterRecord right)
    {
        if (left.GetRecord(Type.BallD) < right.GetRecord(Type.BallD)) return 1;
        else if (left.GetRecord(Type.BallD) > right.GetRecord(Type.BallD)) return -1;
        if (left.AB > right.AB) return 1;
        else if (left.AB < right.AB) return -1;
        return 0;
    }

    public static int CompareByStealTry(BatterRecord left, BatterRecord right)
    {
        if (left.GetRecord(Type.StealTry) < right.GetRecord(Type.StealTry)) return 1;
        else if (left.GetRecord(Type.StealTry) > right.GetRecord(Type.StealTry)) return -1;
        return 0;
    }

    public static int CompareByStealSuccess(BatterRecord left, BatterRecord right)
    {
        if (left.GetRecord(Type.StealSuccess) < right.GetRecord(Type.StealSuccess)) return 1;
        else if (left.GetRecord(Type.StealSuccess) > right.GetRecord(Type.StealSuccess)) return -1;
        // Equal steals put the record with fewer attempts first.
        if (left.GetRecord(Type.StealTry) > right.GetRecord(Type.StealTry)) return 1;
        else if (left.GetRecord(Type.StealTry) < right.GetRecord(Type.StealTry)) return -1;
        return 0;
    }

    public static int CompareByAB(BatterRecord left, BatterRecord right)
    {
        // Sorts by AB descending and has no tie-breaker, so equal AB returns 0.
        if (left.AB < right.AB) return 1;
        else if (left.AB > right.AB) return -1;
        return 0;
    }

    public static int CompareByHIT(BatterRecord left, BatterRecord right)
    {
        if (left.HIT < right.HIT) return 1;
        else if (left.HIT > right.HIT) return -1;
        if (left.AB > right.AB) return 1;
        else if (left.AB < right.AB) return -1;
        return 0;
    }

    public static int CompareByAVG(BatterRecord left, BatterRecord right)
    {
        // AVG is a float. Exact equality falls through to the AB tie-breaker, where fewer at-bats
        // rank higher.
        if (left.AVG < right.AVG) return 1;
        else if (left.AVG > right.AVG) return -1;
        if (left.AB > right.AB) return 1;
        else if (left.AB < right.AB) return -1;
        return 0;
    }

    public static int CompareByOBP(BatterRecord left, BatterRecord right)
    {
        if(left.OBP < right.OBP) return 1;
        else if (left.OBP > right.OBP) return -1;
        if (left.AB > right.AB) return 1;
        else if (left.AB < right.AB) return -1;
        return 0;
    }

    public static int CompareBySLG(BatterRecord left, BatterRecord right)
    {
        if(left.SLG < right.SLG) return 1;
        else if (left.SLG > right.SLG) return -1;
        if (left.AB > right.AB) return 1;
        else if (left.AB < right.AB) return -1;
        return 0;
    }

    public static int CompareByOPS(BatterRecord left, BatterRecord right)
    {
        if(left.OPS < right.OPS) return 1;
        else if (left.OPS > right.OPS) return -1;
        if (left.AB > right.AB) return 1;
        else if (left.AB < right.AB) return -1;
        return 0;
    }

    public static int CompareByLineupNo(BatterRecord left, BatterRecord right)
    {
        // Sorts ascending by lineup and then by order, so the batting order reads from the first
        // slot down.
        if (left.lineup > right.lineup) return 1;
        else if (left.lineup < right.lineup) return -1;
        if (left.order > right.order) return 1;
        else if (left.order < right.order) return -1;
        return 0;
    }

}
