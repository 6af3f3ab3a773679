/*
 * Shows the inning change screen during the ChangeInning state: the inning number and half
 * markers, a team's info, and cards for the next batters in order. Init sets the static label
 * once, and OnEnter refreshes the view only when the state makes it active.
 */
using UnityEngine;

public class GameSimulInningChangeUI : UIBase , Match.IGameStateUI {

    [System.Serializable]
    public class TitleGroup {
        public UILabel label_Inning = null;
        public UISprite sprite_TopInning = null;
        public UISprite sprite_BotInning = null;

        public void Apply(Match.GameScore gameScore ) {
            if(null != label_Inning ) {
                // Shows the inning about to start. In the bottom half the label shows inning + 1
                // with the top sprite lit, so bottom of 4 shows 5. In the top half it shows the
                // inning with the bottom sprite lit.
                UIUtil.SetLabel( label_Inning , gameScore.inningType == Match.InningType.Bottom ? gameScore.inning + 1 : gameScore.inning);                
            }
            if(null != sprite_TopInning ) {
                UIUtil.SetActive(sprite_TopInning, gameScore.inningType == Match.InningType.Bottom);
            }
            if(null != sprite_BotInning ) {
                UIUtil.SetActive(sprite_BotInning, gameScore.inningType == Match.InningType.Top);
            }
        }
    }

    [SerializeField]
    TitleGroup titleGroup = null;

    [SerializeField]
    Unit.TeamInfoUI unit_TeamInfo = null;

    [SerializeField]
    GameSimulCardItem[] item_NextBatters = new GameSimulCardItem[3];

    [SerializeField]
    Unit.StringUIs unit_Strings = new Unit.StringUIs(1);

    Match.GameManager gameMgr {
        get { return Match.Instance.gameMgr; }
    }

    Match.GameScore gameScore {
        get { return gameMgr.gameInfo.gameScore; }
    }

    /// <summary>
    /// Reads gameMgr.defenseTeam, so Apply takes the team info and the next batters from the team
    /// currently on defence.
    /// </summary>
    Match.Team offenceTeam {
        get { return gameMgr.defenseTeam; }
    }

    public override void Init()
    {
        base.Init();

        SetStrings();
    }


    /// <summary>
    /// UI갱신.
    /// </summary>
    public void Apply() {
        if(null != titleGroup ) {
            titleGroup.Apply( gameScore );
        }

        if(null != unit_TeamInfo ) {
            unit_TeamInfo.Apply( offenceTeam.teamInfo , false );
            unit_TeamInfo.SetTeamSubColorFromTeamID(offenceTeam.teamInfo.teamID , 0.4f);
        }

        if(null != item_NextBatters && 0 < item_NextBatters.Length ) {
            // Starts at curBattingOrder and wraps after index 8, covering a nine-slot order. With
            // curBattingOrder 8 and three items, the cards show batters 8, 0 and 1.
            int index = offenceTeam.curBattingOrder;
            for(int i = 0; i < item_NextBatters.Length ; ++i ) {
                item_NextBatters[i].Apply(offenceTeam.batters[index] , false);

                ++index;
                if(index > 8 ) index = 0;
            }
        }
    }

    void SetStrings() {
        Unit.StringUIs.SetLabel( unit_Strings , 0 , 910074);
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
        bool bActive = false;

        switch(state) {
            case Match.StateType.ChangeInning: bActive = true; break;
        }

        SetActive( bActive );
    }
}
