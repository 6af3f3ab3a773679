/*
 * Runs the in-match part of a tutorial as a chain of scripted steps. Each Play call dequeues the
 * next step value from the inherited queue and sets that step up against the running match. It
 * then pauses, stops, or leaves the action running. Init has to run first: SetInit caches the
 * tutorial module and the pitcher, defender, batter and runner UIs, and later steps use them
 * without null checks. Outcomes are fixed ahead of time by SetFroceHit, which loads a config row
 * into the match's force settings. Update polls every frame, and OnSwing, OnPitch and
 * OnStickReleased are hooked onto match controls to finish steps.
 */
using Match;
using Log;
using System;
using UnityEngine;

public class TutorialAction_InGame : TutorialAction
{
	/// <summary>
	/// Play casts each dequeued integer to this enum, so step data refers to these positions, and
	/// inserting or reordering a value shifts every later step.
	/// </summary>
	public enum Type
	{
		Init,
		SelectPitch,
		StartThrow,
		PitchAndSteal,

		stealDefender,    //도루실패

		lead,


		Base2,//2루송구
		Base1,//1루송구

		InningChange,//1이닝종료

		BatterStart,//타자 시작



		swingReady,					// [포커싱]
		swing,
		PitchAndSteal2,
		steal1,						// [1루 도루]

		steal2,

		zoneAttack,					// [존타격]
		swing2,						// [스윙 2]

		field,
		PitchAndSteal3,				//[세번째투구]

		homerun,					// [홈런]

		homerunSwing,				// [스윙 스로우]

		end,						// [튜토리얼 리얼끝]
    }


    /// <summary>
    /// Assigned only in SetInit, so any step played before Init reaches these as null.
    /// </summary>
    Match.TutorialModule    tutorialmodule;
    MatchPitcherUI pitcherUI;
    MatchDefenderUI DefenderUI;
    MatchBatterUI batterUI;
    MatchRunnerUI RunnerUI;
    public TutorialAction_InGame(TutorialInfoTBL.TYPE type, TutorialUI parent) : base(type, parent){}

    /// <summary>
    /// Set by SwingReady and cleared by the swing step or when Update sees the ball reach the
    /// batter marker; while true, Update force-refreshes the batter joystick each frame.
    /// </summary>
    bool bUpdateJoystick = false;
    /// <summary>
    /// Match's catcher-lead flag captured in SetInit before the tutorial turns it off, written back
    /// to GameSetting at the Base2 step.
    /// </summary>
    bool bCatcherLead = false;
    public override void Play(int index)
    {
        // Stored so Update, OnSwing and OnStickReleased can branch on the step in progress.
        currentType = queue.Dequeue();
        currentIndex = index;
        switch ((Type)currentType)
        {
            case Type.Init: SetInit(); Pause(); break;
            // Only pauses here; OnStickReleased ends this step when the pitch joystick is
            // released.
            case Type.SelectPitch: Pause(); LogSystem.OnSend_TutorialPlay_Log(1, Singleton<UserBase>.Inst.TeamNo); break;
            case Type.StartThrow: StartThrow(0); Pause();break;
            case Type.PitchAndSteal: SetPitchAndSteal(); Stop(); break;

            case Type.stealDefender: SetStealDefender(); LogSystem.OnSend_TutorialPlay_Log(2, Singleton<UserBase>.Inst.TeamNo); break; // 도루 실패 대상 액션

            case Type.lead:
                Lead();
                Pause();
                LogSystem.OnSend_TutorialPlay_Log(3, Singleton<UserBase>.Inst.TeamNo);
                break;


            // Throws to second through SetBase(0), then stores the catcher-lead value saved by
            // SetInit, since Lead switched catcher lead on in the UI.
            case Type.Base2: SetBase(0); GameSetting.UpdateSetting(SettingType.PlayOptionCatcherLead, bCatcherLead); break;
            case Type.Base1: SetBase(1); break;

            case Type.InningChange: parent.Hide(currentIndex); LogSystem.OnSend_TutorialPlay_Log(4, Singleton<UserBase>.Inst.TeamNo); break;

            case Type.BatterStart: SetPitchAndSteal(); tutorialmodule.bTime = true; Stop(); break;

            case Type.swingReady: SwingReady(); break;
            // Freezes match time, forces a hit from config row 2, and ends the joystick refresh
            // that SwingReady started.
            case Type.swing: Match.Instance.gameMgr.gameInterface.OnTime(false, false); Swing(2); parent.Hide(currentIndex); bUpdateJoystick = false;
			 LogSystem.OnSend_TutorialPlay_Log(5, Singleton<UserBase>.Inst.TeamNo);break;
            case Type.PitchAndSteal2: SetPitchAndSteal(); tutorialmodule.bTime = true; Stop(); break;
            // Orders the first-base runner to steal and ticks the first toggle in the steal
            // control so the UI shows the same choice; zoneAttack clears it again.
            case Type.steal1: Match.Instance.gameMgr.gameInterface.OnSteal(E_PLAYER_POSITION.ePP_RUNNER_1B, true); Match.Instance.gameMgr.gameInterface.OnTime(false, false); parent.Hide(currentIndex); RunnerUI.stealCtrlUI.item_basePlayers[0].toggle_Object.value = true; LogSystem.OnSend_TutorialPlay_Log(6, Singleton<UserBase>.Inst.TeamNo); break; // 1루 변경

			case Type.zoneAttack:
				SetZonBtn();
				RunnerUI.stealCtrlUI.item_basePlayers[0].toggle_Object.value = false;
				LogSystem.OnSend_TutorialPlay_Log(7, Singleton<UserBase>.Inst.TeamNo);
				break;



            // Scripted swing using config row 3; OnSwing can dequeue this step early after a hit
            // during zoneAttack.
            case Type.swing2: Swing(3); parent.Hide(currentIndex); break;
            
            // Sends every runner with OnRunAll(true) after freezing match time.
            case Type.field: parent.Hide(currentIndex); Match.Instance.gameMgr.gameInterface.OnTime(false, false); Match.Instance.gameMgr.gameInterface.OnRunAll(true); break;
             
            case Type.PitchAndSteal3: SetPitchAndSteal(); tutorialmodule.bTime = true; Pause(); break;

			case Type.homerun:
			 	Match.Instance.gameMgr.gameInterface.OnTime(false, false);
                parent.Hide(currentIndex);
				LogSystem.OnSend_TutorialPlay_Log(8, Singleton<UserBase>.Inst.TeamNo);
                break;
            case Type.homerunSwing: Swing(4); parent.Hide(currentIndex); break;

			case Type.end: 

                LoadingImageUI.Open();
                Stop();
                break;
			default: Stop(); break;
		}
		
	}

    


