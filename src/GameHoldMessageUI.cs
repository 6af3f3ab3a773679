/*
 * Shows a hold message to the defending player and keeps it up through Control. In network games
 * the text is formatted with the table's pick-off limit and the current hold count; otherwise a
 * fixed string is used. OnEnter refreshes the text only when the panel ends up visible.
 */
using UnityEngine;

public class GameHoldMessageUI : UIBase, Match.IGameStateUI
{
    [SerializeField]
    UILabel label_Text;

    Match.GameManager gameMgr
    {
        get { return Match.Instance.gameMgr; }
    }

    public override void Init()
    {
        base.Init();

        Apply();        
    }

    public void Apply()
    {
        if (label_Text != null)
        {
            if (gameMgr.isNetworkGame)
            {
                UIUtil.SetLabel(label_Text, Manage.Utility.GetStringFormat(910311, (int)GameRuleTBL.GetData(GameRuleData.PickOffLimitCount), gameMgr.gameInfo.holdCount));
            }
            else
            {
                UIUtil.SetLabel(label_Text, 910310);
            }
        }
    }

    public override void SetActive(bool value)
    {
        // Skips the base call when visibility would not change.
        if (isActive == value) return;

        base.SetActive(value);
    }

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
            case Match.StateType.Hold:
                active = gameMgr.defenseTeam.isMyTeam;
                break;

            // Control keeps whatever visibility Hold set; any other state hides the panel.
            case Match.StateType.Control:
                active = isActive;
                break;
        }

        SetActive(active);
    }
    #endregion
}
