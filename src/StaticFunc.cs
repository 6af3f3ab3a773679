/// <summary>Shared constants of the protocol code.</summary>
public static class StaticFunc
{
	/// <summary>No index: a ranking or record not tied to one slot.</summary>
	public const int INVALID_INDEX = -1;
}
