/*
 * Holds a survival run's play settings and two countdown timers. loseCount and maxLoseCount are
 * read fresh on each access, from SurvivalManager and the define table.
 */
using UnityEngine;
using System;

namespace Survival
{
	// 플레이 정보
	public class PlayInfo
	{
		public int season;
		public int playCount; // 플레이 횟수
		public int maxRestartCount; // 재시작 가능 횟수
		public int restartCostType; // 재시작 비용 타입
		public int restartCostValue; // 재시작 비용 수량
		public int matchType;
		public int teamID;

		public int loseCount { get { return SurvivalManager.Inst.loseCount; } }
		public int maxLoseCount { get { return SurvivalDefineTBL.GetData(SurvivalDefineData.Play_End); } }
		// 재시도 수 계산(플레이 수 계산에서 1을 뺭)
		public int restartCurrCount { get { return playCount - 1; } }
		public bool isRestartValid { get { return 0 < maxRestartCount; } }
		public bool isMaxLose { get { return maxLoseCount <= loseCount; } }
		/// <summary>
		/// Restarts used are playCount minus one. For example, playCount 3 with maxRestartCount 2
		/// gives 2 &lt;= 2, so the limit is reached.
		/// </summary>
		public bool isLimit { get { return maxRestartCount <= restartCurrCount; } }

		#region 이벤트 타이머
		public ExpireTimer eventTimer = new ExpireTimer();
		public DateTime eventStartTime { get; private set; }
		public DateTime eventEndTime { get; private set; }

		public int eventTime
		{
			set { eventTimer.Active(value); }
		}

		public void SetEventTime(int startTime, int endTime)
		{
			// Both arguments are seconds from now, fixed against DateTime.Now at this call. The
			// event timer is started with endTime.
			TimeSpan timeBtwSt = new TimeSpan(0, 0, startTime);
			TimeSpan timeBtwEn = new TimeSpan(0, 0, endTime);

			eventStartTime = DateTime.Now + timeBtwSt;
			eventEndTime = DateTime.Now + timeBtwEn;

			eventTime = endTime;
		}
		#endregion

		#region 슬립 모드에 사용할 타이머
		public ExpireTimer sleepModeTimer = new ExpireTimer();

		public int sleepModeTime
		{
			set { sleepModeTimer.Active(value); }
		}
		#endregion

	}
}
