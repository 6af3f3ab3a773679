/*
 * Runs the main club occupation screen: it builds the stadium view, stadium list, menu button and
 * info panels, and keeps the selected stadium in a shared SetInfo. Init must run before Apply or
 * Refresh, because it creates setInfo and finds the child widgets. Apply wires the list's click
 * back into OnClickStadium. Refresh and Refresh_Stadium then redraw the labels and buttons from
 * the selection and the occupy manager's state. Update redraws the countdown each frame. User
 * actions pass out through public callbacks, and the scene owning this UI fills those in.
 */
using UnityEngine;
using System.Collections.Generic;

public class ClubOccupyMainSceneUI : UIManager
{
	/// <summary>
	/// Each value is a slot index for the sub-UIs that Init activates, and Max is the slot count.
	/// </summary>
	public enum UIType
	{
		Stadium = 0,
		StadiumList,
		Button,
		Situation,
		SimpleInfo,
		Max,
	}


    public UIButton button_Situation { get; private set; }
    public UIButton button_Record { get; private set; }
    public UIButton button_Chat { get; private set; }

    public UILabel label_Desc { get; private set; }
    public UILabel label_Weekly { get; private set; }
    public UILabel label_WeeklyTimer { get; private set; }

    public ClubOccupyMain.SetInfo setInfo { get; private set; }

	public ClubMenuButtonUI uiButton { get; private set; }
	public ClubOccupyStadiumUI uiStadium { get; private set; }
	public ClubOccupyStadiumListUI uiStadiumList { get; private set; }
    public ClubSimplyInfoUI uiSimpleInfo { get; private set; }

    Club.OccupyManager occupyMgr { get { return Singleton<ClubManager>.Inst.occupyMgr; } }

    /// <summary>
    /// These three read through setInfo, so they return 0 or null until Init has created it.
    /// </summary>
    public int selectID { get { return (null != setInfo) ? setInfo.selectID : 0; } }
    public Club.Occupy selectOccupy { get { return (null != setInfo) ? setInfo.selectOccupy : null; } }
    public Club.Occupy userOccupy { get { return (null != setInfo) ? setInfo.userOccupy : null; } }

    public override void Init()
    {
        // Sizes the sub-UI table to UIType.Max, so every UIType index used by the Active calls
        // below is in range.
        NewBases((int)UIType.Max);

        base.Init();

        uiButton = this.Active<ClubMenuButtonUI>((int)UIType.Button, new UIResc("ButtonUI"), null, true);
		uiStadium = this.Active<ClubOccupyStadiumUI>((int)UIType.Stadium, new UIResc("StadiumUI"), null, true);
		uiStadiumList = this.Active<ClubOccupyStadiumListUI>((int)UIType.StadiumList, new UIResc("uiStadiumList"), null, true);

        button_Situation = GameObjectUtil.FindChildComponentByName<UIButton>(transform, "Button_Situation");
        button_Record = GameObjectUtil.FindChildComponentByName<UIButton>(transform, "Button_Record");
        button_Chat = GameObjectUtil.FindChildComponentByName<UIButton>(transform, "Button_Chat");

        label_Desc = GameObjectUtil.FindChildComponentByName<UILabel>(transform, "Label_Title_Desc");
        label_Weekly = GameObjectUtil.FindChildComponentByName<UILabel>(transform, "Label_Title_Weekly");
        label_WeeklyTimer = GameObjectUtil.FindChildComponentByName<UILabel>(transform, "Label_Title_WeeklyTimer");

        uiSimpleInfo = this.Active<ClubSimplyInfoUI>((int)UIType.SimpleInfo, new UIResc("SimpleInfoUI"), null, true);

        // Created last, so nothing above may rely on the selection.
        setInfo = new ClubOccupyMain.SetInfo();
    }

    public override void Clear()
    {
        base.Clear();
    }

    void Update()
    {
        // Runs every frame: the timer label is rebuilt from the selected occupy, and the club-main
        // callback is checked.
        SetRemainTime();
        OnCheckTimer();
    }

