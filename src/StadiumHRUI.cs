/*
 * Shows or hides three cycling markers (left, centre, right), and keeps itself visible in every
 * match state because IsActiveState returns true for all of them.
 */
using UnityEngine;

public class StadiumHRUI : UIBase, Match.IGameStateUI
{
    [SerializeField] private GameObject go_CyclingL;
    [SerializeField] private GameObject go_CyclingC;
    [SerializeField] private GameObject go_CyclingR;

    public override void Init()
    {
        base.Init();
        Set(false, false, false);
    }

    public void Set(object[] args)
    {
        // Expects at least three booleans in the order left, centre, right; a null or empty array
        // changes nothing.
        if (args != null && 0 < args.Length)
        {   
            Set((bool)args[0], (bool)args[1], (bool)args[2]);
        }
    }

    public void Set(bool isL, bool isC, bool isR)
    {
        // Only markers whose active state differs from the requested one are touched.
        if (go_CyclingL.activeSelf != isL)
        {
            UIUtil.SetActive(go_CyclingL, isL);
        }

        if (go_CyclingC.activeSelf != isC)
        {
            UIUtil.SetActive(go_CyclingC, isC);
        }

        if (go_CyclingR.activeSelf != isR)
        {
            UIUtil.SetActive(go_CyclingR, isR);
        }
    }

    public void OnEnter(Match.StateType state)
    {
        SetActive(state);
    }

    public void OnUpdate(Match.StateType state)
    {
    }

    public void OnExit(Match.StateType state)
    {

    }

    public bool IsActiveState(Match.StateType state)
    {
        return true;
    }

    public void SetActive(Match.StateType state)
    {
        base.SetActive(IsActiveState(state));
    }

}
