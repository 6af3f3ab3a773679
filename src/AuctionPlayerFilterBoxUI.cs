/*
 * Drives a player-filter box: it keeps one working PlayerFilterTerms in customTerms and shows each
 * slice of it in a serializable section view (overall and status range sliders, pitch, hands,
 * position, foreigner and special-motion lists). Open activates the box and calls Apply, which
 * stores terms.Clone() in customTerms and pushes each slice to its section. Slider moves, grade
 * clicks and pop-group picks call back into this class; each handler edits customTerms first and
 * then re-applies the affected section, and list picks also refresh the pop group. Init must run
 * before Apply, because each section creates its StringBuilder there. OnFilterOK hands customTerms
 * to the onFilterOK listener.
 */
using UnityEngine;
using Text = System.Text;

using System;

public class AuctionPlayerFilterBoxUI : UIBase
{
	/// <summary>
	/// Raised by OnFilterReset. The call is skipped while no listener is assigned.
	/// </summary>
	public Action onFilterReset;
	/// <summary>
	/// Raised by OnFilterOK with the customTerms instance itself. The listener and this box
	/// therefore share that object until Apply replaces it.
	/// </summary>
	public Action<PlayerFilterTerms> onFilterOK;

	/// <summary>
	/// Working terms that every Set*, ResetBy* and pop-group handler edits. Init replaces it with a
	/// fresh instance, and Apply replaces it with terms.Clone().
	/// </summary>
	public PlayerFilterTerms customTerms;

	#region UI
	[SerializeField]
	private OverallGroupUI uiOverall = null;
	[SerializeField]
	private StatusGroupUI uiStatus = null;
	[SerializeField]
	private PitchGroupUI uiPitch = null;
	[SerializeField]
	private PitcherHandUI uiPitcherHand = null;
	[SerializeField]
	private BatterHandUI uiBatterHand = null;
	[SerializeField]
	private PositionUI uiPosition = null;
	[SerializeField]
	private ForeignerUI uiForeigner = null;
	[SerializeField]
	private SpecialMotionUI uiSpecialMotion = null;

	[SerializeField]
	private AuctionFilterPopGroupUI uiPopGroup = null;

	[Serializable]
	public class OverallGroupUI
	{
		public Action<int> onMoveMin;
		public Action<int> onMoveMax;

		[SerializeField]
		private GameObject root = null;
		[SerializeField]
		private UILabel label_Min = null;
		[SerializeField]
		private UILabel label_Max = null;
		[SerializeField]
		private UISlider slider_Min = null;
		[SerializeField]
		private UISlider slider_Max = null;
		[SerializeField]
		private UIButton button_Reset = null;

		public OverallGroupUI() { }

		/// <summary>
		/// The range is 40..100, so gapRate is 60. With a 5-point step the sliders get 60 / 5 + 1 =
		/// 13 positions.
		/// </summary>
		private int minRate { get { return 40; } }
		private int maxRate { get { return 100; } }
		private int gapRate { get { return maxRate - minRate; } }

		private int gapStepVal { get { return 5; } }

		/// <summary>
		/// Puts the min knob at the left end and the max knob at the right end. Clearing onChange
		/// before adding keeps repeated Init calls from stacking duplicate handlers. Both onChange
		/// and onDragFinished call the same handler, so values are reported while dragging and
		/// again when the drag ends.
		/// </summary>
		public void Init()
		{
			if (null != slider_Min)
			{
				slider_Min.value = 0.0f;
				slider_Min.onDragFinished = OnMoveSliderMin;
				slider_Min.onChange.Clear();
				EventDelegate.Add(slider_Min.onChange, OnMoveSliderMin);
				// Snaps the slider to 13 positions, one per 5 points: 40, 45, ..., 100.
				slider_Min.numberOfSteps = (maxRate - minRate) / gapStepVal + 1;
			}

			if (null != slider_Max)
			{
				slider_Max.value = 1.0f;
				slider_Max.onDragFinished = OnMoveSliderMax;
				slider_Max.onChange.Clear();
				EventDelegate.Add(slider_Max.onChange, OnMoveSliderMax);
				slider_Max.numberOfSteps = (maxRate - minRate) / gapStepVal + 1;
			}

			SetStaticUI();
		}

		public void Apply(PlayerFilterTerms terms)
		{
			if (null != terms)
				Apply(terms.ovrTerms);
		}

		/// <summary>
		/// SetResetIcon runs last on purpose. When the terms are not isValidByReset, it moves both
		/// knobs back to the ends and overrides the positions set just before.
		/// </summary>
		public void Apply(PlayerFilterTerms.OverallTerms terms)
		{
			SetMin(terms.ovr_min);
			SetMax(terms.ovr_max);
			SetResetIcon(terms);
		}

		public void Reset(PlayerFilterTerms terms)
		{
			if (null != terms)
				Reset(terms.ovrTerms);
		}

		/// <summary>
		/// Applies the terms and then forces both knobs to the ends whatever the terms hold. Unlike
		/// Init, this does not check the sliders for null.
		/// </summary>
		public void Reset(PlayerFilterTerms.OverallTerms terms)
		{
			Apply(terms);
			slider_Min.value = 0.0f;
			slider_Max.value = 1.0f;
		}
		
		/// <summary>
		/// Maps a value to a slider position as (min - 40) / 60. For example, 55 gives 15 / 60 =
		/// 0.25 and 100 gives 1.0. A value below 40 gives a negative position.
		/// </summary>
		private void SetMin(int min)
		{
			UIUtil.SetLabel(label_Min, min.ToString());

			int minGap = min - minRate;
			
			float orgValue = (float)minGap / (float)gapRate;
			slider_Min.Set(orgValue);
		}
		
		private void SetMax(int max)
		{
			UIUtil.SetLabel(label_Max, max.ToString());

			int maxGap = max - minRate;
			
			float orgValue = (float)maxGap / (float)gapRate;
			slider_Max.Set(orgValue);
		}

		/// <summary>
		/// The reset button shows only when the terms are isValidByReset. Otherwise both knobs go
		/// back to their ends.
		/// </summary>
		private void SetResetIcon(PlayerFilterTerms.OverallTerms terms)
		{
			UIUtil.SetActive(button_Reset, terms.isValidByReset);

			if (false == terms.isValidByReset)
			{
				slider_Min.value = 0.0f;
				slider_Max.value = 1.0f;
			}
		}

