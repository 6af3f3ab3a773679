/*
 * Drives the watch-mode pitch zone panel: it sizes and places the zone sprite from the strike zone
 * rect, fills the pitch type, speed and release labels from the current or previous pitch in
 * gameInfo, and passes every state event on to a child WatchPitchZonePickerUI. Visibility comes
 * from two sources, the user toggle held in btActive and the per-state WatchPitchzoneTBL entry.
 * Init must run before any state event, since it finds the picker child that OnEnter, OnUpdate and
 * OnExit call directly.
 */
using UILib;
using UnityEngine;

using Match;
using System;

/// <summary>
/// 관전 시 투구존 UI
/// </summary>
public class WatchPitchZoneGroupUI : UIBase, IGameStateUI
{
    [SerializeField] private UISprite sprite_PitchZone;
    [SerializeField] private Transform pitchZoneRoot;

    [Header(" BallType ")]
    [SerializeField] private UILabel label_TypeTitle;
    [SerializeField] private UILabel label_TypeValue;

    [Header(" BallSpeed ")]
    [SerializeField] private UILabel label_SpeedTitle;
    [SerializeField] private UILabel label_SpeedValue;

    [Header(" BallThrowType ")]
    [SerializeField] private UILabel label_ThrowTitle;
    [SerializeField] private UILabel label_ThrowValue;

    public System.Action onButtonActive = null;

    private bool btActive = false;

    [HideInInspector]
    public WatchPitchZonePickerUI pickerUI { get; private set; }


    public override void Init()
    {
        base.Init();
        InitSetting();
        // The panel starts shown, so the first OnButtonActive call hides it.
        btActive = true;

        // The delegate exposes the show/hide toggle to other code.
        onButtonActive = OnButtonActive;

        pickerUI = GetComponentInChildren<WatchPitchZonePickerUI>();

        if(pickerUI != null)
        {
            pickerUI.Init();
        }
    }

    public override void Clear()
    {
        base.Clear();
    }

    public void Refresh()
    {
        Rect zoneRect = GameUtil.GetWatchStrikeZoneSize(pitchZoneRoot.position);

        Resize(zoneRect);

        Reposition(new Vector2(zoneRect.x, zoneRect.y));
    }

    public void Resize(Rect rect)
    {
        if (sprite_PitchZone == null)
            return;

        // Width is taken as its absolute value, while height is cast as is.
        sprite_PitchZone.width = (int)Mathf.Abs(rect.width);
        sprite_PitchZone.height = (int)rect.height;
    }

    public void Reposition(Vector2 position)
    {
        if (sprite_PitchZone == null)
            return;

        sprite_PitchZone.transform.position = position;
    }

    public void ResetBall()
    {       
        // A reset fills the labels from the previous pitch and has the picker rebuild its markers.
        SetBall(true);

        if (pickerUI != null)
        {
            pickerUI.ResetBall();
        }
    }

    public void OnButtonActive()
    {
        btActive = btActive ? false : true;

        // While toggled off, SetActive(state) returns early, so state changes cannot reopen the
        // panel; showing it again refills the labels from the previous pitch.
        UIUtil.SetActive(gameObject, btActive);

        if(btActive)
        {
            SetBall(true);
        }
    }

    public void OnSwitch()
    {
        if (pickerUI != null)
        {
            pickerUI.OnWatchSwitch();
        }
    }

    /// <summary>
    /// isPrev false, the default, reads the current pitch; true reads the previous one.
    /// </summary>
    void SetBall(bool isPrev = false)
    {
        SetBallType(isPrev);
        SetBallSpeed(isPrev);
        SetBallThrow(isPrev);
    }

    void SetBallType(bool isPrev)
    {
        if(null != label_TypeValue)
        {
            UIUtil.SetLabel(label_TypeValue, Manage.Utility.GetPitchTypeString(isPrev ? gameInfo.prvPitchID : gameInfo.pitchID));
        }
    }

