/*
 * Runs the occupation history box, which switches between club, team and stadium history panels
 * through a state manager keyed by StepType. OpenBox activates the box, carries the previous
 * history tab into the new SetInfo, stores it and calls Apply. Apply updates the step toggles,
 * labels and frame, then changes state. Entering a panel raises its onEnterEvent, which fills that
 * panel from setInfo and sets up the page tab. Clicking a step, a page or a stadium updates
 * setInfo and raises the matching public callback with the page index, plus a stadium ID for the
 * stadium step.
 */
using System;
using UnityEngine;

public class ClubOccupyHistoryBoxUI : UIManager
{
	[Serializable]
	public class StepToggleGroupUI
	{
		[SerializeField]
		private UIToggle toggle_ClubHistory;

		[SerializeField]
		private UIToggle toggle_TeamHistory;

		[SerializeField]
		private UIToggle toggle_StadiumHistory;

		public void Init()
		{
			SetStaticUI();
		}

		/// <summary>
		/// Exactly one toggle is turned on, the one that matches the current step; the others are
		/// turned off.
		/// </summary>
		public void Apply(ClubOccupyHistory.SetInfo setInfo)
		{
			SetToggle(toggle_ClubHistory, setInfo.stepType == ClubOccupyHistory.StepType.ClubHistory);
			SetToggle(toggle_TeamHistory, setInfo.stepType == ClubOccupyHistory.StepType.TeamHistory);
			SetToggle(toggle_StadiumHistory, setInfo.stepType == ClubOccupyHistory.StepType.StadiumHistory);
		}

		private void SetStaticUI()
		{
			if (null != toggle_ClubHistory)
			{
				UIUtil.SetLabel(toggle_ClubHistory.transform, "Label_Name", 970712);
			}
			if (null != toggle_TeamHistory)
			{
				UIUtil.SetLabel(toggle_TeamHistory.transform, "Label_Name", 970713);
			}
			if (null != toggle_StadiumHistory)
			{
				UIUtil.SetLabel(toggle_StadiumHistory.transform, "Label_Name", 970747);
			}
		}

		private void SetToggle(UIToggle ui, bool bActive)
		{
			if (null != ui)
			{
				ui.Set(bActive);
			}
		}
	}

	[SerializeField]
	private StepToggleGroupUI uiStepGroup;

	[SerializeField]
	private ClubOccupyClubHistoryUI uiClubHistory;

	[SerializeField]
	private ClubOccupyTeamHistoryUI uiTeamHistory;

	[SerializeField]
	private ClubOccupyStadiumHistoryUI uiStadiumHistory;

	[SerializeField]
	private ClubOccupyHistoryTabUI uiTab;

	[SerializeField]
	private UILabel label_OccupyNo;

	[SerializeField]
	private ClubBoxBaseFrameUI uiBoxFrame;

	public Action<int> onClickClubHistory;

	public Action<int> onClickMyTeamHistory;

	public Action<int, int> onClickStadiumHistory;

	public static ClubOccupyHistoryBoxUI OpenBox(ClubOccupyHistory.SetInfo setInfo)
	{
		// When the box already existed, the tab chosen earlier in the team panel is copied into
		// the new SetInfo, so the tab selection survives reopening.
		ClubOccupyHistoryBoxUI clubOccupyHistoryBoxUI = MainUI.ActiveUI<ClubOccupyHistoryBoxUI>(UI.ClubOccupyHistoryBoxUI, new UIResc("Club/BoxUI/ClubOccupyHistoryBox/ClubOccupyHistoryBoxUI"));
		if (null != clubOccupyHistoryBoxUI)
		{
			if (clubOccupyHistoryBoxUI.setInfo != null)
			{
				setInfo.SetHistoryTab(clubOccupyHistoryBoxUI.setInfo.historyTabType);
			}
			clubOccupyHistoryBoxUI.setInfo = setInfo;
			clubOccupyHistoryBoxUI.Apply();
		}
		return clubOccupyHistoryBoxUI;
	}

	/// <summary>
	/// Returns 0 when the box is not found or has no SetInfo yet.
	/// </summary>
	public static int pageIndex
	{
		get
		{
			int result = 0;
			ClubOccupyHistoryBoxUI ui = MainUI.GetUI<ClubOccupyHistoryBoxUI>(UI.ClubOccupyHistoryBoxUI);
			if (null != ui && ui.setInfo != null)
			{
				result = ui.setInfo.pageIndex;
			}
			return result;
		}
	}

