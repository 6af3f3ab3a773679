/*
 * Shows a party match between a home club and an away club. MatchClubInfoUI fills both club bases
 * and a two-line stadium and field title, and UserClubRecordUI shows one side's point and rank.
 * Two ClubOccupyFieldClubInfoUI panels show each side's detail. Apply does the full setup:
 * situation buttons, match count, records, panels and callback wiring. Adjust refreshes the same
 * data through the panels' Adjust without touching buttons or callbacks. Clicks from the child
 * panels are forwarded through this class's public actions, so the owner must set those actions
 * before any click arrives.
 */
using UnityEngine;

public class ClubOccupyFieldMatchInfoUI : UIBase
{
	[System.Serializable]
	public class MatchClubInfoUI
	{
		public Unit.ClubBaseUI	uiHomeBase;
		public Unit.ClubBaseUI	uiAwayBase;
		public UILabel	label_FieldName;

		public void Apply (Club.OccupyMatch info)
		{
			SetClubTeam(uiHomeBase, info.homeClub);
			SetClubTeam(uiAwayBase, info.awayClub);
			// The title is built from the home club's field only.
			SetFieldName(info.homeClub.field);
		}

		void SetClubTeam (Unit.ClubBaseUI uiClubBase, Club.OccupyMatchClub info)
		{
			if (null != uiClubBase && info != null)
				uiClubBase.Apply(info.clubBase);
		}

		void SetFieldName(Club.OccupyField field)
		{
			// The title is written only when the stadium has a ClubOccupyInfoTBL row; otherwise
			// the label keeps its old text. The field index is passed minus one, so field 1 looks
			// up name entry 0.
			ClubOccupyInfoData data = ClubOccupyInfoTBL.GetData(field.stadiumID);
			if (data != null)
			{
				string stadiumName = Club.Utility.GetStadiumName(field.stadiumID);
				string fieldName = Club.Utility.GetFieldName(field.stadiumID, field.fieldIdx - 1);
				UIUtil.SetLabel(label_FieldName, $"{stadiumName}\n{fieldName}");
			}
		}
	}

	[System.Serializable]
	public class UserClubRecordUI
	{
		public UILabel	label_Point;
		public UILabel	label_Rank;

		public void Apply (long point, int rank)
		{
			UIUtil.SetLabel(label_Point, Manage.Utility.GetStringFormat(970608, Manage.Utility.GetMoneyText(point)));
			// A rank above zero is formatted with string 970610. Zero or a negative rank shows the
			// fixed string 970616.
			UIUtil.SetLabel(label_Rank, 0 < rank ? Manage.Utility.GetStringFormat(970610, rank) : Manage.Utility.GetString(970616));
		}
	}

	[SerializeField]
	MatchClubInfoUI	uiClubInfo;

	[SerializeField]
	UserClubRecordUI uiHomeClubRecord;
	[SerializeField]
	UserClubRecordUI uiAwayClubRecord;

	[SerializeField]
	ClubOccupyFieldClubInfoUI uiHomeInfo;
	[SerializeField]
	ClubOccupyFieldClubInfoUI uiAwayInfo;

	[SerializeField]
	UILabel	label_MatchCount;

	[SerializeField]
	UIButton	button_AwaySituation;
	[SerializeField]
	UIButton	button_HomeSituation;

	public System.Action<int, int>	onClickEnemy;
	public System.Action<int, int>	onClickLineup;
	public System.Action<int, int>	onClickInfo;
	public System.Action			onClickSituation;

	public override void Init()
	{
		// Init runs the base first and then the children, while Clear runs the children first and
		// the base last.
		base.Init();

		if (null != uiHomeInfo)
			uiHomeInfo.Init();

		if (null != uiAwayInfo)
			uiAwayInfo.Init();
	}

	public override void Clear()
	{
		if (null != uiHomeInfo)
			uiHomeInfo.Clear();

		if (null != uiAwayInfo)
			uiAwayInfo.Clear();

		base.Clear();
	}

	public void Apply(Club.OccupyMatch info)
	{
		ApplyButton(info);

		SetMatchCount(info);
		SetMatchClubInfo(info);
		SetPointRank(uiHomeClubRecord, info.homeClub);
		SetPointRank(uiAwayClubRecord, info.awayClub);

		// Both panels receive the same IsHomeTeam() result for the match, not a value worked out
		// per side.
		SetTeamInfo(uiHomeInfo, info.homeClub, info.IsHomeTeam());
		SetTeamInfo(uiAwayInfo, info.awayClub, info.IsHomeTeam());
		// Enemy clicks are wired here for both panels. Lineup and info clicks are wired inside
		// SetTeamInfo, only when that side's club data is present.
		uiHomeInfo.onClickEnemy = OnClickEnemy;
		uiAwayInfo.onClickEnemy = OnClickEnemy;
	}

