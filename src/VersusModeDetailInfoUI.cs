/*
 * Shows the detail panel of one versus mode: mode name, current, previous and next grade badges,
 * rank and points, a point gauge with demotion and promotion markers, inning-rule toggles,
 * win/draw/loss record and the roster in use. Init must run first; it sets up the nested widgets,
 * fixes the gauge range at 0.11–0.89 and wires the roster picker. Apply then stores the VersusInfo
 * as curInfo and redraws every part from it. The click handlers read curInfo, and rule, roster and
 * history choices go out through the onInningRule, onRosterChange and onHistory callbacks instead
 * of being acted on here.
 */
using Match;
using System;
using UnitEnum;
using UnityEngine;

public class VersusModeDetailInfoUI : UIBase, IVersusMode
{
	[SerializeField]
	private UILabel label_ModeName;

	[SerializeField]
	private UIButton button_Roster;

	[SerializeField]
	private RosterSelectBoxUI uiRosterSelectBox;

	[SerializeField]
	private UILabel label_PlayRecord;

	public RankGradeIconUI uiCurrRankGrade;

	public RankGradeIconUI uiPrevRankGrade;

	public RankGradeIconUI uiNextRankGrade;

	public VersusModeDetailInfoUI.RankInfo uiRankInfo;

	public VersusModeDetailInfoUI.InningRuleUI uiInningRule;

	public VersusModeDetailInfoUI.PointGaugeUI uiPointGauge;

	public Action<GameRule, Versus.eInningType> onInningRule;

	public Action<IVersusMode> onRosterChange;

	public Action onHistory;

	/// <summary>
	/// testing and value drive the Update hook below.
	/// </summary>
	public bool testing;

	public uint value = 5555u;

	public VersusModeDetailInfoUI()
	{
	}

	public VersusInfo curInfo
	{
		get;
		private set;
	}

	/// <summary>
	/// False until the first non-null Apply; handlers that read curInfo need this to be true.
	/// </summary>
	public bool isValidInfo
	{
		get
		{
			return (this.curInfo != null ? true : false);
		}
	}

	public void Apply(VersusInfo vsInfo)
	{
		// A null info is ignored, so the panel keeps showing the previous curInfo.
		if (vsInfo == null)
		{
			return;
		}
		// curInfo is stored before the setters because SetRosterSelectBox and the click handlers
		// read it.
		this.curInfo = vsInfo;
		this.SetModeName(vsInfo);
		this.SetRankGrade(vsInfo);
		this.SetRankInfo(vsInfo);
		this.SetPointGauge(vsInfo);
		this.SetInningToggle(vsInfo);
		this.SetPlayRecord(vsInfo.rateInfo);
		this.SetRoster(vsInfo.playRoster);
		this.SetRosterSelectBox(false);
	}

	public override void Init()
	{
		base.Init();
		if (this.uiInningRule != null)
		{
			this.uiInningRule.Init();
		}
		if (this.uiPointGauge != null)
		{
			this.uiPointGauge.Init();
			// Fill and arrows use only the 0.11–0.89 part of the circle; PointGaugeUI.Init must
			// run before this because SetRange writes to the gaugeValue that Init creates.
			this.uiPointGauge.SetRange(0.11f, 0.89f);
		}
		if (null != this.uiRosterSelectBox)
		{
			this.uiRosterSelectBox.Init();
			// A roster picked in the box comes back through OnClickRosterChange.
			this.uiRosterSelectBox.onSelectRoster = new dgOnSelectRoster(this.OnClickRosterChange);
			this.uiRosterSelectBox.SetActive(false);
		}
		this.SetStaticUI();
	}

	/// <summary>
	/// Answer to the confirm box from OnClickChangeLineup; only Ok shows the waiting UI and loads
	/// the team-management scene, passing 1 for roster 1 and 2 for any other roster.
	/// </summary>
	private void OnChangeLineup(MsgID id)
	{
		if (id == MsgID.Ok)
		{
			WaitingUI.Active(true, true, null);
			VersusManager versusManager = Singleton<VersusManager>.Inst;
			if (versusManager != null)
			{
				AppScene.Load(SceneType.TeamManageScene, (this.curInfo.playRoster == 1 ? 1 : 2), false);
			}
		}
	}

	private void OnClickChangeLineup()
	{
		AppSound.PlayUISound(UIEffectSound.Ok, true, 0f, 0f);
		MessageBoxUI.Open(MsgType.OkCancel, new dgMsgInvoke(this.OnChangeLineup), NotiType.Alert, 912097, 912098, 0, 0, -1, -1, -1, -1);
	}

