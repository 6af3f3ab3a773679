/*
 * Shows my team's staff-skill points and a row of icons for staff skills in effect, with a
 * press-and-hold tooltip that describes a skill and how long it lasts. Init wires each icon's
 * press and release to ShowToolTip and HideToolTip, and the tooltip is hidden again on Init and on
 * OnDisable. Apply and OnRefreshIcon both redraw the point label and the icon row from the teams'
 * skill managers. SetActive decides visibility per match state, with one set of rules for AI games
 * and another for all other games.
 */
using UnityEngine;
using Match;

public class GameBuffIconUI : UIBase, Match.IGameStateUI
{
    #region Field
    [SerializeField]
    private GameBuffIconItem[] iconItems;
    [SerializeField]
    private UIGrid grid;
    [SerializeField]
    private UILabel label_Title;
    [SerializeField]
    private UILabel label_Value;
    [SerializeField]
    private GameObject group_Tooltip;
    [SerializeField]
    private Unit.StaffSkillUI unit_StaffSkillUI;
    [SerializeField]
    private UILabel label_Remain;
    #endregion

    #region Delegate property

    private Match.GameManager gameMgr { get { return Match.Instance.gameMgr; } }
    private Match.GameInterface gameInterface { get { return gameMgr.gameInterface; } }
    /// <summary>
    /// Picks away or home by isMyTeam. ApplySkillPoint reads points from this team, while the icon
    /// and tooltip code read gameMgr.myTeam instead.
    /// </summary>
    private Match.Team myTeam { get { return (gameMgr.awayTeam.isMyTeam == true) ? gameMgr.awayTeam : gameMgr.homeTeam; } }
    private Match.PlayModuleType currModule { get { return gameMgr.curModuleType; } }

    #endregion

    #region Method

    /// <summary>
    /// Each slot's press and release callbacks are set once here, so this must run before the icons
    /// can open the tooltip.
    /// </summary>
    public override void Init()
    {
        base.Init();

        for (int i = 0; i < iconItems.Length; i++)
        {
            iconItems[i].onPressIcon = ShowToolTip;
            iconItems[i].onReleaseIcon = HideToolTip;
        }

        HideToolTip();
    }

    public void OnDisable()
    {
        HideToolTip();
    }

    public void Apply()
    {
        ApplySkillPoint();

        ApplyBuffIcon();
    }

    private void ApplySkillPoint()
    {
        if (myTeam == null)
        {
            return;
        }

        UIUtil.SetLabel(label_Title, 929719);
        UIUtil.SetLabel(label_Value, Manage.Utility.GetStringFormat(929538, myTeam.sSkillMgr.skillPoint));
    }

    /// <summary>
    /// Hides every slot, then fills slots in order with my team's skills and after them the
    /// opponent's, sharing one slot counter. A skill is shown only if its state is Action or
    /// Active, IsAdjustTeam accepts it for my team type, and isOnlyMine is false. For example, with
    /// 4 slots, 3 qualifying own skills and 2 qualifying opponent skills, the first opponent skill
    /// visited takes slot 4 and the other is dropped.
    /// </summary>
    private void ApplyBuffIcon()
    {
        SetActiveIcons(false);

        Match.StaffSkillManager staffMgr = gameMgr.myTeam.sSkillMgr;

        int count = 0;

        for (int i = 0; i < staffMgr.lstSkills.Count; i++)
        {
            // Indexing from the end visits the list from its last entry to its first.
            Match.StaffSkillInfo skillInfo = ((i < staffMgr.lstSkills.Count) ? staffMgr.lstSkills[staffMgr.lstSkills.Count - 1 - i] : null);

            if (skillInfo == null)
            {
                continue;
            }

            if (skillInfo.state != Match.StaffSkillState.Action &&
                skillInfo.state != Match.StaffSkillState.Active)
            {
                continue;
            }

            bool isOnlyMine = false;
            bool isMineSkill = false;

            if (skillInfo.IsAdjustTeam(gameMgr.myTeamType, out isMineSkill, out isOnlyMine) == false)
            {
                continue;
            }

            if (isOnlyMine == true)
            {
                continue;
            }

            GameBuffIconItem iconItem = ((count < iconItems.Length) ? iconItems[count] : null);

            if (iconItem == null)
            {
                // Once the slots run out, the loop stops.
                break;
            }

            iconItem.SetActive(true);
            iconItem.Apply(skillInfo.data.uniqueID, isMineSkill);

            count++;
        }

        // The counter is not reset, so the opponent's skills continue into whatever slots remain.
        staffMgr = gameMgr.opTeam.sSkillMgr;

        for (int i = 0; i < staffMgr.lstSkills.Count; i++)
        {
            Match.StaffSkillInfo skillInfo = ((i < staffMgr.lstSkills.Count) ? staffMgr.lstSkills[staffMgr.lstSkills.Count - 1 - i] : null);

            if (skillInfo == null)
            {
                continue;
            }

            if (skillInfo.state != Match.StaffSkillState.Action &&
                skillInfo.state != Match.StaffSkillState.Active)
            {
                continue;
            }

            bool isOnlyMine = false;
            bool isMineSkill = false;

            if (skillInfo.IsAdjustTeam(gameMgr.myTeamType, out isMineSkill, out isOnlyMine) == false)
            {
                continue;
            }

            if (isOnlyMine == true)
            {
                continue;
            }

            GameBuffIconItem iconItem = ((count < iconItems.Length) ? iconItems[count] : null);

            if (iconItem == null)
            {
                // Stops here too once every slot is taken.
                break;
            }

            iconItem.SetActive(true);
            iconItem.Apply(skillInfo.data.uniqueID, isMineSkill);

            count++;
        }

        // Repositions the grid after the slot visibility changes so the layout matches the active
        // icons.
        grid.Reposition();
    }

