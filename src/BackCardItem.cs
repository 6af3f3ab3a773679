/*
 * Renders the back face of a player card: position or pitch ranks, seven stat slots, skill,
 * background, lock and training icons, a selection highlight and a limit-break animation. Each
 * Apply overload lets the base class store the player in playerBase, then SetCardUI fills every
 * widget, and the card is reset to unselected with its condition hidden. Adjust re-runs only
 * SetCardUI, and only when the base class accepts a player with the same identity. The player's
 * isPitcher flag decides which rank panels are shown and which stat list is used. The batter
 * position rank and pitch rank panels are created from prefabs on first use and cached in fields.
 */
using UnityEngine;

/// <summary>
/// Unity adds a Unit.PlayerBaseUI component to this GameObject when BackCardItem is added, if one
/// is not already there.
/// </summary>
[RequireComponent(typeof(Unit.PlayerBaseUI))]
public class BackCardItem : PlayerCardUI
{
    [SerializeField] private UISprite sprite_CardBG = null;
    [SerializeField] private UISprite sprite_Training = null;
    [SerializeField] private UISprite sprite_Lock = null;
    [SerializeField] private UISprite sprite_SelectBG = null;

    [SerializeField] private GameObject goSkillActiveGroup = null;
    [SerializeField] private GameObject goSkillNullGroup = null;


    [SerializeField] private UILabel label_SkillName = null;
    [SerializeField] private UISprite sprite_SkillGrade = null;
    [SerializeField] private UILabel label_SkillGrade = null;

    [SerializeField] private GameObject goRootBatterPosRank = null;
    /// <summary>
    /// Unlike the batter rank and pitch rank panels, this panel is assigned in the inspector, so
    /// the code only shows, hides or fills it and never creates it.
    /// </summary>
    [SerializeField] private Unit.PlayerPositionRankUI uiPitcherPositionRank = null;

    [SerializeField] private GameObject goRootPitchRank = null;

    [SerializeField] private Unit.PlayerStatUI uiPlayerStat = null;

    [SerializeField] private UIGrid grid_RightGroup = null;

    [Header("LimitBreak")]
    [SerializeField] private Animation[] ani_State = null;
    [SerializeField] private UIWidget widget_LimitBreak    = null;
    [SerializeField] private UIWidget widget_BottomGroup  = null;


    /// <summary>
    /// Null until the first SetBatterPositionRank call, which loads it from a prefab under
    /// goRootBatterPosRank; later calls reuse it.
    /// </summary>
    private Unit.PlayerPositionRankUI uiBatterPositionRank = null;

    /// <summary>
    /// Loaded lazily under goRootPitchRank by the first SetPitchRank call and reused afterwards.
    /// </summary>
    private Unit.PlayerPitchRankUI uiPitchRank = null;

    /// <summary>
    /// Set only by SetSelected; it holds None whenever the card is not selected, which is what
    /// isSelected tests.
    /// </summary>
    public Card.SelectType selectType { get; private set; }

    public bool isSelected { get { return Card.SelectType.None != selectType; } }
    public bool isPress { get; private set; }
    /// <summary>
    /// Searched for among the children on every access rather than cached, and Apply plus SetCardUI
    /// read it several times per refresh.
    /// </summary>
    public Unit.PlayerBaseUI unit_PlayerBase { get { return GameObjectUtil.FindChildInComponent<Unit.PlayerBaseUI>(transform); } }

    public override void Init()
    {
        base.Init();
    }

    public override void Clear()
    {
        base.Clear();
    }

    public override void Apply(PlayerBase player)
    {
        // base.Apply stores the player in playerBase, which the calls below read; for a null
        // player it stores null, and the early return then leaves the widgets unchanged.
        base.Apply(player);

        if (null == player)
        {
            Debug.LogError("PlayerBase Null : " + player);
            return;
        }
        SetCardUI(player);
        SetNameOption(playerBase);
        // A fresh card starts unselected, with the Dest highlight colour prepared for its next
        // selection.
        SetSelected(false, Card.SelectType.Dest);
        SetConditionActive(false);
        SetLimitBreak(playerBase.breakValue, playerBase.breakTeamName);
    }

