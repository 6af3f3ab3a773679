/// <summary>
/// Holds a player's reference statistics as floats in a fixed 19-slot array indexed by
/// PlayerBaseRecord, together with identity, enchant, position and year fields. It can be built
/// from raw ids or filled from a PlayerBase, whose baseRecord values are copied slot by slot
/// through SetRecord. Inning reads the OUT slot directly, and InningString formats it as whole
/// innings plus thirds. Clone and CopyTo duplicate the ids, year and array values into a fresh
/// record.
/// </summary>
public class RealRecord : IRecord
{
    private const int RecordCount = 19;

    public RealRecord(int _uID, int _pID, int _tID)
    {
        this.uID    = _uID;
        this.subID  = _pID;
        this.teamID = _tID;
        this.record = new float[RecordCount];
    }

    public RealRecord(PlayerBase playerBase)
    {
        this.uID = playerBase.uniqueID;
        this.subID = playerBase.playerID;
        this.teamID = playerBase.teamID;
        // SetBaseInfo writes only enchant, position and year, so calling it before the array is
        // allocated works.
        this.SetBaseInfo(playerBase.playerEnchant, (int)playerBase.mainPosition, playerBase.year);
        this.record = new float[RecordCount];
        for (int i = 0; i < RecordCount; ++i)
        {
            // Copies baseRecord slots 0 to 18; SetRecord skips values at or below zero, so those
            // slots keep the array's default 0.
            SetRecord((PlayerBaseRecord)i, playerBase.playerData.baseRecord[i]);
        }
    }

    public int uID { get; private set; }
    public int subID { get; private set; }
    public int teamID { get; private set; }
    public int uniqueID { get { return this.uID; } }
    public int playerUID { get { return this.subID; } }
    public RecordType recordType { get { return RecordType.Real; } }

    public byte enchant { get; private set; }
    public byte breakValue { get; private set; }
    public byte position { get; private set; }
    public byte order { get; private set; }
    public int year { get; private set; }

    public bool isGamePlay { get { return (0 < this.order) ? true : false; } }
    /// <summary>
    /// Position values 10, 11 and 12 count as pitcher; any other value, including the default 0,
    /// does not.
    /// </summary>
    public bool isPitcher { get { return (10 <= this.position && this.position <= 12) ? true : false; } }

    public float[] record { get; private set; }

    public float Inning { get { return GetRecord(PlayerBaseRecord.OUT); } }
    public string InningString
    {
        get
        {
            // Converts innings back to thirds, with 0.01 absorbing float error: 6.6666665 * 3 +
            // 0.01 truncates to 20, giving "6 2/3"; 0.3333 gives 1 and "1/3"; 7.0 gives 21 and
            // "7".
            int result = (int)(Inning * 3 + 0.01); // 오차범위로 0.01
            int wholeInnings = result / 3;
            int thirds = result % 3;
            if (thirds == 0) { return wholeInnings.ToString(); }
            if (0 < wholeInnings) { return string.Format("{0} {1}/3", wholeInnings.ToString(), thirds.ToString()); }
            return string.Format("{0}/3", thirds.ToString());
        }
    }

    public void Reset()
    {
        for (int i = 0; i < this.record.Length; ++i)
        {
            this.record[i] = 0f;
        }
    }

    public void SetRecord(PlayerBaseRecord type, float value)
    {
        // Only positive values are stored, and zero or negative values leave the old one, so
        // clearing a slot takes the indexer or Reset.
        if (value > 0f)
        {
            this.record[(int)type] = value;
        }
    }

    public float GetRecord(PlayerBaseRecord type)
    {
        return this.record[(int)type];
    }

    public float this[int index]
    {
        get { return ((0 <= index) && (index < RecordCount)) ? this.record[index] : 0f; }
        set { if ((0 <= index) && (index < RecordCount)) { this.record[index] = value; } }
    }

    public void SetBaseInfo(int _enchant, int _position, int _year)
    {
        this.enchant = (byte)_enchant;
        this.position = (byte)_position;
        this.year = _year;
    }

    public void SetGamePlay(int _order)
    {
        this.order = (byte)_order;
        this.LOG("[P.RECORD] P.{0} >> GamePlay : order.{1}", this.playerUID, _order);
    }

    public void CopyTo(RealRecord objRecord)
    {
        objRecord.uID = this.uID;
        objRecord.subID = this.subID;
        objRecord.teamID = this.teamID;
        objRecord.year = this.year;
        for (int i = 0; i < RecordCount; ++i)
        {
            objRecord.record[i] = this.record[i];
        }
    }

    public RealRecord Clone()
    {
        RealRecord clone = new RealRecord(this.uniqueID, this.playerUID, this.teamID);
        this.CopyTo(clone);
        return clone;
    }

    protected void LOG(string format, params object[] args)
    {
    }
}
