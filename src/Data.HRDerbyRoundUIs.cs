/*
 * Holds the round slots of a swing contest and reveals finished rounds one after another.
 * ApplyRounds binds each slot to its round by round and match number. ApplyRoundResult then plays
 * a round's result; while one is animating, it only records the latest finished round. Update
 * waits until no slot of the current round is still animating, refreshes the next round's players,
 * and plays that round's result until it passes the recorded round.
 */
using UnityEngine;

using Match;

/// <summary>
/// 스윙대결의 라운드 목록
/// </summary>
public class HRDerbyRoundUIs : UIBase
{
    /// <summary>
    /// isAnimation is true while a chain of results is playing. noAniRound is the round now
    /// playing, and noSetRound is the last round whose result is due.
    /// </summary>
    private bool isAnimation { get; set; }
    private int noAniRound { get; set; }
    private int noSetRound { get; set; }
    
	[SerializeField]
    private HRDerbyRoundUI[] uiRounds;
	[SerializeField]
	private float aniTime = 1.0f;

	public override void Init()
    {
        base.Init();
    }

    public override void Clear()
    {
        base.Clear();
    }

    /// <summary>
    /// Slots are first bound without results, then every ended round from 1 to noMaxRound is queued
    /// with animation. For example, with rounds 1 to 3 ended, round 1 starts playing and noSetRound
    /// becomes 3, so Update later plays rounds 2 and 3 in turn.
    /// </summary>
    public void ApplyRounds(Match.HRDerbyRounds hrRounds)
    {
        ApplyRounds(hrRounds, false);
        for(int i = 1; i <= hrRounds.noMaxRound; i++)
        {
            if(hrRounds.IsRoundEnd(i))
            { ApplyRoundResult(i, true); }
        }
    }
    public void ApplyRounds(Match.HRDerbyRounds hrRounds, bool isResult)
    {
        // Resetting the counters and flag drops any chain in progress.
        this.noAniRound = 0;
        this.noSetRound = 0;
		this.isAnimation = false;

		for(int idx = 0; idx < this.uiRounds.Length; idx++)
		{
            if (null == this.uiRounds[idx])
                continue;
                
        	// A slot whose round and match numbers yield no round keeps its current contents.
        	Match.HRDerbyRound round = hrRounds.GetRound(this.uiRounds[idx].noRound, this.uiRounds[idx].noMatch);
			if(round != null)
			{
				this.uiRounds[idx].ApplyRound(round, isResult);
			}
		}
    }

    public void ApplyRoundResult(int noRound, bool isAnim)
    {
        // While a chain plays, a new round only extends how far the chain runs; Update reaches it
        // in order.
        if(this.isAnimation)
        {
            this.noSetRound = noRound;
            return;
        }

        this.isAnimation = isAnim;
        this.noAniRound = noRound;
        this.noSetRound = noRound;
        ApplyPlayResult(noRound, isAnim);
        // Without animation the result shows at once, so the next round's players are refreshed
        // right away.
        if(false == isAnim)
        {
            ApplyNextRound(noRound + 1);
        }
    }
    private void Update()
    {
        if(this.isAnimation && false == IsAniPlaying(this.noAniRound))
        {
            // The next round's players are shown before the check. After the last due round (say
            // 3), round 4 is refreshed, and noSetRound 3 < 4 ends the chain.
            ApplyNextRound(++this.noAniRound);
            if(this.noSetRound < this.noAniRound)
            {
                this.isAnimation = false;
                return;
            }
            ApplyPlayResult(this.noAniRound, this.isAnimation);
        }
    }

    private bool IsAniPlaying(int noRound)
    {
		HRDerbyRoundUI hrRoundUI = null;
		for(int idx = 0; idx < this.uiRounds.Length; idx++)
		{
            hrRoundUI = this.uiRounds[idx];
            if(hrRoundUI != null)
			{
    	        if(hrRoundUI.noRound == noRound && hrRoundUI.isAnim)
				    return true;
			}
		}
        return false;
    }

    private void ApplyPlayResult(int noRound, bool isAnim)
    {
		foreach(HRDerbyRoundUI roundUI in this.uiRounds)
		{
            if(roundUI == null)
				continue;

            if(roundUI.noRound != noRound)
				continue;
				
            if(roundUI.hrRound == null)
				continue;
				
            if(roundUI.hrRound.isResult)
            {
                // Each slot of the round that has a result gets the configured aniTime when
                // animating, otherwise zero, which shows the winner immediately.
                roundUI.RefreshResult(isAnim ? this.aniTime : 0.0f);
            }
		}
    }
    private void ApplyNextRound(int noRound)
    {
		foreach(HRDerbyRoundUI roundUI in this.uiRounds)
		{
            if(roundUI == null)
				continue;

            if(roundUI.noRound != noRound)
				continue;

            roundUI.RefreshRound();
		}
    }
    public static HRDerbyRoundUIs GetHRDerbyRoundUIs(GameObject goRootObj, GameObject uiPrefab)
	{
		// An existing instance under the root is reused. Only when none is found is the prefab
		// instantiated, parented, and given zero position and unit scale.
		HRDerbyRoundUIs HRDRoundUIs = GameObjectUtil.FindChildInComponent<HRDerbyRoundUIs> (goRootObj.transform);
		if(null == HRDRoundUIs)
		{
			GameObject goInst = GameObject.Instantiate(uiPrefab);
			goInst.transform.parent = goRootObj.transform;
			goInst.transform.localPosition = Vector3.zero;
			goInst.transform.localScale = Vector3.one;
			HRDRoundUIs = GameObjectUtil.FindChildInComponent<HRDerbyRoundUIs> (goInst.transform);
		}
		if(null == HRDRoundUIs) {
			// Still null means the new instance holds no HRDerbyRoundUIs; the error is logged and
			// null is returned.
			Debug.LogErrorFormat("GetHRDerbyRoundUIs Error : {0}, {1}", HRDRoundUIs, uiPrefab.GetType());
		}
		return HRDRoundUIs;
	}
}
