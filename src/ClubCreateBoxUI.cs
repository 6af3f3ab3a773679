/*
 * Drives the club create / setup box as a small state machine. The main page is either Create or
 * SetupMain and is remembered in mainState. The Emblem, BackSkin and Nation pages are IState
 * objects opened in the same manager. Every page reads and writes the one shared SetInfo by ref,
 * and its clubBase is edited in place. ChangeState always exits the old page before entering the
 * next one. OnClickOK on a page commits that page's choice through Adjust, and OnClickOK on the
 * main page hands the result to ClubInterface and closes the box.
 */
using UnityEngine;

/// <summary>
/// The club create / setup box. Its main page holds the name, introduction, join and access
/// settings; the emblem, back skin and nation pages are states entered from it, each writing
/// its choice back through Adjust on OK. OK on the main page creates the club (Create) or sends
/// the changed settings (SetupMain).
/// </summary>
public class ClubCreateBoxUI : UILib.UIManager
{
    /// <summary>
    /// Create and SetupMain are main pages, while Emblem, BackSkin and Nation are sub pages. Max is
    /// only a count.
    /// </summary>
    public enum State
    {
        Create = 0,
        SetupMain,
        Emblem,
        BackSkin,
        Nation,
        Max,
    }

    /// <summary>A page of the box.</summary>
    public interface IState
    {
        void OnEnter(ref ClubBoxBaseFrameUI boxUI, ref SetInfo setInfo);
        void OnExit(ref SetInfo setInfo);
        void Adjust(ref SetInfo setInfo);
    }

    public class SetInfo
    {
        public Club.ClubBase myClub;
        public ClubMemberLevel myAuthLevel;
        public Club.ClubBase clubBase;
        public State state;
    }

    [SerializeField] ClubBoxBaseFrameUI frame_BoxUI;
    [SerializeField] GameObject go_MainGroup;
    [SerializeField] UIInput input_Name;
    [SerializeField] UIInput input_Desc;
    [SerializeField] UILabel label_Nation;
    [SerializeField] UILabel label_Cost;

    SetInfo setInfo;
    State mainState;
    /// <summary>
    /// Null while the main page is showing. OnClickOK and OnClickCancel use this to tell a main
    /// page from a sub page.
    /// </summary>
    IState curState;

    public State state { get { return setInfo != null ? setInfo.state : State.Create; } }

    public static ClubCreateBoxUI Open(SetInfo setInfo)
    {
        ClubCreateBoxUI ui = MainUI.ActiveUI<ClubCreateBoxUI>(UI.ClubCreateBoxUI, new UIResc("Club/BoxUI/ClubCreateBoxUI"), true, false);
        if (null != ui) { ui.Apply(setInfo); }
        return ui;
    }

    public static void Close()
    {
        ClubCreateBoxUI ui = MainUI.GetUI<ClubCreateBoxUI>(UI.ClubCreateBoxUI);
        if (null != ui) { ui.OnClose(); }
    }

    public override void Init()
    {
        base.Init();
        // Called with State.Max so that every State cast to int in ChangeState is below the count
        // given here.
        NewBases((int)State.Max);
    }

    public override bool Shuts()
    {
        OnClickCancel();
        return true;
    }

    public void Apply(SetInfo setInfo)
    {
        if (setInfo == null) return;
        // A missing club is replaced by an empty one, so the rest of the box can read clubBase
        // without null checks.
        if (setInfo.clubBase == null) setInfo.clubBase = new Club.ClubBase();
        this.setInfo = setInfo;
        // Only SetupMain is kept as the main page. Any other starting state, including a sub page,
        // returns to Create on OK or Cancel.
        mainState = setInfo.state == State.SetupMain ? State.SetupMain : State.Create;
        if (input_Name != null) input_Name.value = setInfo.clubBase.clubName;
        if (input_Desc != null) input_Desc.value = setInfo.clubBase.description;
        ChangeState(setInfo.state);
    }

