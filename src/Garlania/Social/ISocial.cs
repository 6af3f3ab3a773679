/*
 * Social service contract to check or start authentication, sign out, show achievements and report
 * achievement progress, with results passed to Action<bool> callbacks.
 */
using System;

namespace Garlania.Social
{
    public interface ISocial
    {
        bool IsAuthenticated();
        void Authenticate(Action<bool> onAuthenticate);
        void SignOut();
                
        void ShowAchievementsUI();
        
        void ReportProgress(string achievementID, double progress, Action<bool> onReportProgress);

    }
}
