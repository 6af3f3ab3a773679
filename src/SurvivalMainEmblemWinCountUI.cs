/*
 * Shows the current win count and, when the count has risen since the value saved in PlayerPrefs,
 * an effect group with the previous and new counts plus a sound. Init creates the count tracker,
 * which Apply needs because it updates the tracker before either group is drawn.
 */
using UnityEngine;

public class SurvivalMainEmblemWinCountUI : UIBase
{
    [SerializeField] GameObject rootDefaultGroup = null;
    [SerializeField] UILabel label_DefaultWinCount = null;
    [SerializeField] GameObject rootEffectGroup = null;
    [SerializeField] UILabel label_PrevEmblemWinCount = null;
    [SerializeField] UILabel label_CurrEmblemWinCount = null;
    
    [SerializeField] UILabel label_PrevEffectWinCount = null;
    [SerializeField] UILabel label_CurrEffectWinCount = null;
    


    public ActionWinCountInfo countInfo { get; private set; }
    /// <summary>
    /// False until Init has created countInfo.
    /// </summary>
    public bool isEffectAction { get { return (null != countInfo) ? countInfo.isAction : false; } }


    public override void Init()
    {
        base.Init ();
        countInfo = new ActionWinCountInfo();
    } //SurvivalMainEmblemWinCountUI.Init
	 
    public void Apply(int winCount) 
    {
        SetData(winCount);
        SetDefualtGroup();
        SetEffectGroup();
    }

    private void SetDefualtGroup()
    {
        UIUtil.SetActive(rootDefaultGroup, !isEffectAction);
        UIUtil.SetLabel(label_DefaultWinCount, countInfo.currValue);
    }

    private void SetEffectGroup()
    {
        UIUtil.SetActive(rootEffectGroup, isEffectAction);

        UIUtil.SetLabel(label_PrevEmblemWinCount,   countInfo.prevValue);
        UIUtil.SetLabel(label_PrevEffectWinCount,   countInfo.prevValue);
        UIUtil.SetLabel(label_CurrEmblemWinCount,   countInfo.currValue);
        UIUtil.SetLabel(label_CurrEffectWinCount,   countInfo.currValue);
        
        if(isEffectAction)
            AppSound.PlayUISound(UIEffectSound.SurvivalMain_WinCount);
    }


    private void SetData(int winCount)
    {
        countInfo.Set(winCount);
    }

    public class ActionWinCountInfo
    {
        public int prevValue { get; private set; }
        public int currValue { get; private set; }

        public bool isAction { get { return prevValue < currValue; } }
        /// <summary>
        /// Persisted under "Survival_WinCount" with a default of 0. The setter writes currValue, so
        /// Set assigns currValue before storing.
        /// </summary>
        public int regValue  { get { return PlayerPrefs.GetInt("Survival_WinCount", 0); } private set { PlayerPrefs.SetInt("Survival_WinCount", currValue); } }

        /// <summary>
        /// Example: with 3 stored, Set(5) gives currValue 5 and prevValue 3, stores 5, and isAction
        /// is true. Set(0) or Set(-2) gives 0 for both values and stores 0, so no effect plays.
        /// </summary>
        public void Set(int val)
        {
            currValue = (val < 0) ? 0 : val;

            if (0 < val)
            {
                prevValue = regValue;
                regValue = currValue;
            }
            else
            {
                regValue = currValue;
                prevValue = currValue;
            }
        }
    }
} //class SurvivalMainEmblemWinCountUI