		private void OnMoveSliderMin()
		{
			if (null != onMoveMin)
				onMoveMin.Invoke(CalculateValue(slider_Min.value));
		}

		private void OnMoveSliderMax()
		{
			if (null != onMoveMax)
				onMoveMax.Invoke(CalculateValue(slider_Max.value));
		}

		/// <summary>
		/// Converts a slider position back to a value as 60 * position + 40, truncated toward zero;
		/// for example, 0.5 gives 70. When the span is exactly 1, interior positions get 0.5 added
		/// first, so they truncate to the upper value.
		/// </summary>
		private int CalculateValue(float sliderValue)
		{
			if (gapRate == 1 && 0.0f < sliderValue && 1.0f > sliderValue)
				sliderValue += 0.5f;

			float addValue = (gapRate) * sliderValue + minRate;

			return (int)addValue;
		}

		/// <summary>
		/// Finds the labels under root by child name and fills them with string ids. The
		/// end-of-range labels of both sliders show 40 and 100 from minRate and maxRate.
		/// </summary>
		private void SetStaticUI()
		{
			UIUtil.SetLabel(root, "LabelGx_OVRDesc", 933300);
			UIUtil.SetLabel(root, "LabelGx_~", 933301);
			UIUtil.SetLabel(root, "LabelGx_MinDesc", 933302);
			UIUtil.SetLabel(root, "LabelGx_Min_MinDesc", minRate.ToString());
			UIUtil.SetLabel(root, "LabelGx_Min_MaxDesc", maxRate.ToString());
			UIUtil.SetLabel(root, "LabelGx_MaxDesc", 933303);
			UIUtil.SetLabel(root, "LabelGx_Max_MinDesc", minRate.ToString());
			UIUtil.SetLabel(root, "LabelGx_Max_MaxDesc", maxRate.ToString());
		}
	}

	[Serializable]
	public class StatusGroupUI
	{
		public Action<int> onMoveMin;
		public Action<int> onMoveMax;

		[SerializeField]
		private GameObject root = null;
		[SerializeField]
		private GameObject emptyGroup = null;
		[SerializeField]
		private UILabel label_StatusType = null;
		[SerializeField]
		private UILabel label_Min = null;
		[SerializeField]
		private UILabel label_Max = null;
		[SerializeField]
		private UISlider slider_Min = null;
		[SerializeField]
		private UISlider slider_Max = null;
		[SerializeField]
		private UIButton button_Reset = null;

		private Text.StringBuilder sb { get; set; }

		public StatusGroupUI() { }

		/// <summary>
		/// The range is 40..150, so gapRate is 110. That gives 110 / 5 + 1 = 23 slider positions.
		/// </summary>
		private int minRate { get { return 40; } }
		private int maxRate { get { return 150; } }
		private int gapRate { get { return maxRate - minRate; } }

		private int gapStepVal { get { return 5; } }

		public void Init()
		{
			if (null != slider_Min)
			{
				slider_Min.value = 0.0f;
				slider_Min.onDragFinished = OnMoveSliderMin;
				slider_Min.onChange.Clear();
				EventDelegate.Add(slider_Min.onChange, OnMoveSliderMin);
				slider_Min.numberOfSteps = (maxRate - minRate) / gapStepVal + 1;
			}

			if (null != slider_Max)
			{
				slider_Max.value = 1.0f;
				slider_Max.onDragFinished = OnMoveSliderMax;
				slider_Max.onChange.Clear();
				EventDelegate.Add(slider_Max.onChange, OnMoveSliderMax);
				slider_Max.numberOfSteps = (maxRate - minRate) / gapStepVal + 1;
			}

			// The builder is created only once, so repeated Init calls reuse the same instance.
			// SetType depends on it existing.
			if (null == sb)
			{
				sb = new Text.StringBuilder();
				sb.Length = 0;
			}

			SetStaticUI();
		}

		public void Apply(PlayerFilterTerms terms)
		{
			if (null != terms)
				Apply(terms.statusTerms);
		}

		/// <summary>
		/// Reads terms fields directly, so terms must not be null; the PlayerFilterTerms overload
		/// guards this. The section is styled from isAll: the reset button, the empty group and the
		/// label colours all follow it.
		/// </summary>
		public void Apply(PlayerFilterTerms.PlayerStatus terms)
		{
			SetType(terms);
			SetMin(terms.stat_min);
			SetMax(terms.stat_max);
			SetResetIcon(terms);
			SetEnable(terms.isAll);
		}

		public void Reset(PlayerFilterTerms terms)
		{
			if (null != terms)
				Reset(terms.statusTerms);
		}

		/// <summary>
		/// Like the overall Reset, this applies the terms and then forces the knobs to the ends.
		/// </summary>
		public void Reset(PlayerFilterTerms.PlayerStatus terms)
		{
			Apply(terms);
			slider_Min.value = 0.0f;
			slider_Max.value = 1.0f;
		}

		/// <summary>
		/// Builds the type label. If isAll is set it shows the single "all" string; otherwise it
		/// shows the stat names joined with ", ", for example "A, B" for two types. An empty list,
		/// or null terms, clears the label.
		/// </summary>
		private void SetType(PlayerFilterTerms.PlayerStatus terms)
		{
			sb.Length = 0;
			if (null != terms)
			{
				if (terms.isAll)
				{
					sb.Append(Manage.Utility.GetString(933306));
				}
				else
				{
					int count = 0;
					foreach (PlayerAddStat subType in terms.lstTypes)
					{
						if (0 < count)
							sb.Append(", ");

						sb.Append(Manage.Utility.GetAddStatName(subType));

						count++;
					}
				}
			}
			UIUtil.SetLabel(label_StatusType, sb.ToString());
		}

		/// <summary>
		/// Position is (min - 40) / 110. For example, 95 gives 55 / 110 = 0.5.
		/// </summary>
		private void SetMin(int min)
		{
			UIUtil.SetLabel(label_Min, min.ToString());

			int minGap = min - minRate;
			
			float orgValue = (float)minGap / (float)gapRate;
			slider_Min.Set(orgValue);
		}
		
		private void SetMax(int max)
		{
			UIUtil.SetLabel(label_Max, max.ToString());

			int maxGap = max - minRate;
			
			float orgValue = (float)maxGap / (float)gapRate;
			slider_Max.Set(orgValue);
		}