	public void OnClickHistory()
	{
		AppSound.PlayUISound(UIEffectSound.Ok, true, 0f, 0f);
		if (this.onHistory != null)
		{
			this.onHistory();
		}
	}

	public void OnClickLineupView()
	{
		AppSound.PlayUISound(UIEffectSound.Ok, true, 0f, 0f);
		VersusLineupViewBoxUI versusLineupViewBoxUI = VersusLineupViewBoxUI.Open(this.curInfo.modeType, this.curInfo.playRoster);
		if (null != versusLineupViewBoxUI)
		{
			// The viewer's change request opens the confirm box, which may in turn switch scenes.
			versusLineupViewBoxUI.onChangeLineup = new dgOnUIEvent(this.OnClickChangeLineup);
		}
	}

	public void OnClickRosterBoxOpen()
	{
		AppSound.PlayUISound(UIEffectSound.MenuSelect, true, 0f, 0f);
		if (this.uiRosterSelectBox != null)
		{
			this.SetRosterSelectBox(true);
		}
	}

	/// <summary>
	/// The four rule buttons differ only in the rule and inning count they report; the listener
	/// applies the change.
	/// </summary>
	public void OnClick_ChangeRule_Fullcount()
	{
		if (this.onInningRule != null)
		{
			this.onInningRule(GameRule.FullCount, Versus.eInningType.Inning9);
		}
	}

	public void OnClick_ChangeRule_Inn1()
	{
		if (this.onInningRule != null)
		{
			this.onInningRule(GameRule.Normal, Versus.eInningType.Inning1);
		}
	}

	public void OnClick_ChangeRule_Inn4()
	{
		if (this.onInningRule != null)
		{
			this.onInningRule(GameRule.Normal, Versus.eInningType.Inning4);
		}
	}

	public void OnClick_ChangeRule_Inn9()
	{
		if (this.onInningRule != null)
		{
			this.onInningRule(GameRule.Normal, Versus.eInningType.Inning9);
		}
	}

	/// <summary>
	/// Closes the picker first; choosing the roster already in use does nothing, and otherwise only
	/// onRosterChange is told, with this panel, while curInfo keeps the old roster.
	/// </summary>
	private void OnClickRosterChange(int roster)
	{
		if (this.uiRosterSelectBox != null)
		{
			this.uiRosterSelectBox.SetActive(false);
		}
		if (this.curInfo.playRoster == roster)
		{
			return;
		}
		if (this.onRosterChange != null)
		{
			this.onRosterChange(this);
		}
	}

	public void SetInningToggle(VersusInfo vsInfo)
	{
		if (this.uiInningRule != null)
		{
			this.uiInningRule.Apply(vsInfo);
		}
	}

	private void SetModeName(VersusInfo vsInfo)
	{
		// Modes other than Action and Simulation leave the label unchanged.
		switch (vsInfo.modeType)
		{
			case Versus.eModeType.Action:
			{
				UIUtil.SetLabel(this.label_ModeName, 912013, null);
				break;
			}
			case Versus.eModeType.Simulation:
			{
				UIUtil.SetLabel(this.label_ModeName, 912012, null);
				break;
			}
			default:
			{
				return;
			}
		}
	}

	private void SetPlayRecord(VersusRateInfo rate)
	{
		// The format string receives wins, draws and losses in that order.
		UIUtil.SetLabel(this.label_PlayRecord, Manage.Utility.GetStringFormat(912009, new object[] { rate.nWinCount, rate.nDrawCount, rate.nLoseCount }), null);
	}

	private void SetPointGauge(VersusInfo vsInfo)
	{
		if (this.uiPointGauge != null)
		{
			this.uiPointGauge.Apply(vsInfo);
		}
	}

	private void SetRankGrade(VersusInfo vsInfo)
	{
		// Row for the player's current points; the previous and next grades are found by classID
		// one below and one above it.
		VersusUserGroupPointData data = VersusUserGroupPointTBL.GetData(vsInfo.modeType, vsInfo.nowRankPoint);
		if (this.uiCurrRankGrade != null)
		{
			this.uiCurrRankGrade.Apply(data, vsInfo.nowRank);
		}
		// A missing current row or classID 1 gives prevClassID 0, so no lookup runs and the
		// previous badge is hidden; e.g. classID 3 looks up class 2.
		int prevClassID = (data == null ? 0 : data.classID - 1);
		VersusUserGroupPointData dataByClassID = (0 >= prevClassID ? null : VersusUserGroupPointTBL.GetDataByClassID(vsInfo.modeType, prevClassID));
		if (this.uiPrevRankGrade != null)
		{
			this.uiPrevRankGrade.Apply(dataByClassID, 0);
		}
		// The next badge gets whatever the table returns for classID + 1, and a null result hides
		// it.
		VersusUserGroupPointData versusUserGroupPointDatum = (data == null ? null : VersusUserGroupPointTBL.GetDataByClassID(vsInfo.modeType, data.classID + 1));
		this.uiNextRankGrade.Apply(versusUserGroupPointDatum, 0);
	}

