/*
 * Fills one row of the club member list with a member's rank, points, and either a login status or
 * a join date. Apply stores the member's key and an optional click callback, then sets the member
 * widget, rank, points and date fields. The info button is shown only when the row is flagged as
 * the player's own member. Its click passes the stored key to the callback. The public setters
 * refresh single fields from a User and ignore a null user.
 */
using System;
using Manage;
using UnityEngine;

public class ClubMemeberListItemUI : UIBase
{
	[SerializeField] Unit.StringUIs stringUIs;
	[SerializeField] UILabel label_Rank;
	[SerializeField] UISprite sprite_Auth;
	[SerializeField] UISprite sprite_Nation;
	[SerializeField] UILabel label_Name;
	[SerializeField] UILabel label_Overall;
	[SerializeField] UILabel label_Point;
	[SerializeField] GameObject goJoinDate;
	[SerializeField] UILabel label_JoinDate;
	[SerializeField] GameObject goLoginDate;
	[SerializeField] UILabel label_LoginDate;
	[SerializeField] UIButton button_Info;
	[SerializeField] UILabel label_Donate;
	[SerializeField] Unit.ClubMemberUI uiMember;

	/// <summary>
	/// Saved by Apply so that OnClickInfo can report which member the row belongs to.
	/// </summary>
	int userKey;

    public Action<int> onClickInfo;

	#region Override
	public override void Init()
    {
        base.Init();

		Unit.StringUIs.SetLabel(stringUIs, 0, 970054);
		Unit.StringUIs.SetLabel(stringUIs, 1, 970061);
	}

    public override void Clear()
    {
		base.Clear();
    }
	#endregion

	#region Apply
	public void Apply(bool isMyMem, Club.User user, Action<int> onClick = null)
    {
		// Apply has no null check, unlike the single-field setters below.
		userKey = user.userKey;
		onClickInfo = onClick;
		if(null != uiMember){
			uiMember.Apply(user);
		}
        
		SetRank(user);
        SetPoint(user);
        SetDate(isMyMem, user);

        SetActive(button_Info, isMyMem);
	}

    public void SetMemberInfo(Club.User user)
    {
		if (user == null)
			return;

		if(null != uiMember){
			uiMember.Apply(user);
		}
    }

    public void SetRank(Club.User user)
    {
        if (user == null)
            return;

        // Ranks of 0 or below show "-", so rank 0 shows "-" and rank 5 shows "5".
        SetLabel(label_Rank, (user.rank <= 0) ? "-" : user.rank.ToString());
	}

    public void SetRank(int rank)
    {
        SetLabel(label_Rank, (rank <= 0) ? "-" : rank.ToString());
    }

    public void SetAuth(Club.User user)
    {
        if (user == null)
            return;

        Club.Utility.SetAuthImage(sprite_Auth, user.authLevel);
	}

    public void SetUserName(Club.User user)
    {
        if (user == null)
            return;

        SetLabel(label_Name, user.userName);
	}

    void SetNation(Club.User user)
    {
		int _nationNO = 0;

		if (Config.isCYVERA) {
			_nationNO = user.nationNO;
		}

		if(null != sprite_Nation){
			if(0 < _nationNO) {
				Utility.SetNationIcon(sprite_Nation, _nationNO);
				sprite_Nation.MakePixelPerfect();
			} else {
				SetSprite(sprite_Nation, "-");
				sprite_Nation.width = 2;
			}	
		}
    }

    void SetOverall(Club.User user)
    {
        SetLabel(label_Overall, user.overall);
	}

    void SetPoint(Club.User user)
    {
        // Shows weekly and accumulated experience with a slash, so 120 and 3400 show as
        // "120/3400".
        SetLabel(label_Point, string.Format("{0}/{1}", user.weekEXP, user.accExp));
	}

    void SetDate(bool isMyMem, Club.User user)
    {
        if(isMyMem)
        {
            SetActiveData(true);

            // A member who is logged in gets the fixed string 970066; otherwise the time since the
            // last login is shown.
            if (user.isLogin)
            {
                SetLabel(label_LoginDate, 970066);
            }
            else
            {
                SetTime(user.lastExpireTime);
            }
        }
        else
        {
            SetActiveData(false);
            // Year, month and day are joined with dots and not zero-padded, so month 3 shows as 3.
            SetLabel(label_JoinDate, string.Format("{0}.{1}.{2}", user.joinDate.Year, user.joinDate.Month, user.joinDate.Day));
        }
	}

	/// <summary>
	/// The login block and the join-date block are always set to opposite visibility.
	/// </summary>
	void SetActiveData(bool isMyMem)
    {
        SetActive(goLoginDate, isMyMem);
        SetActive(goJoinDate, !isMyMem);
	}

    void SetTime(ExpireTimer expireTime)
    {
        // Checks run from smallest unit up: under one hour shows minutes, under one day shows
        // hours, otherwise days.
        if (expireTime.hours < 1)
        {
            SetLabel(label_LoginDate, Utility.GetStringFormat(970064, expireTime.minutes));
        }
        else if (expireTime.days < 1)
        {
            SetLabel(label_LoginDate, Utility.GetStringFormat(970063, expireTime.hours));
        }
        else
        {
            SetLabel(label_LoginDate, Utility.GetStringFormat(970062, expireTime.days));
        }
    }

    public void SetDonate(Club.User user)
    {
        if (user == null)
            return;

        SetLabel(label_Donate, Utility.GetMoneyText(user.donateMoney));
    }
	#endregion

	#region Callback
	public void OnClickInfo()
    {
        if (onClickInfo != null)
            onClickInfo(userKey);
	}
	#endregion
}