    /// <summary>
    /// Enables zone batting and reparents the swing button under the tutorial UI; ParentHasChanged
    /// makes the NGUI widget refresh for its new parent. Pressing the button goes to OnSwing
    /// instead of the normal handler.
    /// </summary>
    void SetZonBtn()
    {

        batterUI.SetZoneBatting(true);

        batterUI.button_Swing.transform.parent = parent.transform;
        batterUI.button_Swing.GetComponent<UIWidget>().ParentHasChanged();
		batterUI.button_Swing.onPress = OnSwing;
		parent.Hide(currentIndex);

        Match.Instance.gameMgr.gameInterface.OnTime(false, false);
	}
	/// <summary>
	/// Public entry so code outside the step chain can resume a paused action.
	/// </summary>
	public void SetResume()
	{
		Resume();
	}

	/// <summary>
	/// Freezes time and pauses; Update then watches the ball and advances the tutorial once it
	/// reaches the batter marker.
	/// </summary>
	void SwingReady()
	{
		Match.Instance.gameMgr.gameInterface.OnTime(false, false);
		Pause();
		bUpdateJoystick = true;
	}

	/// <summary>
	/// Returns without swinging at two strikes or three balls. Config row 4 is used in the homerun
	/// step and row 3 otherwise. After a hit in zoneAttack or homerun, the next queued step is
	/// dropped and TutorialManager's sub-index rises by two, so the tutorial moves past that step
	/// without Play running it.
	/// </summary>
	void OnSwing()
	{
        if (Match.Instance.gameMgr.gameInfo.strikeCount == 2 || Match.Instance.gameMgr.gameInfo.ballCount == 3)
            return;

			if ((Type)currentType == Type.homerun){
			    SetFroceHit(4);
		    }else {
			    SetFroceHit(3);
		    }
			Match.Instance.gameMgr.gameInterface.OnSwing(false);
			if (Match.Instance.gameMgr.gameInfo.isHit) {
				if((Type)currentType == Type.zoneAttack || (Type)currentType == Type.homerun)
				{
					currentType = queue.Dequeue();
					Singleton<TutorialManager>.Inst.CurrentTutorialSubIndex += 2;
				}
                batterUI.button_Swing.gameObject.SetActive(false);
			}
		
	}
	public override void Update()
	{
		// Keeps the pitcher joystick redrawn while the player aims the pitch.
		if ((Type)currentType == Type.SelectPitch || (Type)currentType == Type.StartThrow) 
			if (pitcherUI != null)
				pitcherUI.joystickUI.ForceRefresh();

		if(bUpdateJoystick)
			if(batterUI != null)
				batterUI.joystickUI.ForceRefresh();


		// Checks only after the match has stopped. The ball's spline start is compared with the
		// batter marker, which is converted from NGUI to world space. Vector2.Distance takes the
		// Vector3 values through implicit conversion, so z is ignored and only x and y are
		// measured against 0.05.
		if((Type)currentType == Type.swingReady)
		{
			if (!Match.Instance.gameMgr.gameInfo.isGameStop)
				return;

			float fHitMotionTime = Singleton<GameGlobal>.Inst.hitMotionTime / Match.Instance.gameMgr.gameInfo.ballSpeed;
			Vector3 ballPos = Match.Instance.gameMgr.ballMgr.splineZeroPos;
			Vector3 runnerPos = GameUtil.NGUIWorldToWorld(batterUI.batterPointUI.transform.position);

			if(Vector2.Distance(ballPos, runnerPos) <= 0.05f)
			{
				parent.OnNextPlay();
				bUpdateJoystick = false;
			}
		}

	}