		/// <summary>
		/// The reset button is shown only while specific types are chosen, that is, when isAll is
		/// false.
		/// </summary>
		private void SetResetIcon(PlayerFilterTerms.PlayerStatus terms)
		{
			UIUtil.SetActive(button_Reset, false == terms.isAll);
		}

		/// <summary>
		/// When true, emptyGroup is activated and the three labels use the Def colour. When false,
		/// emptyGroup is hidden and the labels use the Not colour.
		/// </summary>
		private void SetEnable(bool bEnable)
		{
			UIUtil.SetActive(emptyGroup, bEnable);
			UIUtil.SetColor(label_Min, bEnable == true ? ContentsColorTBL.GetColor(ContentsColorTBL.eType.Def) : ContentsColorTBL.GetColor(ContentsColorTBL.eType.Not));
			UIUtil.SetColor(label_Max, bEnable == true ? ContentsColorTBL.GetColor(ContentsColorTBL.eType.Def) : ContentsColorTBL.GetColor(ContentsColorTBL.eType.Not));
			UIUtil.SetColor(label_StatusType, bEnable == true ? ContentsColorTBL.GetColor(ContentsColorTBL.eType.Def) : ContentsColorTBL.GetColor(ContentsColorTBL.eType.Not));
		}
		
		private void OnMoveSliderMin()
		{
			if (null != onMoveMin)
				onMoveMin.Invoke(CalculateValue(slider_Min.value));
		}

		private void OnMoveSliderMax()
		{
			if (null != onMoveMax)
				onMoveMax.Invoke(CalculateValue(slider_Max.value));
		}

		/// <summary>
		/// Same conversion with a span of 110: 110 * position + 40, truncated. For example, 0.5
		/// gives 95.
		/// </summary>
		private int CalculateValue(float sliderValue)
		{
			if (gapRate == 1 && 0.0f < sliderValue && 1.0f > sliderValue)
				sliderValue += 0.5f;

			float addValue = (gapRate) * sliderValue + minRate;

			return (int)addValue;
		}

		private void SetStaticUI()
		{
			UIUtil.SetLabel(root, "LabelGx_StatDesc", 933305);
			UIUtil.SetLabel(root, "LabelGx_~", 933301);
			UIUtil.SetLabel(root, "LabelGx_MinDesc", 933302);
			UIUtil.SetLabel(root, "LabelGx_Min_MinDesc", minRate.ToString());
			UIUtil.SetLabel(root, "LabelGx_Min_MaxDesc", maxRate.ToString());
			UIUtil.SetLabel(root, "LabelGx_MaxDesc", 933303);
			UIUtil.SetLabel(root, "LabelGx_Max_MinDesc", minRate.ToString());
			UIUtil.SetLabel(root, "LabelGx_Max_MaxDesc", maxRate.ToString());
		}
	}

	[Serializable]
	public class PitchGroupUI
	{
		public Action<PlayerDefinePitch.PitchDetailType> onDetailPitch;
		public Action<PlayerFilter.GradeType> onClickGrade;
		
		[SerializeField]
		private GameObject root = null;
		[SerializeField]
		private GameObject emptyGroup = null;
		[SerializeField]
		private UILabel label_PitchType = null;
		[SerializeField]
		private UIButton button_Reset = null;
		[SerializeField]
		private FilterGradeItemUI[] grades = null;

		private Text.StringBuilder sb { get; set; }
		
		public PitchGroupUI() { }

		/// <summary>
		/// Each grade item is initialised, set to GradeType.None and wired to OnClickGrade before
		/// the builder is created.
		/// </summary>
		public void Init()
		{
			if (null != grades && 0 < grades.Length)
			{
				foreach (FilterGradeItemUI grade in grades)
				{
					grade.Init();
					grade.Apply(PlayerFilter.GradeType.None);
					grade.onClickGrade = OnClickGrade;
				}
			}

			if (null == sb)
			{
				sb = new Text.StringBuilder();
				sb.Length = 0;
			}

			SetGrade(PlayerFilter.GradeType.None);
			SetStaticUI();
		}

		public void Reset()
		{

		}

		public void Apply(PlayerFilterTerms terms)
		{
			if (null != terms)
				Apply(terms.pitchTerms);
		}

		/// <summary>
		/// Null terms are ignored, and the section keeps its last display. The order here does not
		/// matter: each step touches different widgets.
		/// </summary>
		public void Apply(PlayerFilterTerms.PitchTerms terms)
		{
			if (null != terms)
			{
				SetPitch(terms);
				SetGrade(terms.pitchGrade);
				SetColor(terms);
				SetResetIcon(terms);
				SetEmptyGroup(terms.isAll);
			}
		}
		
		/// <summary>
		/// Same joining rule as the status label. isAll shows the "all" string; otherwise the pitch
		/// names are joined with ", ".
		/// </summary>
		private void SetPitch(PlayerFilterTerms.PitchTerms terms)
		{
			sb.Length = 0;
			if (null != terms)
			{
				if (terms.isAll)
				{
					sb.Append(Manage.Utility.GetString(933306));
				}
				else
				{
					int count = 0;
					foreach (PlayerDefinePitch.PitchDetailType subType in terms.lstTypes)
					{
						if (0 < count)
							sb.Append(", ");

						sb.Append(GetPitchName(subType));

						count++;
					}
				}
			}
			UIUtil.SetLabel(label_PitchType, sb.ToString());
		}

		/// <summary>
		/// The fifteen concrete pitch kinds are looked up in PlayerDefinePitchTBL. If a kind has no
		/// row, the code breaks out of the switch and returns "-". Max shows the "all" string, and
		/// any other value gives "-".
		/// </summary>
		private string GetPitchName(PlayerDefinePitch.PitchDetailType type)
		{
			switch (type)
			{
				case PlayerDefinePitch.PitchDetailType.Pitch1_4FB:
				case PlayerDefinePitch.PitchDetailType.Pitch2_CUT:
				case PlayerDefinePitch.PitchDetailType.Pitch3_SLD:
				case PlayerDefinePitch.PitchDetailType.Pitch4_CRV:
				case PlayerDefinePitch.PitchDetailType.Pitch5_FRK:
				case PlayerDefinePitch.PitchDetailType.Pitch6_SNK:
				case PlayerDefinePitch.PitchDetailType.Pitch7_2FB:
				case PlayerDefinePitch.PitchDetailType.Pitch8_CHG:
				case PlayerDefinePitch.PitchDetailType.Pitch9_SLV:
				case PlayerDefinePitch.PitchDetailType.Pitch10_K_CRV:
				case PlayerDefinePitch.PitchDetailType.Pitch11_S_CRV:
				case PlayerDefinePitch.PitchDetailType.Pitch12_SPL:
				case PlayerDefinePitch.PitchDetailType.Pitch13_SCR:
				case PlayerDefinePitch.PitchDetailType.Pitch14_KNU:
				case PlayerDefinePitch.PitchDetailType.Pitch15_C_CHU:
				{
					PlayerDefinePitch data = PlayerDefinePitchTBL.GetDataByDetailPitch(type);
					if (null != data)
						return Manage.Utility.GetString(data.commonStrID);
					break;
				}

				case PlayerDefinePitch.PitchDetailType.Max:					return Manage.Utility.GetString(933306);
			}

			return "-";
		}

