/*
 * Keeps win, draw, lose and point totals for one club field ID, with static comparers that let
 * lists of these records be sorted ascending by field or by any single counter. Instances are
 * filled field by field or through CopyTo, and cleared with Reset.
 */
using UnityEngine;

namespace Club
{
	//! 클럽 점령전 승패 정보
	public class OccupyRateInfo
	{
		//! 클럽 필드 ID
		public int fieldID;
		//! 승
		public int win;
		//! 무
		public int draw;
		//! 패
		public int lose;
		//! 포인트
		public long point;
		
		public OccupyRateInfo(int _fieldID)
		{
			fieldID = _fieldID;
			
			// Reset zeroes only the counters, so the field ID set just above is kept.
			Reset();
		}
		
		//! 클럽 필드 id
		public ClubOccupyField fieldType {get {return (ClubOccupyField)fieldID;} set {fieldID = (int)value;}}
		
		//! 리셋
		public void Reset()
		{
			win = 0;
			draw = 0;
			lose = 0;
			point = 0;
		}
		
		//! 복사
		public void CopyTo(OccupyRateInfo _info)
		{
			// Copies from the argument into this instance, field ID included.
			fieldID = _info.fieldID;
			win = _info.win;
			draw = _info.draw;
			lose = _info.lose;
			point = _info.point;
		}
		
		//! 필드 오름차순 비교
		public static int CompareByFieldID(OccupyRateInfo left, OccupyRateInfo right)
		{
			// Ascending order: left 3 and right 5 give -1, so left sorts first; equal IDs give 0,
			// and List.Sort may then reorder them.
			if (left.fieldID > right.fieldID)
			{
				return 1;
			}
			if (left.fieldID < right.fieldID)
			{
				return -1;
			}
			
			return 0;
		}
		//! 승리 오름차순 비교
		public static int CompareByWin(OccupyRateInfo left, OccupyRateInfo right)
		{
			if (left.win > right.win)
			{
				return 1;
			}
			if (left.win < right.win)
			{
				return -1;
			}
			
			return 0;
		}
		//! 무승부 오름차순 비교
		public static int CompareByDraw(OccupyRateInfo left, OccupyRateInfo right)
		{
			if (left.draw > right.draw)
			{
				return 1;
			}
			if (left.draw < right.draw)
			{
				return -1;
			}
			
			return 0;
		}
		//! 패배 오름차순 비교
		public static int CompareByLose(OccupyRateInfo left, OccupyRateInfo right)
		{
			if (left.lose > right.lose)
			{
				return 1;
			}
			if (left.lose < right.lose)
			{
				return -1;
			}
			
			return 0;
		}
		//! 포인트 오름차순 비교
		public static int CompareByPoint(OccupyRateInfo left, OccupyRateInfo right)
		{
			if (left.point > right.point)
			{
				return 1;
			}
			if (left.point < right.point)
			{
				return -1;
			}
			
			return 0;
		}
	}
}
