/*
 * Shows, after a swing, how early or late the batter's timing was, and a miss marker when contact
 * was missed unless zone batting is on. It appears only in ThrowEnd or TurnEnd, and only for the
 * listed swing types when a swing happened, no home run was hit and no bunt was readied. OnEnter
 * decides this before Apply fills in the label.
 */
using UnityEngine;

public class GameSwingTimingUI : UIBase, Match.IGameStateUI
{
    [SerializeField] UILabel label_Timing;
    [SerializeField] GameObject object_MissGroup;
    [SerializeField] Unit.StringUIs unit_Strings;

    Match.GameManager gameMgr { get { return Match.Instance.gameMgr; } }
    Match.GameInfo gameInfo { get { return gameMgr.gameInfo; } }
    /// <summary>
    /// Zone batting here is the game manager's auto-tracking flag; it suppresses the miss marker.
    /// </summary>
    bool isZoneBatting { get { return gameMgr.isAutoTracking; } }
    //---------------------------------------------------------------------------
    public override void Init()
    {
        base.Init();

        ApplyStrings();
    }
    public override void Clear()
    {
        // Nulls the serialized references before the base cleanup; the null checks in Apply and
        // ApplyTiming then skip the label and the miss group.
        label_Timing = null;
        object_MissGroup = null;
        unit_Strings = null;

        base.Clear();
    }
    //---------------------------------------------------------------------------
    public void Apply()
    {
        ApplyTiming();

        if(object_MissGroup != null)
            UIUtil.SetActive(object_MissGroup, gameInfo.isContactMiss && !isZoneBatting);
    }

    private void ApplyTiming()
    {
        if (label_Timing == null)
            return;

        // Each timing has its own string ID, and the colours are symmetric: VeryFast and VerySlow
        // share one colour, Fast and Slow another, and Normal has a third. Any other timing value
        // leaves the label unchanged.
        switch (gameInfo.swingTiming)
        {
            case Match.SwingTiming.VeryFast:
                UIUtil.SetLabel(label_Timing, 910115);
                UIUtil.SetColor(label_Timing, CustomColor.Color_15);
                break;
            case Match.SwingTiming.Fast:
                UIUtil.SetLabel(label_Timing, 910116);
                UIUtil.SetColor(label_Timing, CustomColor.Color_12);
                break;
            case Match.SwingTiming.Normal:
                UIUtil.SetLabel(label_Timing, 910117);
                UIUtil.SetColor(label_Timing, CustomColor.Color_08);
                break;
            case Match.SwingTiming.Slow:
                UIUtil.SetLabel(label_Timing, 910118);
                UIUtil.SetColor(label_Timing, CustomColor.Color_12);
                break;
            case Match.SwingTiming.VerySlow:
                UIUtil.SetLabel(label_Timing, 910119);
                UIUtil.SetColor(label_Timing, CustomColor.Color_15);
                break;
        }
    }

    private void ApplyStrings()
    {
        // Fixed captions for the two string slots, set once from Init.
        Unit.StringUIs.SetLabel(unit_Strings, 0, 910120);
        Unit.StringUIs.SetLabel(unit_Strings, 1, 910121);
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
            case Match.StateType.ThrowEnd:
            case Match.StateType.TurnEnd:
                // Only these swing types can show the panel; any other type keeps bActive false.
                switch (gameInfo.swingType)
                {
                    case SwingType.Hut_HR_1:
                    case SwingType.Hut_HR_2:
                    case SwingType.Hut_Center_1:
                    case SwingType.Hut_Center_2:
                    case SwingType.Hut_Center_3:
                    case SwingType.Hut_Top:
                    case SwingType.Hut_Left:
                    case SwingType.Hut_Right:
                    case SwingType.Hut_Bottom:
                    case SwingType.BuntHut:
                        // A swing must have happened, and a home run or a readied bunt hides the
                        // panel.
                        if(gameMgr.gameInfo.isSwing)
                            bActive = (!gameMgr.isHomerun && !gameMgr.gameInfo.isBuntReady);
                        break;
                }
                break;
        }

        SetActive(bActive);
    }
}