		/// <summary>
		/// Maps each pitch kind to a fixed string id instead of a table lookup. Max gives the "all"
		/// string, and unlisted values give an empty string.
		/// </summary>
		private string GetDetailPitchName(PlayerDefinePitch.PitchDetailType type)
		{
			switch (type)
			{
				case PlayerDefinePitch.PitchDetailType.Pitch1_4FB:		return Manage.Utility.GetString(700046);
				case PlayerDefinePitch.PitchDetailType.Pitch2_CUT:		return Manage.Utility.GetString(700053);
				case PlayerDefinePitch.PitchDetailType.Pitch3_SLD:		return Manage.Utility.GetString(700049);
				case PlayerDefinePitch.PitchDetailType.Pitch4_CRV:		return Manage.Utility.GetString(700048);
				case PlayerDefinePitch.PitchDetailType.Pitch5_FRK:		return Manage.Utility.GetString(700047);
				case PlayerDefinePitch.PitchDetailType.Pitch6_SNK:		return Manage.Utility.GetString(700051);
				case PlayerDefinePitch.PitchDetailType.Pitch7_2FB:		return Manage.Utility.GetString(700052);
				case PlayerDefinePitch.PitchDetailType.Pitch8_CHG:		return Manage.Utility.GetString(700050);

				case PlayerDefinePitch.PitchDetailType.Pitch9_SLV:		return Manage.Utility.GetString(700107);
				case PlayerDefinePitch.PitchDetailType.Pitch10_K_CRV:	return Manage.Utility.GetString(700108);
				case PlayerDefinePitch.PitchDetailType.Pitch11_S_CRV:	return Manage.Utility.GetString(700109);
				case PlayerDefinePitch.PitchDetailType.Pitch12_SPL:		return Manage.Utility.GetString(700110);
				case PlayerDefinePitch.PitchDetailType.Pitch13_SCR:		return Manage.Utility.GetString(700111);
				case PlayerDefinePitch.PitchDetailType.Pitch14_KNU:		return Manage.Utility.GetString(700112);
				case PlayerDefinePitch.PitchDetailType.Pitch15_C_CHU:	return Manage.Utility.GetString(700050);
				case PlayerDefinePitch.PitchDetailType.Max:				return Manage.Utility.GetString(933306);
			}

			return string.Empty;
		}

		/// <summary>
		/// Every grade item receives the same selected type, so each item decides for itself how to
		/// show it against that type.
		/// </summary>
		private void SetGrade(PlayerFilter.GradeType type)
		{
			if (null != grades && 0 < grades.Length)
			{
				foreach (FilterGradeItemUI grade in grades)
				{
					grade.Apply(type);
				}
			}
		}

		/// <summary>
		/// The label uses the Def colour when all pitches are selected and the Not colour
		/// otherwise.
		/// </summary>
		private void SetColor(PlayerFilterTerms.PitchTerms terms)
		{
			UIUtil.SetColor(label_PitchType, terms.isAll == true ? ContentsColorTBL.GetColor(ContentsColorTBL.eType.Def) : ContentsColorTBL.GetColor(ContentsColorTBL.eType.Not));
		}

		private void SetResetIcon(PlayerFilterTerms.PitchTerms terms)
		{
			UIUtil.SetActive(button_Reset, false == terms.isAll);
		}

		private void SetEmptyGroup(bool bEnable)
		{
			UIUtil.SetActive(emptyGroup, bEnable);
		}

		private void OnClickGrade(PlayerFilter.GradeType type)
		{
			if (null != onClickGrade)
				onClickGrade.Invoke(type);
		}
		
		private void SetStaticUI()
		{
			UIUtil.SetLabel(root, "LabelGx_PitchDesc", 933309);
		}
	}

	[Serializable]
	public class PitcherHandUI
	{
		[SerializeField]
		private GameObject root = null;
		[SerializeField]
		private	UILabel label_HandName = null;
		[SerializeField]
		private UIButton button_Reset = null;

		private Text.StringBuilder sb { get; set; }

		public PitcherHandUI() { }

		public void Init()
		{
			if (null == sb)
			{
				sb = new Text.StringBuilder();
				sb.Length = 0;
			}

			SetStaticUI();
		}

		/// <summary>
		/// Reads terms.pitcherHandTerms without checking terms for null.
		/// </summary>
		public void Apply(PlayerFilterTerms terms)
		{
			Apply(terms.pitcherHandTerms);
		}

		/// <summary>
		/// Null sub-terms are ignored, and the previous display stays.
		/// </summary>
		public void Apply(PlayerFilterTerms.PitcherHandTerms terms)
		{
			if (null != terms)
			{
				SetHandName(terms);
				SetColor(terms);
				SetResetIcon(terms);
			}
		}

		private void SetHandName(PlayerFilterTerms.PitcherHandTerms terms)
		{
			sb.Length = 0;
			if (null != terms)
			{
				if (terms.isAll)
				{
					sb.Append(Manage.Utility.GetString(933306));
				}
				else
				{
					int count = 0;
					foreach (PlayerPitcherHand subType in terms.lstTypes)
					{
						if (0 < count)
							sb.Append(", ");

						sb.Append(GetName(subType));

						count++;
					}
				}
			}
			UIUtil.SetLabel(label_HandName, sb.ToString());
		}

