namespace Net
{
	/// <summary>The protocol code's way to the waiting overlay: forwards to the scene's WaitingUI.</summary>
	public static class WaitingUI
	{
		public static void Active(bool bActive, bool isBG = true, string text = null)
		{
			global::WaitingUI.Active(bActive, isBG, text);
		}

		/// <summary>A non-bool second argument counts as "show the background" unless it is false.</summary>
		public static void Active(bool bActive, object isBG)
		{
			global::WaitingUI.Active(bActive, !(isBG is bool) || (bool)isBG, null);
		}

		public static void Break()
		{
			global::WaitingUI.Break();
		}
	}
}
