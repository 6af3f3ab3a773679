/*
 * The detail pane for a selected stadium. It shows either the stadium info block (team, stadium
 * name, description, image, participant count and winning club) or an empty placeholder. Apply
 * shows the placeholder with its description text. Refresh fills the info block from an Occupy,
 * taking the occupied club as the winner, and switches visibility to the info block.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class ClubOccupyStadiumUI : UIBase
{
    public StadiumInfoUI     uiStadiumInfo;     // 구장 정보

    public StadiumEmptyUI    uiEmpty;

    public ClubOccupyFieldIconUI[]    uiFields;         // 구장 점령 정보

    #region Public

    public override void     Init()
    {
        base.Init();
    }
    //------------------------------------------------------------------------------------
    public override void Clear()
    {
        base.Clear();
    }

    public void Apply()
    {
        // SetEmpty hides the info widgets, including the club name. OnSelectOccupy(false) then
        // sets the visibility of both blocks.
        SetEmpty();
        OnSelectOccupy(false);
        
    }
    //------------------------------------------------------------------------------------
    public void Refresh(Club.Occupy occupy, Club.OccupyState state)
    {
        // SetStadiumInfo turns the club name back on before applying, and OnSelectOccupy(true)
        // then hides the placeholder.
        SetStadiumInfo(occupy);
        OnSelectOccupy(true);
    }
    #endregion
    #region Private

    private void    SetStadiumInfo(Club.Occupy occupy)
    {
        if(null != uiStadiumInfo)
        {
            uiStadiumInfo.SetActiveClubName(true);
            // The occupied club's base info is passed as the winner shown in the info block.
            uiStadiumInfo.Apply(occupy.stadiumInfo, occupy.occupiedClub.clubBase);
        }

        
    }
    //------------------------------------------------------------------------------------
    //점령 구장 정보가 없을 때
    private void SetEmpty()
    {
        if (null != this.uiEmpty)
        {
            this.uiEmpty.Apply();
        }

        if (null != this.uiStadiumInfo)
        {
            this.uiStadiumInfo.SetActive(false);
            this.uiStadiumInfo.SetActiveClubName(false);
        }
    }
    //------------------------------------------------------------------------------------
    private void SetField(List<Club.OccupyField> fields, Club.OccupyState state)
    {
        // Fills icons slot by slot and stops at the first unassigned slot. Slots past the end of
        // fields get null, meaning empty. A null entry inside fields leaves that slot unchanged.
        // With 4 slots and 2 fields, for example, slots 2 and 3 get Apply(null, state).
        for (int i=0; i < this.uiFields.Length; ++i)
        {
            if (null == this.uiFields[i])
            {
                break;
            }

            if (fields.Count <= i)
            {
                //empty
                this.uiFields[i].Apply(null, state);
                
            }
            else
            {
                if (null == fields[i])
                {
                    continue;
                }

                this.uiFields[i].Apply(fields[i], state);
            }
        }
    }
    //------------------------------------------------------------------------------------
    private void OnSelectOccupy(bool isSel)
    {
        // Unlike SetEmpty, this has no null checks, so both uiStadiumInfo and uiEmpty must be
        // assigned.
        this.uiStadiumInfo.SetActive(isSel);
        this.uiEmpty.SetActive(!isSel);
    }
    #endregion

    //------------------------------------------------------------------------------------
    [Serializable]
    public class StadiumInfoUI
    {
        public UILabel          label_Team;         // 승리 팀
        public UILabel          label_StadiumDesc;  // 구장 설명
        public UILabel          label_Stadium;      // 구장 명칭
        public UITexture        texture_Stadium;    // 구장 이미지
        public UITexture        texture_Team;       // 팀 로고
        public UILabel          label_ClubCount;    // 현재 해당 구장 참여 인원
        public UILabel          label_Title;        // 승리 팀 or 연속승리 팀 타이틀 텍스트

        public Unit.ClubBaseUI  uiClubBase;         // 클럽명
        public GameObject goClubName; // 클럽명

        //------------------------------------------------------------------------------------
        public void Apply(ClubOccupyInfoData info, Club.ClubBase clubBase)
        {
            // Everything is hidden first, so a null info leaves the block hidden rather than
            // showing old content.
            SetActive(false);

            if (null != info)
            {
                SetActive(true);
                SetWinner(clubBase);
                SetTeam(info);
                SetStadium(info);
                // info.uID is the key looked up in the occupation manager to find the live join
                // count.
                SetClubCount(info.uID);
            }
        }
        //------------------------------------------------------------------------------------
        private void SetWinner(Club.ClubBase clubBase)
        {
            if (null != clubBase)
            {
                // A clubKey of zero or less means there is no winning club. The club widget
                // shows the "no winner" text in place of a club name.
                if(0 < clubBase.clubKey)
                {
                    UIUtil.SetActive(uiClubBase, true);
                    // Both branches activate the club widget and set the same 970677 title. Only
                    // the club content differs.
                    UIUtil.SetLabel(label_Title, 970677);
                    uiClubBase.Apply(clubBase);
                }
                else
                {
                    UIUtil.SetActive(uiClubBase, true);
                    UIUtil.SetLabel(label_Title, 970677);
                    uiClubBase.SetClubName(Manage.Utility.GetString(970856));// no winner
                }
            }
        }
        
        //------------------------------------------------------------------------------------
        private void SetTeam(ClubOccupyInfoData info)
        {
            int teamID = Manage.Utility.GetTeamIDFromTeamNO(info.teamID);
            TeamListData teamlist = Manage.Utility.GetTeamListData(teamID);

            if (null == teamlist)
            {
                return;
            }
            // The label color comes from the team list's teamNo, cast to a byte.
            UnityEngine.Color color = Manage.Utility.GetTeamColor((byte)(teamlist.teamNo));

            UIUtil.SetLabel(label_Stadium, Manage.Utility.GetString(info.stadiumNameID));

            // The team name is looked up from info.teamID, cast to a byte, in full Korean form,
            // and drawn in the team color.
            UIUtil.SetLabel(label_Team, Manage.Utility.GetTeamName((byte)info.teamID, UnitEnum.Language.Korean, UnitEnum.Length.Full), color);
            UIUtil.SetTexture(texture_Team, Manage.Utility.GetTeamEmblemTexture(teamlist.teamEmblem));
        }
        //------------------------------------------------------------------------------------
        private void SetStadium(ClubOccupyInfoData info)
        {
            UIUtil.SetTexture(texture_Stadium, Club.Utility.GetStadiumTexture(info.stadiumResc));
            UIUtil.SetLabel(label_StadiumDesc, info.stadiumDescID);
        }
        //------------------------------------------------------------------------------------
        private void SetClubCount(int stadiumID)
        {
            var occupy = Singleton<ClubManager>.Inst.occupyMgr.At(stadiumID);

            if(null != occupy)
            {
                // The join count is formatted with GetMoneyText before being placed into the
                // 970772 string.
                UIUtil.SetLabel(label_ClubCount, Manage.Utility.GetStringFormat(970772, Manage.Utility.GetMoneyText(occupy.joinCount)));
            }
        }
        //------------------------------------------------------------------------------------
        public void SetActiveClubName(bool isActive)
        {
            // SetActive below does not touch the club name widgets. They are switched only here.
            UIUtil.SetActive(goClubName, isActive);
            UIUtil.SetActive(uiClubBase, isActive);
        }
        //------------------------------------------------------------------------------------
        public void SetActive(bool isActive)
        {
            UIUtil.SetActive(label_Team        ,   isActive);
            UIUtil.SetActive(label_Stadium,    isActive);
            UIUtil.SetActive(texture_Stadium   ,   isActive);
            UIUtil.SetActive(texture_Team      ,   isActive);
            UIUtil.SetActive(label_ClubCount   ,   isActive);
            UIUtil.SetActive(label_StadiumDesc,    isActive);
        }
        //------------------------------------------------------------------------------------
    }

    [Serializable]
    public class StadiumEmptyUI
    {
        public UILabel          label_Desc;         // 비어있습니다. 설명
        public UITexture        texture_Mark;       // 구장 빈공간 이미지

        //------------------------------------------------------------------------------------
        public void Apply()
        {
            UIUtil.SetLabel(label_Desc, 970902);
        }
        //------------------------------------------------------------------------------------
        public void SetActive(bool isActive)
        {
            UIUtil.SetActive(label_Desc        , isActive);
            UIUtil.SetActive(texture_Mark      , isActive);
        }
    }
}
