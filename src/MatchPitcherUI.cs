using UnityEngine;
using Match;

/// <summary>
/// The pitcher controls of the defending user: the pitch selecter, the aim stick, the release
/// gauge, the pitch button and the catcher lead.
/// </summary>
public class MatchPitcherUI : UIBase, IGameStateUI
{
	/// <summary>The pitch kinds the pitcher has, one selected (a PitchType index; -1 none).</summary>
	public class PitchSelecter
	{
		public int selectedIdx = -1;

		/// <summary>The pitch type is chosen when the pitcher has it (a pitch id above 0).</summary>
		public bool Select(PlayerStatus status, int idx)
		{
			if (status == null || idx < 0 || idx >= (int)PitchType.Max || status.GetPitchID((PitchType)idx) <= 0) return false;
			selectedIdx = idx;
			return true;
		}
	}

	/// <summary>The release gauge: onFinish when the user stops it.</summary>
	public class PitchGauge
	{
		public System.Action onFinish;
		public float value;

		public void Finish()
		{
			if (onFinish != null) onFinish();
		}
	}

	[SerializeField] MatchControlButtonItem ui_ButtonPitch;
	[SerializeField] MatchControlButtonItem ui_ButtonCatcherLead;
	[SerializeField] MatchJoystickUI ui_Joystick;

	public MatchControlButtonItem button_Pitch { get { return ui_ButtonPitch; } }
	public MatchControlButtonItem button_CatcherLead { get { return ui_ButtonCatcherLead; } }
	public MatchJoystickUI joystickUI { get { return ui_Joystick; } }
	public PitchSelecter pitchSelecterUI { get; private set; }
	public PitchGauge pitchGaugeUI { get; private set; }
	public bool isCatcherLead { get; private set; }
	public Vector2 aim { get; private set; }

	GameManager gameMgr { get { return Match.Instance.gameMgr; } }

	public MatchPitcherUI()
	{
		pitchSelecterUI = new PitchSelecter();
		pitchGaugeUI = new PitchGauge();
	}

	/// <summary>The aim stick is a part of this prefab: it is set up with it.</summary>
	public override void Init()
	{
		base.Init();
		if (ui_Joystick != null) ui_Joystick.Init();
		if (ui_ButtonPitch != null) ui_ButtonPitch.onRelease = OnReleasePitching;
	}

	public void SetCatcherLead(bool value) { isCatcherLead = value; }

	/// <summary>A pitch type button of the selecter: the pitch the next throw takes (PitchType index).</summary>
	public void OnSelectPitch(int idx)
	{
		if (gameMgr == null || gameMgr.defenseTeam == null || gameMgr.defenseTeam.pitcher == null) return;
		if (pitchSelecterUI.Select(gameMgr.defenseTeam.pitcher.playerStatus, idx))
			gameMgr.gameInfo.pitchID = gameMgr.defenseTeam.pitcher.playerStatus.GetPitchID((PitchType)idx);
	}

	/// <summary>The stick was let go: the aim is where it stood, inside the pitch zone.</summary>
	public void OnReleseStick(Joystick_N.Result result)
	{
		Rect zone = Match.Utility.pitchZoneSize;
		Vector2 p = result != null ? result.position : Match.Utility.strikeZoneCenter;
		aim = new Vector2(Mathf.Clamp(p.x, zone.xMin, zone.xMax), Mathf.Clamp(p.y, zone.yMin, zone.yMax));
		if (gameMgr != null) gameMgr.gameInfo.pitchPos = aim;
	}

	/// <summary>The pitch is released with the gauge where the user stopped it.</summary>
	public void OnReleasePitching()
	{
		// the button shows only while the person's pitcher is to pitch (OnEnter): no pitch at another time
		if (gameMgr == null || gameMgr.GetGameState() != StateType.PitchAndSteal || !gameMgr.defenseTeam.isControl) return;
		gameMgr.gameInfo.releaseRate = Mathf.Clamp01(pitchGaugeUI.value);
		if (pitchSelecterUI.selectedIdx >= 0 && gameMgr.defenseTeam != null && gameMgr.defenseTeam.pitcher != null)
			gameMgr.gameInfo.pitchID = gameMgr.defenseTeam.pitcher.playerStatus.GetPitchID((PitchType)pitchSelecterUI.selectedIdx);
		// The pitch leaves the hand: a forced pitch (the tutorial's) goes where and as it is set.
		PitchForceData force = gameMgr.gameForce.isActive && gameMgr.gameForce.pitchForce.isForcePitch ? gameMgr.gameForce.pitchForce : null;
		gameMgr.gameInterface.OnPitch(force != null ? (Vector2)force.pitchPosition : aim, force != null ? force.pitchType : (PitchType)Mathf.Max(0, pitchSelecterUI.selectedIdx),
			force != null && force.isForceRelease ? force.pitchRelease : PitchRelease.Normal, gameMgr.gameInfo.releaseRate, 1f);
	}

	/// <summary>gameInterface "OnPitch": the pitch left the hand, the controls go away.</summary>
	public void OnPitch(object[] args)
	{
		if (button_Pitch != null) button_Pitch.SetActive(false);
	}

	/// <summary>gameInterface "OnResizeStrikeZone": the camera changed, the aim is kept in the zone.</summary>
	public void OnCamChange(object[] args)
	{
		Rect zone = Match.Utility.pitchZoneSize;
		aim = new Vector2(Mathf.Clamp(aim.x, zone.xMin, zone.xMax), Mathf.Clamp(aim.y, zone.yMin, zone.yMax));
	}

	public virtual void OnEnter(StateType type)
	{
		bool pitching = type == StateType.PitchAndSteal && gameMgr != null && gameMgr.defenseTeam != null && gameMgr.defenseTeam.isControl;
		if (pitching) { pitchGaugeUI.value = 0f; aim = Match.Utility.strikeZoneCenter; }
		// the pitcher's first pitch is chosen until the person chooses another (a new pitcher may not have the one chosen)
		if (pitching && !pitchSelecterUI.Select(gameMgr.defenseTeam.pitcher != null ? gameMgr.defenseTeam.pitcher.playerStatus : null, pitchSelecterUI.selectedIdx))
			OnSelectPitch(0);
		if (button_Pitch != null) button_Pitch.SetActive(pitching);
	}
	public virtual void OnUpdate(StateType type) { }
	public virtual void OnExit(StateType type) { }
}
