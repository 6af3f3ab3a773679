/// <summary>
/// A user of a watch panel, identified by userKey.
/// </summary>
public interface IUser
{
	int userKey { get; }
	bool isValid { get; }
}
