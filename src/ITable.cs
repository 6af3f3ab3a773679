/// <summary>
/// A game table: TableManager calls Initialize once to load it from its file and Destroy to
/// clear it again.
/// </summary>
public interface ITable
{
	bool Initialize();
	void Destroy();
}
