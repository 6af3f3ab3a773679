/*
 * Maps any integer onto an index in 0..max-1 using a rule chosen once in the constructor and held
 * in adjust. Linear clamps to the ends and circular wraps around. A max of zero or less gives 0.
 */
using UnityEngine;

public class IndexUtil
{
	#region type
	public enum Type
	{
		linear,		// 선형 인덱스 (범위를 벗어나면 최소 최대로 한정)
		curcle,		// 순환 인덱스 (범위를 벗어나면 시작 지점 부터 순환)
	}
	public delegate int Adjust(int val, int max);
	#endregion

	#region property
	public Adjust adjust;
	#endregion
	
	#region constructor
	public IndexUtil(IndexUtil.Type type)
	{
		adjust = GetFuction( type );
	}
	#endregion
	
	#region public - operation
	public static Adjust GetFuction(Type type)
	{
		switch( type )
		{
		case Type.linear:	return GetLinearIndex;
		case Type.curcle:	return GetCurcleIndex;
		}
		return GetLinearIndex;
	}
	
	static public int GetLinearIndex(int val, int max)
	{
		if( max <= 0 )
		{
			return 0;
		}
		if( val < 0 ) {
			return 0;
		}
		
		// Example: val 7 with max 5 gives 4.
		return ( val < max )? val : max - 1;
	}
	
	static public int GetCurcleIndex(int val, int max)
	{
		if( max <= 0 )
		{
			return 0;
		}
		if( val < 0 ) {
			// Example: val -1 with max 5 gives 4. A val of -5 gives 5 here, which the modulo below
			// turns into 0.
			val = max - Mathf.Abs( val ) % max;
		}
		return ( val < max )? val : ( val % max );
	}
	#endregion
}