	public static void CloseBox()
	{
		// Asks for the box in its inactive form and then hides it through OnClose.
		ClubOccupyHistoryBoxUI clubOccupyHistoryBoxUI = MainUI.ActiveUI<ClubOccupyHistoryBoxUI>(UI.ClubOccupyHistoryBoxUI, new UIResc("Club/BoxUI/ClubOccupyHistoryBox/ClubOccupyHistoryBoxUI"), _active: false);
		if (null != clubOccupyHistoryBoxUI)
		{
			clubOccupyHistoryBoxUI.OnClose();
		}
	}

	public override void Init()
	{
		// setInfo exists before any panel can raise an enter event, so the Apply handlers never
		// see a null SetInfo.
		setInfo = new ClubOccupyHistory.SetInfo();
		NewBases(3);
		base.Init();
		// Slot indices follow the step order: club is 0, team is 1 and stadium is 2. All three are
		// then hidden, and from then on the state manager decides which one shows.
		Active<ClubOccupyTeamHistoryUI>(1, new UIResc(uiTeamHistory));
		Active<ClubOccupyClubHistoryUI>(0, new UIResc(uiClubHistory));
		Active<ClubOccupyStadiumHistoryUI>(2, new UIResc(uiStadiumHistory));
		SetActiveAll(isActive: false);
		if (uiStepGroup != null)
		{
			uiStepGroup.Init();
		}
		if (null != uiClubHistory)
		{
			// Entering each panel fills it from setInfo. Team and stadium panels also report tab
			// and stadium choices back to this box.
			uiClubHistory.onEnterEvent = ApplyClubHistory;
		}
		if (null != uiTeamHistory)
		{
			uiTeamHistory.onEnterEvent = ApplyTeamHistory;
			uiTeamHistory.onHistroyTab = OnClickHistroyTab;
		}
		if (null != uiStadiumHistory)
		{
			uiStadiumHistory.onEnterEvent = ApplyStadiumHistory;
			uiStadiumHistory.onClickFilter = OnClickStadium;
		}
		this.stateMgr = new TStateManager<ClubOccupyHistory.StepType>(null);
		if (this.stateMgr != null)
		{
			this.stateMgr.Initialize();
			this.stateMgr.Add(ClubOccupyHistory.StepType.TeamHistory, uiTeamHistory);
			this.stateMgr.Add(ClubOccupyHistory.StepType.ClubHistory, uiClubHistory);
			this.stateMgr.Add(ClubOccupyHistory.StepType.StadiumHistory, uiStadiumHistory);
		}
	}

	public override void Clear()
	{
		if (null != uiTeamHistory)
		{
			uiTeamHistory.Clear();
		}
		if (null != uiClubHistory)
		{
			uiClubHistory.Clear();
		}
		base.Clear();
	}

	/// <summary>
	/// Plays the cancel sound, hides the box, and returns true to report that the close was
	/// handled.
	/// </summary>
	public override bool Shuts()
	{
		AppSound.PlayUISound(UIEffectSound.Cancel, true);
		OnClose();
		return true;
	}

	public TStateManager<ClubOccupyHistory.StepType> stateMgr
	{
		get;
		private set;
	}

	public ClubOccupyHistory.SetInfo setInfo
	{
		get;
		private set;
	}

	/// <summary>
	/// Read from the ClubManager singleton on every access, so the team panel always gets the
	/// current records.
	/// </summary>
	private TeamRecord teamRec => Singleton<ClubManager>.Inst.occupyMgr.userRecords;

	/// <summary>
	/// The step is stored in setInfo before the state changes, so the entered panel's handler sees
	/// the new step when it updates the toggles.
	/// </summary>
	public void ChangeStepState(ClubOccupyHistory.StepType selStepType)
	{
		setInfo.SetStepType(selStepType);
		this.stateMgr.ChangeState(selStepType, changeNow: true);
	}

	public void OnClose()
	{
		SetActive(isActive: false);
	}

