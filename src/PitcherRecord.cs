/// <summary>
/// Holds one pitcher's counting statistics in an int array indexed by the nested Type enum, next to
/// identity fields (uID, subID, teamID) and byte-sized base info (enchant, breakValue, position,
/// order). Counts are written through SetRecord, AddRecord or the bounds-checked indexer, and Add
/// folds a second record's counts into this one, so per-game records can be summed into totals.
/// Rate properties such as ERA, OBA and WHIP are recomputed from the raw counts on every read by
/// calling RecordCalc. The static CompareBy methods fit Comparison-style sorting of record lists,
/// and Clone/CopyTo produce a copy with its own array.
/// </summary>
public class PitcherRecord : IRecord
{
    /// <summary>
    /// The array length follows the enum because RecordMax is its last member, so a new Type added
    /// before RecordMax grows every record; inserting a member in the middle shifts the index every
    /// later counter is stored under.
    /// </summary>
    private const int RecordCount = (int)Type.RecordMax;

    /// <summary>
    /// _pID becomes subID, which is exposed as playerUID; teamID defaults to 0 when omitted, and
    /// every count starts at zero because new int[] is zero-filled.
    /// </summary>
    public PitcherRecord(int _uID, int _pID, int _tID = 0)
    {
        this.uID        = _uID;
        this.subID      = _pID;
        this.teamID     = _tID;
        this.enchant    = 0;
        this.breakValue = 0;
        this.position   = 0;
        this.order      = 0;
        this.record     = new int[RecordCount];
    }

    public int uID { get; private set; }
    public int subID { get; private set; }
    public int teamID { get; private set; }
    /// <summary>
    /// uniqueID and playerUID are read-only aliases over uID and subID, so both names always report
    /// the same values.
    /// </summary>
    public int uniqueID { get { return this.uID; } }
    public int playerUID { get { return this.subID; } }
    public RecordType recordType { get { return RecordType.Pitcher; } }

    public int[] record { get; private set; }
    public byte enchant { get; private set; }
    public byte breakValue { get; private set; }
    public byte position { get; private set; }
    public byte order { get; private set; }
    /// <summary>
    /// A record counts as played once SetGamePlay stores a positive order; the constructor's 0
    /// means not played.
    /// </summary>
    public bool isGamePlay { get { return (0 < this.order) ? true : false; } }

    public void Reset()
    {
        // Only the counts are zeroed; identity, enchant, position and order are kept, so
        // isGamePlay reports the same as before the reset.
        for (int i = 0; i < this.record.Length; ++i)
        {
            this.record[i] = 0;
        }
    }

    public void SetRecord(Type type, int value)
    {
        // Negative values are dropped and the previous count stays; zero is accepted, so
        // SetRecord(type, 0) clears a single counter.
        if (value >= 0)
        {
            this.record[(int)type] = value;
        }
    }

    /// <summary>
    /// Adds value to the counter only when it is positive, so this never decrements; the default
    /// adds one, e.g. AddRecord(Type.Win) takes Win from 3 to 4.
    /// </summary>
    public void AddRecord(Type type, int value = 1)
    {
        if (value > 0)
        {
            this.record[(int)type] += value;
        }

        // The log call sits after the guard, so it reports the current total even when nothing was
        // added.
        this.LOG("[P.RECORD] P.{0} >> {1} = {2}, add({3})", this.playerUID, type.ToString(), this.record[(int)type], value);
    }

    public int GetRecord(Type type)
    {
        return this.record[(int)type];
    }

    /// <summary>
    /// Index-based access used by Add: an index outside 0..RecordCount-1 reads as 0 and writes to
    /// it are ignored, whereas GetRecord indexes the array directly and throws for an out-of-range
    /// cast value.
    /// </summary>
    public int this[int index]
    {
        get { return ((0 <= index) && (index < RecordCount)) ? this.record[index] : 0; }
        set { if ((0 <= index) && (index < RecordCount)) { this.record[index] = value; } }
    }

