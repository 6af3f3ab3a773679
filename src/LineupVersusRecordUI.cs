/*
 * Shows versus-mode records through a VersusRateRecordsInfoUI. Both Apply overloads first assign
 * the same seven record types to row indexes 0 through 6. They then pass either one rank info or
 * separate action and simulation rate infos to the records unit. Nothing happens if the unit is
 * unassigned.
 */
using UnityEngine;
using Versus;

public class LineupVersusRecordUI : UIBase
{
	[SerializeField] private UILabel						label_Title;
	[SerializeField] private UILabel						label_ActMode;
	[SerializeField] private UILabel						label_SimMode;
	[SerializeField] private VersusRateRecordsInfoUI		unit_Records;

	public override void Init()
	{
		base.Init();

		UIUtil.SetLabel(label_Title, 900821);
		UIUtil.SetLabel(label_ActMode, 900822);
		UIUtil.SetLabel(label_SimMode, 900823);
	}

	public override void Clear()
	{
		base.Clear();
	}

	public void Apply(UserVsRankInfo userVsRank)
	{
		if(null == unit_Records) {
			return;
		}

		// The increments fix the row layout: RankPoint 0, Win 1, Lose 2, Draw 3, Rate 4,
		// MaxSuccessiveCoun 5, PrevRank 6. The other overload repeats this order and must stay in
		// step.
		int initIndex = 0;
		unit_Records.SetRateRecordType(initIndex++, eModeRecordType.RankPoint);
		unit_Records.SetRateRecordType(initIndex++, eModeRecordType.Win);
		unit_Records.SetRateRecordType(initIndex++, eModeRecordType.Lose);
		unit_Records.SetRateRecordType(initIndex++, eModeRecordType.Draw);
		unit_Records.SetRateRecordType(initIndex++, eModeRecordType.Rate);
		unit_Records.SetRateRecordType(initIndex++, eModeRecordType.MaxSuccessiveCoun);
		unit_Records.SetRateRecordType(initIndex++, eModeRecordType.PrevRank);
		unit_Records.Apply(userVsRank);
	}

	public void Apply(VersusRateInfo actionRateInfo, VersusRateInfo simulRateInfo)
	{
		if(null == unit_Records) {
			return;
		}

		int initIndex = 0;
		unit_Records.SetRateRecordType(initIndex++, eModeRecordType.RankPoint);
		unit_Records.SetRateRecordType(initIndex++, eModeRecordType.Win);
		unit_Records.SetRateRecordType(initIndex++, eModeRecordType.Lose);
		unit_Records.SetRateRecordType(initIndex++, eModeRecordType.Draw);
		unit_Records.SetRateRecordType(initIndex++, eModeRecordType.Rate);
		unit_Records.SetRateRecordType(initIndex++, eModeRecordType.MaxSuccessiveCoun);
		unit_Records.SetRateRecordType(initIndex++, eModeRecordType.PrevRank);
		unit_Records.Apply(actionRateInfo, simulRateInfo);
	}
}
