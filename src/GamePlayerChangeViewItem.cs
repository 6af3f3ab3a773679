/*
 * Draws one substitution entry in a match: the outgoing and incoming players, then one detail
 * panel chosen from the change data. A position change shows the position-swap labels. A player
 * change shows a position label, unless the outgoing player is a runner, in which case the base
 * toggles are shown instead. Each branch hides the other two panels and recolours the outgoing
 * background, so every Apply that reaches a branch leaves exactly one detail panel visible.
 */
using UnityEngine;

public class GamePlayerChangeViewItem : UIBase
{
    /// <summary>
    /// Serialized group for a position swap; it shows English position names for the outgoing and
    /// incoming positions and skips any label that is not assigned.
    /// </summary>
    [System.Serializable]
    public class PosChange
    {
        public GameObject gameObject;
        public UILabel label_OutPos;
        public UILabel label_InPos;

        public void Apply(PlayerPosition outPos, PlayerPosition inPos)
        {
            if (label_OutPos != null)
                UIUtil.SetLabel(label_OutPos, Manage.Utility.GetPositionNameENG(outPos));

            if (label_InPos != null)
                UIUtil.SetLabel(label_InPos, Manage.Utility.GetPositionNameENG(inPos));
        }

        public void SetActive(bool bActive)
        {
            if(gameObject != null)
                UIUtil.SetActive(gameObject, bActive);
        }
    }
    /// <summary>
    /// Serialized group of base toggles; toggle indexes 0, 1 and 2 are lit for the first, second
    /// and third base runner roles.
    /// </summary>
    [System.Serializable]
    public class RunnerChange
    {
        public GameObject gameObject;
        public UIToggle[] toggle_Runners;

        /// <summary>
        /// Reads the group's own active flag, so it is false when no object is assigned.
        /// </summary>
        public bool isActive { get { return (gameObject != null ? gameObject.activeSelf : false); } }

        /// <summary>
        /// Clears every toggle first, then sets at most one, so positions other than the three
        /// runner roles leave all toggles off; toggle_Runners needs at least three entries for the
        /// runner cases.
        /// </summary>
        public void Apply(E_PLAYER_POSITION pos)
        {
            for (int n = 0; n < toggle_Runners.Length; n++)
                toggle_Runners[n].value = false;

            switch (pos)
            {
                case E_PLAYER_POSITION.ePP_RUNNER_1B: toggle_Runners[0].Set(true, true); break;
                case E_PLAYER_POSITION.ePP_RUNNER_2B: toggle_Runners[1].Set(true, true); break;
                case E_PLAYER_POSITION.ePP_RUNNER_3B: toggle_Runners[2].Set(true, true); break;
            }
        }

        public void SetActive(bool bActive)
        {
            if(gameObject != null)
                UIUtil.SetActive(gameObject, bActive);
        }
    }
    [SerializeField] Unit.PlayerBaseUI unit_OutPlayer;
    [SerializeField] Unit.PlayerBaseUI unit_InPlayer;

    [SerializeField] UISprite sprite_OutBG;
    [SerializeField] UILabel label_Position;

    [SerializeField] PosChange item_PosChange;
    [SerializeField] RunnerChange item_Runners;
    //---------------------------------------------------------------------------
    public void Apply(Match.ChangeViewData viewData)
    {
        // Null data hides the whole item rather than leaving the previous change on screen.
        if(viewData == null)
        {
            SetActive(false);
            return;
        }

        SetActive(true);

        // Both player cards are filled for every change type before the type-specific panel is
        // chosen.
        if(unit_OutPlayer != null)
            unit_OutPlayer.Apply(viewData.outPlayer.playerBase);

        if (unit_InPlayer != null)
            unit_InPlayer.Apply(viewData.inPlayer.playerBase);
        
        // Change types other than these two leave the detail panels as the previous Apply set
        // them.
        switch (viewData.changeType)
        {
            case Match.ChangeViewData.ChangeType.PlayerChange:      ApplyPlayerChange(viewData); break;
            case Match.ChangeViewData.ChangeType.PositionChange:    ApplyPositionChange(viewData); break;
        }
    }
    //---------------------------------------------------------------------------
    private void ApplyPositionChange(Match.ChangeViewData viewData)
    {
        if (item_PosChange != null)
        {
            item_PosChange.SetActive(true);
            item_PosChange.Apply(viewData.outPlayer.position, viewData.inPlayer.position);
        }

        if (label_Position != null)
            UIUtil.SetActive(label_Position, false);

        if (item_Runners != null)
            item_Runners.SetActive(false);

        if (sprite_OutBG != null)
            UIUtil.SetColor(sprite_OutBG, new UIColor(34, 93, 132));
    }
    //---------------------------------------------------------------------------
    private void ApplyPlayerChange(Match.ChangeViewData viewData)
    {
        // A replaced runner is shown with base toggles instead of a position label; ApplyRunners
        // sets every panel and the background itself.
        if(viewData.outPlayer.isRunner)
        {
            ApplyRunners(viewData);
            return;
        }

        if (label_Position != null)
        {
            UIUtil.SetActive(label_Position, true);

            // Defaults to the incoming player's position name, then is replaced by a fixed string
            // when the incoming player is the batter or the pitcher; the batter check wins if both
            // hold.
            string position = Manage.Utility.GetPositionNameENG(viewData.inPlayer.position);
            if (viewData.inPlayer.isBatter)
                position = Manage.Utility.GetString(910070);
            else if (viewData.inPlayer.isPitcher)
                position = Manage.Utility.GetString(910071);

            UIUtil.SetLabel(label_Position, position);
        }

        if (item_PosChange != null)
            item_PosChange.SetActive(false);

        if (item_Runners != null)
            item_Runners.SetActive(false);

        if (sprite_OutBG != null)
            UIUtil.SetColor(sprite_OutBG, new UIColor(72, 50, 50));
    }
    //---------------------------------------------------------------------------
    private void ApplyRunners(Match.ChangeViewData viewData)
    {
        if (item_PosChange != null)
            item_PosChange.SetActive(false);

        if (label_Position != null)
            UIUtil.SetActive(label_Position, false);

        if (item_Runners != null)
        {
            item_Runners.SetActive(true);
            // The incoming player's role picks the lit toggle, e.g. ePP_RUNNER_2B checks toggle
            // index 1.
            item_Runners.Apply(viewData.inPlayer.playerRole);
        }

        if (sprite_OutBG != null)
            UIUtil.SetColor(sprite_OutBG, new UIColor(72, 50, 50));
    }
}
