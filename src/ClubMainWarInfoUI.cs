/*
 * Drives the club war summary panel from the occupy info on the club manager singleton. Apply
 * sorts the current situation into a State and repaints the nested stadium, owner, field, title
 * and text blocks for it. Update ticks the shared info every frame and refreshes the countdown
 * text. When play starts or stops, Update switches state, shows a message, and then either
 * re-applies the panel or hands off through a callback. The nested serializable classes each own a
 * group of inspector-assigned widgets and treat a null widget reference as absent, and currState
 * carries the chosen state from Apply into Update.
 */
using UnityEngine;
using System;
using System.Text;
using Club;
using Unit;
using Manage;

public class ClubMainWarInfoUI : UIBase
{
    [SerializeField] private StringUIs unit_Strings;
    [SerializeField] private TitleUI item_Title;
    [SerializeField] private StadiumUI item_Stadium;
    [SerializeField] private OwnerClub item_OwnerClub;
    [SerializeField] private FieldUI item_Field;
    [SerializeField] private StringUI item_String;
    [SerializeField] private StringUI item_None;

    [SerializeField] private GameObject go_LineGroup;

    /// <summary>
    /// These getters re-read the singleton on every access, so no occupy data is cached in this
    /// component.
    /// </summary>
    private ClubManager clubMgr { get { return Singleton<ClubManager>.Inst; } }
    private Club.MainInfo occupyInfo { get { return clubMgr.mainInfo; } }
    /// <summary>
    /// Written by Apply and by Update. Update's per-frame branch reads it, so before Apply first
    /// runs it holds the enum default, None, and Update only ticks the timers.
    /// </summary>
    private State currState { get; set; }


    //* Public ---------------------------------------------------------------------
    // Event
    public override void Init()
    {
        base.Init();

        ApplyStrings();
    }

    // Etc
    public void Apply()
    {
        // Recomputes the state from the shared info and then paints the matching layout. The
        // switch covers all five State values.
        currState = JudgeState();

        switch (currState)
        {
            case State.None: ApplyNone(); break;
            case State.Enter: ApplyEnter(); break;
            case State.Playing: ApplyPlaying(); break;
            case State.Result: ApplyResult(); break;
            case State.Ready: ApplyReady(); break;
        }

        // The entry notice fires only when no match is running, the club entered this round
        // without entering a field, and the manager's flag is still false. The flag is set first,
        // so later Apply calls skip the notice until something else clears it.
        if( (!occupyInfo.isPlaying && (occupyInfo.currOccupy.isEnter == true))
         && (occupyInfo.currOccupy.isFieldEnter == false) && (Singleton<ClubManager>.Inst.isFieldNotify == false) )
        {
            Singleton<ClubManager>.Inst.isFieldNotify = true;
            MessageUI.Active(970383, -1f, true, false, null, true);
        }
    }

    //* MonoBehaviour Event --------------------------------------------------------
    private void Update()
    {
        // Ticks the shared timers before any state check, so countdown text and isPlaying are
        // current for the branches below.
        occupyInfo.Update();

        switch(currState)
        {
            case State.Enter :
                if (item_String != null)
                    item_String.Apply(occupyInfo, currState);

                // When play begins while in Enter, a message is shown and Apply repaints the panel
                // into the playing layout. Apply re-judges the state itself, so the assignment
                // above it gives the same result.
                if (occupyInfo.isPlaying)
                {
                    currState = JudgeState();

                    MessageUI.Active(970758, -1f, true, false, null, true);
                    Apply();
                }
                break;
            case State.Playing :
                if (item_String != null)
                    item_String.Apply(occupyInfo, currState);

                // When play stops, the state drops to None so this branch does not repeat next
                // frame. The message callback then leads to ClubInterface.OnConnectComplete
                // instead of a repaint here.
                if(occupyInfo.isPlaying == false)
                {
                    currState = State.None;

                    MessageUI.Active(970857, 5f, true, true, OnNotiOccupyResult, true);
                }
                break;

            // Ready is left on the first frame it is seen. The state becomes None and the same
            // result message and callback are shown, so Update handles Ready only once.
            case State.Ready :
                currState = State.None;

                MessageUI.Active(970857, 5f, true, true, OnNotiOccupyResult, true);
                break;
        }
    }