    private void SetActiveIcons(bool bActive)
    {
        for (int i = 0; i < iconItems.Length; i++)
        {
            iconItems[i].SetActive(bActive);
        }
    }

    /// <summary>
    /// Fills the skill panel, then looks the skill up in my team's manager and falls back to the
    /// opponent's. A forced skill shows a fixed text. Otherwise the remaining duration is formatted
    /// with a unit string chosen by activeTimeType, and any other type keeps the default ID 910145.
    /// If neither manager has the skill, the remain label keeps its previous text, but the tooltip
    /// still opens.
    /// </summary>
    private void ShowToolTip(int skillID)
    {
        if (unit_StaffSkillUI != null)
        {
            unit_StaffSkillUI.Apply(skillID);
        }

        if (label_Remain != null)
        {
            Match.StaffSkillManager staffMgr = gameMgr.myTeam.sSkillMgr;

            Match.StaffSkillInfo skillInfo = staffMgr.Get(skillID);

            if (skillInfo == null)
            {
                staffMgr = gameMgr.opTeam.sSkillMgr;

                skillInfo = staffMgr.Get(skillID);
            }

            int remain = 0;

            if (skillInfo != null)
            {
                remain = skillInfo.remainDuration;

                if (skillInfo.data.isForceSkill == true)
                {
                    UIUtil.SetLabel(label_Remain, Manage.Utility.GetString(910153));
                }
                else
                {
                    int unitName = 910145;

                    switch (skillInfo.data.activeTimeType)
                    {
                        case StaffSkiilApplyCase.Inning:
                            unitName = 910143;
                            break;
                        case StaffSkiilApplyCase.Batting:
                            unitName = 910144;
                            break;
                        case StaffSkiilApplyCase.Ball:
                            unitName = 910145;
                            break;
                    }

                    UIUtil.SetLabel(label_Remain, Manage.Utility.GetStringFormat(910142, remain, Manage.Utility.GetString(unitName)));
                }
            }
        }

        UIUtil.SetActive(group_Tooltip, true);
    }

    private void HideToolTip()
    {
        UIUtil.SetActive(group_Tooltip, false);
    }

    #endregion
    #region Method Interface
    /// <summary>
    /// Does the same redraw as Apply, so it can be driven by an event with arguments that are
    /// ignored.
    /// </summary>
    public void OnRefreshIcon(object[] args)
    {
        ApplySkillPoint();

        ApplyBuffIcon();
    }

    public void OnEnter(Match.StateType state)
    {
        SetActive(state);

        if (isActive == false)
        {
            return;
        }

        Apply();
    }

    public void OnUpdate(Match.StateType state)
    {
    }

    public void OnExit(Match.StateType state)
    {
    }

    /// <summary>
    /// In AI games the panel shows through the admission, pitch, throw, hit, hold, control and
    /// player-change states, and TurnEnd keeps whatever visibility it already had. In other games,
    /// pitch and throw states show it unless the current module is NetworkAI, and Hit, Hold,
    /// Control and ControlEnd show it only outside network games. Any state not listed hides it.
    /// </summary>
    public void SetActive(Match.StateType state)
    {
        bool show = false;

        if (gameMgr.isAIGame == true)
        {
            switch (state)
            {
                case Match.StateType.PitcherAdmission:
                case Match.StateType.BatterAdmission:
                case Match.StateType.PitchAndSteal:
                case Match.StateType.ThrowWait:
                case Match.StateType.ThrowStart:
                case Match.StateType.Throw:
                case Match.StateType.Hit:
                case Match.StateType.ThrowEnd:
                case Match.StateType.Hold:
                case Match.StateType.Control:
                case Match.StateType.ControlEnd:
                case Match.StateType.ChangePlayer:
                    show = true;
                    break;
                case Match.StateType.TurnEnd:
                    show = isActive;
                    break;
            }
        }
        else
        {
            switch (state)
            {
                case Match.StateType.PitchAndSteal:
                case Match.StateType.ThrowWait:
                case Match.StateType.ThrowStart:
                case Match.StateType.Throw:
                    show = (currModule != PlayModuleType.NetworkAI) ? true : false;
                    break;
                case Match.StateType.Hit:
                case Match.StateType.Hold:
                case Match.StateType.Control:
                case Match.StateType.ControlEnd:
                    show = !gameMgr.isNetworkGame;
                    break;
            }
        }

        base.SetActive(show);
    }

    #endregion
}