	private void SetRankInfo(VersusInfo vsInfo)
	{
		if (this.uiRankInfo != null)
		{
			this.uiRankInfo.Apply(vsInfo.rateInfo);
		}
	}

	public void SetRoster(int roster)
	{
		string empty = string.Empty;
		// Roster 1 shows as A and any other value as B.
		empty = (roster != 1 ? "B" : "A");
		UIUtil.SetButton(this.button_Roster, true, Manage.Utility.GetStringFormat(912017, new object[] { empty }), null);
	}

	private void SetRosterSelectBox(bool bActive)
	{
		// Reads curInfo, so this only works after Apply has stored one.
		this.uiRosterSelectBox.Apply(this.curInfo.playRoster);
		this.uiRosterSelectBox.SetActive(bActive);
	}

	private void SetStaticUI()
	{
		UIUtil.SetLabel(base.transform, "Label_InningDesc", 913046, null);
		UIUtil.SetLabel(base.transform, "Label_Inn1Title", 913047, null);
		UIUtil.SetLabel(base.transform, "Label_Inn4Title", 913048, null);
		UIUtil.SetLabel(base.transform, "Label_Inn9Title", 913049, null);
		UIUtil.SetLabel(base.transform, "Label_FullcountTitle", 912016, null);
	}

	/// <summary>
	/// While testing is set and curInfo exists, a value that differs from nowRankPoint is written
	/// into currSeasonCurrPoint, and only the grade, rank and gauge parts are redrawn.
	/// </summary>
	private void Update()
	{
		if (!this.testing)
		{
			return;
		}
		if (this.curInfo == null)
		{
			return;
		}
		if (this.value == this.curInfo.nowRankPoint)
		{
			return;
		}
		this.curInfo.rateInfo.currSeasonCurrPoint = (int)this.value;
		this.SetRankGrade(this.curInfo);
		this.SetRankInfo(this.curInfo);
		this.SetPointGauge(this.curInfo);
	}

	[Serializable]
	public class InningRuleUI
	{
		public GameObject goActionGroup;

		public UIToggle[] toggle_Innings;

		public GameObject goSimulGroup;

		public UILabel label_SimulDesc;

		public InningRuleUI()
		{
		}

		public void Apply(VersusInfo vsInfo)
		{
			// Action mode shows the inning toggles; every other mode shows the simulation group
			// instead.
			bool isAction = vsInfo.modeType == Versus.eModeType.Action;
			UIUtil.SetActive(this.goActionGroup, isAction);
			UIUtil.SetActive(this.goSimulGroup, !isAction);
			if (this.toggle_Innings != null && isAction)
			{
				// toggle_Innings needs at least four entries, in the order 1 inning, 4 innings, 9
				// innings, full count; at most one is switched on, and full count ignores the
				// inning type.
				int toggleCount = 0;
				this.toggle_Innings[toggleCount++].Set((vsInfo.setInfo.ruleType == GameRule.Normal && vsInfo.setInfo.inningType == Versus.eInningType.Inning1), true);
				this.toggle_Innings[toggleCount++].Set((vsInfo.setInfo.ruleType == GameRule.Normal && vsInfo.setInfo.inningType == Versus.eInningType.Inning4), true);
				this.toggle_Innings[toggleCount++].Set((vsInfo.setInfo.ruleType == GameRule.Normal && vsInfo.setInfo.inningType == Versus.eInningType.Inning9), true);
				this.toggle_Innings[toggleCount++].Set((vsInfo.setInfo.ruleType == GameRule.FullCount ? true : false), true);
				// Toggle i takes its visibility from inning table row i + 1 (rows 1 to 4); a
				// missing row leaves that toggle as it was.
				for (int i = 0; i < toggleCount; i++)
				{
					VersusActionInningData data = VersusActionInningTBL.GetData(i + 1);
					if (data != null)
					{
						UIUtil.SetActive(this.toggle_Innings[i].gameObject, (data.isShow == 0 ? false : true));
					}
				}
				UIGrid ruleTypeGrid = GameObjectUtil.FindChildByName(this.goActionGroup, "RuleTypeGroup").GetComponent<UIGrid>();
				ruleTypeGrid.repositionNow = true;
			}
		}

