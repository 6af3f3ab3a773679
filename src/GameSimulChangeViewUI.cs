/*
 * Shows a substitution screen with a title, the affected team's info, and an out/in pair of player
 * cards built from the first entry of that team's changeList. Apply checks the defence team first,
 * so when both teams have pending changes only the defence change is displayed. OnEnter shows the
 * view only in the ChangePlayer state and refreshes it only when it ends up active.
 */
using UnityEngine;

public class GameSimulChangeViewUI : UIBase , Match.IGameStateUI {

    [SerializeField]
    UILabel label_Title = null;

    [SerializeField]
    Unit.TeamInfoUI unit_TeamInfo = null;

    [SerializeField]
    GameSimulCardItem item_OutPlayer = null;

    [SerializeField]
    GameSimulCardItem item_InPlayer = null;

    [SerializeField]
    Unit.StringUIs unit_Strings = new Unit.StringUIs(3);


    Match.GameManager gameMgr {
        get { return Match.Instance.gameMgr; }
    }

    Match.Team defenceTeam {
        get { return gameMgr.defenseTeam; }
    }

    Match.Team offenceTeam {
        get { return gameMgr.attackTeam; }
    }


    /// <summary>
    /// UI갱신.
    /// </summary>
    public void Apply() {

        // Both teams are read through gameMgr at call time. If neither change list has entries,
        // nothing is updated and the previous contents stay on screen.
        if(null != defenceTeam.changeList &&
           0 < defenceTeam.changeList.Count ) {
            ApplyForDefence();
        }
        else if(null != offenceTeam.changeList &&
                0 < offenceTeam.changeList.Count ) {
            ApplyForOffence();
        }

    }

    /// <summary>
    /// 수비팀 선수교체 UI 갱신.
    /// </summary>
    void ApplyForDefence() {
        if(null == defenceTeam.changeList || defenceTeam.changeList.Count <= 0 ) return;
        // Whether the incoming player is a pitcher decides the title key and which card overload
        // is used.
        bool isPitcher = defenceTeam.changeList[0].inPlayer.isPitcher;

        if(null != label_Title ) {
            int titleKey =  isPitcher? 910077 : 910080;
            UIUtil.SetLabel(label_Title, titleKey);
        }

        if(null != unit_TeamInfo ) {
            unit_TeamInfo.Apply( defenceTeam.teamInfo , false );
            unit_TeamInfo.SetTeamSubColorFromTeamID(defenceTeam.teamInfo.teamID , 0.4f);
        }

        // For a pitcher swap each card shows its own player's pitcher position and slot. For any
        // other swap the three-argument overload is used, so the out card takes position and slot
        // from the in player and the reverse.
        if(null != item_OutPlayer ) {
            if ( isPitcher ) {
                item_OutPlayer.Apply( defenceTeam.changeList[ 0 ].outPlayer , isPitcher );            
            } else {
                item_OutPlayer.Apply( defenceTeam.changeList[ 0 ].outPlayer , 
                                      defenceTeam.changeList[ 0 ].inPlayer , 
                                      isPitcher );            
            }
        }

        if(null != item_InPlayer ) {
            if ( isPitcher ) {
                item_InPlayer.Apply( defenceTeam.changeList[0].inPlayer , isPitcher );                        
            } else {
                item_InPlayer.Apply( 
                    defenceTeam.changeList[0].inPlayer , 
                    defenceTeam.changeList[0].outPlayer , 
                    isPitcher );
            }
        }
    }

    /// <summary>
    /// 공격팀 선수교체 UI 갱신.
    /// </summary>
    void ApplyForOffence() {
        if(null == offenceTeam.changeList || offenceTeam.changeList.Count <= 0 ) return;

        if(null != label_Title ) {
            // The title key depends on whether the incoming player is a batter. Both cards use the
            // three-argument overload with bPitcher false, so each shows the other player's batter
            // position and slot.
            int titleKey = offenceTeam.changeList[0].inPlayer.isBatter? 910078 : 910080;
            UIUtil.SetLabel(label_Title, titleKey);
        }

        if(null != unit_TeamInfo ) {
            unit_TeamInfo.Apply( offenceTeam.teamInfo , false );
            unit_TeamInfo.SetTeamSubColorFromTeamID(offenceTeam.teamInfo.teamID , 0.4f);
        }

        if(null != item_OutPlayer ) {
            item_OutPlayer.Apply(
                offenceTeam.changeList[0].outPlayer , 
                offenceTeam.changeList[0].inPlayer , 
                false );
        }

        if(null != item_InPlayer ) {
            item_InPlayer.Apply(
                offenceTeam.changeList[0].inPlayer , 
                offenceTeam.changeList[0].outPlayer , 
                false );
        }        
    }






    void SetStrings() {
        Unit.StringUIs.SetLabel(unit_Strings,  0 , 910016);
        Unit.StringUIs.SetLabel(unit_Strings,  1 , 910017);
        Unit.StringUIs.SetLabel(unit_Strings,  2 , 910081);
    }



    public void OnEnter(Match.StateType state ) {
        SetActive( state );
        if(false == isActive ) return;

        Apply();
    }


    public void OnUpdate(Match.StateType state ) {
        
    }


    public void OnExit(Match.StateType state ) {

    }

    /// <summary>
    /// 상태에 맞춰 Active설정.
    /// </summary>
    /// <param name="state"></param>
    public void SetActive(Match.StateType state ) {
        // Only ChangePlayer activates this view; every other state hides it.
        bool bActive = false;

        switch(state) {
            case Match.StateType.ChangePlayer: bActive = true; break;
        }

        SetActive( bActive );
    }
}
