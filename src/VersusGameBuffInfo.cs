/// <summary>
/// Buffs used only in versus matches: one slot a buff kind, on or off.
/// </summary>
public class VersusGameBuffInfo
{
	bool[] slots;

	public VersusGameBuffInfo(int count)
	{
		slots = new bool[count];
	}

	public int count { get { return slots.Length; } }
	public bool IsActive(int index) { return 0 <= index && index < slots.Length && slots[index]; }
	public void SetActive(int index, bool active) { if (0 <= index && index < slots.Length) slots[index] = active; }
}
