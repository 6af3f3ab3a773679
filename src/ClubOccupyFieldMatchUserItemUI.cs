/*
 * Draws one user slot in a match party list from a private copy of an OccupyUser. Apply clears and
 * refills that copy, redraws the team symbol, login and player markers and point text, then
 * deselects the item. Adjust(list) finds the entry with the same userKey and copies it in without
 * clearing. It keeps the current selection and raises onAdjust when the item is selected. Users of
 * the player's own club show team, login state and a label only at the play-count limit. Other
 * users show a question mark and no point when blind, otherwise their team and win reward.
 */
using System.Collections.Generic;
using UnityEngine;

public class ClubOccupyFieldMatchUserItemUI : UIBase
{
	[SerializeField]
	UISprite	sprite_Bg;
	[SerializeField]
	UISprite	sprite_Team;
	[SerializeField]
	UISprite	sprite_Login;
	[SerializeField]
	UISprite	sprite_Player;
	[SerializeField]
	UISprite	sprite_Arrow;
	[SerializeField]
	UISprite	sprite_Question;

	[SerializeField]
	UILabel	label_Point;

	[SerializeField]
	UIToggle	toggle;

	public System.Action<Club.OccupyUser, bool> onClickUser;
	public System.Action<Club.OccupyUser>	onAdjust;

	/// <summary>
	/// Created once and never reassigned here; Apply and Adjust only clear and copy into this same
	/// object.
	/// </summary>
	Club.OccupyUser user = new Club.OccupyUser();

	bool isValid
	{
		get {
			return user != null ? true : false;
		}
	}

	int maxPlayCount
	{
		get {
			return ClubOccupyDefineTBL.GetData(ClubOccupyDefine.PlayCount);
		}
	}

	bool isMaxGame
	{
		get {
			// This is an exact match against the configured play count, not "at or above".
			return user != null ? (user.playCount == maxPlayCount) : false;
		}
	}

	bool isSelected
	{
		get {
			return null != toggle ? toggle.value : false;
		}
	}

	public void Apply (Club.OccupyUser _user)
	{
		if (_user == null)
			return;
		user.Clear();
		user.Copy(_user);
		SetTeam();
		SetCurrUserInfo();
		SetPoint();

		SetToggle(false);
	}

	public void Adjust(List<Club.OccupyUser> users)
	{
		// A null or empty list, or a list without this item's userKey, leaves the item unchanged.
		if( users != null && 0 < users.Count )
		{
			foreach(Club.OccupyUser item in users )
			{
				if( user.userKey == item.userKey )
				{
					Adjust(item);
					return;
				}
			}
		}
	}

	public void Adjust (Club.OccupyUser _user)
	{
		user.Copy(_user);
		SetTeam();
		SetCurrUserInfo();
		SetPoint();

		// The toggle's own current value is written back, so an adjusted item keeps its selection
		// state.
		SetToggle(isSelected);
		if( isSelected )
			OnAdjust();
	}

	void SetTeam ()
	{
		UIUtil.SetActive(sprite_Team, false);
		UIUtil.SetActive(sprite_Question, false);

		int teamID = Manage.Utility.GetTeamIDFromTeamNO(user.teamNO);
		// Own-club users always show their team symbol, while blind users of the other club get
		// the question mark instead.
		if (user.isMyUser)
		{
			UIUtil.SetActive(sprite_Team, true);
			Manage.Utility.SetTeamSymbol(sprite_Team, teamID);
		} else
		{
			if (user.isBlindInfo)
			{
				UIUtil.SetActive(sprite_Question, true);
			} else
			{
				UIUtil.SetActive(sprite_Team, true);
				Manage.Utility.SetTeamSymbol(sprite_Team, teamID);
			}
		}
	}

	void SetCurrUserInfo ()
	{
		UIUtil.SetActive(sprite_Login, true);
		if (user.isMyUser)
		{
			// Logged-in own users get the table's blue color; the others get grey (54, 54, 54).
			UIUtil.SetColor(sprite_Login, user.isLogin ? ContentsColorTBL.GetUIColor(ContentsColorType.Blue) : new UIColor(54, 54, 54));
			UIUtil.SetActive(sprite_Player, user.IsPlayer());
		} else
		{
			UIUtil.SetActive(sprite_Login, false);
			UIUtil.SetActive(sprite_Player, false);
		}
	}

	void SetPoint ()
	{
		UIUtil.SetActive(label_Point, true);
		if (user.isMyUser)
		{
			UIUtil.SetActive(label_Point, false);
			// For own users the point label appears only at max games, showing string 970909.
			if (isMaxGame)
			{
				UIUtil.SetActive(label_Point, true);
				UIUtil.SetLabel(label_Point, 970909);
			}
		}
		else
		{
			if (user.isBlindInfo)
			{
				UIUtil.SetActive(label_Point, false);
			}
			else
			{
				// A win reward of 30 displays as "+30".
				UIUtil.SetLabel(label_Point, $"+{user.rewardPoint.win}");
			}
		}
	}

	void SetToggle (bool bSelected)
	{
		if (null != toggle)
			toggle.Set(bSelected);
	}

	public void OnClickUser()
	{
		AppSound.PlayUISound(UIEffectSound.MenuSelect);
		// Nothing is reported when the toggle is missing, because the callback needs the toggle's
		// value.
		if( onClickUser != null && null != toggle )
		{
			onClickUser(user, toggle.value);
		}
	}

	void OnAdjust ()
	{
		if (onAdjust != null)
			onAdjust(user);
	}
}
