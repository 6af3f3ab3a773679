namespace Match
{
	/// <summary>
	/// One derby match: round number, match index in the round, away and home sides; the side
	/// with more homeruns wins (the longer ball breaks a tie, then home).
	/// </summary>
	public class HRDerbyRound
	{
		public int				noRound		{ get; private set; }
		public int				playIndex	{ get; private set; }
		public HRDerbyPlayerEx	awayPlayer	{ get; private set; }
		public HRDerbyPlayerEx	homePlayer	{ get; private set; }
		public bool				isPlaying	{ get; private set; }
		public bool				isResult	{ get; private set; }
		public bool				isValid		{ get { return awayPlayer != null && homePlayer != null && awayPlayer.player != null && homePlayer.player != null; } }
		/// <summary>Decided with both sides level on homeruns (a rematch is played).</summary>
		public bool				isDraw		{ get { return isResult && isValid && awayPlayer.totalCount == homePlayer.totalCount; } }
		public bool				isUserCtrl	{ get { return (awayPlayer != null && awayPlayer.isUserCtrl) || (homePlayer != null && homePlayer.isUserCtrl); } }

		public HRDerbyRound(int noRound, int playIndex)
		{
			this.noRound = noRound;
			this.playIndex = playIndex;
		}

		public void SetPlayer(bool isHome, HRDerbyPlayer player, float playTime)
		{
			HRDerbyPlayerEx ex = new HRDerbyPlayerEx(player, playTime);
			if (isHome) homePlayer = ex; else awayPlayer = ex;
		}

		public HRDerbyPlayerEx GetUserPlayer()
		{
			if (awayPlayer != null && awayPlayer.isUserCtrl) return awayPlayer;
			if (homePlayer != null && homePlayer.isUserCtrl) return homePlayer;
			return null;
		}

		public HRDerbyPlayerEx GetAIPlayer()
		{
			if (awayPlayer != null && !awayPlayer.isUserCtrl) return awayPlayer;
			if (homePlayer != null && !homePlayer.isUserCtrl) return homePlayer;
			return null;
		}

		public HRDerbyPlayerEx GetWinner()
		{
			if (!isResult || !isValid) return null;
			return awayPlayer.result > 0 ? awayPlayer : homePlayer;
		}

		public void OnPlaying()
		{
			isPlaying = true;
			isResult = false;
		}

		/// <summary>The match to be played again (its rematch).</summary>
		public void Reset()
		{
			isPlaying = isResult = false;
			if (awayPlayer != null) awayPlayer.Reset();
			if (homePlayer != null) homePlayer.Reset();
		}

		public void OnResult()
		{
			isPlaying = false;
			isResult = true;
			if (!isValid) return;
			bool awayWins = awayPlayer.totalCount > homePlayer.totalCount
				|| (awayPlayer.totalCount == homePlayer.totalCount && awayPlayer.maxDistance > homePlayer.maxDistance);
			awayPlayer.result = awayWins ? 1 : 0;
			homePlayer.result = awayWins ? 0 : 1;
		}
	}
}
