/// <summary>
/// Tracks per-player streak counters, one Value per nested Type, where each Value carries the
/// current run and the best run seen. Value is a struct, so GetRecord and the indexer return
/// copies: a caller applies Renew or Break to the copy and writes it back through SetRecord or the
/// indexer for the change to stick. Reset fills every slot with Value(0). Clone and CopyTo
/// duplicate the record, optionally keeping only the current run as both its ongoing and maximum.
/// </summary>
public class StreakRecord : IRecord
{
    private const int RecordCount = (int)Type.RecordMax;

    public StreakRecord(int _uID, int _pID, int _tID, int _enchant = 1, byte _break = 0)
    {
        this.uID = _uID;
        this.subID = _pID;
        this.teamID = _tID;
        this.enchant = (byte)_enchant;
        this.breakValue = _break;
        // new Value[] leaves every slot at default(Value), with ongoing and maximum both 0, the
        // same state Reset produces.
        this.record = new Value[RecordCount];
    }

    public int uID { get; private set; }
    public int subID { get; private set; }
    public int teamID { get; private set; }
    public byte enchant { get; private set; }
    public byte breakValue { get; private set; }
    public int uniqueID { get { return this.uID; } }
    public int playerUID { get { return this.subID; } }
    public RecordType recordType { get { return RecordType.Streak; } }
    public Value[] record { get; private set; }

    public void Reset()
    {
        for (int i = 0; i < this.record.Length; ++i)
        {
            this.record[i] = new Value(0);
        }
    }

    public void SetRecord(Type type, Value value)
    {
        this.LOG("[S.RECORD] P.{0} : {1} ({2}) > ({3})", this.playerUID, type, this.GetRecord(type).ToString(), value.ToString());
        this.record[(int)type] = value;
    }

    public Value GetRecord(Type type)
    {
        return this.record[(int)type];
    }

    public Value this[int index]
    {
        get { return ((0 <= index) && (index < RecordCount)) ? this.record[index] : new Value(0); }
        set { if ((0 <= index) && (index < RecordCount)) { this.record[index] = value; } }
    }

    public void CopyTo(StreakRecord objRecord, bool isLastValue = false)
    {
        objRecord.uID = this.uID;
        objRecord.subID = this.subID;
        objRecord.teamID = this.teamID;
        objRecord.enchant = this.enchant;
        objRecord.breakValue = this.breakValue;
        for (int i = 0; i < RecordCount; ++i)
        {
            // With isLastValue each slot becomes Value(ongoing) and the stored maximum is
            // discarded, e.g. ongoing 3 with maximum 7 becomes 3 and 3; otherwise the struct is
            // copied as it is.
            objRecord.record[i] = isLastValue ? new Value(this.record[i].ongoing) : this.record[i];
        }
    }

    public StreakRecord Clone(bool isLastValue = false)
    {
        StreakRecord clone = new StreakRecord(this.uniqueID, this.playerUID, this.teamID, this.enchant, this.breakValue);
        this.CopyTo(clone, isLastValue);
        return clone;
    }

    protected void LOG(string format, params object[] args)
    {
    }

    public struct Value
    {
        public ushort ongoing;
        public ushort maximum;

        /// <summary>
        /// Both ints are cast to ushort, so out-of-range values wrap, e.g. 65536 stores 0.
        /// </summary>
        public Value(int ongoing, int maximum)
        {
            this.ongoing = (ushort)ongoing;
            this.maximum = (ushort)maximum;
        }
        public Value(int value) : this(value, value) { }

        /// <summary>
        /// value only gates the call: any positive value advances ongoing by exactly one, and
        /// maximum follows when ongoing passes it, so ongoing 4 with maximum 4 becomes 5 and 5.
        /// Zero or negative returns false with no change.
        /// </summary>
        public bool Renew(int value = 1)
        {
            if (value <= 0)
            {
                return false;
            }

            this.ongoing++;
            if (this.maximum < this.ongoing)
            {
                this.maximum = this.ongoing;
            }
            return true;
        }

        /// <summary>
        /// Returns true only when a running streak was ended; maximum is kept, so the best run
        /// survives the break.
        /// </summary>
        public bool Break()
        {
            if (0 < this.ongoing)
            {
                this.ongoing = 0;
                return true;
            }
            return false;
        }
        
        public string ToString()
        {
            return string.Format("{0}, Max({1})", this.ongoing, this.maximum);
        }

        /// <summary>
        /// These comparers are ascending, so smaller counts sort first.
        /// </summary>
        public static int CompareByOngoing(Value left, Value right)
        {
            if (left.ongoing > right.ongoing)
            {
                return 1;
            }
            else if (left.ongoing < right.ongoing)
            {
                return -1;
            }
            return 0;
        }

        public static int CompareByMaxinum(Value left, Value right)
        {
            if (left.maximum > right.maximum)
            {
                return 1;
            }
            else if (left.maximum < right.maximum)
            {
                return -1;
            }
            return 0;
        }
    }

    public enum Type
    {
        Game_Hit = 0,       // 연속 안타
        Game_Homerun,       // 연속 홈런
        Game_RBI,           // 연속 타점
        Game_Runs,          // 연속 득점
        Game_Steal,         // 연속 도루

        Bat_Hit,            // 연속 타석 안타
        Bat_Homerun,        // 연속 타석 홈런

        Game_QS,            // 연속 QS

        Bat_Strikeout,      // 연속 삼진
        Bat_Out,            // 연속 아웃

        /// <summary>
        /// Not a streak slot; its value sets the array length.
        /// </summary>
        RecordMax
    }
}
