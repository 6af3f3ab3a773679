/*
 * Shows one row of the top club ranking, with the club's base info, its rank and a join button,
 * and keeps the ranked club so the enter and member callbacks can use it after Apply.
 */
using UnityEngine;

public class ClubTopRankItemUI : UIBase
{
	#region Serialized private fields
	[SerializeField] Unit.StringUIs unit_Strings;
	[SerializeField] Unit.ClubBaseUI unit_ClubBase;
	[SerializeField] UILabel label_Rank;

	[SerializeField] UIButtonEx button_Enter;
	#endregion

	/// <summary>
	/// Set only by Apply; OnEnter and OnMember read it, so they expect Apply to have run first.
	/// </summary>
	Club.ClubRank clubRank;

	#region public methods
	public void Apply(Club.ClubRank clubRank)
	{
		if (clubRank == null)
			return;

		this.clubRank = clubRank;

		// 클럽 베이스네용 
		if (unit_ClubBase != null)
			unit_ClubBase.Apply(clubRank.clubBase);

		if (label_Rank != null)
			UIUtil.SetLabel(label_Rank, clubRank.rank);

		// 가입버튼(클럽가입)
		if (button_Enter != null)
			UIUtil.SetButtonEnable(button_Enter, !Singleton<ClubManager>.Inst.isJoin);

		ApplyStrings();
	}

	/// <summary>
	/// Fills six fixed caption slots by index with string numbers.
	/// </summary>
	void ApplyStrings()
	{
		Unit.StringUIs.SetLabel(unit_Strings, 0, 970008);
		Unit.StringUIs.SetLabel(unit_Strings, 1, 970047);
		Unit.StringUIs.SetLabel(unit_Strings, 2, 970053);
		Unit.StringUIs.SetLabel(unit_Strings, 3, 970054);
		Unit.StringUIs.SetLabel(unit_Strings, 4, 970050);
		Unit.StringUIs.SetLabel(unit_Strings, 5, 970052);
	}

	#region Callback
	/// <summary>
	/// Opens the enter box for this row's club.
	/// </summary>
	public void OnEnter()
	{
		ClubEnterBoxUI.SetInfo info = new ClubEnterBoxUI.SetInfo(clubRank.clubBase);
		ClubEnterBoxUI.Open(info);
	}

	public void OnMember()
	{
		ClubInterface.OnMemberView(clubRank.clubKey);
	}

	public void OnOKSound()
	{
		AppSound.PlayUISound(UIEffectSound.Ok);
	}

	public void OnCancelSound()
	{
		AppSound.PlayUISound(UIEffectSound.Cancel);
	}
	#endregion
	#endregion
}
