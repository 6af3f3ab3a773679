/// <summary>A match written to the match log: file name, header line and the data line.</summary>
public interface IMatchLogData
{
	string GetFileNameString();
	string GetFieldNameString();
	string GetMatchDataString();
}