    /// <summary>
    /// On success only the widgets from SetCardUI are refreshed; the name option, selection and
    /// limit-break state stay as they were.
    /// </summary>
    public override bool Adjust(PlayerBase player)
    {
        if (base.Adjust(player))
        {
            SetCardUI(player);
            return true;
        }
        else
            return false;
    }

    /// <summary>
    /// Same flow as the PlayerBase overload, but the stats come from the match player and the
    /// overall shown is its realOverall.
    /// </summary>
    public override void Apply(Match.Player player)
    {
        base.Apply(player);

        if (null == player)
        {
            Debug.LogError("Player Null : " + player);
            return;
        }
        SetCardUI(player);
        SetNameOption(playerBase);
        SetPlayerStat(player);
        SetOverall(player.realOverall);
        SetSelected(false, Card.SelectType.Dest);
        SetConditionActive(false);
        SetLimitBreak(playerBase.breakValue, playerBase.breakTeamName);
    }

    public override bool Adjust(Match.Player player)
    {
        if (base.Adjust(player))
        {
            SetCardUI(player);
            return true;
        }
        else
            return false;
    }

    /// <summary>
    /// Rank panels are toggled before Reposition so the right-hand grid is laid out against the
    /// final set of shown panels, and the icon atlas pass runs after all widgets are set.
    /// </summary>
    public void SetCardUI(PlayerBase player)
    {
        SetPlayerBaseUI(player);
        SetBatterPositionRank(player);
        SetPitcherPositionRank(player);
        SetPitchRank(player);
        SetPlayerStat(player);
        SetSkillInfo(player);
        SetCardBG(player);
        SetLockActive(player.isLock);
        SetTrainingActive(player.isTraining);
        Reposition();
        Card.Utility.AllSetPlayerCardIconAtlas(gameObject);
    }

    public void SetCardUI(Match.Player player)
    {
        // Most parts use the wrapped playerBase; the rank, pitch and stat panels get the
        // Match.Player itself, and the overall is taken from realOverall last.
        SetPlayerBaseUI(player.playerBase);
        SetBatterPositionRank(player);
        SetPitcherPositionRank(player);
        SetPitchRank(player);
        SetPlayerStat(player);
        SetSkillInfo(player.playerBase);
        SetCardBG(player.playerBase);
        SetLockActive(player.playerBase.isLock);
        SetTrainingActive(player.playerBase.isTraining);
        Reposition();
        Card.Utility.AllSetPlayerCardIconAtlas(gameObject);
        SetOverall(player.realOverall);
    }

    private void Reposition()
    {
        // Cards without a right-hand grid assigned skip the layout step.
        if (null != grid_RightGroup)
        {
            grid_RightGroup.Reposition();
        }
    }

    public void SetNameOption(PlayerBase player)
    {
        // The card kind is looked up in the kind table; an unknown kind leaves the name option as
        // it was.
        PlayerDefineKindData cardKindData = PlayerDefineKindTBL.GetKindData(player.cardKind);
        if (null != cardKindData)
        {
            unit_PlayerBase.SetNameOption(cardKindData.backLabel);
        }
    }

    public override void SetSelected(bool isActive, Card.SelectType type = Card.SelectType.Dest)
    {
        // Example: SetSelected(true, Src) shows the highlight in Color_13 and stores Src;
        // SetSelected(false, Src) hides it and stores None, though the colour is still switched by
        // type.
        base.SetSelected(isActive, type);

        UIUtil.SetActive(sprite_SelectBG, isActive);
        selectType = isActive ? type : Card.SelectType.None;
        switch (type)
        {
            case Card.SelectType.Src:
                UIUtil.SetColor(sprite_SelectBG, CustomColor.Color_13);
                break;
            case Card.SelectType.Dest:
            // Dest and any type other than Src share the same highlight colour.
            default:
                UIUtil.SetColor(sprite_SelectBG, CustomColor.Color_21);
                break;
        }
    }

