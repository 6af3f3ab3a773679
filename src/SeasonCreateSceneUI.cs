/*
 * Hosts the two panels of the season creation screen, the level list and the reward info, in slots
 * indexed by the UI enum. It forwards their events to delegates set by the owning scene. From Init
 * onward it ticks once per second, refreshing the reward panel's date line and, when one is
 * registered, the confirm box.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Manage;

public class SeasonCreateSceneUI : UIManager
{
    public enum UI
    {
        LevelSelect,
        RewardInfo,
        Max
    }
    
    public dgOnUIEvent  onCreate;
    public dgOnUIEventArg2 onSelectLevel;

    public SeasonLevelSelectUI uiLevelSelect { get; private set; }
    public SeasonRewardInfoUI uiRewardInfo { get; private set; }
    public SeasonCreateConfirmBoxUI uiConfirmBox { get; set; }
    

    #region Basic Function
    public override void Init()
    {
        // The slots must exist before base.Init and the Active calls; Max is the slot count, here
        // 2.
        NewBases((int)UI.Max);

        base.Init();

        uiLevelSelect = Active<SeasonLevelSelectUI>((int)UI.LevelSelect, new UIResc("SeasonLevelSelectUI"));
        if(uiLevelSelect != null)
        {
            uiLevelSelect.onSelectLevel = OnSelectLevel;
        }

        uiRewardInfo = Active<SeasonRewardInfoUI>((int)UI.RewardInfo, new UIResc("SeasonRewardInfoUI"));
        UpdateOneSecond();

    }

    /// <summary>
    /// Each tick waits fSecond and then calls UpdateOneSecond, which starts the next wait, so a
    /// single chain keeps repeating while the coroutine runs on this object.
    /// </summary>
    IEnumerator doUpdateTimer(float fSecond)
    {
        yield return new WaitForSeconds(fSecond);
        UpdateOneSecond();
    }

    void UpdateOneSecond()
    {
        
        if(uiRewardInfo != null)
        {
            uiRewardInfo.SetDateGroup();
        }

        if(uiConfirmBox != null)
        {
            uiConfirmBox.UpdateOneSecond();
        }

        StartCoroutine(doUpdateTimer(1.0f));
    }

    public override void Clear()
    {
        base.Clear();
    }

    #endregion

    /// <summary>
    /// After filling the list, this selects difficulty 1 with event index 0 as the default; that
    /// pick reaches onSelectLevel and the list highlight.
    /// </summary>
    public void ApplyLevelSelectUI(Season.CreateInfo info)
    {        
        if (uiLevelSelect != null)
        {
            uiLevelSelect.Apply(info);
            uiLevelSelect.OnSelectLevel(1, 0);
        }        
    }

    public void ApplyRewardInfoUI(Season.CreateBaseInfo info)
    {
        if (uiRewardInfo != null)
        {
            uiRewardInfo.Apply (info);
        }        
    }    

    public void OnCreate()
    {
        AppSound.PlayUISound (UIEffectSound.Ok);
        if (onCreate != null)
            onCreate();
    }

    public void OnSelectLevel(int level, int evtIndex)
    {
        if (onSelectLevel != null)
            onSelectLevel(level, evtIndex);
    }
}
