/*
 * Fills the two-sided club header of an occupation match start screen: one side for the away club
 * and one for the home club, each with its club and the party member who is playing. Init sets the
 * two header labels from string IDs. Apply then looks up each side's party member by the userCode
 * of the matching team in the match data's team manager, and passes club and member to the nested
 * Team. Apply needs the occupation manager's match info and the team manager to be filled first.
 */
using UnityEngine;
using System;
using Club;

public class ClubOccupyMatchStartBotUI : UIBase
{
    private enum UIs
    {
        AwayTeamClub,
        HomeTeamClub,
    }

    [SerializeField]
    Unit.StringUIs          unit_Strings;

    [SerializeField]
    Team                    item_AwayTeam;

    [SerializeField]
    Team                    item_HomeTeam;

    /// <summary>
    /// These three properties resolve through the ClubManager singleton on every access, so they
    /// always reflect the manager's current objects.
    /// </summary>
    public ClubManager      clubMgr             { get { return Singleton<ClubManager>.Inst; } }
    public OccupyManager    occupyMgr           { get { return clubMgr.occupyMgr; } }
    public Match.DataManager matchMgr           { get { return occupyMgr.matchDataMgr; } }


    #region Public
    public override void Init()
    {
        base.Init();

        ApplyStrings();
    }
    //------------------------------------------------------------------------------------
    public override void Clear()
    {
        base.Clear();
    }
    //------------------------------------------------------------------------------------
    public void Apply()
    {
        if (null != this.item_AwayTeam)
        {
            // The member is looked up in the away club's own party by the away team's userCode.
            // The home side below does the same with the home club and home team.
            this.item_AwayTeam.Apply(occupyMgr.matchInfo.awayClub.clubBase, occupyMgr.matchInfo.awayClub.party.At(matchMgr.teamMgr.awayTeam.userCode));
        }

        if (null != this.item_HomeTeam)
        {
            this.item_HomeTeam.Apply(occupyMgr.matchInfo.homeClub.clubBase, occupyMgr.matchInfo.homeClub.party.At(matchMgr.teamMgr.homeTeam.userCode));
        }
    }

    #endregion

    #region Private
    private void ApplyStrings()
    {
        Unit.StringUIs.SetLabel(unit_Strings, (int)UIs.AwayTeamClub, 970363);
        Unit.StringUIs.SetLabel(unit_Strings, (int)UIs.HomeTeamClub, 970364);
    }

    #endregion

    //------------------------------------------------------------------------------------
    [Serializable]
    public class Team
    {

        [SerializeField]
        Unit.ClubBaseUI          unit_ClubBase;
        [SerializeField]
        Unit.ClubMemberUI        unit_ClubMember;
        [SerializeField]
        UISprite            sprite_IsUser;

        //------------------------------------------------------------------------------------
        public void Apply(Club.ClubBase clubBase, OccupyUser userData)
        {
            // If either argument is null the whole team block is skipped, and its widgets keep
            // whatever they showed before.
            if (null == clubBase || null == userData)
            {
                return;
            }

            if (null != unit_ClubBase)
            {
                unit_ClubBase.Apply(clubBase);
            }

            if (null != unit_ClubMember)
            {
                unit_ClubMember.Apply(userData);
            }

            if (null != sprite_IsUser)
            {
                // The marker sprite is shown only for the side whose member is the local user.
                UIUtil.SetActive(sprite_IsUser, userData.isMyUser);
            }
        }
    }
}
