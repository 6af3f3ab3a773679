/*
 * Holds the settings for starting a season at one difficulty, plus three timers that subclasses
 * arm. Its virtual properties give the defaults for a normal season: always startable, not an
 * event, never over a play count, and event index 0, which CreateInfo treats as a normal entry.
 */
namespace Season
{
	public class CreateBaseInfo
	{
		/// <summary>
		/// Leaves every property at its default so subclasses can set them through the protected
		/// setters.
		/// </summary>
		public CreateBaseInfo()
		{
		}

		public CreateBaseInfo(byte difficult, byte isOpenSeason, int openCondition, int victoryCount)
		{
			this.difficult = difficult;
			this.isOpenSeason = isOpenSeason;
			this.openCondition = openCondition;
			this.victoryCount = victoryCount;
		}

		public byte difficult { get; protected set; }
		public byte isOpenSeason { get; protected set; }
		public int openCondition { get; protected set; }
		public int victoryCount { get; protected set; }

		/// <summary>
		/// The base class never activates these timers; only CreateEventInfo's constructor arms
		/// them.
		/// </summary>
		public ExpireTimer srtTimer = new ExpireTimer();
		public ExpireTimer srtLimitTimer = new ExpireTimer();
		public ExpireTimer endTimer = new ExpireTimer();

		//##################################################################################
		public virtual bool isEnableStart
		{
			get { return true; }
		}

		public virtual bool isEventSeason
		{
			get { return false; }
		}

		public virtual bool isPlayCountOver
		{
			get { return false; }
		}

		public virtual int evtIndex
		{
			get { return 0; }
		}

	}
}
