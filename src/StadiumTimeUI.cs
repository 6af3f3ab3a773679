/*
 * Shows the device's local hour and minute as two-digit labels, refreshing them at most once every
 * 30 seconds of frame time while match states update.
 */
using UnityEngine;

public class StadiumTimeUI : UIBase, Match.IGameStateUI
{
    [SerializeField] private UILabel uiLabelHour;
    [SerializeField] private UILabel uiLabelMinute;

    // 현재 시간을 30초 주기로 표시하기 위한 값
    private float fTick;

    public override void Init()
    {
        // Starting at 30 makes the first OnUpdate fill the labels at once instead of 30 seconds
        // later.
        fTick = 30;
    }

    public void OnEnter(Match.StateType type)
    {
        UIUtil.SetActive(this, true);
    }

    public void OnUpdate(Match.StateType type)
    {
        fTick += Time.deltaTime;

        // 30초에 한번 갱신
        if(fTick >= 30)
        {
            fTick = 0;

            // "D2" pads to two digits, so 7:05 shows as 07 and 05.
            UIUtil.SetLabel(uiLabelHour, System.DateTime.Now.Hour.ToString("D2"));
            UIUtil.SetLabel(uiLabelMinute, System.DateTime.Now.Minute.ToString("D2"));
        }
    }

    public void OnExit(Match.StateType type)
    {

    }
}
