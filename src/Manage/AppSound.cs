namespace Manage
{
	/// <summary>
	/// The app's AppSound as named from the Manage namespace.
	/// </summary>
	public static class AppSound
	{
		public static void PlayUISound(UIEffectSound type) { global::AppSound.PlayUISound(type); }
	}
}
