/*
 * Shows a lens flare early in a day game or late in a night game, comparing the current inning
 * with the threshold in the data given to Apply, and checks again each time a match state is
 * entered.
 */
using UnityEngine;

using Match;

public class StadiumLensFlareUI : UIBase, Match.IGameStateUI
{
    private GameManager gameMgr { get { return Match.Instance.gameMgr; } }

    private StadiumLensFlareData data;
    private bool isDay;

    public override void Init()
    {

    }

    public void Apply(StadiumLensFlareData data, bool isDay)
    {
        this.data = data;
        this.isDay = isDay;
    }

    /// <summary>
    /// Example with changeInning 6: a day stadium shows the flare in innings 1 to 5, a night
    /// stadium from inning 6 onward. Apply must have run first, since data is read without a null
    /// check.
    /// </summary>
    private void CheckInning()
    {
        if(isDay)
        {
            base.SetActive(gameMgr.gameInfo.inning < data.changeInning ? true : false);
        }
        else
        {
            base.SetActive(gameMgr.gameInfo.inning >= data.changeInning ? true : false);
        }
    }
    
    public void OnEnter(StateType type)
    {
        SetActive(type);
        CheckInning();
    }

    public void OnUpdate(StateType type)
    {
    }

    public void OnExit(StateType type)
    {

    }

    public void SetActive(StateType type)
    {
    }
}