		/// <summary>
		/// The three right-hand and three left-hand styles each map to their own string. TOTAL
		/// shows "--", and any other value shows "-".
		/// </summary>
		private string GetName(PlayerPitcherHand type)
		{
			switch (type)
			{
				case PlayerPitcherHand.R_Over:	return Manage.Utility.GetString(933318);
				case PlayerPitcherHand.R_Side:	return Manage.Utility.GetString(933319);
				case PlayerPitcherHand.R_Under:	return Manage.Utility.GetString(933320);

				case PlayerPitcherHand.L_Over:	return Manage.Utility.GetString(933315);
				case PlayerPitcherHand.L_Side:	return Manage.Utility.GetString(933316);
				case PlayerPitcherHand.L_Under:	return Manage.Utility.GetString(933317);

				case PlayerPitcherHand.TOTAL:	return "--";
			}

			return "-";
		}

		private void SetColor(PlayerFilterTerms.PitcherHandTerms terms)
		{
			UIUtil.SetColor(label_HandName, terms.isAll == true ? ContentsColorTBL.GetColor(ContentsColorTBL.eType.Def) : ContentsColorTBL.GetColor(ContentsColorTBL.eType.Not));
		}

		private void SetResetIcon(PlayerFilterTerms.PitcherHandTerms terms)
		{
			UIUtil.SetActive(button_Reset, false == terms.isAll);
		}

		private void SetStaticUI()
		{
			UIUtil.SetLabel(root, "LabelGx_PitcherHandDesc", 933310);
		}
	}

	[Serializable]
	public class BatterHandUI
	{
		[SerializeField]
		private GameObject root = null;
		[SerializeField]
		private	UILabel label_HandName = null;
		[SerializeField]
		private UIButton button_Reset = null;

		private Text.StringBuilder sb { get; set; }
		
		public BatterHandUI() { }

		public void Init()
		{
			if (null == sb)
			{
				sb = new Text.StringBuilder();
				sb.Length = 0;
			}

			SetStaticUI();
		}
		
		public void Apply(PlayerFilterTerms terms)
		{
			Apply(terms.batterHandTerms);
		}

		/// <summary>
		/// Unlike the other sections, this passes terms on without a null check. SetHandName
		/// tolerates null, but SetColor and SetResetIcon read terms.isAll.
		/// </summary>
		public void Apply(PlayerFilterTerms.BatterHandTerms terms)
		{
			SetHandName(terms);
			SetColor(terms);
			SetResetIcon(terms);
		}

		private void SetHandName(PlayerFilterTerms.BatterHandTerms terms)
		{
			sb.Length = 0;
			if (null != terms)
			{
				if (terms.isAll)
				{
					sb.Append(Manage.Utility.GetString(933306));
				}
				else
				{
					int count = 0;
					foreach (PlayerHand subType in terms.lstTypes)
					{
						if (0 < count)
							sb.Append(", ");

						sb.Append(GetName(subType));

						count++;
					}
				}
			}
			UIUtil.SetLabel(label_HandName, sb.ToString());
		}

		/// <summary>
		/// The six values fall into three pairs, and both values of a pair get the same string. If
		/// both values of a pair are selected, the joined label shows that name twice. Unlisted
		/// values show "-".
		/// </summary>
		private string GetName(PlayerHand type)
		{
			switch (type)
			{
				case PlayerHand.RTRH:
				case PlayerHand.LTRH:
					return Manage.Utility.GetString(933313);


				case PlayerHand.RTLH:
				case PlayerHand.LTLH:
					return Manage.Utility.GetString(933312);


				case PlayerHand.RTBH:
				case PlayerHand.LTBH:
					return Manage.Utility.GetString(933314);
			}

			return "-";
		}

		private void SetColor(PlayerFilterTerms.BatterHandTerms terms)
		{
			UIUtil.SetColor(label_HandName, terms.isAll == true ? ContentsColorTBL.GetColor(ContentsColorTBL.eType.Def) : ContentsColorTBL.GetColor(ContentsColorTBL.eType.Not));
		}

		private void SetResetIcon(PlayerFilterTerms.BatterHandTerms terms)
		{
			UIUtil.SetActive(button_Reset, false == terms.isAll);
		}

		private void SetStaticUI()
		{
			UIUtil.SetLabel(root, "LabelGx_BatterHandDesc", 933311);
		}
	}

	[Serializable]
	public class PositionUI
	{
		public Action<PlayerFilter.GradeType> onClickGrade;
		
		[SerializeField]
		private GameObject root = null;
		[SerializeField]
		private GameObject emptyGroup = null;
		[SerializeField]
		private UILabel label_PositionName = null;
		[SerializeField]
		private UIButton button_Reset = null;
		[SerializeField]
		private FilterGradeItemUI[] grades = null;

		private Text.StringBuilder sb { get; set; }
		
		public PositionUI() { }

		/// <summary>
		/// Same setup order as the pitch section: the grade items are initialised at None and wired
		/// before the builder exists.
		/// </summary>
		public void Init()
		{
			if (null != grades && 0 < grades.Length)
			{
				foreach (FilterGradeItemUI grade in grades)
				{
					grade.Init();
					grade.Apply(PlayerFilter.GradeType.None);
					grade.onClickGrade = OnClickGrade;
				}
			}

			if (null == sb)
			{
				sb = new Text.StringBuilder();
				sb.Length = 0;
			}

			SetGrade(PlayerFilter.GradeType.None);
			SetStaticUI();
		}
		
		public void Apply(PlayerFilterTerms terms)
		{
			if (null != terms)
				Apply(terms.positionTerms);
		}

		/// <summary>
		/// Null terms are ignored. The steps set the name list, the grade items, the label colour,
		/// the reset button and the empty group, all from the terms.
		/// </summary>
		public void Apply(PlayerFilterTerms.PositionTerms terms)
		{
			if (null != terms)
			{
				SetPosition(terms);
				SetGrade(terms.positionGrade);
				SetColor(terms);
				SetResetIcon(terms);
				SetEmptyGroup(terms.isAll);
			}
		}

		private void SetPosition(PlayerFilterTerms.PositionTerms terms)
		{
			sb.Length = 0;
			if (null != terms)
			{
				if (terms.isAll)
				{
					sb.Append(Manage.Utility.GetString(933306));
				}
				else
				{
					int count = 0;
					foreach (PlayerPosition subType in terms.lstTypes)
					{
						if (0 < count)
							sb.Append(", ");

						sb.Append(GetPositionName(subType));

						count++;
					}
				}
			}
			UIUtil.SetLabel(label_PositionName, sb.ToString());
		}

		/// <summary>
		/// The name comes from PlayerDefinePositionIdTBL. A position with no row shows "-".
		/// </summary>
		private string GetPositionName(PlayerPosition type)
		{
			PlayerDefinePositionIdData data = PlayerDefinePositionIdTBL.GetData(type);
			if (null != data)
				return Manage.Utility.GetString(data.commonStrID);

			return "-";
		}

