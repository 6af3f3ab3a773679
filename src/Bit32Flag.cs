/// <summary>
/// Packs up to 32 on/off flags into one uint, with flag n stored as bit n. Active sets bits, Remove
/// clears them, and IsActive and the indexer test them. The static Attach and Detach make the same
/// edits to a raw uint and return the result. Because this is a struct, assignment copies it, so
/// edits made to a copy leave the original unchanged.
/// </summary>
public struct Bit32Flag
{
	public uint value;

	public Bit32Flag(int value)	: this((uint)value)
	{
	}

	public Bit32Flag(uint value)
	{
		this.value = value;
	}

	// status -----------------------------------------------
	public bool isActive
	{
		get
		{
			return 0 < value ? true : false;
		}
	}

	// interface --------------------------------------------
	public void Active(int index)					//! 비트 플래그 in
	{
		// Example: a value of 1 with Active(3) becomes 9. C# uses only the low five bits of the
		// shift count, so index 35 sets bit 3.
		value |= (uint)1 << index;
	}

	public void Active(params int[] indexes)		//! 비트 플래그 in
	{
		for (int i = 0; i < indexes.Length; ++i)
		{
			Active(indexes[i]);
		}
	}
	
	public void Remove(int index)					//! 비트 플래그 out
	{
		// Example: a value of 9 with Remove(3) becomes 1. Clearing a bit that is already clear
		// leaves the value as it was.
		value &= ~((uint)1 << index);
	}

	public void Clear()								//! 비트 플래그 clear
	{
		value = 0;
	}

	public bool this[int index]						//! 비트 플래그 확인
	{
		get { return IsActive(index); }
	}

	// func -------------------------------------------------
	public bool IsActive(int index)					//! 비트 플래그 확인
	{
		return ((uint)((int)value & (1 << index)) != 0 ? true : false);
	}

	public bool Equals(Bit32Flag _flag)				//! 비트 플래그 일치
	{
		return _flag.value == value ? true : false;
	}

	public static uint Attach(uint value, int index)
	{
		Bit32Flag bits	= new Bit32Flag(value);
		bits.Active(index);
		return bits.value;
	}

	public static uint Detach(uint value, int index)
	{
		Bit32Flag bits	= new Bit32Flag(value);
		bits.Remove(index);
		return bits.value;
	}
}
