/*
 * Rebuilds a scroll list of lose icons, one per allowed loss. Each icon is told whether its
 * position is lost and whether the newest loss should animate. The animation flag comes from
 * comparing the lose count with the value kept in PlayerPrefs.
 */
using System.Collections.Generic;  // List
using UnityEngine;

public class SurvivalMainLoseIconListUI : UIBase
{
    [SerializeField] Unit.ScrollViewUI unit_ScrollView = null;

    public ActionLoseCountInfo countInfo { get; private set; }


    public override void Init()
    {
        base.Init();

        countInfo = new ActionLoseCountInfo();
        if (null != unit_ScrollView)
        {
            unit_ScrollView.Init();
            unit_ScrollView.MakeGameObjectPool(5, 5);
        }
    }


    public void Apply(Survival.PlayInfo pInfo, Survival.RankInfo rInfo)
    {
        // Items are cleared first so repeated Apply calls do not stack icons.
        unit_ScrollView.RemoveAll();

        var loseCount = rInfo.loseCount;
        countInfo.Set(loseCount);

        // Indexes start at 1, so icon i counts as lost when i is at most loseCount. With
        // maxLoseCount 5 and loseCount 2, icons 1 and 2 are filled.
        for (int i = 1; i <= pInfo.maxLoseCount; i++)
        {
            var twc = unit_ScrollView.AddItem<SurvivalMainLoseIconItemUI>();
            twc.Apply(i, loseCount, countInfo.isAction);
        }
        unit_ScrollView.Reposition();
    }


    //-------------------------------------------------------------------------------
    public class ActionLoseCountInfo
    {
        public int prevValue { get; private set; }
        public int currValue { get; private set; }

        public bool isAction { get { return prevValue < currValue; } }
        public int regValue  { get { return PlayerPrefs.GetInt("Survival_LoseCount", 0); } private set { PlayerPrefs.SetInt("Survival_LoseCount", currValue); } }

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
}