	/// <summary>
	/// Forces a hit from the given config row and predicts where the ball will be when the swing
	/// lands. hitMotionTime divided by ballSpeed is added to the current pitch ratio; for example,
	/// 0.3 / 1.5 adds 0.2. isSwing is cleared before OnSwing is called, and the joystick stays
	/// enabled only when not swinging and not auto-tracking.
	/// </summary>
	void Swing(int index)
	{
		SetFroceHit(index);
		float fHitMotionTime = Singleton<GameGlobal>.Inst.hitMotionTime / Match.Instance.gameMgr.gameInfo.ballSpeed;
		Vector3 pos = Match.Instance.gameMgr.ballMgr.splineBall.FindPosition(Match.Instance.gameMgr.ballMgr.pitchRatio + fHitMotionTime);
		Match.Instance.gameMgr.gameInfo.hitIndicatorPos = pos;
		Match.Instance.gameMgr.gameInfo.isSwing = false;
		Match.Instance.gameMgr.gameInterface.OnSwing(false);
		batterUI.joystickUI.SetEnable(!Match.Instance.gameMgr.gameInfo.isSwing && !Match.Instance.gameMgr.isAutoTracking);
		Match.Instance.gameMgr.gameInterface.OnTime(false, false);

        batterUI.button_Swing.gameObject.SetActive(false);

	}

    /// <summary>
    /// Scene UIs are taken by fixed index and cast with as, so a mismatched index yields null here
    /// and fails later. Catcher lead is recorded before SetCatcherLead(false) turns it off.
    /// </summary>
    void SetInit(){

        bCatcherLead = Match.Instance.gameMgr.isCatcherLead;
        tutorialmodule = ActionObject as TutorialModule;
        tutorialmodule.tutorialAction = this;

        var gamescene = MonoBehaviour.FindObjectOfType<GamePlayScene>();
        pitcherUI = gamescene.sceneUI.At(6) as MatchPitcherUI;
        DefenderUI = gamescene.sceneUI.At(7) as MatchDefenderUI;
        batterUI = gamescene.sceneUI.At(4) as MatchBatterUI;
        RunnerUI = gamescene.sceneUI.At(5) as MatchRunnerUI;

        pitcherUI.joystickUI.onEndEvent = OnStickReleased;
        pitcherUI.SetCatcherLead(false);

        batterUI.SetZoneBatting(false);

        SetPitchAndSteal();
    }

    /// <summary>
    /// Puts the match into the PitchAndSteal state; Init and three later steps reuse it to start
    /// the next pitch.
    /// </summary>
    void SetPitchAndSteal() {
        Match.Instance.gameMgr.SetGameState(StateType.PitchAndSteal);
    }
    
    /// <summary>
    /// Hides the pitch button so the player cannot pitch, then calls OnHold for first base and
    /// closes the tutorial item.
    /// </summary>
    void SetStealDefender() { // 도루 실패액션

		pitcherUI.button_Pitch.gameObject.SetActive(false);
		Match.Instance.gameMgr.gameInterface.OnHold(Match.BaseType.Base_1);//강제도루 아웃
        parent.Hide(currentIndex); 
    }



