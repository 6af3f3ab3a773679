/*
 * Shows a two-step result screen for a club stadium occupation reward. Open activates the UI
 * through MainUI, fills it from the reward with Apply, and only then stores the callback. Apply
 * plays a sound and fills three parts in turn: the stadium group (A), the club group (B) and the
 * description labels. OnClickStep_1 hides group A and shows group B. OnClickStep_2 removes the
 * screen and then runs the stored callback.
 */
using UnityEngine;
using Manage;
using Net;


public class EffClubOccupyResult : UIBase
{
    [Header("Group_All")]
    [SerializeField]
    private UILabel label_TurningCount;
    [SerializeField]
    private UILabel label_DescStadium;
    [SerializeField]
    private UILabel label_DescRank;
    [SerializeField]
    private UILabel label_DescTouch;

    [Header("Group_A")]
    [SerializeField]
    private GameObject goGroupA;
    [SerializeField]
    private UITexture texture_Stadium;
    [SerializeField]
    private UITexture texture_TeamLogo;
    [SerializeField]
    private UILabel label_StadiumName;

    [Header("Group_B")]
    [SerializeField]
    private GameObject goGroupB;
    [SerializeField]
    private Unit.ClubBaseUI uiClubBase;
    [SerializeField]
    private UILabel label_Rank;
    [SerializeField]
    private UILabel label_Point;
    [SerializeField]
    private UILabel label_DescNext;
    [SerializeField]
    private UITexture texture1;
    [SerializeField]
    private UITexture texture2;

    private bool isActiveEff = false;

    /// <summary>
    /// Open assigns this after Apply. OnClickStep_2 invokes it once the screen has been removed; if
    /// it is null, the click only closes the screen.
    /// </summary>
    public System.Action onClickAction = null;


    public override void Init()
    {
        base.Init();

        isActiveEff = false;
    }

    public override void Clear()
    {
        base.Clear();
    }

    public override bool Shuts()
    {
        return true;
    }


    /// <summary>
    /// The three setters do not depend on each other. Each one reads only the reward and table or
    /// manager lookups.
    /// </summary>
    public void Apply(GProtocol.OccupyReward occupyReward)
    {
        AppSound.PlayUISound(UIEffectSound.Club_ResultReward);

        SetStadium(occupyReward);
        SetClub(occupyReward);
        SetDesc(occupyReward);
    }

    private void SetStadium(GProtocol.OccupyReward occupyReward)
    {
        // If the stadium id has no table row, or its team has no list data, the method returns
        // early. The logo, stadium image and name then keep whatever they showed before; nothing
        // resets them.
        var stadiumOccupyInfo = ClubOccupyInfoTBL.GetData(occupyReward.staidumID);
        if (null == stadiumOccupyInfo)
        {
            return;
        }

        // The occupy table stores a team number, which is converted to a team id before the team
        // list lookup.
        int teamID = Manage.Utility.GetTeamIDFromTeamNO(stadiumOccupyInfo.teamID);
        var teamData = Manage.Utility.GetTeamListData(teamID);
        if (null == teamData)
        {
            return;
        }

        UIUtil.SetTexture(texture_TeamLogo, Manage.Utility.GetTeamEmblemTexture(teamData.teamLogo_Temp02));
        UIUtil.SetTexture(texture_Stadium, Club.Utility.GetStadiumTexture(stadiumOccupyInfo.uID));
        UIUtil.SetLabel(label_StadiumName, Club.Utility.GetStadiumName(stadiumOccupyInfo.uID));
    }

    private void SetClub(GProtocol.OccupyReward occupyReward)
    {
        SetClubBase(occupyReward);

        // A positive rank is passed through GetMoneyText into a format string. Zero or a negative
        // rank uses a fixed string instead. For example, clubRank 12 formats 12, while clubRank 0
        // shows the fallback text.
        string clubRank = 0 < occupyReward.clubRank ?
            Manage.Utility.GetStringFormat(970768, Manage.Utility.GetMoneyText(occupyReward.clubRank)) : Manage.Utility.GetString(970616);
        string clubPoint = Manage.Utility.GetStringFormat(970608, Manage.Utility.GetMoneyText(occupyReward.clubPoint));

        // A slash is appended after the rank text, so the rank label always ends in "/".
        UIUtil.SetLabel(label_Rank, string.Format("{0}/", clubRank));

        var colorData = ContentsColorTBL.GetColor(20);
        UIUtil.SetLabel(label_Point, clubPoint, colorData);
    }

    private void SetClubBase(GProtocol.OccupyReward occupyReward)
    {
        // If the manager has no clubBase, or uiClubBase is not assigned, nothing in this method
        // runs. That includes the two textures.
        var clubBase = Singleton<ClubManager>.Inst.clubBase;
        if (null != clubBase && null != uiClubBase)
        {
            uiClubBase.Apply(clubBase);

            // On a successful occupation, the stadium owner and consecutive win count are also
            // applied, and both textures use the "_000" icon. Otherwise those two calls are
            // skipped and both textures use the "_001" icon.
            if (occupyReward.isOccupy)
            {
                uiClubBase.SetClubStadiumOwner(occupyReward.staidumID);
                uiClubBase.SetClubOccupyWinCount(occupyReward.successive);

                Texture2D texture_Costume = Club.Utility.GetEmblemIcon("Eff_A_Club_000");
                UIUtil.SetTexture(texture1, texture_Costume);
                UIUtil.SetTexture(texture2, texture_Costume);
            }
            else
            {
                Texture2D texture_Costume = Club.Utility.GetEmblemIcon("Eff_A_Club_001");
                UIUtil.SetTexture(texture1, texture_Costume);
                UIUtil.SetTexture(texture2, texture_Costume);
            }
        }
    }

    private void SetDesc(GProtocol.OccupyReward occupyReward)
    {
        // Only the turning count comes from the reward. The other three labels are fixed string
        // ids.
        string turningCount = Manage.Utility.GetStringFormat(970779, occupyReward.turningCount);
        UIUtil.SetLabel(label_TurningCount, turningCount);
        UIUtil.SetLabel(label_DescStadium, 970782);
        UIUtil.SetLabel(label_DescRank, 970780);
        UIUtil.SetLabel(label_DescTouch, 970781);
    }

    public void OnClickStep_1()
    {
        AppSound.PlayUISound(UIEffectSound.Club_ResultReward);

        UIUtil.SetActive(goGroupA, false);
        UIUtil.SetActive(goGroupB, true);
    }

    public void OnClickStep_2()
    {
        // Close is static and removes this screen by its UI id before the callback runs.
        Close();

        if (null != onClickAction)
        {
            onClickAction();
        }
    }


    public static EffClubOccupyResult Open(GProtocol.OccupyReward occupyReward, System.Action onClickAction)
    {
        // If ActiveUI returns null, nothing is applied, the callback is not stored, and null is
        // returned to the caller.
        var ui = MainUI.ActiveUI<EffClubOccupyResult>(UI.ClubOccupyResult, new UIResc("EffectUI/EffClubOccupyResult"));
        if (null != ui)
        {
            ui.Apply(occupyReward);
            ui.onClickAction = onClickAction;
        }

        return ui;
    }

    public static void Close()
    {
        MainUI.RemoveUI(UI.ClubOccupyResult);
    }
}
