using System;

namespace Net
{
	/// <summary>
	/// Result of a versus match, plus the opponent data needed to score a forfeit.
	/// </summary>
	public class VersusMatchResult
	{
		public int result;											// 승패 결과
		public VersusInfo vsInfo;									// 게임 결과 반영 후 변경된 대전 정보

		public TimeSpan playTime;									// 게임 시간
		
		public Match.GameReward rewardInfo;							// 보상 결과
		
		// 대전중 체크 사항
		public int enemyUserKey;									// 매칭된 상대 플레이어의 유저키
		public int enemyWinSteak;									// 상대 연승 숫자(포기에 따른 점수 계산에서 사용)

		/// <summary>
		/// Returns 3 for survival mode, and 2 for every other mode or when vsInfo is missing.
		/// </summary>
		public byte btGameMode
		{
			get 
			{
				if (vsInfo == null)
					return 2;

				switch (vsInfo.modeType)
				{
					case Versus.eModeType.Survival :
						return 3;
					default:
						return 2;
				}
			}
		}

		/// <summary>
		/// Both times are OLE Automation dates, in days since 1899-12-30. For example, 1.5 days
		/// gives 36 hours.
		/// </summary>
		public void SetPlayTime(double startTime, double endTime)
		{
			DateTime sTime	= DateTime.FromOADate(startTime);
			DateTime eTime	= DateTime.FromOADate(endTime);
			
			playTime		= eTime - sTime;
		}
	}
}
