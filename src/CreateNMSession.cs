/*
 * A login state that makes sure a DraveLio session exists and then decides whether the player may
 * continue past server maintenance. When no session exists, it applies the zone and logging
 * settings from the CDN server config and then creates one. When maintenance is off, it always
 * moves on to PolicyAgreement. When maintenance is on, only player IDs found in the whitelist move
 * on. Every other path ends in an alert whose confirm button force-quits the app.
 */
using DraveLio;

public class CreateNMSession : LoginState
{
    public CreateNMSession(TStateManager<LoginSceneSeq> stateManager, LoginScene sceneManager) : base(stateManager, sceneManager) { }

    /// <summary>
    /// Creates the Fenreto session if none exists, then checks maintenance before moving to the
    /// policy agreement.
    /// </summary>
    public override void Enter()
    {
        base.Enter();

        this.sceneUI.UpdateStateMsg(Manage.Utility.GetString(999019));

        if (null == Session.GetInstance())
        {
            // Zone and logging are applied only when a session is about to be created, so a
            // session that already exists keeps its earlier configuration.
            Configuration.SetZone(LoginStateCDNCheck.serverConfig.zone);
            Configuration.SetUseLog(LoginStateCDNCheck.serverConfig.useLog);

            // If session creation fails, an alert is shown and the app quits on confirm.
            if (false == Session.CreateSession())
            {
                Debug.LogError("[DraveLio]CreateSession Failed.");
                MessageBoxUI.Open
                (
                    MsgType.Ok,
                    AppMaster.OnForceQuit,
                    NotiType.Alert,
                    Manage.Utility.GetString(900961),
                    "CreateSession Failed.",
                    Manage.Utility.GetString(900951),
                    Manage.Utility.GetString(900952)
                );
                // Returning here skips the maintenance check and makes no state change, so the
                // sequence waits on this state behind the alert.
                return;
            }
        }

        //MARKET 점검 시 비정상 종료되는 이슈
        if (LoginStateCDNCheck.serverConfig.maintenance)
        {
            // With maintenance on and no whitelist loaded, no player ID can be matched, so every
            // player gets the maintenance alert.
            if(null == LoginStateCDNCheck.whiteList)
            {
                MessageBoxUI.Open
                (
                    MsgType.Ok,
                    AppMaster.OnForceQuit,
                    NotiType.Alert,
                    Manage.Utility.GetString(900961),
                    LoginStateCDNCheck.serverConfig.maintenanceMessage,
                    Manage.Utility.GetString(900951),
                    Manage.Utility.GetString(900952)
                );

                return;
            }

            // By this point the session either already existed or was just created successfully,
            // so GetInstance is expected to return it.
            string playerId = Session.GetInstance().GetPlayerID();
            bool bCheckWhite = false;

            // The scan compares each whitelisted ID with exact string Equals and does not stop at
            // a match. Duplicate entries therefore change nothing: the flag is set to true one or
            // more times.
            for(int i = 0; i < LoginStateCDNCheck.whiteList.lstPID.Count; ++i)
            {
                if(LoginStateCDNCheck.whiteList.lstPID[i].Equals(playerId))
                {
                    bCheckWhite = true;
                }
            }

            if(bCheckWhite)
            {
                ChangeState(LoginSceneSeq.PolicyAgreement);
            }
            else
            {
                MessageBoxUI.Open
                    (
                    MsgType.Ok,
                    AppMaster.OnForceQuit,
                    NotiType.Alert,
                    Manage.Utility.GetString(900961),
                    LoginStateCDNCheck.serverConfig.maintenanceMessage,
                    Manage.Utility.GetString(900951),
                    Manage.Utility.GetString(900952)
                );
            }
        }
        else
        {
            // With maintenance off there is no whitelist check, and every player proceeds.
            ChangeState(LoginSceneSeq.PolicyAgreement);
        }
    }
}
