/*
 * One row in the stadium list. It shows a stadium's image, name, team logo, participant count,
 * occupation state and a countdown, and it colors the row by whether it is selected and whether
 * the stadium is the user's own. Apply stores the Occupy and fills the widgets only when the
 * stadium is valid. Update then re-renders the countdown every frame from the stored Occupy. A
 * click sends the stadium ID out through onClickStadium. OnCheckTimer can fire a click or
 * onExpire, guarded by isCheckTimer.
 */
using UnityEngine;
using System.Text;

public class ClubOccupyStadiumListItemUI : UIBase
{
    [SerializeField]
    UISprite    sprite_Bg;      // 버튼 배경

    [SerializeField]
    UISprite    sprite_Bg_Submit; //점령 스프라이트

	[SerializeField]
	UISprite    sprite_Join; //참여중 구장표시

    [SerializeField]
    UITexture   texture_Stadium;// 구장 이미지

    [SerializeField]
    UILabel     label_StadiumTitle;//구장 이름

    [SerializeField]
    UILabel     label_Count;//점령 참여 인원

    [SerializeField]
    UILabel     label_Timer;// 만기 시간

    [SerializeField]
    UILabel     label_Submit;// 점검 타입 [점령 가능 ,점령중 ]

    [SerializeField]
    UITexture   texture_TeamLogo;//팀 로고

    [SerializeField]
    UIToggle    toggle;

    [SerializeField]
    GameObject  eff_Occupied;

    /// <summary>
    /// Set by Apply and then read every frame by Update, and on each click.
    /// </summary>
    Club.Occupy occupy;

	/// <summary>
	/// Apply resets this to false. OnCheckTimer sets it to true after firing, so later OnCheckTimer
	/// calls do nothing until the next Apply.
	/// </summary>
	bool        isCheckTimer;

    public System.Action<int> onClickStadium{ get; set; }
    public System.Action      onExpire;