    //* Private --------------------------------------------------------------------
    // Logic
    private void ApplyStrings()
    {
        StringUIs.SetLabel(unit_Strings, 0, 970106, null);
    }

    /// <summary>
    /// A non-positive current weeklyIndex means no active round. That case is Result only when the
    /// previous round had a positive index and no current stadium is set, and None otherwise.
    /// Example: current 0, previous 3, stadiumID 0 gives Result; with stadiumID 5 it gives None.
    /// With a positive index, a running match gives Playing, both timers expired gives Ready, and
    /// anything else gives Enter.
    /// </summary>
    private State JudgeState()
    {
        if (occupyInfo.currOccupy.weeklyIndex <= 0)
        {
            if(0 < occupyInfo.prevOccupy.weeklyIndex)
            {
                if (occupyInfo.currOccupy.stadiumID <= 0)
                {
                    return State.Result;
                }
            }

            return State.None;
        }

        if(occupyInfo.isPlaying)
        {
            return State.Playing;
        }
        else
        {
            if(occupyInfo.startTimer.isExpire && occupyInfo.endTimer.isExpire)
            {
                return State.Ready;
            }

            return State.Enter;
        }
    }

    //--------------------------------------------------------------------------------

    private void ApplyNone()
    {
        // Idle layout: shows the empty-state text with the total club count and resets the stadium
        // to its defaults. It hides the line group, owner, field and text blocks, and passes week
        // 0 to the title, which hides its label for None.
        if(item_None != null)
        {
            item_None.SetActive(true);
            item_None.ApplyNone(occupyInfo.totalClubCount);
        }

        if(go_LineGroup != null)
            UIUtil.SetActive(go_LineGroup, false);

        if(item_Title != null)
        {
            item_Title.Apply(0, currState);
        }

        if (item_Stadium != null)
        {
            item_Stadium.SetDefault();
        }

        if(item_OwnerClub != null)
        {
            item_OwnerClub.SetActive(false);
        }

        if (item_Field != null)
        {
            item_Field.SetActive(false);
        }

        if(item_String != null)
        {
            item_String.SetActive(false);
        }
    }

    /// <summary>
    /// Enter, Playing and Ready share one layout built from currOccupy. Enter hides the field
    /// block, while Playing hands it to FieldUI.Apply.
    /// </summary>
    private void ApplyEnter()
    {
        if (item_None != null)
        {
            item_None.SetActive(false);
        }

        if (go_LineGroup != null)
            UIUtil.SetActive(go_LineGroup, true);

        if (item_Title != null)
        {
            item_Title.Apply(occupyInfo.currOccupy.weeklyIndex, currState);
        }

        if (item_Stadium != null)
        {
            item_Stadium.Apply(occupyInfo.currOccupy.stadiumID);
        }

        if (item_OwnerClub != null)
        {
            item_OwnerClub.Apply(occupyInfo.currOccupy.ownerClub);
        }

        if (item_Field != null)
        {
            item_Field.SetActive(false);
        }

        if (item_String != null)
        {
            item_String.Apply(occupyInfo, currState);
        }
    }

