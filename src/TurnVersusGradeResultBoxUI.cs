using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Box of the closing of a turn versus week: the ended week, its final active point and grade, the
/// gold and each reward item it paid, and its record (hits, homeruns, steals, sacrifices, runs batted
/// in, outs, strikeouts, scoreless halves).
/// </summary>
public class TurnVersusGradeResultBoxUI : UIBase
{
	[SerializeField] UILabel label_Weekly = null;
	[SerializeField] UILabel label_Point = null;
	[SerializeField] UILabel label_Grade = null;
	[SerializeField] UILabel label_Gold = null;
	[SerializeField] UILabel label_Reward = null;
	[SerializeField] UILabel label_Record = null;

	/// <summary>The week's record kinds in TurnVersus.WeeklyInfo.RecordType's order, by their record names.</summary>
	static readonly UnitEnum.PlayerRecord[] recordNames =
	{
		UnitEnum.PlayerRecord.B_HIT, UnitEnum.PlayerRecord.B_Homerun, UnitEnum.PlayerRecord.B_StealSuccess, UnitEnum.PlayerRecord.B_SacrificeHit,
		UnitEnum.PlayerRecord.B_RBI, UnitEnum.PlayerRecord.P_Outs, UnitEnum.PlayerRecord.P_PStrikeOut, UnitEnum.PlayerRecord.P_SHO,
	};

	public static TurnVersusGradeResultBoxUI Open()
	{
		TurnVersusGradeResultBoxUI ui = MainUI.ActiveUI<TurnVersusGradeResultBoxUI>(UI.TurnVersusGradeResultBoxUI, new UIResc("TurnVersus/TurnVersusGradeResultBoxUI"));
		TurnVersus.WeeklyResult result = Singleton<TurnVersusManager>.Inst.weeklyResult;
		if (ui != null && result != null) ui.Apply(result);
		return ui;
	}

	void Apply(TurnVersus.WeeklyResult result)
	{
		UIUtil.SetLabel(label_Weekly, Manage.Utility.GetStringFormat(914033, result.weeklyNo));
		UIUtil.SetLabel(label_Point, result.activePoint.ToString());
		TurnVersusActivePointGrade grade = TurnVersusActivePointGradeTBL.GetDataByPoint(result.activePoint);
		UIUtil.SetLabel(label_Grade, grade != null ? Manage.Utility.GetString(901010) + " " + Manage.Utility.GetString(grade.GradeName) : string.Empty);
		UIUtil.SetLabel(label_Gold, Manage.Utility.GetStringFormat(901062, Manage.Utility.GetMoneyText(result.rewardGold)));
		List<string> lines = new List<string>();
		foreach (ItemUnit item in result.rewardItems)
			lines.Add(Manage.Utility.GetItemName(item.itemID) + " x" + Manage.Utility.GetMoneyText(item.itemCount));
		UIUtil.SetLabel(label_Reward, string.Join("\n", lines));
		List<string> record = new List<string>();
		for (int i = 0; i < recordNames.Length && i < result.weeklyRecord.Length; ++i)
			record.Add(Manage.Utility.GetRecordName(recordNames[i]) + " " + result.weeklyRecord[i]);
		UIUtil.SetLabel(label_Record, Manage.Utility.GetString(917054) + ": " + string.Join(" ", record));
	}

	public void OnClickClose()
	{
		MainUI.InactiveUI<TurnVersusGradeResultBoxUI>(UI.TurnVersusGradeResultBoxUI);
	}
}
