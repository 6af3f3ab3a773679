/*
 * Manages the season main screen's four UI slots: a main tab bar plus three pages of info, records
 * and missions. Each Active*Page method hides every slot, shows the tab bar again, then activates
 * and fills one page. Events from the info page come in through private or public relay methods
 * and go out through this class's delegates, which SeasonMainScene sets in Enter. The tab bar's
 * page changes are wired straight to SeasonMainScene.OnChangePage.
 */
using System.Collections.Generic;
using UnityEngine;

public class SeasonMainSceneUI : UIManager
{
    public enum UI { MainTab, SeasonInfo, SeasonRecord, SeasonMission, Max }
	public dgOnUIEvent onMatchStart;
    public dgOnUIEvent onSeasonExit;
	public dgOnUIEvent onSeasonExitTimeEnd;
    public dgOnUIEvent onSeasonProgressInfo;
	public dgOnChangePlayRoster onRosterChange;
    public System.Action<List<int>,int> onRecoveryStamina;
    public System.Action<List<int>,int> onRecoveryCondition;

    //===================================================================
    // public methods
    //===================================================================

    public override void Init()
    {
        // Reserves one slot per UI entry before base initialization. The UI enum values double as
        // slot indices.
        NewBases((int)UI.Max);

        base.Init();
    }

    public override void Clear()
    {
        base.Clear();
    }

    public void ActiveMainTab(SeasonMainScene scene, SeasonMainScene.Page page)
    {
        var tabUI = this.Active<SeasonMainTabUI>((int)(UI.MainTab), new UIResc("Season/SeasonMainTabUI"));
        if (tabUI != null) {
            tabUI.onChangePage = scene.OnChangePage;
            tabUI.ActivePage(page);
        }
    }

    public void ActiveMainInfoPage(SeasonMainScene scene, SeasonMainScene.Mode mode)
    {
        // Hiding everything and then showing only the tab bar keeps the three pages mutually
        // exclusive.
        SetActiveAll(false);
        SetActive(true, (int)UI.MainTab);

        var mainUI = this.Active<SeasonMainInfoUI>((int)UI.SeasonInfo, new UIResc("Season/SeasonMainInfoUI"));
        if (mainUI != null)
        {
            // The info page's events are bound to this class's relays rather than to the scene, so
            // the scene's delegates can change without rebinding the page.
            mainUI.onMatchStart = OnMatchStart;
            mainUI.onSeasonExit = OnSeasonExit;
			mainUI.onSeasonExitTimeEnd = OnSeasonExitTimeEnd;
			mainUI.onRosterChange = OnClickRosterChange;
            mainUI.onSeasonProgressInfo = OnSeasonProgressInfo;
            mainUI.onRecoveryCondition = OnRecoveryCondition;
            mainUI.onRecoveryStamina   = OnRecoveryStamina;

			mainUI.Apply(scene.seasonMgr, mode);
        }
    }

    public void ActiveMainRecordPage(SeasonMainScene scene)
    {
        SetActiveAll(false);
        SetActive(true, (int)UI.MainTab);

        var recordUI = this.Active<SeasonMainRecordUI>((int)UI.SeasonRecord, new UIResc("Season/SeasonMainRecordUI"));
        if (recordUI != null)
        {
            recordUI.Apply(scene.seasonMgr);
            // Called directly after Apply so the team panel is shown even when the tab strip's own
            // guards dropped Apply's simulated click.
            recordUI.OnClickChangeTab((int)SeasonMainRecordUI.TabType.TeamRecord);
        }
    }

    public void ActiveMainMissionPage(SeasonMainScene scene)
    {
        SetActiveAll(false);
        SetActive(true, (int)UI.MainTab);

        var missionUI = this.Active<SeasonMainMissionUI>((int)UI.SeasonMission, new UIResc("Season/SeasonMainMissionUI"));
        if (missionUI != null)
        {
            // Without valid mission data, the mission list request is sent and the panel is left
            // unfilled here.
            if (scene.seasonMgr.missionMgr.isValid) {
                missionUI.Apply(scene.seasonMgr);
                missionUI.OnClickChangeTab(1);
            } else {
                scene.sceneProtocol.OnSend_R_SEASON_MISSION_LIST();
            }
        }
    }

    public void RefreshMainInfo(SeasonManager sMgr)
    {
        var mainUI = this.Active<SeasonMainInfoUI>((int)UI.SeasonInfo, new UIResc("Season/SeasonMainInfoUI"));
        if (mainUI != null) {
            mainUI.Refresh(sMgr);
        }
    }

	public void OnMatchStart()
    {
		// Each relay checks for null, so an event with no handler bound is ignored.
		if (onMatchStart != null)
			onMatchStart();
    }
    public void OnSeasonExit()
    {
        if (onSeasonExit != null)
            onSeasonExit();
    }
	public void OnSeasonExitTimeEnd()
	{
		if (onSeasonExitTimeEnd != null)
			onSeasonExitTimeEnd();
	}
    public void OnSeasonProgressInfo()
    {
        if (onSeasonProgressInfo != null)
            onSeasonProgressInfo();
    }
	public void OnClickRosterChange(int roster)
	{
		if (onRosterChange != null)
			onRosterChange(roster);
	}
    /// <summary>
    /// The second value is passed on unchanged; SeasonMainScene treats it as the recovery item ID.
    /// </summary>
    private void OnRecoveryCondition(List<int> uIDs, int _uID)
    {
        if (onRecoveryCondition != null)
            onRecoveryCondition(uIDs, _uID);
    }
    private void OnRecoveryStamina(List<int> uIDs, int _uID)
    {
        if (onRecoveryStamina != null)
            onRecoveryStamina(uIDs, _uID);
    }
}