    void ChangeState(State next)
    {
        // The old page is exited and hidden first, so only one page is live at a time.
        if (curState != null) curState.OnExit(ref setInfo);
        if (curState is UIBase) ((UIBase)curState).SetActive(false);
        curState = null;

        setInfo.state = next;
        // The main group is visible only on Create and SetupMain.
        UIUtil.SetActive(go_MainGroup, next == State.Create || next == State.SetupMain);
        switch (next)
        {
            case State.Emblem: curState = Active<ClubCreateBoxEmblemUI>((int)next, new UIResc("Club/BoxUI/ClubCreateBoxEmblemUI")); break;
            case State.BackSkin: curState = Active<ClubCreateBoxBackSkinUI>((int)next, new UIResc("Club/BoxUI/ClubCreateBoxBackSkinUI")); break;
            case State.Nation: curState = Active<ClubCreateNationUI>((int)next, new UIResc("Club/BoxUI/ClubCreateNationUI")); break;
            // Create, SetupMain and any other value not matched above draw the main page here and
            // leave curState null.
            default:
                if (frame_BoxUI != null)
                {
                    frame_BoxUI.SetTitle(next == State.SetupMain ? 970033 : 970032);
                    frame_BoxUI.ChangeMode(ClubBoxBaseFrameUI.Mode.TwoButton);
                }
                // A nationNO of 0 means no nation is set, and the label falls back to a default
                // string.
                TeamNationData nation = setInfo.clubBase.nationNO > 0 ? TeamCreateNationTBL.GetTeamNationData(setInfo.clubBase.nationNO) : null;
                UIUtil.SetLabel(label_Nation, nation != null ? nation.nationName : Manage.Utility.GetString(901038));
                // A new club's found cost (ClubDefineTBL) shows before OK.
                UIUtil.SetActive(label_Cost, next == State.Create);
                // The text is set on every main-page entry, but it is only visible in Create.
                UIUtil.SetLabel(label_Cost, Manage.Utility.GetStringFormat(970335, Manage.Utility.GetStringFormat(901061, Manage.Utility.GetMoneyText((long)ClubDefineTBL.GetData(ClubDefine.Found_Cash)))
                    + " " + Manage.Utility.GetStringFormat(901062, Manage.Utility.GetMoneyText((long)ClubDefineTBL.GetData(ClubDefine.Found_Gold)))));
                break;
        }
        // OnEnter runs after the state is set, so a page sees the new state in setInfo.
        if (curState != null) curState.OnEnter(ref frame_BoxUI, ref setInfo);
    }

    public void OnClickEmblem() { ChangeState(State.Emblem); }
    public void OnClickBackSkin() { ChangeState(State.BackSkin); }
    public void OnClickNation() { ChangeState(State.Nation); }
    /// <summary>
    /// Auto becomes Signup, and any other value becomes Auto.
    /// </summary>
    public void OnClickJoinType() { setInfo.clubBase.joinType = setInfo.clubBase.joinType == Club.JoinType.Auto ? Club.JoinType.Signup : Club.JoinType.Auto; }
    /// <summary>
    /// Steps through the access types and wraps with modulo Max, so the last value before Max goes
    /// back to 0. No label is refreshed here.
    /// </summary>
    public void OnClickAccessType() { setInfo.clubBase.accessType = (Club.AccessType)(((int)setInfo.clubBase.accessType + 1) % (int)Club.AccessType.Max); }

    /// <summary>
    /// On a page: keeps its choice and goes back to the main page. On the main page: creates the
    /// club or sends the new settings; a club needs a name.
    /// </summary>
    public void OnClickOK()
    {
        if (setInfo == null) return;
        if (curState != null)
        {
            // Adjust writes the page's choice into setInfo before ChangeState runs that page's
            // OnExit.
            curState.Adjust(ref setInfo);
            ChangeState(mainState);
            return;
        }

        Club.ClubBase clubBase = setInfo.clubBase;
        // The name is trimmed but the description is kept as typed. A null input field leaves the
        // stored value unchanged.
        if (input_Name != null) clubBase.clubName = input_Name.value.Trim();
        if (input_Desc != null) clubBase.description = input_Desc.value;
        if (string.IsNullOrEmpty(clubBase.clubName))
        {
            // An empty or all-blank name stops here and leaves the box open.
            MessageUI.Active(970036, -1, true, false, null);
            return;
        }
        // A club with no nation takes the player's nation, narrowed to a byte.
        if (clubBase.nationNO == 0) clubBase.nationNO = (byte)Singleton<UserBase>.Inst.nNation;
        // The emblem key is rebuilt from the current emblem parts, so choices made on the Emblem
        // page are sent in emblemKey.
        clubBase.emblemKey = clubBase.emblem.MakeEmblemKey();

        // Create sends the club alone, while SetupMain sends the whole SetInfo.
        if (mainState == State.Create) ClubInterface.OnClubCreate(clubBase);
        else ClubInterface.OnClubInfoChange(setInfo);
        OnClose();
    }

    public void OnClickCancel()
    {
        // From a sub page, Cancel goes back without calling Adjust, so that page's choice is
        // dropped.
        if (curState != null) ChangeState(mainState);
        else OnClose();
    }

    public void OnClose()
    {
        // Gives an open sub page its OnExit before the box is hidden.
        if (curState != null && setInfo != null) curState.OnExit(ref setInfo);
        curState = null;
        MainUI.InactiveUI<ClubCreateBoxUI>(UI.ClubCreateBoxUI);
    }
}
