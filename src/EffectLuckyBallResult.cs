/*
 * Runs the lucky ball result screen in stages: a banner for the best reward type, then the reward
 * panel, then an optional bonus panel, and finally it closes and calls onEnd. Open activates the
 * UI and calls Init, then Apply, then stores onEnd. Apply rewinds both animations, fills the
 * banner, rewards and bonus, and shows the banner; Update swaps in the reward panel once the type
 * animation stops playing. One reward uses a single item that is already open; several use the
 * uiRewardItem array, where each item stays face-down until tapped or opened with the all-open
 * button.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class EffectLuckyBallResult : UIBase
{
    [Header("[TYPE_RESULT]")]
    [SerializeField] private GameObject go_TypeResult;
    [SerializeField] private GameObject go_Hit;
    [SerializeField] private UISprite sprite_Hit;
    [SerializeField] private GameObject go_Homerun;
    [SerializeField] private GameObject go_CyclingHit;
    [SerializeField] private UILabel label_Hit;
    [SerializeField] private UILabel label_Homerun;
    [SerializeField] private UILabel label_CyclingHit;
    [SerializeField] private Animation ani_Type;

    [Header("[REWARD_RESULT]")]
    [SerializeField] private GameObject go_RewardResult;
    [SerializeField] private EffectLuckyBallResultRewardItemUI uiRewardItem01;
    [SerializeField] private EffectLuckyBallResultRewardItemUI[] uiRewardItem;
    [SerializeField] private UIGrid grid;
    [SerializeField] private Animation ani_Reward;
    [SerializeField] private GameObject go_Result01;
    [SerializeField] private GameObject go_Result10;
    [SerializeField] private UIButton button_AllOpen;
    [SerializeField] private UILabel label_TouchDesc01;
    [SerializeField] private UILabel label_TouchDesc10;

    [Header("[BONUS_REWARD_RESULT]")]
    [SerializeField] private EffectLuckBoallResultBonusItemUI uiBonusItem;

    /// <summary>
    /// Kept so isResult01 and IsRewardOpen can read the current rewards after Apply.
    /// </summary>
    private List<Roulette.Reward> lst;
    private int bonusItemID;
    private bool isResult01 { get { return IsRewardResult01(); } }
    /// <summary>
    /// Only positive IDs count as a bonus, which matches the bonus view's own Apply, which ignores
    /// zero or below.
    /// </summary>
    private bool isBonusReward { get { return 0 < bonusItemID; } }

    /// <summary>
    /// Cleared by OnEnd after it runs, so it fires at most once for each Open.
    /// </summary>
    public Action onEnd;

    public static EffectLuckyBallResult Open(List<Roulette.Reward> lst, int bonusItemID, Action onEnd)
    {
        EffectLuckyBallResult ui = MainUI.ActiveUI<EffectLuckyBallResult>(UI.LuckyBallResult, new UIResc("EffectUI/EffectLuckyBallResult"), true, false);

        if (null != ui)
        {
            ui.Init();
            ui.Apply(lst, bonusItemID);
            ui.onEnd = onEnd;
        }

        return ui;
    }

    /// <summary>
    /// Goes through OnClickClose when an instance exists, so the stage checks and onEnd still
    /// apply; otherwise it only deactivates the UI slot.
    /// </summary>
    public static void Close()
    {
        EffectLuckyBallResult ui = MainUI.GetUI<EffectLuckyBallResult>(UI.LuckyBallResult);
        if (null != ui)
        {
            ui.OnClickClose();
        }
        else
        {
            MainUI.InactiveUI<EffectLuckyBallResult>(UI.LuckyBallResult);
        }
    }

    #region CycleEvent
    public override void Init()
    {
        base.Init();

        uiRewardItem01.Init();
        for (int i = 0; i < uiRewardItem.Length; i++)
        {
            uiRewardItem[i].Init();
        }
        
        UIUtil.SetButton(button_AllOpen, true, Manage.Utility.GetString(936165)/*모두내용보기*/);
        UIUtil.SetLabel(label_TouchDesc01, 936166);
        UIUtil.SetLabel(label_TouchDesc10, 936166);
    }

    public override void Clear()
    {
        base.Clear();
    }

    /// <summary>
    /// Returns false while the banner animates, otherwise tries OnClickClose and reports true even
    /// if a stage check keeps the screen open.
    /// </summary>
    public override bool Shuts()
    {
        if (null != ani_Type && ani_Type.isPlaying)
        {
            return false;
        }

        OnClickClose();
        return true;
    }

    /// <summary>
    /// Runs every frame while active: once the type animation has stopped, it keeps the reward
    /// panel shown and the banner hidden, so the swap needs no animation event. If any of the
    /// references is unassigned, it does nothing.
    /// </summary>
    private void Update()
    {
        if (isActive && null != ani_Type && null != ani_Reward
            && null != go_TypeResult && null != go_RewardResult
            && false == ani_Type.isPlaying)
        {
            SetActiveReward(true);
        }
    }
    #endregion

    #region Apply
    public void Apply(List<Roulette.Reward> lst, int bonusItemID)
    {
        // Rewinding first makes the banner and reward animations replay from the start when the
        // screen is reused.
        Reset();

        // The field must be set before SetRewardResult, because isResult01 reads this.lst, not the
        // parameter.
        this.lst = lst;
        this.bonusItemID = bonusItemID;

        SetTypeResult(lst);
        SetRewardResult(lst);
        SetBonusReward(bonusItemID);

        // Starts with the banner visible and the rewards hidden until Update sees the type
        // animation end.
        SetActiveReward(false);
        SetActiveAllButton(true);
        uiBonusItem.SetActive(false);
        UIUtil.SetButton(button_AllOpen, true, Manage.Utility.GetString(936165)/*모두내용보기*/);
    }

    public void Reset()
    {
        if (null != ani_Type && null != ani_Reward)
        {
            ani_Type.Rewind();
            ani_Reward.Rewind();
        }
    }
    #endregion

    #region Set
    #region SetTypeResult
    private void SetTypeResult(List<Roulette.Reward> lst)
    {
        // The banner shows one type, chosen from the whole list by GetBestType.
        Roulette.RewardType type = Roulette.App.Utility.GetBestType(lst);

        SetHitType(type);
        SetActiveHitDesc(type);
    }

    private void SetHitType(Roulette.RewardType type)
    {
        // All three hit levels share label_Hit; a type matched by no case leaves every label
        // unchanged.
        switch (type)
        {
            case Roulette.RewardType.Hit_1: UIUtil.SetLabel(label_Hit, 936160); break;
            case Roulette.RewardType.Hit_2: UIUtil.SetLabel(label_Hit, 936161); break;
            case Roulette.RewardType.Hit_3: UIUtil.SetLabel(label_Hit, 936162); break;
            case Roulette.RewardType.Homerun: UIUtil.SetLabel(label_Homerun, 936163); break;
            case Roulette.RewardType.CyclingHit: UIUtil.SetLabel(label_CyclingHit, 936164); break;
        }
    }

    private void SetActiveHitDesc(Roulette.RewardType type)
    {
        // All three groups are hidden first so only the chosen one shows; a type matched by no
        // case leaves all three hidden and plays no sound.
        UIUtil.SetActive(go_TypeResult, true);
        UIUtil.SetActive(go_Hit, false);
        UIUtil.SetActive(go_Homerun, false);
        UIUtil.SetActive(go_CyclingHit, false);

        switch (type)
        {
            case Roulette.RewardType.Hit_1:
            case Roulette.RewardType.Hit_2:
            case Roulette.RewardType.Hit_3:
                UIUtil.SetActive(go_Hit, true);
                // Color_07 is the base colour that Hit_1 keeps; Hit_2 and Hit_3 overwrite it in
                // the inner switch.
                UIUtil.SetColor(sprite_Hit, CustomColor.Color_07);
                AppSound.PlayUISound(UIEffectSound.LuckyBall_Item, true);
                switch (type)
                {
                    case Roulette.RewardType.Hit_2: UIUtil.SetColor(sprite_Hit, CustomColor.Color_21); break;
                    case Roulette.RewardType.Hit_3: UIUtil.SetColor(sprite_Hit, CustomColor.Color_22); break;
                }
                break;
            case Roulette.RewardType.Homerun:
                UIUtil.SetActive(go_Homerun, true);
                AppSound.PlayUISound(UIEffectSound.LuckyBall_Homerun, true);
                break;
            case Roulette.RewardType.CyclingHit:
                UIUtil.SetActive(go_CyclingHit, true);
                AppSound.PlayUISound(UIEffectSound.LuckyBall_Cycling, true);
                break;
        }
    }
    #endregion

    #region SetRewardResult
    private void SetRewardResult(List<Roulette.Reward> lst)
    {
        // With a null list, neither reward layout is switched or filled.
        if (null == lst)
        {
            return;
        }

        SetActiveRewardResult01(isResult01);
        if (isResult01)
        {
            // The single reward is applied already open, so uiRewardItem01.isOpen is true and
            // closing is not blocked waiting for a tap.
            SetReward(lst[0]);
        }
        else
        {
            SetReward(lst);
        }
    }

    private void SetReward(Roulette.Reward reward)
    {
        if (null != reward)
        {
            UIUtil.SetActive(uiRewardItem01, true);
            uiRewardItem01.Apply(reward, true);
            uiRewardItem01.onClickOpen = OnClickOpen;
        }
    }

    private void SetReward(List<Roulette.Reward> lst)
    {
        // Slots past the end of the list or holding null are hidden, e.g. with 3 rewards the slots
        // from index 3 on are hidden. The grid is repositioned after each slot changes.
        for (int i = 0; i < uiRewardItem.Length; i++)
        {
            if (lst.Count <= i || null == lst[i])
            {
                UIUtil.SetActive(uiRewardItem[i], false);
                if (null != grid)
                {
                    grid.Reposition();
                }
                continue;
            }
            UIUtil.SetActive(uiRewardItem[i], true);
            uiRewardItem[i].Apply(lst[i]);
            uiRewardItem[i].onClickOpen = OnClickOpen;
            if (null != grid)
            {
                grid.Reposition();
            }
        }
    }
    #endregion
    #region SetBonusReward
    private void SetBonusReward(int itemID)
    {
        if (null == uiBonusItem)
            return;

        uiBonusItem.Apply(itemID);
    }
    #endregion
    #endregion

    #region IsRewardOpen
    /// <summary>
    /// Decides whether closing may proceed: false with no list or while the banner animates. A
    /// single reward defers to uiRewardItem01. Otherwise every listed reward needs a non-null slot
    /// that is open, so a list longer than the slot array returns false. An empty list skips the
    /// loop and returns true.
    /// </summary>
    private bool IsRewardOpen()
    {
        if (null == lst)
        {
            return false;
        }

        if (null != ani_Type && ani_Type.isPlaying)
        {
            return false;
        }

        if (null != lst)
        {
            if (isResult01)
            {
                return uiRewardItem01.isOpen;
            }

            for (int i = 0; i < lst.Count; i++)
            {
                if (uiRewardItem.Length <= i)
                {
                    return false;
                }
                if (null == uiRewardItem[i])
                {
                    return false;
                }
                if (null != uiRewardItem[i] && false == uiRewardItem[i].isOpen)
                {
                    return false;
                }
            }
        }
        return true;
    }

    /// <summary>
    /// Exactly one reward selects the single layout; null or any other count selects the multi-slot
    /// layout.
    /// </summary>
    private bool IsRewardResult01()
    {
        return (null != lst && 1 == lst.Count);
    }
    #endregion

    #region SetActive
    /// <summary>
    /// The all-open button and the multi-reward touch hint are never shown together.
    /// </summary>
    private void SetActiveAllButton(bool isAllButton)
    {
        UIUtil.SetActive(button_AllOpen, isAllButton);
        UIUtil.SetActive(label_TouchDesc10, !isAllButton);
    }

    private void SetActiveReward(bool isReward)
    {
        UIUtil.SetActive(go_TypeResult, !isReward);
        UIUtil.SetActive(go_RewardResult, isReward);
    }

    private void SetActiveRewardResult01(bool isResult01)
    {
        UIUtil.SetActive(go_Result01, isResult01);
        UIUtil.SetActive(go_Result10, !isResult01);
    }

    /// <summary>
    /// The bonus panel takes the place of the multi-reward view while it is shown.
    /// </summary>
    public void SetActiveBonusReward(bool isActive)
    {
        uiBonusItem.SetActiveBonusReward(isActive);
        UIUtil.SetActive(go_Result10, !isActive);
    }  
    #endregion

    #region Event
    /// <summary>
    /// Each tap moves one stage forward. It waits until all rewards are open and while the bonus
    /// animation plays. With several rewards and a bonus ID, the first passing tap shows the bonus
    /// and returns, and a later tap closes the screen. Example: 10 rewards plus bonus ID 5000 need
    /// one tap to show the bonus and another after its animation ends. Single-reward results never
    /// show the bonus.
    /// </summary>
    public void OnClickClose()
    {
        if (!IsRewardOpen())
            return;

        if (uiBonusItem.isActive && uiBonusItem.GetAnimasionState())
        {
            return;
        }

        if (!isResult01 && isBonusReward && !uiBonusItem.isActive)
        {
            SetActiveBonusReward(true);
            return;
        }

        if (null != ani_Type && null != ani_Reward)
        {
            ani_Type.Rewind();
            ani_Reward.Rewind();
        }

        AppSound.PlayUISound(UIEffectSound.Cancel, true);
        MainUI.InactiveUI<EffectLuckyBallResult>(UI.LuckyBallResult);

        OnEnd();
    }

    /// <summary>
    /// Calls OnClickType on every slot, hidden ones included, so every slot ends up open; each
    /// slot's open callback then runs the all-open check.
    /// </summary>
    public void OnClickAllOpen()
    {
        AppSound.PlayUISound(UIEffectSound.Ok, true);

        for (int i = 0; i < uiRewardItem.Length; i++)
        {
            uiRewardItem[i].OnClickType();
        }

        SetActiveAllButton(false);
    }

    /// <summary>
    /// Called after each slot opens; once all are open, the all-open button gives way to the touch
    /// hint.
    /// </summary>
    private void OnClickOpen()
    {
        if (IsRewardOpen())
        {
            SetActiveAllButton(false);
        }
    }
    #endregion

    #region Delegate
    private void OnEnd()
    {
        if (null != onEnd)
        {
            onEnd();
        }
        onEnd = null;
    }
    #endregion
}
