/*
 * Shows a continent-filtered, sortable list of nations as one step of the club creation box, and
 * writes the chosen nation back into the shared setup data. OnEnter seeds the selection from the
 * club's stored nation, or from the user's own nation when none is stored. It then selects that
 * nation's continent, which rebuilds the list through ApplyNations. Clicks on list items and
 * continent buttons go through OnSelectNation and OnSelectContinent, which keep nationNO current.
 * Adjust copies nationNO into setInfo.clubBase when the box needs the result.
 */
using UnityEngine;
using System.Collections.Generic;
using Club;
using System;

public class ClubCreateNationUI : UIBase, ClubCreateBoxUI.IState
{
    [SerializeField] Unit.StringUIs unit_Strings;
    [SerializeField] UIToggle[] toggle_Continent;

    [SerializeField] Unit.ScrollViewUI scroll_Nations;

    /// <summary>
    /// Starts at NA until OnEnter or a continent button replaces it; ApplyNations reads it to pick
    /// which nations to list.
    /// </summary>
    TeamNationData.continent eContinent = TeamNationData.continent.NA;
    ClubCreateBoxUI.SetInfo setInfo;
    int nationNO;

    public override void Init()
    {
        base.Init();
        ApplyString();
    }

    public override void Clear()
    {
        base.Clear();
	}

    // ClubCreateBoxUI.IState
    public void OnEnter(ref ClubBoxBaseFrameUI boxUI, ref ClubCreateBoxUI.SetInfo setInfo)
    {
        if (setInfo == null || setInfo.clubBase == null)
            return;

        this.setInfo = setInfo;
        // A stored nationNO of 0 means no choice yet, so the user's own nation is used, cast to
        // byte to match the field width.
        this.nationNO = (setInfo.clubBase.nationNO == 0) ? (byte)Singleton<UserBase>.Inst.nNation : setInfo.clubBase.nationNO;

        TeamNationData _data = TeamCreateNationTBL.GetTeamNationData(nationNO);
        if (_data == null)
            return;

        ApplyBox(ref boxUI);
        // ApplyNations auto-selects the first listed nation and overwrites nationNO, so the
        // original value is kept here and selected again afterwards.
        int _savedNationNO = nationNO;
        OnSelectContinent(_data.eContinent);
        OnSelectNation(_savedNationNO);
    }

    // ClubCreateBoxUI.IState
    public void OnExit(ref ClubCreateBoxUI.SetInfo setInfo)
    {
	}

    // ClubCreateBoxUI.IState
    public void Adjust(ref ClubCreateBoxUI.SetInfo setInfo)
    {
        // Narrowed to byte on write-back, so only values 0 to 255 survive unchanged.
        setInfo.clubBase.nationNO = (byte)this.nationNO;	}

    void ApplyBox(ref ClubBoxBaseFrameUI boxUI)
    {
        if (boxUI == null)
            return;

        boxUI.SetTitle(920031);
        boxUI.SetOKButtonName(970411);
        boxUI.SetCancelButtonName(900082);
        boxUI.ChangeMode(ClubBoxBaseFrameUI.Mode.TwoButton);
    }

    void ApplyString()
    {
        Unit.StringUIs.SetLabel(unit_Strings, 0, 920030);
        Unit.StringUIs.SetLabel(unit_Strings, 1, 920031);
    }

    void ApplyNations()
    {
        if (scroll_Nations == null)
            return;

        // An empty or null result returns before RemoveAll, so the previous continent's items stay
        // on screen.
        List<TeamNationData> vecTNDs = TeamCreateNationTBL.GetTeamNationBycontinent(eContinent);
        if (vecTNDs == null || vecTNDs.Count <= 0) return;

        // Sort for UI
        vecTNDs.Sort(TeamCreateNationTBL.CompareByAlign);

        // Instantiate & Apply
        scroll_Nations.RemoveAll();
        for (int i = 0; i < vecTNDs.Count; i++)
        {
            NationItemUI _uiNation = scroll_Nations.AddItem<NationItemUI>();
            if (_uiNation == null) continue;

            _uiNation.Apply( vecTNDs[i] );
            _uiNation.onclick = OnSelectNation;
        }

        scroll_Nations.ResetPosition();
        scroll_Nations.Reposition();

        // After sorting, the first entry becomes the default selection whenever the list is
        // rebuilt.
        OnSelectNation( vecTNDs[0].nationID );
    }

    public void OnSelectNation(int nationID)
    {
        if (scroll_Nations == null)
            return;

        // Each item gets the chosen id and decides for itself whether it is the highlighted one.
        for (int i = 0; i < scroll_Nations.Count; i++)
        {
            NationItemUI _child = scroll_Nations.FindItem<NationItemUI>(i);
            if (_child == null) continue;
            _child.SetSelect( nationID );
        }

        // Not reached when scroll_Nations is null, so nationNO then keeps its earlier value.
        nationNO = nationID;
    }

    void OnSelectContinent(TeamNationData.continent continent)
    {
        // Save
        eContinent = continent;

        // Continent 변경에 따른 Toggle 상태표기
        if (toggle_Continent != null &&
            (int)eContinent - 1 < toggle_Continent.Length)
        {
            // Enum values map to toggle slots shifted by one, so an enum value of 3 sets toggle
            // index 2; only the upper bound is checked.
            toggle_Continent[((int)eContinent) - 1].Set(true, true);
        }

        // Re-Apply
        ApplyNations();
	}

    public void OnSelectNorthAmerica()
    {
        OnSelectContinent(TeamNationData.continent.NA);
    }

    public void OnSelectSouthAmerica()
    {
        OnSelectContinent(TeamNationData.continent.SA);
    }

    public void OnSelectAsia()
    {
        OnSelectContinent(TeamNationData.continent.ASIA);
    }

    public void OnSelectEurope()
    {
        OnSelectContinent(TeamNationData.continent.EUROPE);
    }

    public void OnSelectAfrica()
    {
        OnSelectContinent(TeamNationData.continent.AFRICA);
    }

    public void OnSelectOceania()
    {
        OnSelectContinent(TeamNationData.continent.OCEANIA);
	}

    public void OnSelectSound()
    {
        AppSound.PlayUISound(UIEffectSound.MenuSelect);
    }
}