		private void SetGrade(PlayerFilter.GradeType type)
		{
			if (null != grades && 0 < grades.Length)
			{
				foreach (FilterGradeItemUI grade in grades)
				{
					grade.Apply(type);
				}
			}
		}

		private void SetColor(PlayerFilterTerms.PositionTerms terms)
		{
			UIUtil.SetColor(label_PositionName, terms.isAll == true ? ContentsColorTBL.GetColor(ContentsColorTBL.eType.Def) : ContentsColorTBL.GetColor(ContentsColorTBL.eType.Not));
		}

		private void SetResetIcon(PlayerFilterTerms.PositionTerms terms)
		{
			UIUtil.SetActive(button_Reset, false == terms.isAll);
		}

		private void SetEmptyGroup(bool bEnable)
		{
			UIUtil.SetActive(emptyGroup, bEnable);
		}

		private void SetStaticUI()
		{
			UIUtil.SetLabel(root, "LabelGx_PositionDesc", 933321);
		}

		private void OnClickGrade(PlayerFilter.GradeType type)
		{
			if (null != onClickGrade)
				onClickGrade.Invoke(type);
		}
	}

	[Serializable]
	public class ForeignerUI
	{
		[SerializeField]
		private GameObject root = null;
		[SerializeField]
		private	UILabel label_Name = null;
		[SerializeField]
		private UIButton button_Reset = null;

		private Text.StringBuilder sb { get; set; }
		
		public ForeignerUI() { }

		public void Init()
		{
			if (null == sb)
			{
				sb = new Text.StringBuilder();
				sb.Length = 0;
			}

			SetStaticUI();
		}
		
		public void Apply(PlayerFilterTerms terms)
		{
			if (null != terms)
				Apply(terms.foreignerTerms);
		}

		public void Apply(PlayerFilterTerms.ForeignerTerms terms)
		{
			if (null != terms)
			{
				SetName(terms);
				SetColor(terms);
				SetResetIcon(terms);
			}
		}

		/// <summary>
		/// This is public, unlike the other sections' name builders. It still needs Init to have
		/// created sb first.
		/// </summary>
		public void SetName(PlayerFilterTerms.ForeignerTerms terms)
		{
			sb.Length = 0;
			if (null != terms)
			{
				if (terms.isAll)
				{
					sb.Append(Manage.Utility.GetString(933306));
				}
				else
				{
					int count = 0;
					foreach (PlayerFilter.CheckType subType in terms.lstTypes)
					{
						if (0 < count)
							sb.Append(", ");

						sb.Append(GetName(subType));

						count++;
					}
				}
			}
			UIUtil.SetLabel(label_Name, sb.ToString());
		}

		/// <summary>
		/// Only case1 and case2 have names. Any other CheckType value shows "-".
		/// </summary>
		private string GetName(PlayerFilter.CheckType type)
		{
			switch (type)
			{
				case PlayerFilter.CheckType.case1:	return Manage.Utility.GetString(933324);
				case PlayerFilter.CheckType.case2:	return Manage.Utility.GetString(933325);
			}

			return "-";
		}

		private void SetColor(PlayerFilterTerms.ForeignerTerms terms)
		{
			UIUtil.SetColor(label_Name, terms.isAll == true ? ContentsColorTBL.GetColor(ContentsColorTBL.eType.Def) : ContentsColorTBL.GetColor(ContentsColorTBL.eType.Not));
		}

		private void SetResetIcon(PlayerFilterTerms.ForeignerTerms terms)
		{
			UIUtil.SetActive(button_Reset, false == terms.isAll);
		}

		private void SetStaticUI()
		{
			UIUtil.SetLabel(root, "LabelGx_ForeignerDesc", 933322);
		}
	}

	[Serializable]
	public class SpecialMotionUI
	{
		[SerializeField]
		private GameObject root = null;
		[SerializeField]
		private	UILabel label_Name = null;
		[SerializeField]
		private UIButton button_Reset = null;

		private Text.StringBuilder sb { get; set; }
		
		public SpecialMotionUI() { }

		public void Init()
		{
			if (null == sb)
			{
				sb = new Text.StringBuilder();
				sb.Length = 0;
			}

			SetStaticUI();
		}
		
		public void Apply(PlayerFilterTerms terms)
		{
			if (null != terms)
				Apply(terms.specialMotionTerms);
		}

		public void Apply(PlayerFilterTerms.SpecialMotionTerms terms)
		{
			if (null != terms)
			{
				SetName(terms);
				SetColor(terms);
				SetResetIcon(terms);
			}
		}

		/// <summary>
		/// Same joining rule: isAll shows the "all" string; otherwise the names are joined with ",
		/// ". It needs Init to have created sb.
		/// </summary>
		public void SetName(PlayerFilterTerms.SpecialMotionTerms terms)
		{
			sb.Length = 0;
			if (null != terms)
			{
				if (terms.isAll)
				{
					sb.Append(Manage.Utility.GetString(933306));
				}
				else
				{
					int count = 0;
					foreach (PlayerFilter.CheckType subType in terms.lstTypes)
					{
						if (0 < count)
							sb.Append(", ");

						sb.Append(GetName(subType));

						count++;
					}
				}
			}
			UIUtil.SetLabel(label_Name, sb.ToString());
		}

		private string GetName(PlayerFilter.CheckType type)
		{
			switch (type)
			{
				case PlayerFilter.CheckType.case1:	return Manage.Utility.GetString(933326);
				case PlayerFilter.CheckType.case2:	return Manage.Utility.GetString(933327);
			}

			return "-";
		}

		private void SetColor(PlayerFilterTerms.SpecialMotionTerms terms)
		{
			UIUtil.SetColor(label_Name, terms.isAll == true ? ContentsColorTBL.GetColor(ContentsColorTBL.eType.Def) : ContentsColorTBL.GetColor(ContentsColorTBL.eType.Not));
		}

		private void SetResetIcon(PlayerFilterTerms.SpecialMotionTerms terms)
		{
			UIUtil.SetActive(button_Reset, false == terms.isAll);
		}

		private void SetStaticUI()
		{
			UIUtil.SetLabel(root, "LabelGx_SpecialMotionDesc", 933323);
		}
	}

	[Serializable]
	public class TestUI
	{
		[SerializeField]
		private GameObject root = null;
		