		public void Init()
		{
			UIUtil.SetLabel(this.label_SimulDesc, 912014, null);
		}
	}

	[Serializable]
	public class PointGaugeUI
	{
		public UISprite sprite_Gauge;

		public UILabel label_Grade;

		public UILabel label_Degrade;

		public UILabel label_DegradePoint;

		public UILabel label_Upgrade;

		public UILabel label_UpgradePoint;

		public GameObject goRootArrowDown;

		public GameObject goRootArrowUp;

		public float maxValue;

		public float minValue;

		public PointGaugeValue gaugeValue;

		public PointGaugeUI()
		{
		}

		/// <summary>
		/// Apply draws only through the gaugeValue-based path.
		/// </summary>
		public void Apply(VersusInfo vsInfo)
		{
			this.SetGaugeEx(vsInfo);
		}

		private void Calc(GameObject goRoot, float value)
		{
			float single = this.Normalize(value);
			float single1 = this.NormalizeAngle(value);
			this.sprite_Gauge.fillAmount = single;
			goRoot.transform.localRotation = Quaternion.Euler(new Vector3(0f, 0f, single1));
		}

		public void Init()
		{
			UIUtil.SetLabel(this.label_Degrade, 912034, null);
			UIUtil.SetLabel(this.label_Upgrade, 912033, null);
			this.gaugeValue = new PointGaugeValue();
		}

		private Quaternion GetRoate(float value)
		{
			return Quaternion.Euler(new Vector3(0f, 0f, value));
		}

		/// <summary>
		/// Maps a 0–1 fraction into [minValue, maxValue]; with the 0.11–0.89 range, 0 gives 0.11,
		/// 0.5 gives 0.5 and 1 gives 0.89.
		/// </summary>
		private float Normalize(float curValue)
		{
			return curValue * (this.maxValue - this.minValue) + this.minValue;
		}

		/// <summary>
		/// Maps a 0–1 fraction onto a z rotation matching the fill; with 0.11–0.89 the ends are
		/// 39.6 and 320.4 degrees, so 0 gives 140.4, 0.5 gives 0 and 1 gives -140.4.
		/// </summary>
		private float NormalizeAngle(float curValue)
		{
			float single = 360f * this.minValue;
			float single1 = 360f * this.maxValue;
			return 180f - (curValue * (single1 - single) + single);
		}

		/// <summary>
		/// The arrow is hidden when DegradePoint is at or below pointMin, so its fraction is not
		/// above 0.
		/// </summary>
		private void SetArrowDown(VersusInfo vsInfo)
		{
			VersusUserGroupPointData data = VersusUserGroupPointTBL.GetData(vsInfo.modeType, vsInfo.nowRankPoint);
			if (data != null)
			{
				float pointMax = (float)(data.pointMax - data.pointMin);
				float degradePoint = ((float)(data.DegradePoint - data.pointMin)) / pointMax;
				float single = this.NormalizeAngle(degradePoint);
				this.goRootArrowDown.transform.localRotation = Quaternion.Euler(new Vector3(0f, 0f, single));
				UIUtil.SetActive(this.goRootArrowDown, (0f < degradePoint));
				UIUtil.SetActive(this.label_Degrade, (0f < degradePoint));
			}
		}

		/// <summary>
		/// Unlike the down arrow, this one is hidden when UpgradePoint equals pointMax.
		/// </summary>
		private void SetArrowUp(VersusInfo vsInfo)
		{
			VersusUserGroupPointData data = VersusUserGroupPointTBL.GetData(vsInfo.modeType, vsInfo.nowRankPoint);
			if (data != null)
			{
				float pointMax = (float)(data.pointMax - data.pointMin);
				float upgradePoint = ((float)(data.UpgradePoint - data.pointMin)) / pointMax;
				float single = this.NormalizeAngle(upgradePoint);
				this.goRootArrowUp.transform.localRotation = Quaternion.Euler(new Vector3(0f, 0f, single));
				UIUtil.SetActive(this.goRootArrowUp, (data.UpgradePoint != data.pointMax));
				UIUtil.SetActive(this.label_Upgrade, (data.UpgradePoint != data.pointMax));
			}
		}