    /// <summary>
    /// Derived statistics are computed from the raw counters on each read and are not cached, so
    /// they always reflect the latest counts.
    /// </summary>
    public string InningString { get { return RecordCalc.InningString(this.GetRecord(Type.Outs)); } }
    public float Inning { get { return RecordCalc.Inning(this.GetRecord(Type.Outs)); } }
    public ushort BSD { get { return RecordCalc.BSD(this.GetRecord(Type.Balls), this.GetRecord(Type.BallD)); } }
    public float ERA { get { return RecordCalc.ERA(this.GetRecord(Type.Game), this.GetRecord(Type.PRuns), this.GetRecord(Type.Outs)); } }
    public float OBA { get { return RecordCalc.OBA(this.GetRecord(Type.PHit), this.GetRecord(Type.OpponentBat)); } }
    public float WHIP { get { return RecordCalc.WHIP(this.GetRecord(Type.Game), this.GetRecord(Type.Balls), this.GetRecord(Type.PHit), this.Inning); } }

    /// <summary>
    /// Each int is cast to byte, keeping only the low 8 bits, e.g. 300 is stored as 44; each
    /// parameter goes to its matching field even though the assignment order differs.
    /// </summary>
    public void SetBaseInfo(int _enchant, int _position, int _breakValue)
    {
        this.enchant = (byte)_enchant;
        this.breakValue = (byte)_breakValue;
        this.position = (byte)_position;
    }

    public void SetGamePlay(int _order)
    {
        // The same byte truncation applies: an order of 256 stores 0, which makes isGamePlay
        // false.
        this.order = (byte)_order;
        this.LOG("[P.RECORD] P.{0} >> GamePlay : order.{1}", this.playerUID, _order);
    }

    /// <summary>
    /// Sums every counter of objRecord into this one through AddRecord, so non-positive source
    /// values are skipped and this record's identity and base info are untouched; e.g. Outs 9 here
    /// plus Outs 6 there gives 15.
    /// </summary>
    public void Add(PitcherRecord objRecord)
    {
        for (int i = 0; i < RecordCount; ++i)
        {
            this.AddRecord((Type)i, objRecord[i]);
        }
    }

    /// <summary>
    /// Overwrites every field of objRecord through its private setters, which are reachable inside
    /// the same class, and copies element by element into objRecord's existing array, so the two
    /// records never share storage.
    /// </summary>
    public void CopyTo(PitcherRecord objRecord)
    {
        objRecord.uID = this.uID;
        objRecord.subID = this.subID;
        objRecord.teamID = this.teamID;
        objRecord.enchant = this.enchant;
        objRecord.position = this.position;
        objRecord.order = this.order;
        objRecord.breakValue = this.breakValue;
        for (int i = 0; i < RecordCount; ++i)
        {
            objRecord.record[i] = this.record[i];
        }
    }

    /// <summary>
    /// The constructor allocates a fresh array, and CopyTo then fills it along with the remaining
    /// fields, so changing the clone leaves this record unchanged.
    /// </summary>
    public PitcherRecord Clone()
    {
        PitcherRecord clone = new PitcherRecord(this.uniqueID, this.playerUID, this.teamID);
        this.CopyTo(clone);
        return clone;
    }

    protected void LOG(string format, params object[] args)
    {
    }

    /// <summary>
    /// Orders by teamID ascending, e.g. team 1 before team 2.
    /// </summary>
    public static int CompareByTeam(PitcherRecord left, PitcherRecord right)
    {
        if (left.teamID > right.teamID)
        {
            return 1;
        }
        else if (left.teamID < right.teamID)
        {
            return -1;
        }
        return 0;
    }

