namespace Teldetec.Framework.Stage
{
	/// <summary>
	/// The app's AppSound as named from Teldetec.Framework.Stage.
	/// </summary>
	public static class AppSound
	{
		public static void PlayUISound(UIEffectSound type) { global::AppSound.PlayUISound(type); }
	}
}
