using UnityEngine;

namespace Club
{
	//! 클럽 점령전 유저 승패 포인트 정보.
	public class OccupyUserRewardPoint
	{
		//! 승
		public int win;
		//! 무
		public int draw;
		//! 패
		public int lose;
		
		public OccupyUserRewardPoint()
		{
			Clear();
		}
		
		//! Clear
		public void Clear()
		{
			// Zero for all three outcomes is the empty state used after construction.
			win = 0;
			draw = 0;
			lose = 0;
		}
		
		//! 복사
		public void CopyTo(OccupyUserRewardPoint _point)
		{
			win = _point.win;
			draw = _point.draw;
			lose = _point.lose;
		}
	}
}