    /// <summary>
    /// Counting-stat comparers return 1 when left is smaller, so a sort puts larger values first:
    /// Game 30 sorts before Game 25. Equal values return 0 with no tiebreak here.
    /// </summary>
    public static int CompareByGame(PitcherRecord left, PitcherRecord right)
    {
        if (left.GetRecord(Type.Game) < right.GetRecord(Type.Game))
        {
            return 1;
        }
        else if (left.GetRecord(Type.Game) > right.GetRecord(Type.Game))
        {
            return -1;
        }
        return 0;
    }

    public static int CompareByOuts(PitcherRecord left, PitcherRecord right)
    {
        if (left.GetRecord(Type.Outs) < right.GetRecord(Type.Outs))
        {
            return 1;
        }
        else if (left.GetRecord(Type.Outs) > right.GetRecord(Type.Outs))
        {
            return -1;
        }
        return 0;
    }

    public static int CompareByWin(PitcherRecord left, PitcherRecord right)
    {
        if (left.GetRecord(Type.Win) < right.GetRecord(Type.Win))
        {
            return 1;
        }
        else if (left.GetRecord(Type.Win) > right.GetRecord(Type.Win))
        {
            return -1;
        }
        else
        {
            // On equal Win the record with more Outs ranks first; the Hold, Save, PStrikeOut, QS,
            // CG and SHO comparers use the same Outs tiebreak.
            if (left.GetRecord(Type.Outs) < right.GetRecord(Type.Outs))
            {
                return 1;
            }
            else if (left.GetRecord(Type.Outs) > right.GetRecord(Type.Outs))
            {
                return -1;
            }
        }
        return 0;
    }

    public static int CompareByLose(PitcherRecord left, PitcherRecord right)
    {
        if (left.GetRecord(Type.Lose) < right.GetRecord(Type.Lose))
        {
            return 1;
        }
        else if (left.GetRecord(Type.Lose) > right.GetRecord(Type.Lose))
        {
            return -1;
        }
        return 0;
    }

    public static int CompareByHold(PitcherRecord left, PitcherRecord right)
    {
        if (left.GetRecord(Type.Hold) < right.GetRecord(Type.Hold))
        {
            return 1;
        }
        else if (left.GetRecord(Type.Hold) > right.GetRecord(Type.Hold))
        {
            return -1;
        }
        else
        {
            if (left.GetRecord(Type.Outs) < right.GetRecord(Type.Outs))
            {
                return 1;
            }
            else if (left.GetRecord(Type.Outs) > right.GetRecord(Type.Outs))
            {
                return -1;
            }
        }
        return 0;
    }

    public static int CompareBySave(PitcherRecord left, PitcherRecord right)
    {
        if (left.GetRecord(Type.Save) < right.GetRecord(Type.Save))
        {
            return 1;
        }
        else if (left.GetRecord(Type.Save) > right.GetRecord(Type.Save))
        {
            return -1;
        }
        else
        {
            if (left.GetRecord(Type.Outs) < right.GetRecord(Type.Outs))
            {
                return 1;
            }
            else if (left.GetRecord(Type.Outs) > right.GetRecord(Type.Outs))
            {
                return -1;
            }
        }
        return 0;
    }

    public static int CompareByOpponentBat(PitcherRecord left, PitcherRecord right)
    {
        if (left.GetRecord(Type.OpponentBat) < right.GetRecord(Type.OpponentBat))
        {
            return 1;
        }
        else if (left.GetRecord(Type.OpponentBat) > right.GetRecord(Type.OpponentBat))
        {
            return -1;
        }
        return 0;
    }

    public static int CompareBySacrificeHit(PitcherRecord left, PitcherRecord right)
    {
        if (left.GetRecord(Type.SacrificeHit) < right.GetRecord(Type.SacrificeHit))
        {
            return 1;
        }
        else if (left.GetRecord(Type.SacrificeHit) > right.GetRecord(Type.SacrificeHit))
        {
            return -1;
        }
        return 0;
    }