    public override void SetLockActive(bool isActive)
    {
        base.SetLockActive(isActive);

        if (null != sprite_Lock)
        {
            // The icon name depends only on isActive, so the same sprite shows either the locked
            // or the unlocked icon.
            Card.Utility.SetCardIcon(sprite_Lock, Card.Utility.GetLockIconName(isActive, false), true);
        }
    }

    public override void SetTrainingActive(bool isActive)
    {
        base.SetTrainingActive(isActive);

        if (null != sprite_Training)
        {
            Card.Utility.SetCardIcon(sprite_Training, Card.Utility.GetTrainingIconName(isActive, false), true);
        }
    }

    public override void SetConditionActive(bool isActive)
    {
        unit_PlayerBase.SetActiveCondition(isActive);
    }

    public override void SetOverall(int overall)
    {
        if (null != unit_PlayerBase)
        {
            unit_PlayerBase.SetPlayerOverall(overall);
        }
    }

    /// <summary>
    /// Re-applies the limit-break display from the stored player; before any Apply, or after a null
    /// Apply, it does nothing.
    /// </summary>
    public override void SetLimitBreak()
    {
        if (playerBase == null)
            return;

        SetLimitBreak(playerBase.breakValue, playerBase.breakTeamName);
    }

    public void SetPlayerBaseUI(PlayerBase player)
    {
        if (null != unit_PlayerBase)
        {
            // The main position is set after Apply on the same shared PlayerBaseUI.
            unit_PlayerBase.Apply(player);
            unit_PlayerBase.SetPlayerPosition(player.mainPosition);
        }
    }

    private void SetBatterPositionRank(PlayerBase player)
    {
        if (null == uiBatterPositionRank)
        {
            uiBatterPositionRank = UIUtil.GetPrefab<Unit.PlayerPositionRankUI>(goRootBatterPosRank, new UIResc("Frame/BatterPosRankFrameUI"));
        }

        // Batter ranks appear only for non-pitchers; for pitchers the pitcher position rank and
        // pitch rank panels are shown instead.
        UIUtil.SetActive(uiBatterPositionRank, !player.isPitcher);
        if (null != uiBatterPositionRank && !player.isPitcher)
        {
            uiBatterPositionRank.Apply(player);
        }
    }

    private void SetBatterPositionRank(Match.Player player)
    {
        if (null == uiBatterPositionRank)
        {
            uiBatterPositionRank = UIUtil.GetPrefab<Unit.PlayerPositionRankUI>(goRootBatterPosRank, new UIResc("Frame/BatterPosRankFrameUI"));
        }

        UIUtil.SetActive(uiBatterPositionRank, !player.isPitcher);
        if (null != uiBatterPositionRank && !player.isPitcher)
        {
            uiBatterPositionRank.Apply(player.playerBase);
        }
    }

    private void SetPitcherPositionRank(PlayerBase player)
    {
        // Shown and filled only for pitchers, the reverse of the batter rank panel.
        UIUtil.SetActive(uiPitcherPositionRank, player.isPitcher);

        if (null != uiPitcherPositionRank && player.isPitcher)
        {
            uiPitcherPositionRank.Apply(player);
        }
    }

    private void SetPitcherPositionRank(Match.Player player)
    {
        UIUtil.SetActive(uiPitcherPositionRank, player.isPitcher);

        if (null != uiPitcherPositionRank && player.isPitcher)
        {
            uiPitcherPositionRank.Apply(player.playerBase);
        }
    }

    private void SetPitchRank(PlayerBase player)
    {
        if (null == uiPitchRank)
        {
            uiPitchRank = UIUtil.GetPrefab<Unit.PlayerPitchRankUI>(goRootPitchRank, new UIResc("Frame/PitchRankFrameUI"));
        }

        // Shown and filled only for pitchers; on a batter's card it is hidden but keeps its last
        // contents.
        UIUtil.SetActive(uiPitchRank, player.isPitcher);
        if (null != uiPitchRank && player.isPitcher)
        {
            uiPitchRank.Apply(player);
        }
    }