    void SetBallSpeed(bool isPrev)
    {
        if(null != label_SpeedValue)
        {
            int speed = 0;

            if (!isPrev)
            {
                speed = GameUtil.CalcPitchSpeedForUI(gameInfo.ballSpeed);
            }
            else
            {
                speed = GameUtil.PrvCalcPitchSpeedForUI(gameInfo.prvSpeed);
            }

            // The colour comes from WatchSpeedTBL for the speed and is set even when the label is
            // then blanked for a speed of 0 or less.
            UIUtil.SetColor(label_SpeedValue, ContentsColorTBL.GetColor(WatchSpeedTBL.GetData(speed)));

            if (speed <= 0)
            {
            UIUtil.SetLabel(label_SpeedValue, string.Empty);
                return;
            }

            // The speed is shown followed by the string that Manage.Utility.GetString returns for
            // 910060.
            UIUtil.SetLabel(label_SpeedValue, string.Format("{0} {1}", speed, Manage.Utility.GetString(910060)));
        }
    }

    void SetBallThrow(bool isPrev)
    {
        if (null != label_ThrowValue)
        {
            int throwType = 0;
            int colorType = 16;
            // Each release maps to a label value and a colour id, e.g. Power gives 972023 and
            // colour 21; Max and any unlisted value keep throwType 0 and colour 16, which blanks
            // the label.
            switch (isPrev ? gameInfo.prvType : gameInfo.pitchRelease)
            {
                case PitchRelease.Fail:
                    throwType = 972021;
                    colorType = 15;
                    break;
                case PitchRelease.Normal:
                    throwType = 972022;
                    colorType = 16;
                    break;
                case PitchRelease.Power:
                    throwType = 972023;
                    colorType = 21;
                    break;
                case PitchRelease.Best:
                    throwType = 972024;
                    colorType = 13;
                    break;
                case PitchRelease.Max:
                    throwType = 0;
                    break;
            }

            UIUtil.SetColor(label_ThrowValue, ContentsColorTBL.GetColor(colorType));
            if (throwType <= 0)
            {
            UIUtil.SetLabel(label_ThrowValue, string.Empty);
                return;
            }

            UIUtil.SetLabel(label_ThrowValue, throwType);
        }
    }

    /// <summary>
    /// Sets the three titles and blanks the values; it is called by Init and again at a reset turn
    /// end or at an inning change after three outs.
    /// </summary>
    public void InitSetting()
    {
        UIUtil.SetLabel(label_TypeTitle, 972018);
        UIUtil.SetLabel(label_SpeedTitle, 972019);
        UIUtil.SetLabel(label_ThrowTitle, 972020);

        UIUtil.SetLabel(label_TypeValue, string.Empty);
        UIUtil.SetLabel(label_SpeedValue, string.Empty);
        UIUtil.SetLabel(label_ThrowValue, string.Empty);
    }



    GameManager gameMgr { get { return Match.Instance.gameMgr; } }
    GameInfo gameInfo { get { return gameMgr.gameInfo; } }

    public void OnEnter(Match.StateType state)
    {
        SetActive(state);

        // Visibility is set before the per-state updates, and the picker receives the event after
        // them.
        switch (state)
        {
            case StateType.Hit:
            case StateType.ThrowEnd:
                SetBall();
                break;
            case StateType.PitchAndSteal:
                // Zone geometry is recomputed at each pitch start.
                Refresh();
                break;
            case StateType.TurnEnd:
                if(gameMgr.IsReset())
                {
                    InitSetting();
                }
                break;
            case StateType.ChangeInning:
                if (gameMgr.gameInfo.outCount >= 3)
                {
                    InitSetting();
                }
                break;
        }

        pickerUI.OnEnter(state);
    }

    public void OnUpdate(Match.StateType state)
    {
        pickerUI.OnUpdate(state);
    }

    public void OnExit(Match.StateType state)
    {
        pickerUI.OnExit(state);
    }

    public void SetActive(StateType state)
    {
        if (!btActive)
            return;

        int active = 0;

        if (WatchPitchzoneTBL.GetData(state, ref active))
        {
            // A table value of OFF or ON sets visibility; NONE or any other value, or a state
            // missing from the table, leaves it unchanged.
            if (active == (int)WatchPitchZonePickerUI.CameraAcitve.OFF || active == (int)WatchPitchZonePickerUI.CameraAcitve.ON)
            {
                base.SetActive(active == (int)WatchPitchZonePickerUI.CameraAcitve.ON ? true : false);
            }

            // An intentional base on balls hides the panel, but only for states the table lists.
            if (gameInfo.isIBB)
            {
                base.SetActive(false);
            }
        }
    }
}