	/// <summary>
	/// Adjust does not call ApplyButton or rewire callbacks, so it depends on an earlier Apply for
	/// those.
	/// </summary>
	public void Adjust(Club.OccupyMatch info)
	{
		SetMatchCount(info);
		SetMatchClubInfo(info);
		SetPointRank(uiHomeClubRecord, info.homeClub);
		SetPointRank(uiAwayClubRecord, info.awayClub);

		AdjustTeamInfo(uiHomeInfo, info.homeClub, info.IsHomeTeam());
		AdjustTeamInfo(uiAwayInfo, info.awayClub, info.IsHomeTeam());
	}

	public void Refresh_CP()
	{
		if (null != uiHomeInfo) uiHomeInfo.Refresh_CP();
		if (null != uiAwayInfo) uiAwayInfo.Refresh_CP();
	}

	void SetMatchClubInfo(Club.OccupyMatch info)
	{
		if (uiClubInfo != null)
			uiClubInfo.Apply(info);
	}

	void SetPointRank (UserClubRecordUI ui, Club.OccupyMatchClub club)
	{
		if (ui != null && club != null)
			ui.Apply(club.party.partyPoint.point, club.field.rank);
	}

	void SetTeamInfo(ClubOccupyFieldClubInfoUI uiClubInfo, Club.OccupyMatchClub clubInfo, bool isHome)
	{
		if (null != uiClubInfo && clubInfo != null)
		{
			uiClubInfo.Apply(clubInfo, isHome);
			uiClubInfo.onClickLineup = OnClickLienup;
			uiClubInfo.onClickInfo = OnClickInfo;
		}
	}

	void AdjustTeamInfo(ClubOccupyFieldClubInfoUI uiClubInfo, Club.OccupyMatchClub clubInfo, bool isHome)
	{
		if (null != uiClubInfo && clubInfo != null)
		{
			uiClubInfo.Adjust(clubInfo, isHome);
		}
	}

	void SetMatchCount(Club.OccupyMatch info)
	{
		if (info != null)
		{
			int matchCount = info.GetMatchCount();
			int min = ClubOccupyDefineTBL.GetData(ClubOccupyDefine.MatchCountMin);
			int max = ClubOccupyDefineTBL.GetData(ClubOccupyDefine.MatchCountMax);
			// With min 3 and max 5: a count of 2 shows 970755 with (2, 3). A count of 4 switches
			// to 970858 with (1, 2), the extra matches used out of the extra matches allowed.
			if( matchCount <= min ) {
				UIUtil.SetLabel(label_MatchCount, Manage.Utility.GetStringFormat(970755, matchCount, min));
			} else {
				UIUtil.SetLabel(label_MatchCount, Manage.Utility.GetStringFormat(970858, matchCount - min, max - min));
			}
		}
	}

	void OnClickEnemy(int fieldIdx, int slotIdx)
	{
		if (onClickEnemy != null)
			onClickEnemy(fieldIdx, slotIdx);
	}

	void OnClickLienup(int userKey, int division)
	{
		if (onClickLineup != null)
			onClickLineup(userKey, division);
	}

	void OnClickInfo(int fieldIdx, int slotIdx)
	{
		if (onClickInfo != null)
			onClickInfo(fieldIdx, slotIdx);
	}

	void OnClickSituation ()
	{
		if (onClickSituation != null)
			onClickSituation();
	}

	/// <summary>
	/// Only the side that is the player's own club shows its situation button. Each onClick list is
	/// cleared before the handler is added, so repeated Apply calls don't stack handlers. Both
	/// buttons share OnClickSituation and string 970614.
	/// </summary>
	void ApplyButton (Club.OccupyMatch info)
	{
		if (info != null)
		{
			UIUtil.SetActive(button_AwaySituation, info.awayClub.isMyClub);
			UIUtil.SetActive(button_HomeSituation, info.homeClub.isMyClub);

			if (null != button_AwaySituation)
			{
				button_AwaySituation.onClick.Clear();
				EventDelegate.Add(button_AwaySituation.onClick, OnClickSituation);
				UIUtil.SetButton(button_AwaySituation, true, 970614);
			}
			if (null != button_HomeSituation)
			{
				button_HomeSituation.onClick.Clear();
				EventDelegate.Add(button_HomeSituation.onClick, OnClickSituation);
				UIUtil.SetButton(button_HomeSituation, true, 970614);
			}
		}
	}
}
