/*
 * Fills one row of a club ranking list, either for a single member (OccupyUser) or for a club's
 * stadium record. Each Apply shows one of the two identity widgets and hides the other, then sets
 * the rank badge, the total line and the per-field lines. Field lines come from the rate list
 * sorted by field ID, so the label array maps by index to fields in that order.
 */
using System;

using DraveLio;

using UnityEngine;

public class ClubHistoryRankItemUI : UIBase
{
	[SerializeField]UILabel				label_Rank				= null;
	[SerializeField]Unit.ClubMemberUI	uiMember				= null;
	[SerializeField]Unit.ClubBaseUI		uiClubBase				= null;
	[SerializeField]UILabel				label_Total				= null;
	[SerializeField]UILabel[]			label_Fields			= null;
	[SerializeField]UILabel				label_Title_Overall		= null;
	[SerializeField]UISprite			sprite_Rank				= null;

	public override void Init()
	{
		base.Init();
	}

	public override void Clear()
	{
		base.Clear();
	}

	/// <summary>
	/// The rank is supplied by the caller here, while the record overload reads it from the record
	/// itself; user.rateInfos must be non-null because SetTotal and SetField read it without
	/// checks.
	/// </summary>
	public void Apply(Club.OccupyUser user, int rank)
	{
		UIUtil.SetActive(uiMember, true);
		UIUtil.SetActive(uiClubBase, false);

		UIUtil.SetLabel(label_Title_Overall, 970054, null);

		SetRank(rank);

		SetUser(user);
		SetTotal(user.rateInfos);
		SetField(user.rateInfos.rateInfos);
	}

	public void Apply(Club.OccupyStadiumRecord record)
	{
		UIUtil.SetActive(uiMember, false);
		UIUtil.SetActive(uiClubBase, true);

		SetRank(record.rank);

		SetClub(record.clubBase);
		SetTotal(record.rateInfos);
		SetField(record.rateInfos.rateInfos);
	}

	private void SetClub(Club.ClubBase clubBase)
	{
		if(null != uiClubBase)
		{
			uiClubBase.Apply(clubBase);
		}
	}

	/// <summary>
	/// Each call first resets the font size to 30 and writes the number, so a row that showed rank
	/// 0 before gets its size back. Rank 0 then switches to a text string at size 24 with rank 1's
	/// colour; ranks 1 to 3 get their own colours; any other rank, negatives included, gets the
	/// default colour. Without label_Rank, nothing changes, not even the sprite colour.
	/// </summary>
	private void SetRank(int rank)
	{
		if(null != label_Rank)
		{
			label_Rank.fontSize = 30;
			UIUtil.SetLabel(label_Rank, rank);

			switch(rank)
			{
			case 0:
				label_Rank.fontSize = 24;
				UIUtil.SetLabel(label_Rank, Manage.Utility.GetString(970786));
				UIUtil.SetColor(sprite_Rank, new UIColor(170, 141, 83));
				break;

			case 1:
				UIUtil.SetColor(sprite_Rank, new UIColor(170, 141, 83));
				break;
			case 2:
				UIUtil.SetColor(sprite_Rank, new UIColor(101, 101, 102));
				break;
			case 3:
				UIUtil.SetColor(sprite_Rank, new UIColor(132, 68, 53));
				break;
			default:
				UIUtil.SetColor(sprite_Rank, ContentsColorTBL.GetUIColor(EContentsColor.BattleMedalOrange));
				break;
			}
		}
		
	}

	private void SetUser(Club.OccupyUser user)
	{
		if(null != uiMember)
		{
			uiMember.Apply(user);
		}
		
	}

	private void SetTotal(Club.OccupyRateInfos infos)
	{
		// The first line is the raw point and the second is the win, draw and loss counts
		// formatted through string 970653; field lines, by contrast, pass the point through
		// GetMoneyText.
		string str = string.Format("{0}\n{1}"
			, infos.totalRate.point
			, Manage.Utility.GetStringFormat(970653, infos.totalRate.win, infos.totalRate.draw, infos.totalRate.lose));

		UIUtil.SetLabel(label_Total, str, null);
	}

	private void SetField(System.Collections.Generic.List<Club.OccupyRateInfo> lst)
	{
		// List.Sort works in place, so the rate list held by the passed user or record is
		// reordered as well.
		lst.Sort(Club.OccupyRateInfo.CompareByFieldID);

		// Unset label slots are skipped but still use up their index, and once the list runs out
		// the remaining labels keep their old text. Example: 4 labels and 2 entries fill labels 0
		// and 1 and leave 2 and 3 untouched.
		for(int i = 0; i < label_Fields.Length; i++)
		{
			if(null == label_Fields[i])
			{
				continue;
			}

			if(lst.Count <= i)
			{
				break;
			}

			UIUtil.SetLabel(label_Fields[i], GetString_Field(lst[i]), null);
		}
	}

	/// <summary>
	/// A null entry gives an empty label instead of an exception.
	/// </summary>
	private string GetString_Field(Club.OccupyRateInfo info)
	{
		if(null == info)
		{
			return string.Empty;
		}

		return string.Format("{0}\n{1}", Manage.Utility.GetMoneyText(info.point), Manage.Utility.GetStringFormat(970653, info.win.ToString(), info.draw.ToString(), info.lose.ToString()));
	}
}