    public static int CompareByPHit(PitcherRecord left, PitcherRecord right)
    {
        if (left.GetRecord(Type.PHit) < right.GetRecord(Type.PHit))
        {
            return 1;
        }
        else if (left.GetRecord(Type.PHit) > right.GetRecord(Type.PHit))
        {
            return -1;
        }
        return 0;
    }

    public static int CompareByPHomerun(PitcherRecord left, PitcherRecord right)
    {
        if (left.GetRecord(Type.PHomerun) < right.GetRecord(Type.PHomerun))
        {
            return 1;
        }
        else if (left.GetRecord(Type.PHomerun) > right.GetRecord(Type.PHomerun))
        {
            return -1;
        }
        return 0;
    }

    public static int CompareByPRuns(PitcherRecord left, PitcherRecord right)
    {
        if (left.GetRecord(Type.PRuns) < right.GetRecord(Type.PRuns))
        {
            return 1;
        }
        else if (left.GetRecord(Type.PRuns) > right.GetRecord(Type.PRuns))
        {
            return -1;
        }
        return 0;
    }

    public static int CompareByPStrikeOut(PitcherRecord left, PitcherRecord right)
    {
        if (left.GetRecord(Type.PStrikeOut) < right.GetRecord(Type.PStrikeOut))
        {
            return 1;
        }
        else if (left.GetRecord(Type.PStrikeOut) > right.GetRecord(Type.PStrikeOut))
        {
            return -1;
        }
        else
        {
            if (left.GetRecord(Type.Outs) < right.GetRecord(Type.Outs))
            {
                return 1;
            }
            else if (left.GetRecord(Type.Outs) > right.GetRecord(Type.Outs))
            {
                return -1;
            }
        }
        return 0;
    }

    public static int CompareByBalls(PitcherRecord left, PitcherRecord right)
    {
        if (left.GetRecord(Type.Balls) < right.GetRecord(Type.Balls))
        {
            return 1;
        }
        else if (left.GetRecord(Type.Balls) > right.GetRecord(Type.Balls))
        {
            return -1;
        }
        return 0;
    }

    public static int CompareByBallD(PitcherRecord left, PitcherRecord right)
    {
        if (left.GetRecord(Type.BallD) < right.GetRecord(Type.BallD))
        {
            return 1;
        }
        else if (left.GetRecord(Type.BallD) > right.GetRecord(Type.BallD))
        {
            return -1;
        }
        return 0;
    }

    public static int CompareByQS(PitcherRecord left, PitcherRecord right)
    {
        if (left.GetRecord(Type.QS) < right.GetRecord(Type.QS))
        {
            return 1;
        }
        else if (left.GetRecord(Type.QS) > right.GetRecord(Type.QS))
        {
            return -1;
        }
        else
        {
            if (left.GetRecord(Type.Outs) < right.GetRecord(Type.Outs))
            {
                return 1;
            }
            else if (left.GetRecord(Type.Outs) > right.GetRecord(Type.Outs))
            {
                return -1;
            }
        }
        return 0;
    }

    public static int CompareByCG(PitcherRecord left, PitcherRecord right)
    {
        if (left.GetRecord(Type.CG) < right.GetRecord(Type.CG))
        {
            return 1;
        }
        else if (left.GetRecord(Type.CG) > right.GetRecord(Type.CG))
        {
            return -1;
        }
        else
        {
            if (left.GetRecord(Type.Outs) < right.GetRecord(Type.Outs))
            {
                return 1;
            }
            else if (left.GetRecord(Type.Outs) > right.GetRecord(Type.Outs))
            {
                return -1;
            }
        }
        return 0;
    }