    /// <summary>
    /// This is the only layout that fills the field block. FieldUI.Apply hides the block again if
    /// the club has no field entry.
    /// </summary>
    private void ApplyPlaying()
    {
        if (item_None != null)
        {
            item_None.SetActive(false);
        }

        if (go_LineGroup != null)
            UIUtil.SetActive(go_LineGroup, true);

        if (item_Title != null)
        {
            item_Title.Apply(occupyInfo.currOccupy.weeklyIndex, currState);
        }

        if (item_Stadium != null)
        {
            item_Stadium.Apply(occupyInfo.currOccupy.stadiumID);
        }

        if (item_OwnerClub != null)
        {
            item_OwnerClub.Apply(occupyInfo.currOccupy.ownerClub);
        }

        if (item_Field != null)
        {
            item_Field.Apply(occupyInfo.currOccupy, occupyInfo.isPlaying);
        }

        if (item_String != null)
        {
            item_String.Apply(occupyInfo, currState);
        }
    }

    /// <summary>
    /// Result reads prevOccupy instead of currOccupy for the title, stadium and owner, because
    /// JudgeState picks Result only when the current round has no index.
    /// </summary>
    private void ApplyResult()
    {
        if (item_None != null)
        {
            item_None.SetActive(false);
        }

        if (go_LineGroup != null)
            UIUtil.SetActive(go_LineGroup, true);

        if (item_Title != null)
        {
            item_Title.Apply(occupyInfo.prevOccupy.weeklyIndex, currState);
        }

        if (item_Stadium != null)
        {
            item_Stadium.Apply(occupyInfo.prevOccupy.stadiumID);
        }

        if (item_OwnerClub != null)
        {
            item_OwnerClub.Apply(occupyInfo.prevOccupy.ownerClub);
        }

        if (item_Field != null)
        {
            item_Field.SetActive(false);
        }

        if (item_String != null)
        {
            item_String.Apply(occupyInfo, currState);
        }
    }

    /// <summary>
    /// Repeats the Enter layout. Its distinct text comes from the Ready case of StringUI.Apply.
    /// </summary>
    private void ApplyReady()
    {
        if (item_None != null)
        {
            item_None.SetActive(false);
        }

        if (go_LineGroup != null)
            UIUtil.SetActive(go_LineGroup, true);

        if (item_Title != null)
        {
            item_Title.Apply(occupyInfo.currOccupy.weeklyIndex, currState);
        }

        if (item_Stadium != null)
        {
            item_Stadium.Apply(occupyInfo.currOccupy.stadiumID);
        }

        if (item_OwnerClub != null)
        {
            item_OwnerClub.Apply(occupyInfo.currOccupy.ownerClub);
        }

        if (item_Field != null)
        {
            item_Field.SetActive(false);
        }

        if (item_String != null)
        {
            item_String.Apply(occupyInfo, currState);
        }
    }


    //* On -----------------------------------------------------------------------------
    public void OnMoveOccupy()
    {
        // While a match runs and the club has no field entry, a message is shown instead of
        // opening the occupy screen. In every other case the screen opens.
        if (occupyInfo.isPlaying && (occupyInfo.currOccupy.isFieldEnter == false))
        {
            MessageUI.Active(970382, -1f, true, false, null, true);
        }
        else
        {
            ClubInterface.OnOccupyInfo();
        }
    }

    public void OnOkSound()
    {
        AppSound.PlayUISound(UIEffectSound.Ok, true, 0f, 0f);
    }


    //* Callback -------------------------------------------------------------------
    private void OnNotiOccupyResult()
    {
        // Passed to MessageUI.Active as the callback from the result branches of Update.
        ClubInterface.OnConnectComplete();
    }


    //* Class ----------------------------------------------------------------------
    [Serializable]
    public class StadiumUI
    {
        public UITexture texture_TeamMark;
        public UITexture texture_Stadium;
        public UISprite sprite_TeamColor;
        public UILabel label_StadiumName;
        public UILabel label_StadiumDesc;
        public GameObject go_EffectGroup;