    public System.Action onNewOccupies;

    public void Apply()
    {
        SetStadium();

        // The list's click is routed through OnClickStadium so the shared selection is updated
        // before the outer onClickStadium is told.
        if (null != uiStadiumList)
            uiStadiumList.onClickStadium = OnClickStadium;
    }
    /// <summary>
    /// Full redraw: the stadium list is rebuilt from setInfo, and the button panel is rebuilt for
    /// the current selection and state.
    /// </summary>
    public void Refresh()
    {
        SetDesc();
        SetStadiumList();
        SetButton();

        Refresh_SimpleInfo();
    }

    /// <summary>
    /// Redraw for a single occupy: the selection is moved to its stadium and only the stadium panel
    /// is refreshed, not the list.
    /// </summary>
    public void Refresh_Stadium(Club.Occupy occupy)
    {
        SetDesc();
        RefreshStadium(occupy);
        SetButton();

        Refresh_SimpleInfo();
    }
    public void Refresh_SimpleInfo()
    {
        if (uiSimpleInfo != null)
        {
            uiSimpleInfo.Refresh();
        }
    }

    void SetStadium()
    {
		if(null != uiStadium)
		{
			uiStadium.Apply();
		}
    }

    void RefreshStadium(Club.Occupy occupy)
    {
        if (null != uiStadium)
        {
            // occupy must not be null here, because its stadiumID is read with no check.
            OnSelectStadium(occupy.stadiumID);
            uiStadium.Refresh(occupy, occupyMgr.state);
        }
    }

	void SetButton()
	{
		if(null != uiButton)
		{
			// The main button is chosen by occupy state. In ReceiveOk, the action depends on
			// whether the club's submitted stadium is the selected one. Ing always gives field
			// entry. Every other state offers a new submission.
			if(occupyMgr.state == Club.OccupyState.ReceiveOk)
			{
				if(occupyMgr.myClub.submitStadiumID == setInfo.selectID)
				{
					uiButton.Apply(new ClubMenuButtonUI.SearchScene(970605/*캠프 인 하기*/,new System.Action(OnSubmitOccupyOk)));
				}
				else
				{
					uiButton.Apply(new ClubMenuButtonUI.SearchScene(970674/*재신청*/,new System.Action(OnResubmitOccupy)));
				}
			}
			else if(occupyMgr.state == Club.OccupyState.Ing)
			{
				uiButton.Apply(new ClubMenuButtonUI.SearchScene(970602/*점령전 입장*/,new System.Action(OnEnterField)));
			}
			else
			{
				uiButton.Apply(new ClubMenuButtonUI.SearchScene(970604/*점령전 신청*/,new System.Action(OnSubmitOccupy)));
			}
		}

        if( null != button_Situation )
        {
            // SetButton runs on every refresh, so the handlers are cleared before each Add to keep
            // clicks from firing twice or more.
            button_Situation.onClick.Clear();
            EventDelegate.Add( button_Situation.onClick, OnClickSituation );

            UIUtil.SetButton( button_Situation, true, 970854, null );
        }

        if( null != button_Record )
        {
            button_Record.onClick.Clear();
            EventDelegate.Add( button_Record.onClick, OnClickRecord );

            UIUtil.SetButton( button_Record, true, 970714, null );
        }

        if( null != button_Chat )
        {
            button_Chat.onClick.Clear();
            EventDelegate.Add( button_Chat.onClick, OnClickChat );

            UIUtil.SetButton( button_Chat, true, 970108, null );
        }
	}

    void SetStadiumList()
    {
        if( null != uiStadiumList )
        {
            uiStadiumList.Apply( setInfo );
        }
    }

