/*
 * Shows the defending team's pitcher as he takes the mound: player card, team emblem and sub
 * color, a record block, and team-coloured sprites. The panel is visible in PitcherAdmission, and
 * in ChangePlayer only when the defending team is changing its pitcher. OnEnter fills the panel
 * only when it is visible, and Init sets five fixed labels once.
 */
using UnityEngine;

/// <summary>
/// 투수 입장
/// </summary>
public class GamePitcherAdmissionUI : UIBase, Match.IGameStateUI
{
    [SerializeField]
    Unit.PlayerBaseUI unit_playerBase;

    [SerializeField]
    Unit.PlayerRecordUI unit_playerRecord;

    [SerializeField]
    Unit.StringUIs unit_Strings;

    [SerializeField]
    UISprite[] sprite_TeamColors;

    #region Property
    Match.GameManager gameMgr
    {
        get { return Match.Instance.gameMgr; }
    }
    #endregion

    #region Public Function
    public override void Init()
    {
        base.Init();
        SetString();
    }
    #endregion

    #region Private Function
    public void Apply()
    {
        if (unit_playerBase != null)
        {
            unit_playerBase.Apply(gameMgr.defenseTeam.pitcher.playerBase);
            unit_playerBase.SetTeamEmblemFromTeamID(gameMgr.defenseTeam.teamInfo.teamID, UnitEnum.TeamEmblem.Emblem_Primart);
            unit_playerBase.SetTeamSubColorFromTeamID(gameMgr.defenseTeam.teamInfo.teamID, 0.4f);
        }

        if (unit_playerRecord != null)
        {
            unit_playerRecord.Apply(Manage.Utility.GetRecord(false));
        }

        if (sprite_TeamColors != null)
        {
            // The team number is cast to byte for the colour lookup, and every sprite gets the
            // same colour.
            var color = Manage.Utility.GetTeamColor((byte)gameMgr.defenseTeam.pitcher.playerBase.teamNo);

            for (int i = 0; i < sprite_TeamColors.Length; i++)
            {
                UIUtil.SetColor(sprite_TeamColors[i], color);
            }
        }
    }

    void SetString()
    {
        // Indexes 0 to 4 of the string group each get one fixed string ID.
        Unit.StringUIs.SetLabel(unit_Strings, 0, 910011);
        Unit.StringUIs.SetLabel(unit_Strings, 1, 910012);
        Unit.StringUIs.SetLabel(unit_Strings, 2, 910013);
        Unit.StringUIs.SetLabel(unit_Strings, 3, 910014);
        Unit.StringUIs.SetLabel(unit_Strings, 4, 910015);
    }
    #endregion

    #region IGameStateUI 인터페이스
    public void OnEnter(Match.StateType state)
    {
        SetActive(state);
        if (!isActive) return;

        Apply();
    }

    public void OnUpdate(Match.StateType state)
    {
    }

    public void OnExit(Match.StateType state)
    {
    }

    public void SetActive(Match.StateType state)
    {
        bool active = false;
        switch (state)
        {
            case Match.StateType.PitcherAdmission:
                active = true;
                break;

            case Match.StateType.ChangePlayer:
                // Only a pitcher change (role ePP_P) on the defending side shows the panel; any
                // other role, or any state not listed, hides it.
                active =  (gameMgr.defenseTeam.changePlayerRole == E_PLAYER_POSITION.ePP_P ? true : false);
                break;
        }

        SetActive(active);
    }
    #endregion
}
