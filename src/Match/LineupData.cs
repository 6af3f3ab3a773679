/*
 * Holds one player's lineup slot: batting order index and position, and pitching staff index and
 * position, where -1 and None mean no slot. It can be built from a PlayerBase, copied, and
 * compared by slot. Static helpers swap slot fields between two entries so that players trade
 * places while each entry keeps its own playerID.
 */
namespace Match
{
/// <summary>
/// 라인업 반영 데이터
/// </summary>
public class LineupData
{
    public int playerID;
    /// <summary>
    /// -1 and None are the unassigned values. The parameterless constructor keeps them, and so does
    /// a null PlayerBase.
    /// </summary>
    public int batter_idx = -1;
    public PlayerPosition batter_pos = PlayerPosition.None;
    public int pitcher_idx = -1;
    public PlayerPosition pitcher_pos = PlayerPosition.None;

	#region 생성자

	public LineupData(PlayerBase playerBase = null)
	{
		if (playerBase == null) { return; }

		playerID        = playerBase.playerID;
		batter_idx		= playerBase.batterIndex;
		batter_pos		= playerBase.batterPosition;
		pitcher_idx		= playerBase.pitcherIndex;
		pitcher_pos		= playerBase.pitcherPosition;
	}

	#endregion

	#region 생성 및 복사

	public LineupData Clone()
	{
		// A new instance with every field copied, playerID included.
		return new LineupData()
		{
			playerID		= playerID,
			batter_idx		= batter_idx,
			batter_pos		= batter_pos,
			pitcher_idx		= pitcher_idx,
			pitcher_pos		= pitcher_pos,
		};
	}

	/// <summary>
	/// Writes into an existing object, so dstData must already be non-null. The ref parameter is
	/// never reassigned.
	/// </summary>
	public void CopyTo(ref LineupData dstData)
	{
		dstData.playerID        = playerID;
		dstData.batter_idx      = batter_idx;
		dstData.batter_pos      = batter_pos;
		dstData.pitcher_idx     = pitcher_idx;
		dstData.pitcher_pos     = pitcher_pos;
	}
	#endregion

	public override bool Equals(object obj)
	{
		// Compares the four slot fields only. Two entries for different players holding the same
		// slots count as equal.
		LineupData data = (LineupData)obj;
		if (data == null) { return false; }
		if (batter_idx != data.batter_idx) { return false; }
		if (batter_pos != data.batter_pos) { return false; }
		if (pitcher_idx != data.pitcher_idx) { return false; }
		if (pitcher_pos != data.pitcher_pos) { return false; }
		return true;
	}

	#region 포지션 여부

	/// <summary>
	/// Batter 교체 선수인지 여부
	/// </summary>
	public bool IsSubPosition()
	{
		// A batting index above 8 or a pitching index above 4 counts as a substitute. Example:
		// batter_idx 9 is true. The -1 defaults return false.
		if(8 < batter_idx)			{ return true; }
		if(4 < pitcher_idx)			{ return true; }
		return false;
	}

	/// <summary>
	/// Pitcher 포지션 여부
	/// </summary>
	public bool IsPitcherPosition()
	{
		if( pitcher_pos != PlayerPosition.None )     { return true; }
		return false;
	}

	/// <summary>
	/// 선발 투수 포지션 여부
	/// </summary>
	public bool IsStartingPitcherPosition()
	{
		// Needs both the SP position and a pitching index of 4 or below.
		if( pitcher_pos == PlayerPosition.SP && pitcher_idx <= 4 )		{ return true; }
		return false;
	}
	#endregion

    public static void Swap<T>( ref T lhs, ref T rhs )
    {
        T temp = lhs;
        lhs = rhs;
        rhs = temp;
    }

    /// <summary>
    /// 선수 자리 위치 교환
    /// </summary>
    public static void SwapPlayer(LineupData src, LineupData dst)
    {
        if (src == null || dst == null) { return; }
        // playerID is not swapped, so each entry keeps its player and takes over the other's
        // batting and pitching slot.
        Swap<int>(ref src.batter_idx,       ref dst.batter_idx);
        Swap<PlayerPosition>(ref src.batter_pos,      ref dst.batter_pos);
        Swap<int>(ref src.pitcher_idx,      ref dst.pitcher_idx);
        Swap<PlayerPosition>(ref src.pitcher_pos,     ref dst.pitcher_pos);
    }

    /// <summary>
    /// 투수 자리 위치 교환
    /// </summary>
    public static void SwapPitcher(LineupData src, LineupData dst)
    {
        // pitcher_pos is left in place, so each entry keeps its pitcher position while the batting
        // slot and pitching index move.
        Swap<int>(ref src.batter_idx, ref dst.batter_idx);
        Swap<PlayerPosition>(ref src.batter_pos, ref dst.batter_pos);
        Swap<int>(ref src.pitcher_idx, ref dst.pitcher_idx);
    }

    /// <summary>
    /// 수비 포지션 간에 포지션만 교환 가능
    /// </summary>
    public static void SwapDefensePosition( LineupData src, LineupData dst )
    {
        if( src == null || dst == null )    { return; }
        // Only the defensive position moves. Batting order and pitching fields stay put.
        Swap<PlayerPosition>( ref  src.batter_pos, ref dst.batter_pos );
    }
}
}