		public TestUI() { }

		public void Init()
		{
			SetStaticUI();
		}
		
		public void Apply()
		{

		}
		
		private void SetStaticUI()
		{

		}
	}
	#endregion

	#region Open - Close

	/// <summary>
	/// Activates the box through MainUI from its resource path and, if that succeeds, fills it from
	/// terms. It returns null when no instance comes back, and then nothing is applied.
	/// </summary>
	public static AuctionPlayerFilterBoxUI Open(PlayerFilterTerms terms)
	{
		AuctionPlayerFilterBoxUI ui = MainUI.ActiveUI<AuctionPlayerFilterBoxUI>(UI.AuctionPlayerFilterBoxUI, new UIResc("BoxUI/AuctionPlayerFilterBoxUI"), true, false);
		if (null != ui)
		{
			ui.Apply(terms);
		}

		return ui;
	}

	/// <summary>
	/// Acts only on a box that MainUI already has. It never creates one.
	/// </summary>
	public static void RefreshUI(PlayerFilterTerms terms)
	{
		AuctionPlayerFilterBoxUI ui = MainUI.GetUI<AuctionPlayerFilterBoxUI>(UI.AuctionPlayerFilterBoxUI);
		if (null != ui)
		{
			ui.Refresh(terms);
		}
	}

	/// <summary>
	/// Hides an existing box through OnClose. It does nothing if there is none.
	/// </summary>
	public static void Close()
	{
		AuctionPlayerFilterBoxUI ui = MainUI.GetUI<AuctionPlayerFilterBoxUI>(UI.AuctionPlayerFilterBoxUI);
		if (null != ui)
		{
			ui.OnClose();
		}
	}

	/// <summary>
	/// Each section is initialised before its callbacks are assigned. Each one is null-checked, so
	/// a section left unassigned in the inspector is skipped here. Apply and the event handlers
	/// later use the sections without that check.
	/// </summary>
	public override void Init()
	{
		base.Init();

		#region Local Data
		// Starts from fresh terms, so the box has a valid target before any Apply.
		customTerms = new PlayerFilterTerms();
		#endregion
		#region UI

		#region OverallGroup
		if (null != uiOverall)
		{
			uiOverall.Init();
			uiOverall.onMoveMin = SetOverallMin;
			uiOverall.onMoveMax = SetOverallMax;
		}
		#endregion
		#region StatusGroup
		if (null != uiStatus)
		{
			uiStatus.Init();
			uiStatus.onMoveMin = SetStatusMin;
			uiStatus.onMoveMax = SetStatusMax;
		}
		#endregion
		#region PitchGroup
		if (null != uiPitch)
		{
			uiPitch.Init();
			uiPitch.onDetailPitch = SetPitchType;
			uiPitch.onClickGrade = SetPitchGrade;
		}
		#endregion
		#region PitcherHand
		if (null != uiPitcherHand)
		{
			uiPitcherHand.Init();
		}
		#endregion
		#region BatterHand
		if (null != uiBatterHand)
		{
			uiBatterHand.Init();
		}
		#endregion
		#region Position
		if (null != uiPosition)
		{
			uiPosition.Init();
			uiPosition.onClickGrade = SetPositionGrade;
		}
		#endregion
		#region Foreigner
		if (null != uiForeigner)
		{
			uiForeigner.Init();
		}
		#endregion
		#region SpecialMontion 
		if (null != uiSpecialMotion)
		{
			uiSpecialMotion.Init();
		}
		#endregion


		#region PopGroup
		// Every list-type pick made in the pop group comes back through one of these handlers. The
		// same SetPitchType handler also serves the pitch section's onDetailPitch.
		if (null != uiPopGroup)
		{
			uiPopGroup.Init();
			uiPopGroup.onStatusType = SetStatusType;
			uiPopGroup.onDetailPitchType = SetPitchType;
			uiPopGroup.onPitcherHandType = SetPitcherHandType;
			uiPopGroup.onBatterHandType = SetBatterHandType;
			uiPopGroup.onPositionType = SetPositionType;
			uiPopGroup.onForeignerType = SetForeignerType;
			uiPopGroup.onSpecialmotionType = SetSpecialMotionType;
		}
		#endregion
		#region StaticUI
		SetStaticUI();
		#endregion
		#endregion
	}

	public override void Clear()
	{
		base.Clear();
	}
	#endregion
	#region Should Method

	/// <summary>
	/// A back or close request closes only the pop group when it is open, and closes the whole box
	/// otherwise. Either way it returns true.
	/// </summary>
	public override bool Shuts()
	{
		if (true == uiPopGroup.isActive)
		{
			uiPopGroup.Close();
			return true;
		}

		OnClose();
		return true;
	}

	private void SetStaticUI()
	{
		UIUtil.SetLabel(transform, "LabelGx_ResetAllName", 933328);
		UIUtil.SetLabel(transform, "LabelGx_FileterOKlName", 933329);

	}

	/// <summary>
	/// Null input is treated as fresh default terms. The overall and status sections receive their
	/// sub-terms directly; the other sections take the whole object and pick their own slice. It
	/// needs every section assigned and initialised.
	/// </summary>
	public void Apply(PlayerFilterTerms terms)
	{
		if (null == terms)
			terms = new PlayerFilterTerms();

		customTerms = terms.Clone();

		uiOverall.Apply(customTerms.ovrTerms);
		uiStatus.Apply(customTerms.statusTerms);
		uiPitch.Apply(customTerms);
		uiPitcherHand.Apply(customTerms);
		uiBatterHand.Apply(customTerms);
		uiPosition.Apply(customTerms);
		uiForeigner.Apply(customTerms);
		uiSpecialMotion.Apply(customTerms);
	}

	/// <summary>
	/// Refreshing is the same as applying: customTerms is replaced again with a clone of the given
	/// terms.
	/// </summary>
	public void Refresh(PlayerFilterTerms terms)
	{
		Apply(terms);
	}

	public void OnClose()
	{
		SetActive(false);
	}

	/// <summary>
	/// Resets the whole terms object, then calls each ResetBy* method. Each one resets its slice
	/// again and redraws its section; ResetByEnchant has no section and only changes the terms.
	/// </summary>
	private void OnResetAll()
	{
		customTerms.ResetAll();

		ResetByOverall();
		ResetByEnchant();
		ResetByStatus();
		ResetByPitch();
		ResetByPitcherHand();
		ResetByBatterHand();
		ResetByPosition();
		ResetByForeigner();
		ResetBySpecialmotion();
	}

