/*
 * Describes one event season at a difficulty: its order, play limit and count, payment settings
 * and three countdown timers armed from remaining seconds at construction. isEnableStart allows a
 * start only after the start timer has expired, before the start-limit timer expires, and while
 * plays remain, with a playLimitCount of 0 meaning no limit. GetSeasonEventCompare orders events
 * ascending by eventOrder and fits the Comparison delegate shape.
 */
namespace Season
{
	public class CreateEventInfo : CreateBaseInfo
	{
		/// <summary>
		/// No base constructor with arguments is called, so the parameterless base constructor runs
		/// first and the base properties are then set through their protected setters.
		/// </summary>
		public CreateEventInfo(byte difficult, byte isOpenSeason, int openCondition, int victoryCount,
			int eventIndex, int eventOrder, byte isFreeFirst,
			byte playLimitCount, int playCount, byte payType, int payAmount,
			int srtRemainSecond, int srtLimitRemainSecond, int endRemainSecond
			)
		{
			this.difficult = difficult;
			this.isOpenSeason = isOpenSeason;
			this.openCondition = openCondition;
			this.victoryCount = victoryCount;
			this.eventIndex = eventIndex;
			this.eventOrder = eventOrder;
			this.isFreeFirst = isFreeFirst;
			this.playLimitCount = playLimitCount;
			this.playCount = playCount;
			this.payType = payType;
			this.payAmount = payAmount;
			// Each timer starts counting from the given remaining seconds at the moment this
			// object is built.
			this.srtTimer.Active(srtRemainSecond);
			this.srtLimitTimer.Active(srtLimitRemainSecond);
			this.endTimer.Active(endRemainSecond);

		}

		public int eventIndex { get; private set; }
		public int eventOrder { get; private set; }
		public byte isFreeFirst { get; private set; }
		public byte playLimitCount { get; private set; }
		public int playCount { get; private set; }
		public byte payType { get; private set; }
		public int payAmount { get; private set; }

		//##################################################################################
		public override bool isEnableStart
		{
			// Example: playLimitCount 3 with playCount 2 gives 3 > 2, so a start is allowed;
			// playCount 3 blocks it, and a limit of 0 passes whatever playCount is.
			get { return this.srtTimer.isExpire && !this.srtLimitTimer.isExpire && (0 == this.playLimitCount || this.playLimitCount > this.playCount); }
		}

		public override bool isEventSeason
		{
			get { return true; }
		}

		public override bool isPlayCountOver
		{
			// A playLimitCount of 0 means unlimited plays, so such an event never reports over.
			get { return (0 != this.playLimitCount && this.playLimitCount <= this.playCount); }
		}

		public override int evtIndex
		{
			get { return this.eventIndex; }
		}

		//##################################################################################
		public static int GetSeasonEventCompare(CreateEventInfo left, CreateEventInfo right)
		{
			// Equal eventOrder values return 0; no other key breaks the tie.
			if (left.eventOrder < right.eventOrder)
			{
				return -1;
			}
			else if (left.eventOrder > right.eventOrder)
			{
				return 1;
			}
			return 0;
		}
	}
}