        public void Apply(int stadiumID)
        {
            // Resetting first means each early return below leaves the default look, not the
            // previous stadium's.
            SetDefault();

            // An unknown stadium id, or a team with no list entry, leaves the defaults in place.
            ClubOccupyInfoData infoData = ClubOccupyInfoTBL.GetData(stadiumID);
            if (infoData == null)
                return;

            // The table's team number is converted to an id for the team list lookup. The color
            // and the name use the raw number cast to byte instead.
            int teamID = Manage.Utility.GetTeamIDFromTeamNO(infoData.teamID);
            TeamListData teamData = Manage.Utility.GetTeamListData(teamID);
            if (teamData == null)
                return;

            UIUtil.SetTexture(texture_Stadium, Club.Utility.GetStadiumTexture(infoData.stadiumResc), false);
            UIUtil.SetTexture(texture_TeamMark, Manage.Utility.GetTeamEmblemTexture(teamData.teamLogo_Temp02), false);
            UIUtil.SetColor(sprite_TeamColor, Manage.Utility.GetTeamColor((byte)infoData.teamID));

            UIUtil.SetActive(label_StadiumName, true);
            // Format 970285 receives the team's full name and then the stadium name.
            string stadiumName = Manage.Utility.GetStringFormat(970285,
                Manage.Utility.GetTeamName((byte)infoData.teamID, UnitEnum.Language.Korean, UnitEnum.Length.Full),
                Manage.Utility.GetString(infoData.stadiumNameID));
            UIUtil.SetLabel(label_StadiumName, stadiumName);

            UIUtil.SetActive(label_StadiumDesc, true);
            UIUtil.SetLabel(label_StadiumDesc, Manage.Utility.GetString(infoData.stadiumShortNameID));

            UIUtil.SetActive(go_EffectGroup, true);
        }

        /// <summary>
        /// Default look: no stadium texture, a fixed emblem and color, and the name, description
        /// and effect group hidden.
        /// </summary>
        public void SetDefault()
        {
            UIUtil.SetTexture(texture_Stadium, null, false);
            UIUtil.SetTexture(texture_TeamMark, Manage.Utility.GetTeamEmblemTexture("SYVIZO_256x256"), false);
            UIUtil.SetColor(sprite_TeamColor, (Color)new UIColor(10, 47, 88));
            UIUtil.SetActive(label_StadiumName, false);
            UIUtil.SetActive(label_StadiumDesc, false);
            UIUtil.SetActive(go_EffectGroup, false);
        }
    }

    [Serializable]
    public class OwnerClub
    {
        /// <summary>
        /// Root object toggled by SetActive. When left null, toggling does nothing.
        /// </summary>
        public GameObject gameObject;
        public Unit.ClubBaseUI unit_ClubBase;
        public GameObject go_Default;
        public UILabel label_NoName;
        public UILabel label_Point;

        public void Apply(Club.MainInfo.ClubOccupy club)
        {
            // The block is shown before the null check, so a missing owner still displays the
            // placeholder instead of hiding.
            SetActive(true);

            // A null club or a non-positive clubKey counts as no owner.
            if (club == null || club.clubBase.clubKey <= 0)
            {
                SetDefault();
                return;
            }

            UIUtil.SetActive(unit_ClubBase, true);
            UIUtil.SetActive(go_Default, false);

            if (unit_ClubBase != null)
                unit_ClubBase.Apply(club.clubBase);

            if (label_Point != null)
                UIUtil.SetLabel(label_Point, Manage.Utility.GetStringFormat(970341, club.point));
        }

        public void SetDefault()
        {
            UIUtil.SetActive(unit_ClubBase, false);
            UIUtil.SetActive(go_Default, true);

            // Only the no-name label is written here. label_Point keeps whatever text it had.
            if (label_NoName != null)
                UIUtil.SetLabel(label_NoName, 970385);
        }

        public void SetActive(bool bActive)
        {
            if (gameObject != null)
                UIUtil.SetActive(gameObject, bActive);
        }
    }

    [Serializable]
    public class FieldUI
    {
        public GameObject gameObject;
        public UILabel label_Name;
        public UILabel label_Rank;
        public UILabel label_Point;