    /// <summary>
    /// Forwards to the pitcher UI first so normal stick handling still happens. Only during
    /// SelectPitch does it complete the next item, resume, and write the chosen pitch name into the
    /// label of ItemList[4]; a negative selected index falls back to pitch 0.
    /// </summary>
    void OnStickReleased(Joystick_N.Result result)
	{
		pitcherUI.OnReleseStick(result);

		if ((Type)currentType == Type.SelectPitch)
		{
			CompleteAction(currentIndex + 1);
			Resume();

			PitchType type = (PitchType)((pitcherUI.pitchSelecterUI.selectedIdx >= 0)? pitcherUI.pitchSelecterUI.selectedIdx: 0);
			PlayerPitchStat playerpitch = Match.Instance.gameMgr.defenseTeam.pitcher.playerStatus.GetPitch(type);
			string pitchName = Manage.Utility.GetPitchTypeString(playerpitch.pitchID);
			UIUtil.SetLabel(parent.ItemList[4].currentLabel, Manage.Utility.GetStringFormat(831003, pitchName));
		}
	}


	/// <summary>
	/// Raises the pitch button to depth 10 under the tutorial UI so it can be pressed during the
	/// step. Both the button release and the gauge finish route to OnPitch, and the given config
	/// row fixes the outcome.
	/// </summary>
	void StartThrow(int index)
	{
		pitcherUI.button_Pitch.GetComponent<UIWidget>().depth = 10;
		pitcherUI.button_Pitch.transform.parent = parent.transform;
		pitcherUI.button_Pitch.GetComponent<UIWidget>().ParentHasChanged();
		pitcherUI.button_Pitch.onRelease = OnPitch;
		pitcherUI.pitchGaugeUI.onFinish = OnPitch;

        SetFroceHit(index);
	}



    /// <summary>
    /// Triggers the catcher-lead button, then sets up the throw with config row 1.
    /// </summary>
    void Lead()
    {
        pitcherUI.button_CatcherLead.OnActionClick();
        pitcherUI.SetCatcherLead(true);
        StartThrow(1);
    }

	/// <summary>
	/// Hides the following tutorial item and returns the button to the pitcher UI before releasing
	/// the pitch.
	/// </summary>
	void OnPitch()
	{
        parent.Hide(currentIndex + 1);

		pitcherUI.button_Pitch.transform.parent = pitcherUI.transform;
		pitcherUI.button_Pitch.GetComponent<UIWidget>().ParentHasChanged();

        pitcherUI.OnReleasePitching();
		pitcherUI.button_Pitch.SetActive(false);
	}

	/// <summary>
	/// Index 0 calls OnThrow_SB and any other index calls OnThrow_FB; Base2 passes 0 and Base1
	/// passes 1.
	/// </summary>
	void SetBase(int index)
	{
        if(index == 0){
		    DefenderUI.throwCtrlUI.OnThrow_SB();
			Match.Instance.gameMgr.gameInterface.OnTime(false, false);
        }
        else
        {
	       	DefenderUI.throwCtrlUI.OnThrow_FB();
         	Match.Instance.gameMgr.gameInterface.OnTime(false, false);
        }
        parent.Hide(currentIndex);
    }

    /// <summary>
    /// Restarts the force settings, then copies hit force and the two aim values from the config
    /// row. It forces a normal-release Pitch1 to arrive at (pitcharriveX, pitcharriveY, 0) and sets
    /// the runner's steal delay, so the next play ends the same way each time.
    /// </summary>
    void SetFroceHit(int index)
    {
        TutorialGameConfingData tutorial = TutorialGameConfigTBL.GetData(index);

        Match.Instance.gameMgr.gameForce.Start();
        Match.Instance.gameMgr.gameForce.hitForce.isForceHit = true;
        Match.Instance.gameMgr.gameForce.hitForce.hitForce = tutorial.hitfroce;
        Match.Instance.gameMgr.gameForce.hitForce.LHValue = tutorial.lhvalue;
        Match.Instance.gameMgr.gameForce.hitForce.LRValue = tutorial.lrvalue;
        Match.Instance.gameMgr.gameForce.pitchForce.pitchRelease = PitchRelease.Normal;
        Match.Instance.gameMgr.gameForce.pitchForce.pitchType = PitchType.Pitch1;
        Match.Instance.gameMgr.gameForce.pitchForce.pitchPosition = new Vector3(tutorial.pitcharriveX, tutorial.pitcharriveY,0.0f);
        Match.Instance.gameMgr.gameForce.pitchForce.isForcePitch = true;
        Match.Instance.gameMgr.gameForce.pitchForce.isForceRelease = true;
        Match.Instance.gameMgr.gameForce.runForce.StealDelayTime = tutorial.StealDelay;
    }
}