    public static int CompareBySHO(PitcherRecord left, PitcherRecord right)
    {
        if (left.GetRecord(Type.SHO) < right.GetRecord(Type.SHO))
        {
            return 1;
        }
        else if (left.GetRecord(Type.SHO) > right.GetRecord(Type.SHO))
        {
            return -1;
        }
        else
        {
            if (left.GetRecord(Type.Outs) < right.GetRecord(Type.Outs))
            {
                return 1;
            }
            else if (left.GetRecord(Type.Outs) > right.GetRecord(Type.Outs))
            {
                return -1;
            }
        }
        return 0;
    }

    /// <summary>
    /// Ranks by the raw Outs count rather than the derived Inning value, with more outs first.
    /// </summary>
    public static int CompareByInning(PitcherRecord left, PitcherRecord right)
    {
        if (left.GetRecord(Type.Outs) < right.GetRecord(Type.Outs))
        {
            return 1;
        }
        else if (left.GetRecord(Type.Outs) > right.GetRecord(Type.Outs))
        {
            return -1;
        }
        return 0;
    }

    /// <summary>
    /// BSD is recomputed for both sides on every comparison, and the larger BSD sorts first.
    /// </summary>
    public static int CompareByBSD(PitcherRecord left, PitcherRecord right)
    {
        if (left.BSD < right.BSD)
        {
            return 1;
        }
        else if (left.BSD > right.BSD)
        {
            return -1;
        }
        return 0;
    }

    /// <summary>
    /// Rate comparers run the other way from the counting ones: a lower ERA sorts first because -1
    /// is returned when left is smaller, and on a tie more Outs wins. OBA and WHIP follow the same
    /// pattern. The float comparison is exact, so only identical results reach the tiebreak.
    /// </summary>
    public static int CompareByERA(PitcherRecord left, PitcherRecord right)
    {
        if (left.ERA > right.ERA)
        {
            return 1;
        }
        else if (left.ERA < right.ERA)
        {
            return -1;
        }
        else
        {
            if (left.GetRecord(Type.Outs) < right.GetRecord(Type.Outs))
            {
                return 1;
            }
            else if (left.GetRecord(Type.Outs) > right.GetRecord(Type.Outs))
            {
                return -1;
            }
        }
        return 0;
    }

    public static int CompareByOBA(PitcherRecord left, PitcherRecord right)
    {
        if (left.OBA > right.OBA)
        {
            return 1;
        }
        else if (left.OBA < right.OBA)
        {
            return -1;
        }
        else
        {
            if (left.GetRecord(Type.Outs) < right.GetRecord(Type.Outs))
            {
                return 1;
            }
            else if (left.GetRecord(Type.Outs) > right.GetRecord(Type.Outs))
            {
                return -1;
            }
        }
        return 0;
    }

    public static int CompareByWHIP(PitcherRecord left, PitcherRecord right)
    {
        if (left.WHIP > right.WHIP)
        {
            return 1;
        }
        else if (left.WHIP < right.WHIP)
        {
            return -1;
        }
        else
        {
            if (left.GetRecord(Type.Outs) < right.GetRecord(Type.Outs))
            {
                return 1;
            }
            else if (left.GetRecord(Type.Outs) > right.GetRecord(Type.Outs))
            {
                return -1;
            }
        }
        return 0;
    }

    /// <summary>
    /// Compares the order field ascending, so records with order 0 come before order 1, 2 and so
    /// on.
    /// </summary>
    public static int CompareByPotision(PitcherRecord left, PitcherRecord right)
    {
        if (left.order > right.order)
        {
            return 1;
        }
        else if (left.order < right.order)
        {
            return -1;
        }
        return 0;
    }

    /// <summary>
    /// Member order fixes each counter's array index; RecordMax is not a counter but the array
    /// length.
    /// </summary>
    public enum Type
    {
        Game,
        Outs,
        Win,
        Lose,
        Save,
        OpponentBat,
        SacrificeHit,
        PHit,
        PHomerun,
        PRuns,
        PStrikeOut,
        Balls,
        BallD,
        QS,
        CG,
        SHO,
        Hold,
        PError,
        RecordMax,
    }
}
