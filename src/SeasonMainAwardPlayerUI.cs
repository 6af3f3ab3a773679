/*
 * Shows a carousel of season award slots and scrolls through them on its own: one slot per pitcher
 * award type, then one per batter award type. Init takes the slot objects from a pool into the
 * grid once. Apply fills them in order through SetPitcherAwards and SetBatterAwards. Those two
 * share the running m_itemCount as both the list index and the slot count, and if no award type
 * has any ranked player the empty view replaces the grid. Update drives the scrolling from
 * m_ScrollStart, m_Timer, m_DeltaTime and m_Index, and the centering callbacks wired in Apply feed
 * m_Index and m_DeltaTime back into it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

using Manage;
using Unit;


public class SeasonMainAwardPlayerUI : UIBase
{
    [SerializeField] private UILabel label_AwardTitle;

    [SerializeField] private UICenterOnChild m_Center;
    [SerializeField] private UIGrid m_GridAwards;
    [SerializeField] private GameObjectPool mPool;
    [SerializeField] private GameObject goAward;
    [SerializeField] private GameObject goEmpty;
    [SerializeField] private UILabel label_EmptyTitle;

	/// <summary>
	/// Slot objects in grid order: the pitcher slots from Init's first loop come first, then the
	/// batter slots. The fill methods index this list by position.
	/// </summary>
	private List<GameObject> m_AwardList = new List<GameObject>();

    /// <summary>
    /// Number of slots filled by the last Apply (15 after both fill loops); it is also the wrap
    /// bound for the scroll index.
    /// </summary>
    private int m_itemCount = 0;
    private int m_awardCount = 0;

    private bool m_ScrollStart = false;
    float m_Timer = 0;
    /// <summary>
    /// Seconds since the current slot was centered. A value of -1 means a centering move is
    /// running, and Update waits until OnCenterMoveEventFinish resets it to 0.
    /// </summary>
    float m_DeltaTime = 0;
    /// <summary>
    /// Index of the slot currently centered, set by OnCenter and by Update when it advances.
    /// </summary>
    int m_Index = 0;

    private bool isInit = false;

    private SeasonManager seasonMgr
    {
        get { return Singleton<SeasonManager>.Inst; }
    }

    public override void Init()
    {
        base.Init();

		// Seven pitcher slots first, then eight batter slots, matching the loop counts in
		// SetPitcherAwards and SetBatterAwards.
		for (int i = 0; i < 7; ++i)
		{
			GameObject go = mPool.AddChild(m_GridAwards.gameObject);
			if (go == null) continue;
			SeasonMainAwardPlayerItemUI ui = go.GetComponent<SeasonMainAwardPlayerItemUI> ();
			if (ui == null) continue;
			m_AwardList.Add(go);
		}

		for (int i = 0; i < 8; ++i)
		{
			GameObject go = mPool.AddChild(m_GridAwards.gameObject);
			if (go == null) continue;
			SeasonMainAwardPlayerItemUI ui = go.GetComponent<SeasonMainAwardPlayerItemUI> ();
			if (ui == null) continue;
			m_AwardList.Add(go);
		}
    }

    public override void Clear()
    {            
        ResetData();
        base.Clear();
    }

    private void SetDefaultUI()
    {
        if (seasonMgr.seriesType == SERIES_TYPE.REGULAR)
            UIUtil.SetLabel(label_AwardTitle, 911222);
        else
            UIUtil.SetLabel(label_AwardTitle, 911241);

        UIUtil.SetLabel(label_EmptyTitle, 911223);
    }

    private void ResetData()
    {
        m_ScrollStart = false;
        m_itemCount = 0;
        m_Timer = 0;
        m_DeltaTime = 0; 
    }

    public void Apply(SeasonManager sMgr)
    {
        SetDefaultUI();
        // ResetData zeroes m_itemCount so the fill methods start writing at list index 0.
        ResetData();

        UIUtil.SetActive(goAward, true);
        UIUtil.SetActive(goEmpty, false);

        int pitcherCount = SetPitcherAwards();
        int batterCount = SetBatterAwards();

        // This counts award types with at least one ranked player, not slots; m_itemCount holds
        // the slot count.
        int awardCount = pitcherCount + batterCount;
        if (awardCount == 0)
        {
            UIUtil.SetActive(goAward, false);
            UIUtil.SetActive(goEmpty, true);
        }
        else
        {
            for (int i = 0; i < m_AwardList.Count; ++i)
			{
				var u = m_AwardList[i].GetComponent<SeasonMainAwardPlayerItemUI>();
                if (u != null)
                {
                    // Each slot gets its own position and the total slot count, e.g. position 3 of
                    // 15.
                    u.ApplyPageCount(i, m_itemCount);
                }
            }

            // The grid is laid out only on the first non-empty Apply; later calls reuse the same
            // pooled slots in place.
            if (!isInit) m_GridAwards.Reposition();

            isInit = true;

            // Restarts the one-second wait before scrolling begins.
            m_ScrollStart = false;
            m_Timer = 0;

            if (null != m_Center)
            {
                m_Center.onCenter = OnCenter;
                m_Center.onFinished = OnCenterMoveEventFinish;
            }

        }
    }

    void OnCenter(GameObject go)
    {
        // Finds which slot the centering component landed on, so Update continues from there,
        // including after a manual drag.
        for (int i = 0; i < m_AwardList.Count; ++i)
        {
            if (m_AwardList[i].gameObject == go)
            {
                m_Index = i;
                return;
            }
        }
    }

    void OnCenterMoveEventFinish()
    {
        m_DeltaTime = 0;
    }

    void Update()
    {
        // Nothing to scroll until Apply has filled slots.
        if (m_itemCount <= 0) return;

        // First phase: wait one second after Apply before scrolling starts.
        if (!m_ScrollStart)
        {
            m_Timer += UnityEngine.Time.deltaTime;

            if (1f <= m_Timer)
            {
                m_Timer = 0;
                m_ScrollStart = true;
            }
            return;
        }

        // A centering move is still running; hold until its finish callback resets the timer to 0.
        if (0.0f > m_DeltaTime)
        {
            return;
        }

        m_DeltaTime += UnityEngine.Time.deltaTime;

        if (m_AwardList == null) return;

        if (m_itemCount <= m_Index) return;

        if (m_AwardList[m_Index] == null) return;

        // Every two seconds, advance one slot and wrap to 0 at the end. With 15 slots, index 14
        // becomes 15, which is not below 15, so it resets to 0. Setting the timer to -1 makes the
        // next advance wait for the move to finish.
        if (2f <= m_DeltaTime)
        {
            m_DeltaTime = -1;
            m_Index++;
            if (m_Index >= m_itemCount)
            {
                m_Index = 0;
            }
            m_Center.CenterOn(m_AwardList[m_Index].transform);
        }
    }

    private int SetPitcherAwards()
    {
        int awardCount = 0;

        // Award type values 0 to 6 are cast from the loop index and translated to the record type
        // used for ranking.
        for (int i = 0; i < 7; ++i)
        {
            SeasonPitcherAwardType pitcherAward = (SeasonPitcherAwardType)i;
            UnitEnum.PlayerRecord recType = Season.Utility.TranslatePitcherAwardRecordType(pitcherAward);
            List<Season.TopRankerInfo> topPlayerList = seasonMgr.playerRecRanking.GetTopPlayers(recType, false, 5);

			// Post-increment: the first pitcher slot is list entry 0 and is passed position 1
			// below.
			var go = m_AwardList[m_itemCount++];
            if (go == null) continue;
            var item = go.GetComponent<SeasonMainAwardPlayerItemUI>();
            if (item == null) continue;

            // The item gets its 1-based position (m_itemCount is already incremented) and the
            // ranking list, which may be null or empty.
            item.Apply(recType, topPlayerList, m_itemCount);
            if (topPlayerList != null && topPlayerList.Count > 0)
                ++awardCount;
        }

        return awardCount;
    }

    private int SetBatterAwards()
    {
        int awardCount = 0;

        for (int i = 0; i < 8; ++i)
        {
            SeasonBatterAwardType batterAward = (SeasonBatterAwardType)i;
            UnitEnum.PlayerRecord recType = Season.Utility.TranslateBatterAwardRecordType(batterAward);
            List<Season.TopRankerInfo> topPlayerList = seasonMgr.playerRecRanking.GetTopPlayers(recType, true, 5);

            // Continues from where SetPitcherAwards left m_itemCount, so batter slots are entries
            // 7 to 14 and get positions 8 to 15.
            var go = m_AwardList[m_itemCount++];
            
            if (go == null) continue;
            var item = go.GetComponent<SeasonMainAwardPlayerItemUI>();
            if (item == null) continue;

            item.Apply(recType, topPlayerList, m_itemCount);
            if (topPlayerList != null && topPlayerList.Count > 0)
                ++awardCount;
        }

        return awardCount;
    }
}