	public void OnFilterReset()
	{
		if (null != onFilterReset)
			onFilterReset.Invoke();
	}

	public void OnFilterOK()
	{
		if (null != onFilterOK)
			onFilterOK.Invoke(customTerms);
	}

	#endregion
	#region Event Method

	#region Overall
	/// <summary>
	/// The slider value is stored in the terms first, and then the section redraws from the terms.
	/// The label and knob therefore show the stored value, not the raw drag value.
	/// </summary>
	private void SetOverallMin(int min)
	{
		customTerms.SetOverallMin(min);
		uiOverall.Apply(customTerms.ovrTerms);
	}

	private void SetOverallMax(int max)
	{
		customTerms.SetOverallMax(max);
		uiOverall.Apply(customTerms.ovrTerms);
	}
	#endregion
	#region Status
	/// <summary>
	/// After a pick in the pop group, the status section redraws and the pop group is refreshed
	/// from the same terms, so its marks match the label.
	/// </summary>
	private void SetStatusType(PlayerAddStat addType)
	{
		customTerms.SetStatusType(addType);
		uiStatus.Apply(customTerms.statusTerms);
		uiPopGroup.Refresh(customTerms);
	}

	private void SetStatusMin(int min)
	{
		customTerms.SetStatusMin(min);
		uiStatus.Apply(customTerms.statusTerms);
	}

	private void SetStatusMax(int max)
	{
		customTerms.SetStatusMax(max);
		uiStatus.Apply(customTerms.statusTerms);
	}
	#endregion
	#region Pitch
	private void SetPitchType(PlayerDefinePitch.PitchDetailType type)
	{
		customTerms.SetPitchType(type);
		uiPitch.Apply(customTerms);
		uiPopGroup.Refresh(customTerms);
	}

	/// <summary>
	/// Grade clicks change only the section's grade items, so the pop group is not refreshed.
	/// </summary>
	private void SetPitchGrade(PlayerFilter.GradeType type)
	{
		customTerms.SetPitchGrade(type);
		uiPitch.Apply(customTerms);
	}
	#endregion
	#region PitcherHand
	private void SetPitcherHandType(PlayerPitcherHand type)
	{
		customTerms.SetPitcherHandType(type);
		uiPitcherHand.Apply(customTerms);
		uiPopGroup.Refresh(customTerms);
	}
	#endregion 
	#region BatterHand
	private void SetBatterHandType(PlayerHand type)
	{
		customTerms.SetBatterHandType(type);
		uiBatterHand.Apply(customTerms);
		uiPopGroup.Refresh(customTerms);
	}
	#endregion 
	#region Position
	private void SetPositionType(PlayerPosition type)
	{
		customTerms.SetPositionType(type);
		uiPosition.Apply(customTerms);
		uiPopGroup.Refresh(customTerms);
	}

	/// <summary>
	/// Like the pitch grade handler: the terms are updated and only the position section is
	/// redrawn.
	/// </summary>
	private void SetPositionGrade(PlayerFilter.GradeType type)
	{
		customTerms.SetPositionGrade(type);
		uiPosition.Apply(customTerms);
	}
	#endregion
	#region Foreigner
	private void SetForeignerType(PlayerFilter.CheckType type)
	{
		customTerms.SetForeignerType(type);
		uiForeigner.Apply(customTerms);
		uiPopGroup.Refresh(customTerms);
	}
	#endregion
	#region SpecialMotion
	private void SetSpecialMotionType(PlayerFilter.CheckType type)
	{
		customTerms.SetSpecialMotionType(type);
		uiSpecialMotion.Apply(customTerms);
		uiPopGroup.Refresh(customTerms);
	}
	#endregion



	/// <summary>
	/// Uses the section's Reset, not Apply, so both knobs also return to their ends.
	/// </summary>
	public void ResetByOverall()
	{
		customTerms.ResetByoverall();
		uiOverall.Reset(customTerms);
	}

	public void ResetByEnchant()
	{
		customTerms.ResetByEnchant();
	}

	public void ResetByStatus()
	{
		customTerms.ResetByStatus();
		uiStatus.Reset(customTerms);
	}

	public void ResetByPitch()
	{
		customTerms.ResetByPitch();
		uiPitch.Apply(customTerms);
	}
	
	public void ResetByPitcherHand()
	{
		customTerms.ResetByPitcherHand();
		uiPitcherHand.Apply(customTerms);
	}

	public void ResetByBatterHand()
	{
		customTerms.ResetByBatterHand();
		uiBatterHand.Apply(customTerms);
	}
	
	public void ResetByPosition()
	{
		customTerms.ResetByPosition();
		uiPosition.Apply(customTerms);
	}
	
	public void ResetByForeigner()
	{
		customTerms.ResetByForeigner();
		uiForeigner.Apply(customTerms);
	}
	
	public void ResetBySpecialmotion()
	{
		customTerms.ResetBySpecialMotion();
		uiSpecialMotion.Apply(customTerms);
	}

	/// <summary>
	/// Opens the pop group on the working terms for one filter kind. The pick comes back through
	/// the matching Set*Type handler wired in Init.
	/// </summary>
	public void OnClickStatusType()
	{
		uiPopGroup.Open(customTerms, AuctionFilterPopGroupUI.AuctionPopType.PlayerStatus);
	}

	public void OnClickPitchType()
	{
		uiPopGroup.Open(customTerms, AuctionFilterPopGroupUI.AuctionPopType.Pitch);
	}

	public void OnClickPitcherHandType()
	{
		uiPopGroup.Open(customTerms, AuctionFilterPopGroupUI.AuctionPopType.PitcherHand);
	}

	public void OnClickBatterHandType()
	{
		uiPopGroup.Open(customTerms, AuctionFilterPopGroupUI.AuctionPopType.BatterHand);
	}	
	
	public void OnClickPositionType()
	{
		uiPopGroup.Open(customTerms, AuctionFilterPopGroupUI.AuctionPopType.Position);
	}
	
	public void OnClickForeignerType()
	{
		uiPopGroup.Open(customTerms, AuctionFilterPopGroupUI.AuctionPopType.Foreigner);
	}
	
	public void OnClickSpecialMotionType()
	{
		uiPopGroup.Open(customTerms, AuctionFilterPopGroupUI.AuctionPopType.SpecialMotion);
	}
	#endregion
}
