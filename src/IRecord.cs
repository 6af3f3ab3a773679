/// <summary>
/// A record of one player (batter, pitcher, real, streak or total): who it belongs to and which
/// kind it is.
/// </summary>
public interface IRecord
{
	int uID { get; }
	int subID { get; }
	int teamID { get; }
	RecordType recordType { get; }
}