        public void Apply(Club.MainInfo.Occupy occupy, bool bPlaying)
        {
            // Hidden when there is no occupy data or the club has not entered a field.
            if (occupy == null || !occupy.isFieldEnter)
            {
                SetActive(false);
                return;
            }

            SetActive(true);

            if (label_Name != null)
            {
                // The table check runs only when label_Name is assigned. An unknown stadium then
                // hides the whole block and skips rank and point.
                ClubOccupyInfoData infoData = ClubOccupyInfoTBL.GetData(occupy.stadiumID);
                if (infoData == null)
                {
                    SetActive(false);
                    return;
                }

                // fieldID is shifted down by one before the lookup, so fieldID 1 passes 0.
                UIUtil.SetLabel(label_Name, Club.Utility.GetFieldName(occupy.stadiumID, occupy.fieldID - 1));
            }

            if (label_Rank != null)
                UIUtil.SetLabel(label_Rank, Manage.Utility.GetStringFormat(970610, occupy.myFieldRank));

            if (label_Point != null)
                UIUtil.SetLabel(label_Point, Manage.Utility.GetStringFormat(970608, occupy.myFieldPoint));
        }

        public void SetActive(bool bActive)
        {
            if (gameObject != null)
                UIUtil.SetActive(gameObject, bActive);
        }
    }

    [Serializable]
    public class StringUI
    {
        public GameObject gameObject;
        public UILabel label_Main;
        public UILabel label_Sub;
        public UILabel label_Bot;

        /// <summary>
        /// Fills the three text lines for each state. None, and any value not listed, hide the
        /// block.
        /// </summary>
        public void Apply(Club.MainInfo info, State state)
        {
            switch (state)
            {
                case State.Enter:
                    {
                        SetActive(true);

                        StringBuilder sb = new StringBuilder();
                        sb.Append(Manage.Utility.GetStringFormat(970290, info.currOccupy.weeklyIndex));
                        sb.Append(Environment.NewLine);

                        // The start countdown and string 970296 are appended after the week line
                        // only when the countdown is non-empty.
                        string remain = GetRemainTime(info.startTimer);
                        if (!string.IsNullOrEmpty(remain))
                        {
                            sb.Append(remain);
                            sb.Append(Manage.Utility.GetString(970296));
                        }

                        SetLabelToMain(sb.ToString());
                        SetLabelToSub(Manage.Utility.GetStringFormat(970286, info.regStadiumCount));
                        SetLabelToBot(Manage.Utility.GetString(970299));
                    }
                    break;
                // This case shows the block, and only the bottom line holds the end countdown.
                case State.Playing:
                    {
                        SetActive(true);
                        SetLabelToMain(null);
                        SetLabelToSub(null);

                        string remain = GetRemainTime(info.endTimer);
                        SetLabelToBot(Manage.Utility.GetStringFormat(970379, remain));
                    }
                    break;
                case State.Result:
                    SetActive(true);
                    // Reads the previous round: the owner's point and won field count go on the
                    // main line, and this club's point and rank go on the sub line.
                    SetLabelToMain(Manage.Utility.GetStringFormat(970298, info.prevOccupy.ownerClub.point, info.prevOccupy.ownerClub.winFieldCount));
                    SetLabelToSub(Manage.Utility.GetStringFormat(970338, info.prevOccupy.myClubPoint, info.prevOccupy.myClubRank));
                    SetLabelToBot(Manage.Utility.GetString(970288));
                    break;
                case State.Ready:
                    SetActive(true);
                    SetLabelToMain(Manage.Utility.GetString(970859));
                    SetLabelToSub(null);
                    SetLabelToBot(null);
                    break;
                default:
                    SetActive(false);
                    break;
            }
        }

        /// <summary>
        /// Used by the None layout. Only main and sub are written, so the bottom label keeps its
        /// previous state, and the caller sets the block's visibility.
        /// </summary>
        public void ApplyNone(int clubCount)
        {
            SetLabelToMain(Manage.Utility.GetString(970287));
            SetLabelToSub(Manage.Utility.GetStringFormat(970289, clubCount));
        }

