namespace Manager
{
	/// <summary>
	/// The app's AppSound as named from the Manager namespace.
	/// </summary>
	public static class AppSound
	{
		public static void PlayUISound(UIEffectSound type) { global::AppSound.PlayUISound(type); }
	}
}