    void SetDesc()
    {
		UIUtil.SetActive( label_Weekly, true );
		// The weekly label is shown only while an occupy is selected, and it is hidden otherwise.
		if( null != selectOccupy )
		{
			UIUtil.SetLabel( label_Weekly, Manage.Utility.GetStringFormat(970626, selectOccupy.turningCount), null );
		}
		else
		{
          UIUtil.SetActive( label_Weekly, false );      
		}
        UIUtil.SetLabel( label_Desc, 970625, null );
    }

    void OnSelectStadium(int stadiumID)
    {
        setInfo.SetSelectID(stadiumID);
    }

    void SetRemainTime()
    {
        // When nothing is selected the timer label is left alone, so it keeps its last text.
        if (selectOccupy != null)
        {
            // An ongoing occupation counts down on ingTimer, and a receiving one counts down on
            // startTimer. Any other status shows a dash.
            if (selectOccupy.isIngOccupy)
            {
                UIUtil.SetLabel(label_WeeklyTimer, Manage.Utility.GetStringFormat(970680, GetRemainTime(selectOccupy.ingTimer)), null);
            }
            else if (selectOccupy.isReceive)
            {
                UIUtil.SetLabel(label_WeeklyTimer, Manage.Utility.GetStringFormat(970681, GetRemainTime(selectOccupy.startTimer)), null);
            }
            else
            {
                UIUtil.SetLabel(label_WeeklyTimer, "-", null);
            }
        }
    }

    /// <summary>
    /// Builds a countdown string from parts. Each part is added only when totalSeconds is strictly
    /// above that unit, and each part uses the timer's own field for that unit. For example, 3700
    /// seconds gives hour, minute and second parts with no day part, and exactly 3600 gives only
    /// minute and second parts. When totalSeconds is 0 or less, it returns null instead of an empty
    /// string.
    /// </summary>
    string GetRemainTime(Club.OccupyTimer timer)
    {
        var sb = new System.Text.StringBuilder();

        if (86400d < timer.totalSeconds)
        {
            sb.Append(Manage.Utility.GetStringFormat(970682, timer.days)).Append(" ");
        }

        if (3600d < timer.totalSeconds)
        {
            sb.Append(Manage.Utility.GetStringFormat(970683, timer.hours)).Append(" ");
        }

        if (60d < timer.totalSeconds)
        {
            sb.Append(Manage.Utility.GetStringFormat(970684, timer.minutes)).Append(" ");
        }

        if (0 < timer.totalSeconds)
        {
            sb.Append(Manage.Utility.GetStringFormat(970685, timer.seconds)).Append(" ");
        }

        return (0 < sb.Length) ? sb.ToString() : null;
    }

    void OnCheckTimer()
    {
        // The callback fires on every frame for as long as the occupy list is non-empty, not only
        // once.
        if( null != onMoveClubMain && true == setInfo.isCheckTimer )
            onMoveClubMain();
    }

    void OnNewOccupies()
    {
        if (null != onNewOccupies)
            onNewOccupies();
    }

    public System.Action<int> onClickStadium { get; set; }

    /// <summary>
    /// The selection is stored even for an ID of 0 or less, but only a positive ID is passed on to
    /// the outer listener.
    /// </summary>
    void OnClickStadium(int selectID)
    {
        OnSelectStadium(selectID);

        if (selectID > 0 && null != onClickStadium)
        {
            onClickStadium(selectID);
        }
    }

    public System.Action<int> onClickSubmit { get; set; }
    public System.Action<int> onClickEnterField { get; set; }

    public System.Action onMoveClubMain;

    void OnResubmitOccupy()
    {
        // Invalid selections are rejected before the confirmation box opens. The submit callback
        // is then sent only after the player picks Ok.
        if (setInfo.isValidBySelectID == false)
		{
			MessageUI.Active( 970860/*참여 불가 합니다.*/ );
            return;
        }

		MessageBoxUI.Open(MsgType.OkCancel, OnResubmitOccupyOk, NotiType.Question,0,970675);
    }

	void OnResubmitOccupyOk(MsgID msgID)
	{
		if(msgID == MsgID.Ok)
		{
			if (null != onClickSubmit)
				onClickSubmit(setInfo.selectID);
		}
	}

