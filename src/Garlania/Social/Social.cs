/*
 * Social is a singleton facade that forwards to the ISocial set through SocialInit. Before that,
 * or after null is passed, IsAuthenticated returns false and the other calls do nothing. Callbacks
 * such as onAuthenticate are then never invoked, so callers should not wait on them.
 */
using System;
using Garlania.Plugins;

namespace Garlania.Social {
	public class Social : Singleton<Social> {

		private ISocial mSocial;
		public ISocial social {
			get {
				if (mSocial == null) {
					return null;
				}
				return mSocial;
			}
		}

		/// <summary>
		/// Replaces any earlier implementation. Passing null turns every call back into a no-op.
		/// </summary>
		public void SocialInit (ISocial social) {
			mSocial = social;
		}

		public bool IsAuthenticated ()
		{
			if (social == null) {
				return false;
			}

			return social.IsAuthenticated();
		}

		public void Authenticate (Action<bool> onAuthenticate)
		{
			if (social == null) {
				return;
			}

			social.Authenticate(onAuthenticate);
		}

		public void ShowAchievementsUI ()
		{
			if (social == null) {
				return;
			}

			social.ShowAchievementsUI();
		}

		public void ReportProgress (string achievementID, double progress, Action<bool> onReportProgress)
		{
			if (social == null) {
				return;
			}

			social.ReportProgress(achievementID, progress, onReportProgress);
		}

		public void SignOut ()
		{
			if (social == null) {
				return;
			}

			social.SignOut();
		}
	}
}