    private void SetPitchRank(Match.Player player)
    {
        if (null == uiPitchRank)
        {
            uiPitchRank = UIUtil.GetPrefab<Unit.PlayerPitchRankUI>(goRootPitchRank, new UIResc("Frame/PitchRankFrameUI"));
        }

        UIUtil.SetActive(uiPitchRank, player.isPitcher);
        if (null != uiPitchRank && player.isPitcher)
        {
            uiPitchRank.Apply(player);
        }
    }

    private void SetPlayerStat(PlayerBase player)
    {
        // Slots 0 to 6 receive their stat types in a fixed order before Apply fills in the values,
        // so changing the order moves stats between slots.
        int idx = 0;

        if (player.isPitcher)
        {
            // Pitchers use seven pitching stats: control, stamina, movement, spirits, power,
            // recovery and speed.
            uiPlayerStat.SetType(idx++, UnitEnum.PlayerStat.P_Control);
            uiPlayerStat.SetType(idx++, UnitEnum.PlayerStat.P_Stamina);
            uiPlayerStat.SetType(idx++, UnitEnum.PlayerStat.P_Movement);
            uiPlayerStat.SetType(idx++, UnitEnum.PlayerStat.P_Spirits);
            uiPlayerStat.SetType(idx++, UnitEnum.PlayerStat.P_Power);
            uiPlayerStat.SetType(idx++, UnitEnum.PlayerStat.P_Recovery);
            uiPlayerStat.SetType(idx++, UnitEnum.PlayerStat.P_Speed);
        }
        else
        {
            // Batters use seven batting stats, with left contact in slot 0 and eye in slot 6.
            uiPlayerStat.SetType(idx++, UnitEnum.PlayerStat.B_LContact);
            uiPlayerStat.SetType(idx++, UnitEnum.PlayerStat.B_Speed);
            uiPlayerStat.SetType(idx++, UnitEnum.PlayerStat.B_RContact);
            uiPlayerStat.SetType(idx++, UnitEnum.PlayerStat.B_Defense);
            uiPlayerStat.SetType(idx++, UnitEnum.PlayerStat.B_Power);
            uiPlayerStat.SetType(idx++, UnitEnum.PlayerStat.B_Throw);
            uiPlayerStat.SetType(idx++, UnitEnum.PlayerStat.B_Eye);
        }
        // Apply runs after all seven slots have a type, so it fills values for the layout chosen
        // above.
        uiPlayerStat.Apply(player);
    }

    private void SetPlayerStat(Match.Player player)
    {
        int idx = 0;

        if (player.isPitcher)
        {
            uiPlayerStat.SetType(idx++, UnitEnum.PlayerStat.P_Control);
            uiPlayerStat.SetType(idx++, UnitEnum.PlayerStat.P_Stamina);
            uiPlayerStat.SetType(idx++, UnitEnum.PlayerStat.P_Movement);
            uiPlayerStat.SetType(idx++, UnitEnum.PlayerStat.P_Spirits);
            uiPlayerStat.SetType(idx++, UnitEnum.PlayerStat.P_Power);
            uiPlayerStat.SetType(idx++, UnitEnum.PlayerStat.P_Recovery);
            uiPlayerStat.SetType(idx++, UnitEnum.PlayerStat.P_Speed);
        }
        else
        {
            uiPlayerStat.SetType(idx++, UnitEnum.PlayerStat.B_LContact);
            uiPlayerStat.SetType(idx++, UnitEnum.PlayerStat.B_Speed);
            uiPlayerStat.SetType(idx++, UnitEnum.PlayerStat.B_RContact);
            uiPlayerStat.SetType(idx++, UnitEnum.PlayerStat.B_Defense);
            uiPlayerStat.SetType(idx++, UnitEnum.PlayerStat.B_Power);
            uiPlayerStat.SetType(idx++, UnitEnum.PlayerStat.B_Throw);
            uiPlayerStat.SetType(idx++, UnitEnum.PlayerStat.B_Eye);
        }
        uiPlayerStat.Apply(player);
    }

    private UISprite SetCardBG(PlayerBase player)
    {
        // Picks the back background from the player and sets it on sprite_CardBG; SetCardUI does
        // not use the returned sprite.
        return Card.Utility.SetCardBackBG(sprite_CardBG, Card.Utility.GetBackBG(player), true);
    }