	public void Apply()
	{
		uiStepGroup.Apply(setInfo);
		SetClubOccupyNo(setInfo.pageIndex);
		SetBoxFrame();
		ChangeStepState(setInfo.stepType);
	}

	private void ApplyClubHistory()
	{
		uiStepGroup.Apply(setInfo);
		uiClubHistory.Apply(setInfo.fieldRecord);
		uiTab.SetActive(isActive: true);
		uiTab.Apply(setInfo.isPrevRecord, setInfo.turningCount);
		uiTab.onClickPage = OnClickPage_ClubHistory;
	}

	private void ApplyTeamHistory()
	{
		uiStepGroup.Apply(setInfo);
		uiTeamHistory.Apply(setInfo, teamRec);
		uiTab.SetActive(isActive: true);
		// The page tab shows the previous/current choice and turn count; paging then goes back
		// through the team-history click with the new page.
		uiTab.Apply(setInfo.isPrevRecord, setInfo.turningCount);
		uiTab.onClickPage = OnClickPage_TeamHistory;
	}

	private void ApplyStadiumHistory()
	{
		uiStepGroup.Apply(setInfo);
		uiStadiumHistory.Apply(setInfo);
		// Stadium history shows no page tab.
		uiTab.SetActive(isActive: false);
	}

	private void SetBoxFrame()
	{
		if (null != uiBoxFrame)
		{
			uiBoxFrame.SetTitle(970714);
			uiBoxFrame.SetOKButtonName(970330);
			uiBoxFrame.SetCancelButtonName(900082);
		}
	}

	private void SetClubOccupyNo(int prevPage)
	{
		// Page 0 selects one title label, and any other page selects the other.
		UIUtil.SetLabel(label_OccupyNo, (prevPage != 0) ? 970742 : 970741);
	}

	public void OnClickClubHistory()
	{
		AppSound.PlayUISound(UIEffectSound.MenuSelect, true);
		setInfo.SetStepType(ClubOccupyHistory.StepType.ClubHistory);
		if (onClickClubHistory != null)
		{
			onClickClubHistory(setInfo.pageIndex);
		}
	}

	public void OnClickTeamHistory()
	{
		AppSound.PlayUISound(UIEffectSound.MenuSelect, true);
		setInfo.SetStepType(ClubOccupyHistory.StepType.TeamHistory);
		if (onClickMyTeamHistory != null)
		{
			onClickMyTeamHistory(setInfo.pageIndex);
		}
	}

	public void OnClickStadiumHistory()
	{
		AppSound.PlayUISound(UIEffectSound.MenuSelect, true);
		setInfo.SetStepType(ClubOccupyHistory.StepType.StadiumHistory);
		// The stadium step starts from the default stadium ID in ClubOccupyInfoTBL instead of the
		// last stadium chosen.
		int defID = Singleton<ClubOccupyInfoTBL>.Inst.defID;
		if (onClickStadiumHistory != null)
		{
			onClickStadiumHistory(setInfo.pageIndex, defID);
		}
	}

	private void OnClickStadium(int stadiumID)
	{
		setInfo.SetStepType(ClubOccupyHistory.StepType.StadiumHistory);
		// The chosen stadium is saved before the callback is raised, so later page clicks ask for
		// the same stadium.
		setInfo.stadiumRecord.stadiumID = stadiumID;
		if (onClickStadiumHistory != null)
		{
			onClickStadiumHistory(setInfo.pageIndex, setInfo.stadiumRecord.stadiumID);
		}
	}

	private void OnClickPage_ClubHistory(int idx)
	{
		// Sets the page first and then reuses the step click, so the listener receives the new
		// page index for the same step.
		setInfo.pageIndex = idx;
		OnClickClubHistory();
	}

	private void OnClickPage_TeamHistory(int idx)
	{
		setInfo.pageIndex = idx;
		OnClickTeamHistory();
	}

	private void OnClickPage_StadiumHistory(int idx)
	{
		setInfo.pageIndex = idx;
		OnClickStadium(setInfo.stadiumRecord.stadiumID);
	}

	private void OnClickHistroyTab(int type)
	{
		// Casts the raw int to the tab enum without checking it; OpenBox carries this value over
		// when the box is reopened.
		setInfo.SetHistoryTab((ClubOccupyHistory.ClubHistoryTabType)type);
	}
}
