using UnityEngine;

namespace Match
{
	/// <summary>
	/// One side of a derby round: the entrant, his homeruns, longest ball and points in this
	/// round, the time he has left, and the result (1 won, 0 lost, -1 not decided).
	/// </summary>
	public class HRDerbyPlayerEx
	{
		public HRDerbyPlayer	player		{ get; private set; }
		public bool				isUserCtrl	{ get { return player != null && player.isUserCtrl; } }
		public int				totalCount	{ get; private set; }
		public float			maxDistance	{ get; private set; }
		public int				curPoint	{ get; private set; }
		public int				comboCount	{ get; private set; }
		public int				concentrate	{ get; set; }
		public float			remainTime	{ get; set; }
		/// <summary>Homeruns a simulated side hits in the round.</summary>
		public int				simulCount	{ get; private set; }
		public int				result		{ get; set; }
		/// <summary>The entrant's bracket number.</summary>
		public int				number		{ get { return player != null ? player.no : 0; } }

		public HRDerbyPlayerEx(HRDerbyPlayer player, float playTime)
		{
			this.player = player;
			remainTime = playTime;
			result = -1;
		}

		public void AddHomerun(int count, float distance, int point, int combo)
		{
			totalCount += count;
			if (distance > maxDistance) maxDistance = distance;
			curPoint += point;
			comboCount += combo;
		}

		/// <summary>Sets the round's totals (as the server or the simulation has them).</summary>
		public void SetHomerun(int total, float distance, int point, int combo)
		{
			totalCount = total;
			maxDistance = Mathf.Max(maxDistance, distance);
			curPoint = point;
			comboCount = combo;
		}

		public void Reset()
		{
			totalCount = 0;
			maxDistance = 0f;
			curPoint = 0;
			comboCount = 0;
			result = -1;
		}

		/// <summary>The round in play as the server has it: the seconds left and the concentration.</summary>
		public void SetPlaying(int remainSecond, int concentrate)
		{
			remainTime = remainSecond;
			this.concentrate = concentrate;
		}

		public void SetSimul(int simul, float remain)
		{
			simulCount = simul;
			if (remain > 0f && maxDistance <= 0f) maxDistance = remain;
		}
	}
}
