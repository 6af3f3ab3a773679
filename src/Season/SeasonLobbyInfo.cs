/*
 * Holds the lobby summary of a season, including series type, level, round, win, lose and draw
 * counts and an event flag, filled by SetLobbyInfo, which marks it initialized. Nonzero start or
 * start-limit seconds mark the level as an event level and arm two countdown timers; Clear zeroes
 * everything and swaps in fresh timers.
 */
using UnityEngine;

namespace Season
{
	public class SeasonLobbyInfo
	{
		public bool isInitialzed;
		public bool isEventSeasonLevel;
		public ExpireTimer startDate = new ExpireTimer();
		public ExpireTimer startLimitDate = new ExpireTimer();

		public byte btSeriesType { get; private set; }
		public byte btLevel { get; private set; }
		public byte btRound { get; private set; }
		public byte btWin { get; private set; }
		public byte btLose { get; private set; }
		public byte btDraw { get; private set; }
		public byte isEvent { get; private set; }

		public void Clear()
		{
			this.btSeriesType = 0;
			this.btLevel = 0;
			this.btRound = 0;
			this.btWin = 0;
			this.btLose = 0;
			this.btDraw = 0;
			this.isEvent = 0;
			this.isInitialzed = false;
			this.isEventSeasonLevel = false;
			this.startDate = new ExpireTimer();
			this.startLimitDate = new ExpireTimer();
		}

		public void SetLobbyInfo(byte btSeriesType, byte btLevel, byte btRound, byte btWin, byte btLose, byte btDraw, byte isEvent, int startSeconds, int startLimitSeconds)
		{
			this.btSeriesType = btSeriesType;
			this.btLevel = btLevel;
			this.btRound = btRound;
			this.btWin = btWin;
			this.btLose = btLose;
			this.btDraw = btDraw;
			this.isEvent = isEvent;

			this.isInitialzed = true;

			// Example: 0 and 0 leave the timers untouched and isEventSeasonLevel false, while 0
			// and 3600 still count as an event level and arm both timers.
			if(0 != startSeconds || 0 != startLimitSeconds)
			{
				this.isEventSeasonLevel = true;
				this.startDate.Active(startSeconds);
				this.startLimitDate.Active(startLimitSeconds);
			}
			else
			{
				this.isEventSeasonLevel = false;
			}
		}
	}
}
