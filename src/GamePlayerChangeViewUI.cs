/*
 * Shows the substitutions made by the defending and attacking teams while the match is in the
 * ChangePlayer state. Each ViewTeam panel fills up to its fixed number of item slots from one
 * team's change list. It then repositions its grid and resizes its background to the number of
 * entries shown. Apply puts the defending team in the top panel when it has changes and the
 * attacking team below. When the defence has none, the attacking team moves to the top and the
 * bottom panel is hidden.
 */
using UnityEngine;

public class GamePlayerChangeViewUI : UIBase, Match.IGameStateUI
{
    [System.Serializable]
    public class ViewTeam
    {
        public UIWidget widget_Object;
        public Unit.TeamInfoUI unit_TeamInfo;
        public UIGrid grid_Object;
        public UILabel label_Title;
        public UIWidget widget_Rect;
        public float topHeight;
        public float itemHeight;

        /// <summary>
        /// Five slots by default; changes beyond the slot count are not shown.
        /// </summary>
        public GamePlayerChangeViewItem[] item_ViewItem = new GamePlayerChangeViewItem[5];

        public void Apply(Match.Team team)
        {
            if (team == null)
                return;

            if(unit_TeamInfo != null)
                unit_TeamInfo.Apply(team.teamInfo);

            // count is clamped to the slot count, e.g. 7 changes with 5 slots shows 5; a null slot
            // is skipped but still uses up its index.
            int count = Mathf.Min(team.changeList.Count, item_ViewItem.Length);
            for(int n=0;n<item_ViewItem.Length;n++)
            {
                if (item_ViewItem[n] == null)
                    continue;

                if(count <= n)
                {
                    item_ViewItem[n].SetActive(false);
                    continue;
                }

                item_ViewItem[n].SetActive(true);
                item_ViewItem[n].Apply(team.changeList[n]);
            }

            if(grid_Object != null)
                grid_Object.Reposition();

            // Height grows linearly with visible entries, e.g. topHeight 40 and itemHeight 60 with
            // 3 entries gives 40 + 180 = 220.
            if(widget_Rect != null)
                widget_Rect.height = CalcHeight(count);
        }

        public void SetActive(bool bActive)
        {
            if(widget_Object != null)
                UIUtil.SetActive(widget_Object, bActive);
        }

        public void RefreshPosition()
        {
            if(widget_Object != null)
            {
                // Makes the NGUI widget re-evaluate its anchors after the panel has been
                // reactivated and resized.
                widget_Object.MarkAsChanged();
                widget_Object.UpdateAnchors();
            }
        }

        public void SetTitle(bool bOffence)
        {
            if (label_Title == null)
                return;

            // Chooses between two title string IDs depending on whether the team shown is
            // attacking.
            UIUtil.SetLabel(label_Title, (bOffence ? 910045 : 910044));
        }

        private int CalcHeight(int count)
        {
            return Mathf.RoundToInt(topHeight + (itemHeight * count));
        }
    }
    [SerializeField] ViewTeam topTeam;
    [SerializeField] ViewTeam botTeam;

    [SerializeField] Unit.StringUIs unit_Strings;

    Match.GameManager gameMgr { get { return Match.Instance.gameMgr; } }
    Match.Team offenceTeam { get { return gameMgr.attackTeam; } }
    Match.Team defenceTeam { get { return gameMgr.defenseTeam; } }

    public override void Init()
    {
        base.Init();

        // Slots 0 and 1 share one string ID, and slots 2 and 3 share another.
        Unit.StringUIs.SetLabel(unit_Strings, 0, 910017);
        Unit.StringUIs.SetLabel(unit_Strings, 1, 910017);
        Unit.StringUIs.SetLabel(unit_Strings, 2, 910016);
        Unit.StringUIs.SetLabel(unit_Strings, 3, 910016);
    }
    //---------------------------------------------------------------------------
    public void Apply()
    {
        // A null or empty defensive change list means only the attacking team's changes are shown,
        // in the top panel.
        if(defenceTeam.changeList == null ||
            defenceTeam.changeList.Count <= 0)
        {
            if (topTeam != null)
            {
                topTeam.Apply(offenceTeam);
                topTeam.SetTitle(true);
            }

            if(botTeam != null)
                botTeam.SetActive(false);

            return;
        }

        if (topTeam != null)
        {
            topTeam.Apply(defenceTeam);
            topTeam.SetTitle(false);
        }

        // With defensive changes on top, the bottom panel appears only if the attacking team also
        // has changes.
        if (offenceTeam.changeList == null ||
            offenceTeam.changeList.Count <= 0)
        {
            if (botTeam != null)
                botTeam.SetActive(false);

            return;
        }

        if (botTeam != null)
        {
            botTeam.SetActive(true);
            botTeam.Apply(offenceTeam);
            // Re-anchors the bottom panel after showing and resizing it, since an earlier Apply
            // may have hidden it.
            botTeam.RefreshPosition();
            botTeam.SetTitle(true);
            topTeam.SetTitle(false);
        }
    }
    //---------------------------------------------------------------------------
    public void OnEnter(Match.StateType state)
    {
        // Visibility is decided first, so team data is read only in the ChangePlayer state.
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
            case Match.StateType.ChangePlayer: bActive = true; break;
        }

        SetActive(bActive);
    }
}