    /// <summary>
    /// Only shows a message when the selection is valid. No callback is invoked.
    /// </summary>
    void OnSubmitOccupyOk()
    {
        if (setInfo.isValidBySelectID == false)
        {
            MessageUI.Active( 970860/*참여 불가 합니다.*/ );
            return;
        }

        MessageUI.Active( 970606/*캠프에 입장하여 점령전 상황을 관전할 수 있습니다.*/ );
    }

    void OnSubmitOccupy()
    {
        // The "cannot join" message is shown both when the selection is invalid and when no
        // listener is attached.
        if (null != onClickSubmit && setInfo.isValidBySelectID)
            onClickSubmit(setInfo.selectID);
        else
            MessageUI.Active( 970860/*참여 불가 합니다.*/ );
    }

    void OnEnterField()
    {
        if (null != onClickEnterField && setInfo.isValidBySelectID)
            onClickEnterField(setInfo.selectID);
        else
            MessageUI.Active( 970860/*참여 불가 합니다.*/ );
    }

    public System.Action onClickSituation { get; set; }
    public System.Action onClickRecord { get; set; }
    public System.Action onClickChat { get; set; }

    /// <summary>
    /// Each click handler plays the confirm sound even when no callback is set.
    /// </summary>
    public void OnClickSituation()
    {
        AppSound.PlayUISound( UIEffectSound.Ok );
        if( null != onClickSituation )
            onClickSituation();
    }

    void OnClickRecord()
    {
        AppSound.PlayUISound( UIEffectSound.Ok );
        if( null != onClickRecord )
            onClickRecord();
    }
    void OnClickChat()
    {
        AppSound.PlayUISound( UIEffectSound.Ok );
        if( null != onClickChat )
            onClickChat();
    }
}




namespace ClubOccupyMain
{
    /// <summary>
    /// Selection state shared between the main scene UI and the stadium list. The occupy data is
    /// always read live from the ClubManager singleton, not cached.
    /// </summary>
    public class SetInfo
    {
        public Club.OccupyManager occupyMgr { get { return Singleton<ClubManager>.Inst.occupyMgr; } }
        public List<Club.Occupy> lstOccupy { get { return (null != occupyMgr) ? occupyMgr.lstOccupy : null; } }

        public Club.OccupyClub myClub { get { return (null != occupyMgr) ? occupyMgr.myClub : null; } }

        /// <summary>
        /// Reading the ID turns any value of 0 or less into 0, so callers only ever see a positive
        /// ID or 0.
        /// </summary>
        public int selectID { get { if (currSelStadiumID <= 0) ResetSelectID(); return currSelStadiumID; } }
        public int currSelStadiumID { get; private set; }

        /// <summary>
        /// A selection is valid only when the ID is positive. For example, -3 reads as 0 and is
        /// invalid.
        /// </summary>
        public bool isValidBySelectID { get { return (0 < selectID) ? true : false; } }

        /// <summary>
        /// occupyMgr is dereferenced with no null check here and in userOccupy.
        /// </summary>
        public Club.Occupy selectOccupy { get { return occupyMgr.At(selectID); } }
        public Club.Occupy userOccupy { get { return occupyMgr.At(occupyMgr.myClub.submitStadiumID); } }

        /// <summary>
        /// The timer check is on only while the manager has at least one occupy entry.
        /// </summary>
        public bool isCheckTimer { get { return (null != lstOccupy && 0 < lstOccupy.Count) ? true : false; } }

        public void SetSelectID(int stadiumID)
        {
            currSelStadiumID = stadiumID;
        }
        public void ResetSelectID()
        {
            currSelStadiumID = 0;
        }

        public bool IsUserSubmitBySelect()
        {
            // True only when both occupies exist and share a stadium ID. Otherwise false.
            if (null != selectOccupy && null != userOccupy)
                return selectOccupy.stadiumID == userOccupy.stadiumID;
            return false;
        }
    }
}
