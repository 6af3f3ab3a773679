namespace Season
{
	/// <summary>
	/// Plays season rounds one after another by itself for the number of games the user chose;
	/// the macro blocker or the user stops it.
	/// </summary>
	public class AutoPlayer
	{
		public bool isPlaying { get; private set; }
		public int remainCount { get; private set; }

		public void Play(int count)
		{
			remainCount = count;
			isPlaying = 0 < count;
		}

		/// <summary>
		/// One game done; false when the run is over.
		/// </summary>
		public bool Next()
		{
			if (!isPlaying) return false;
			if (--remainCount <= 0) Break();
			return isPlaying;
		}

		public void Break()
		{
			isPlaying = false;
			remainCount = 0;
		}
	}
}
