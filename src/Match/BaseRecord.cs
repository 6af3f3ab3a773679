namespace Match
{
	/// <summary>The H / B / E columns of the score board for one team.</summary>
	public class BaseRecord
	{
		public int hits		{ get; set; }
		public int balls	{ get; set; }
		public int errors	{ get; set; }

		public BaseRecord(int hits, int balls, int errors)
		{
			this.hits = hits;
			this.balls = balls;
			this.errors = errors;
		}

		public BaseRecord(BaseRecord source) : this(source.hits, source.balls, source.errors) { }

		public void SetHits(int value)		{ hits = value; }
		public void SetBalls(int value)		{ balls = value; }
		public void SetErrors(int value)	{ errors = value; }
	}
}