    private void SetSkillInfo(PlayerBase player)
    {
        // SetDefalut.
        UIUtil.SetLabel(label_SkillName, "-");
        UIUtil.SetLabel(label_SkillGrade, "-");
        UIUtil.SetSprite(sprite_SkillGrade, "-");
        UIUtil.SetActive(goSkillActiveGroup, false);
        UIUtil.SetActive(goSkillNullGroup, false);

        
        // SET
        SkillData skillData = null;
        // Three outcomes: a positive UID found in the table shows the active group with name and
        // grade; a positive UID not in the table leaves both groups hidden with dashes; a UID of
        // zero or less shows the null group.
        if(0 < player.skillUID)
        {
            skillData = SkillListTBL.GetData(player.skillUID);
            if(null != skillData)
            {
                UIUtil.SetActive(goSkillActiveGroup, true);
                if(null != label_SkillName)
                {
                    UIUtil.SetLabel(label_SkillName, Manage.Utility.GetString(skillData.nameID));
                }

                // A grade missing from the grade table keeps the "-" grade label and sprite, while
                // the skill name is still shown.
                SkillGradeData gradeData = SkillGradeTBL.GetData(skillData.skillGrade);
                if(null != gradeData)
                {
                    UIUtil.SetLabel(label_SkillGrade, gradeData.gradeName);
                    UIUtil.SetSprite(sprite_SkillGrade, gradeData.gradeIcon);
                }
            }
        }
        else
        {
            UIUtil.SetActive(goSkillNullGroup, true);
        }

    }

    public void SetLimitBreak(int breakVal, string teamName)
    {
        // Every state animation is rewound to its start before deciding, so a replay always begins
        // from the first frame.
        ResetLimitBreakAnimation();

        // Example: breakVal 0 makes isPlay false, so the limit-break widget gets alpha 0 and the
        // bottom group alpha 1; breakVal 2 with a team name set plays the animations instead.
        bool isPlay = (0 < breakVal && string.Empty != teamName) ? true : false;
        if (isPlay == false)
        {
            if (null != widget_LimitBreak)
                widget_LimitBreak.alpha = 0;

            if (null != widget_BottomGroup)
                widget_BottomGroup.alpha = 1;
            
            return;
        }
        // Every animation in ani_State is played from its start; the two widgets' alpha values are
        // left to the animations.
        foreach(Animation ani in ani_State)
        {
            ani.Play();
        }
    }

    private void ResetLimitBreakAnimation()
    {
        // Play enables the default clip's state so that Rewind and Sample write its first-frame
        // pose to the objects; the time is then pinned to 0 and the animation stopped.
        foreach(Animation ani in ani_State)
        {
            ani.Play();
            ani.Rewind();
            ani.Sample();
            ani[ani.clip.name].time = 0;
            ani.Stop();
        }
    }

    public void OnCardClick()
    {
        // Both callbacks may fire on one click: onClick receives playerID and onClickUID receives
        // uniqueID, and either is 0 when no player is stored.
        if (null != onClick)
        {
            onClick(playerID);
        }

        if (null != onClickUID)
        {
            onClickUID(uniqueID);
        }
    }

    public void OnLongPress()
    {
        // isPress is set before the press callback runs, so handlers read the new state.
        isPress = true;
        if (null != onPressEvent) { onPressEvent(uniqueID); }
        // Re-applies the current selection unchanged; when unselected, selectType is None, which
        // takes the default branch and stays None.
        SetSelected(isSelected, selectType);
    }

    public void OnLongPressRelease()
    {
        isPress = false;
        if (null != onReleaseEvent) { onReleaseEvent(uniqueID); }
        SetSelected(isSelected, selectType);
    }
    /// <summary>
    /// Used to flip faces; on showing, the limit-break state is replayed from the stored player and
    /// the right-hand grid is laid out again.
    /// </summary>
    public override void OnActive(bool bActive)
    {
        SetActive(bActive);

        if (bActive)
        {
            SetLimitBreak();
            Reposition();
        }
    }
}