	//------------------------------------------------------------------------------------
	private void Update(){
		SetRemainTime ();
	}
	//------------------------------------------------------------------------------------
	void SetRemainTime()
	{
		if( occupy != null )
		{
			// While occupation is in progress the label counts down ingTimer with format 970680.
			// Otherwise it counts down startTimer with format 970681.
			if ( occupy.isIngOccupy == true )
			{
                // The timer is passed by ref, but GetRemainTime only reads its fields.
                UIUtil.SetLabel(this.label_Timer, Manage.Utility.GetStringFormat(970680, GetRemainTime(ref occupy.ingTimer.expireTimer)));
            }
			else
			{
                UIUtil.SetLabel(this.label_Timer, Manage.Utility.GetStringFormat(970681, GetRemainTime(ref occupy.startTimer.expireTimer)));
            }

            if ( null != this.toggle )
            {
                // The timer color follows the toggle's current value and is recomputed every
                // frame.
                SetColorByTimer(this.toggle.value);
            }

            // Once occupation has expired the timer label is hidden, even though its text was
            // still updated above.
            UIUtil.SetActive(label_Timer, !occupy.IsOccupyExpire() ); // 점령 만료되면 텍스트 숨김.
        }
	}
    //------------------------------------------------------------------------------------
	public void Apply( Club.Occupy _occupy , bool isSelect )
	{
        if ( _occupy == null )
        {
            return;
        }

        // The Occupy is stored even for an invalid stadium. Update and clicks then still use it,
        // while the other widgets keep their earlier content.
        occupy = _occupy;
		isCheckTimer = false ;
        if(occupy.isVaildStadium)
        {
        SetSubmit();
        SetStadium(occupy.stadiumInfo);
        SetName(occupy.stadiumInfo);
        SetTeamLogo(occupy.stadiumInfo);
        SetCount(occupy.joinCount);
            SetActiveJoin(occupy.isUserOccupy);
            SetSelectUI(isSelect);
            // Renders the countdown immediately instead of waiting for the next Update.
            SetRemainTime();
        }
    }
    //------------------------------------------------------------------------------------
    private void SetStadium(ClubOccupyInfoData data)
    {
        UIUtil.SetTexture(texture_Stadium, Club.Utility.GetStadiumTexture(data.stadiumResc));
    }
//------------------------------------------------------------------------------------
    private void SetName(ClubOccupyInfoData data)
    {
        UIUtil.SetLabel(label_StadiumTitle, data.stadiumNameID);
    }
    //------------------------------------------------------------------------------------
    private void SetCount(int count)
    {
        UIUtil.SetLabel(label_Count, Manage.Utility.GetStringFormat(970784, count));
    }
    //------------------------------------------------------------------------------------
    private void SetSubmit()
    {
        if ( occupy != null )
        {
            if ( occupy.isIngOccupy == false )
            {
                // Before occupation starts, the state text depends on whether the user takes part
                // in this stadium. During occupation one fixed text is used.
                UIUtil.SetLabel(label_Submit, (occupy.isUserOccupy == true ? 970756 : 970757));
            }
            else
            {
                UIUtil.SetLabel(label_Submit, 970903);
            }
        }
    }
    //------------------------------------------------------------------------------------
    private void SetTeamLogo(ClubOccupyInfoData data)
    {
        // The stadium's team number is converted to a team ID to find the team list entry. If
        // there is no entry, the logo texture is left unchanged.
        int teamID = Manage.Utility.GetTeamIDFromTeamNO(data.teamID);
        TeamListData teamlist = Manage.Utility.GetTeamListData(teamID);
        if (teamlist != null)
        {
            UIUtil.SetTexture(texture_TeamLogo, Manage.Utility.GetTeamEmblemTexture(teamlist.teamLogo_Temp02));
        }
    }
    //------------------------------------------------------------------------------------
    private void SetActiveJoin( bool isJoin )
    {
        UIUtil.SetActive(sprite_Join , isJoin);
    }
    //------------------------------------------------------------------------------------
	private void SetSelectUI( bool isSelect )
	{
        if (null != toggle)
        {
            toggle.Set(isSelect, true);
        }
        
		// Selected rows get blue backgrounds, white text and a full-brightness stadium image.
		// Unselected rows get a yellow background, the occupied effect and the "your stadium"
		// title style when the stadium is the user's own. Their state text is red during
		// occupation and blue otherwise, and the image is dimmed to 184 grey.
		if ( isSelect )
		{
            UIUtil.SetActive(this.eff_Occupied, false);
            UIUtil.SetColor(this.sprite_Bg       , ContentsColorTBL.GetUIColor(ContentsColor.BLUE));
            UIUtil.SetColor(this.sprite_Bg_Submit, ContentsColorTBL.GetUIColor(ContentsColor.BLUE));
            UIUtil.SetColor(this.label_StadiumTitle, ContentsColorTBL.GetUIColor(ContentsColor.WHITE));
            UIUtil.SetLabel(this.label_StadiumTitle, UILabelOptionTBL.GetData(UILabelOption.ENEMY_STADIUM));
            UIUtil.SetColor(this.label_Count     , ContentsColorTBL.GetUIColor(ContentsColor.WHITE));
            UIUtil.SetColor(this.label_Submit, ContentsColorTBL.GetUIColor(ContentsColor.WHITE));

            if(null != this.texture_Stadium)
            {
                this.texture_Stadium.color = new UIColor(255, 255, 255);
            }
		}
		else
		{
            UIUtil.SetActive(this.eff_Occupied, occupy.isEqualsUserStadium ? true : false);
            UIUtil.SetColor(this.sprite_Bg       , (occupy.isEqualsUserStadium ? ContentsColorTBL.GetUIColor(ContentsColor.YELLOW) : ContentsColorTBL.GetUIColor(ContentsColor.WHITE)));
            UIUtil.SetColor(this.sprite_Bg_Submit, ContentsColorTBL.GetUIColor(ContentsColor.DARK_GRAY));
            UIUtil.SetColor(this.label_StadiumTitle, occupy.isEqualsUserStadium ? ContentsColorTBL.GetUIColor(ContentsColor.WHITE) : ContentsColorTBL.GetUIColor(ContentsColor.DARK_GRAY));
            UIUtil.SetLabel(this.label_StadiumTitle, occupy.isEqualsUserStadium ? UILabelOptionTBL.GetData(UILabelOption.YOUR_STADIUM) : UILabelOptionTBL.GetData(UILabelOption.ENEMY_STADIUM));
            UIUtil.SetColor(this.label_Count     , ContentsColorTBL.GetUIColor(ContentsColor.GRAY));
            UIUtil.SetColor(this.label_Submit, (occupy.isIngOccupy ? ContentsColorTBL.GetUIColor(ContentsColor.RED) : ContentsColorTBL.GetUIColor(ContentsColor.BLUE)));

            if (null != this.texture_Stadium)
            {
                this.texture_Stadium.color = new UIColor(184, 184, 184);
            }
        }
	}
	//------------------------------------------------------------------------------------
	private void SetColorByTimer( bool bSelected )
	{
        if ( occupy != null )
        {
            if ( bSelected == true )
            {
                // A selected row always shows a white timer, whichever countdown is displayed.
                UIUtil.SetColor(label_Timer, ContentsColorTBL.GetColor(ContentsColor.WHITE));
            }
            else
            {
                // Unselected rows turn red only while the start timer is still running and in its
                // warning window. This checks startTimer even when ingTimer is the one on screen.
                if (occupy.startTimer.isExpire == false && occupy.startTimer.isWarning == true)
                {
                    UIUtil.SetColor(this.label_Timer, ContentsColorTBL.GetColor(ContentsColor.RED)); // 만료 시간이 임박
                }
                else
                {
                    UIUtil.SetColor(this.label_Timer, ContentsColorTBL.GetColor(ContentsColor.SKY_BLUE));
                }
            }
        }
    }
    //------------------------------------------------------------------------------------
    private string GetRemainTime(ref ExpireTimer timer)
    {
        StringBuilder stringBuilder = new StringBuilder();

        // Only the single largest unit that the remaining time strictly exceeds is shown. For
        // example, 5400 seconds is not over 86400 but is over 3600, so only the hours value is
        // formatted. Exactly 3600 falls through to minutes.
        if (timer.totalSeconds > 86400d)
        {
            stringBuilder.Append(Manage.Utility.GetStringFormat(970682, timer.days));
        }
        else if (timer.totalSeconds > 3600d)
        {
            stringBuilder.Append(Manage.Utility.GetStringFormat(970683, timer.hours));
        }
        else if (timer.totalSeconds > 60d)
        {
            stringBuilder.Append(Manage.Utility.GetStringFormat(970684, timer.minutes));
        }
        else if (timer.totalSeconds > 0.0f)
        {
            stringBuilder.Append(Manage.Utility.GetStringFormat(970685, timer.seconds));
        }

        // Zero or negative time leaves the builder empty, so null is returned rather than an empty
        // string.
        return (0 < stringBuilder.Length ? stringBuilder.ToString() : null);
    }
    //------------------------------------------------------------------------------------
    public void OnSelectUI() 
	{
        // Restyles the row from the toggle's new value when its state changes.
        SetSelectUI(this.toggle.value);
	}
    //------------------------------------------------------------------------------------
	public void OnClickStadium() 
	{
        AppSound.PlayUISound(UIEffectSound.MenuSelect);

        if (null != onClickStadium)
        {
            // Sends this row's stadium ID. The Occupy must already have been set by Apply.
            onClickStadium(occupy.stadiumID);
        }
    }
    //------------------------------------------------------------------------------------
    void OnExpire()
    {
        if (null != onExpire)
        {
            onExpire();
        }
    }
	//------------------------------------------------------------------------------------
	void OnCheckTimer()
	{
		if (!isCheckTimer
            && occupy != null)
        {
			// An expired start timer acts as if the row were clicked. The occupation-expiry check
			// below runs in the same call, so both events can fire at once.
			if ( this.occupy.startTimer.isExpire == true )
			{
                // 타이머 만료.
                OnClickStadium();
				isCheckTimer = true;
			}

            if ( this.occupy.IsOccupyExpire() == true )
            {
                OnExpire();
                isCheckTimer = true;
            }
        }
	}
}
