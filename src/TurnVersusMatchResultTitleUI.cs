using UnityEngine;

/// <summary>
/// Title of the turn versus result: the week and the active point.
/// </summary>
public class TurnVersusMatchResultTitleUI : UIBase
{
	[SerializeField] UILabel label_Weekly = null;
	[SerializeField] UILabel label_Point = null;

	public void Apply(TurnVersusManager mgr)
	{
		UIUtil.SetLabel(label_Weekly, Manage.Utility.GetStringFormat(915030, mgr.weeklyNo));
		UIUtil.SetLabel(label_Point, mgr.gradePoint.ToString());
	}
}