        public void SetActive(bool bActive)
        {
            if (gameObject != null)
                UIUtil.SetActive(gameObject, bActive);
        }

        /// <summary>
        /// Builds the countdown from the largest unit down. Each part is added only when
        /// totalSeconds is strictly above that unit's size, and each is followed by a space.
        /// Example: 90000 gets days, hours, minutes and seconds; exactly 3600 gets only minutes and
        /// seconds; 30 gets only seconds; zero or less gets a seconds part of 0.
        /// </summary>
        private string GetRemainTime(Club.OccupyTimer timer)
        {
            StringBuilder sb = new StringBuilder();

            if (86400d < timer.totalSeconds)
                sb.Append(Manage.Utility.GetStringFormat(970291, timer.days)).Append(" ");

            if (3600d < timer.totalSeconds)
                sb.Append(Manage.Utility.GetStringFormat(970292, timer.hours)).Append(" ");

            if (60d < timer.totalSeconds)
                sb.Append(Manage.Utility.GetStringFormat(970293, timer.minutes)).Append(" ");

            if (0d < timer.totalSeconds)
                sb.Append(Manage.Utility.GetStringFormat(970294, timer.seconds)).Append(" ");
            else
                sb.Append(Manage.Utility.GetStringFormat(970294, 0)).Append(" ");

            return (0 < sb.Length) ? sb.ToString() : null;
        }

        /// <summary>
        /// A null or empty string, or bActive false, hides the label. Text is written only if the
        /// label ends up active, so a hidden label keeps its old text. Sub and Bot follow the same
        /// rule.
        /// </summary>
        public void SetLabelToMain(string str, bool bActive = true)
        {
            if (label_Main == null)
                return;

            UIUtil.SetActive(label_Main, !string.IsNullOrEmpty(str) && bActive);
            if (label_Main.gameObject.activeSelf)
                UIUtil.SetLabel(label_Main, str);
        }

        public void SetLabelToSub(string str, bool bActive = true)
        {
            if (label_Sub == null)
                return;

            UIUtil.SetActive(label_Sub, !string.IsNullOrEmpty(str) && bActive);
            if (label_Sub.gameObject.activeSelf)
                UIUtil.SetLabel(label_Sub, str);
        }

        public void SetLabelToBot(string str, bool bActive = true)
        {
            if (label_Bot == null)
                return;

            UIUtil.SetActive(label_Bot, !string.IsNullOrEmpty(str) && bActive);
            if (label_Bot.gameObject.activeSelf)
                UIUtil.SetLabel(label_Bot, str);
        }
    }

    [Serializable]
    public class TitleUI
    {
        public GameObject gameObject;
        public ToolTip toolTip;
        public UILabel label_Title;

        public void Apply(int weekIndex, State state)
        {
            // The tooltip text is reset on every call, whatever the state.
            if (toolTip != null)
                toolTip.SetString(Manage.Utility.GetString(970380));

            // None hides the title, Result uses one week format, and every other state uses
            // another, each with the weekIndex the caller supplies.
            switch (state)
            {
                case State.None:
                    UIUtil.SetActive(label_Title, false);
                    break;
                case State.Result:
                    UIUtil.SetActive(label_Title, true);
                    UIUtil.SetLabel(label_Title, Manage.Utility.GetStringFormat(970339, weekIndex));
                    break;
                default:
                    UIUtil.SetActive(label_Title, true);
                    UIUtil.SetLabel(label_Title, Manage.Utility.GetStringFormat(970340, weekIndex));
                    break;
            }
        }
    }

    /// <summary>
    /// Produced by JudgeState. None is also the value currState holds before Apply first runs.
    /// </summary>
    public enum State
    {
        None,
        Enter,
        Playing,
        Result,
        Ready,
    }
}