		/// <summary>
		/// Linear fill: with pointMin 1000, pointMax 2000 and 1500 points, the fraction is 0.5,
		/// which Normalize keeps at 0.5.
		/// </summary>
		private void SetGauge(VersusInfo vsInfo)
		{
			VersusUserGroupPointData data = VersusUserGroupPointTBL.GetData(vsInfo.modeType, vsInfo.nowRankPoint);
			if (data != null)
			{
				float pointMax = (float)(data.pointMax - data.pointMin);
				float nowRankPoint = (float)vsInfo.nowRankPoint - (float)data.pointMin;
				float single = nowRankPoint / pointMax;
				float single1 = this.Normalize(single);
				if (null != this.sprite_Gauge)
				{
					this.sprite_Gauge.fillAmount = single1;
				}
			}
		}

		/// <summary>
		/// Loads gaugeValue with the grade's four bounds; its GetValue results go to Normalize and
		/// NormalizeAngle as 0–1 fractions, and the point_a_none and point_b_none flags hide the
		/// demotion and promotion arrow, label and point text.
		/// </summary>
		private void SetGaugeEx(VersusInfo vsInfo)
		{
			VersusUserGroupPointData data = VersusUserGroupPointTBL.GetData(vsInfo.modeType, vsInfo.nowRankPoint);
			if (data != null)
			{
				this.gaugeValue.SetPoint(data.pointMin, data.DegradePoint, data.UpgradePoint, data.pointMax);
				if (null != this.sprite_Gauge)
				{
					this.sprite_Gauge.fillAmount = this.Normalize(this.gaugeValue.GetValue(vsInfo.nowRankPoint));
				}
				UIUtil.SetLabel(this.label_Grade, data.classNameStringID, null);
				float value = this.NormalizeAngle(this.gaugeValue.GetValue(data.DegradePoint));
				this.goRootArrowDown.transform.localRotation = Quaternion.Euler(new Vector3(0f, 0f, value));
				UIUtil.SetActive(this.goRootArrowDown, !this.gaugeValue.point_a_none);
				UIUtil.SetActive(this.label_Degrade, !this.gaugeValue.point_a_none);
				UIUtil.SetLabel(this.label_Degrade, Manage.Utility.GetString(913075), null);
				UIUtil.SetActive(this.label_DegradePoint, !this.gaugeValue.point_a_none);
				UIUtil.SetLabel(this.label_DegradePoint, Manage.Utility.GetStringFormat(913051, new object[] { data.DegradePoint }), null);
				float value1 = this.NormalizeAngle(this.gaugeValue.GetValue(data.UpgradePoint));
				this.goRootArrowUp.transform.localRotation = Quaternion.Euler(new Vector3(0f, 0f, value1));
				UIUtil.SetActive(this.goRootArrowUp, !this.gaugeValue.point_b_none);
				UIUtil.SetActive(this.label_Upgrade, !this.gaugeValue.point_b_none);
				UIUtil.SetLabel(this.label_Upgrade, Manage.Utility.GetString(913076), null);
				UIUtil.SetActive(this.label_UpgradePoint, !this.gaugeValue.point_b_none);
				UIUtil.SetLabel(this.label_UpgradePoint, Manage.Utility.GetStringFormat(913051, new object[] { data.UpgradePoint }), null);
			}
		}

		/// <summary>
		/// Stores the fill range and passes gaugeValue the fixed values 0.18 and 0.82; gaugeValue
		/// must already exist, so Init comes first.
		/// </summary>
		public void SetRange(float min, float max)
		{
			this.minValue = min;
			this.maxValue = max;
			this.gaugeValue.SetValueA(0.18f);
			this.gaugeValue.SetValueB(0.82f);
		}
	}

	[Serializable]
	public class RankInfo
	{
		public UILabel label_NowRank;

		public UILabel label_NowRankPoint;

		public UILabel label_PrevRank;

		public UILabel label_PrevRankPoint;

		public UILabel label_RankUpDownPoint;

		public GameObject goUpIcon;

		public GameObject goDownIcon;

		public RankInfo()
		{
		}

		/// <summary>
		/// A null rateInfo leaves both labels unchanged.
		/// </summary>
		public void Apply(VersusRateInfo rateInfo)
		{
			if (rateInfo != null)
			{
				this.SetRankNo(this.label_NowRank, rateInfo.currRankUser);
				UIUtil.SetLabel(this.label_NowRankPoint, Manage.Utility.GetStringFormat(913051, new object[] { Manage.Utility.GetMoneyText(rateInfo.currSeasonCurrPoint, false) }), null);
			}
		}

		private void SetRankNo(UILabel uiLabel, int rankNo)
		{
			// A rank of 0 or below shows a fixed string instead of a number.
			UIUtil.SetLabel(uiLabel, (0 >= rankNo ? Manage.Utility.GetString(913077) : Manage.Utility.GetStringFormat(913050, new object[] { Manage.Utility.GetMoneyText(rankNo, false) })), null);
		}
	}
}
