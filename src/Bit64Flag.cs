/// <summary>
/// 비트마스크 함수
/// </summary>
public struct Bit64Flag
{
	public ulong value;								//! 비트플래그

	public Bit64Flag(ulong value)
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
		// Index must be 0..63; a shift of 64 wraps to bit 0.
		value |= (ulong)1 << index;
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
		value &= ~((ulong)1 << index);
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
		// 1L keeps the shift 64-bit; a plain int 1 would only reach bit 31.
		return ((ulong)((long)value & (1L << index)) != 0 ? true : false);
	}

	/// <summary>
	/// Compares whole masks, not just whether some bit is set.
	/// </summary>
	public bool Equals(Bit64Flag _flag)				//! 비트 플래그 일치
	{
		return _flag.value == value ? true : false;
	}
}
