/*
 * Shows a stamina warning for the defending team's pitcher during PitchAndSteal in manual games.
 * The percentage comes from the pitcher's own warning check.
 */
using UnityEngine;

public class GameStaminaMessageUI : UIBase, Match.IGameStateUI
{
    [SerializeField] UILabel label_Text;
    Match.GameManager gameMgr { get { return Match.Instance.gameMgr; } }
    Match.Player pitcher { get { return gameMgr.defenseTeam.pitcher; } }
    //---------------------------------------------------------------------------
    public void Apply()
    {
        int percent = 0;
        // The pitcher's check decides visibility again here, overriding the state-based choice
        // made in OnEnter; the label is formatted even when the warning is hidden.
        bool bActive = pitcher.IsShowPitcherStaminaWarning(out percent);

        SetActive(bActive);

        if(label_Text != null)
            UIUtil.SetLabel(label_Text, Manage.Utility.GetStringFormat(910339, percent));
    }
    //---------------------------------------------------------------------------
    public void OnEnter(Match.StateType state)
    {
        SetActive(state);

        if (!isActive)
            return;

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
        bool bActive = false;

        switch (state)
        {
            // Non-manual games never show the warning.
            case Match.StateType.PitchAndSteal: bActive = gameMgr.isManualGame; break;
        }

        SetActive(bActive);
    }
}
