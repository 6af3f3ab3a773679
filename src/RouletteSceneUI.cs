/*
 * Container for the roulette screen's four child panels. Each panel is optional and null-checked
 * before use. Apply fills every panel from RouletteManager. Refresh and Adjust update the play
 * ball, select and reward list panels, and differ only in which method they call on the select
 * panel. The play button path runs from the select panel to OnClickPlay, which plays the ball
 * animation and then invokes onClickPlay.
 */
using UnityEngine;
using System;

using Manage;

public class RouletteSceneUI : UIBase
{
	#region private variant

	//--[ui object]-------------------------
	[SerializeField] private RouletteWinnerUI						uiWinner;
	[SerializeField] private RoulettePlayBallUI					uiPlayBall;
	[SerializeField] private RouletteRewardListUI				uiRewardList;
	[SerializeField] private RoulettePlaySelectUI				uiPlaySelect;

	//  Singleton : RouletteManager
	private RouletteManager							rouletteMgr		{ get { return Singleton<RouletteManager>.Inst; } } 
  /// <summary>
  /// Set by the owning scene. It receives the free, gold and lucky-count values once the ball
  /// animation ends.
  /// </summary>
  public System.Action<int, int, int> onClickPlay;

	#endregion

	#region public methods

	//---------------------------------------------------------------------------------------------
	//  override from UIBase
	public override void Init()
	{
		base.Init();

    if (null != uiWinner)
    {
      uiWinner.Init();
    }

    if (null != uiRewardList)
    {
      uiRewardList.Init();
    }
	}

	public override void Clear()
	{
		base.Clear();
	}


	//---------------------------------------------------------------------------------------------

		//--[set information at once]----
	public void Apply()
	{
		SetWinner();
		SetPlayBall();
		SetRewardList();
		SetPlaySelect();
	}

	public void Refresh()
	{
    if (null != uiPlayBall)
    {
      uiPlayBall.Adjust(rouletteMgr);
    }

    if (null != uiPlaySelect)
    {
      uiPlaySelect.Refresh();
    }

		if(uiRewardList != null)
			uiRewardList.Adjust(rouletteMgr);
	}

	public void Adjust()
	{
    if (null != uiPlayBall)
    {
      uiPlayBall.Adjust(rouletteMgr);
    }

    if (null != uiPlaySelect)
    {
      uiPlaySelect.Adjust();
    }

		if(uiRewardList != null)
			uiRewardList.Adjust(rouletteMgr);
	}
 
  #endregion

  #region private func

  void SetWinner()
  {
    if (null != uiWinner)
    {
      uiWinner.Apply(rouletteMgr);
    }
  }

  void SetPlayBall()
  {
    if (null != uiPlayBall)
    {
      uiPlayBall.Apply(rouletteMgr);
    }
  }

  void SetRewardList()
  {
    if (null != uiRewardList)
    {
      uiRewardList.Apply(rouletteMgr);
    }
  }

  void SetPlaySelect()
  {
    if (null != uiPlaySelect)
    {
      // Re-bound on every Apply, so the select panel always reports to this UI.
      uiPlaySelect.onClickPlay = OnClickPlay;
      uiPlaySelect.Apply();
    }
  }

  void OnClickPlay(int nFree, int nGold, int nLuckyCount)
  {
    AppSound.PlayUISound(UIEffectSound.Ok);

    if (null != uiPlayBall)
    {
      // The request callback runs only after the play-ball animation completes. Without a play
      // ball panel, nothing is sent.
      uiPlayBall.OnPlayBall(true, () => 
        {
          if (onClickPlay != null)
          {
            onClickPlay(nFree, nGold, nLuckyCount);
          }
        });
    }
  }
  #endregion

  #region [public]
  public bool IsPlayBall()
  {
    // A missing play ball panel counts as playing, so back presses are consumed rather than
    // closing the screen.
    if (null == uiPlayBall)
    {
      return true;
    }
    return uiPlayBall.IsPlayBall();
  }
  #endregion
}
