/*
 * Main survival screen view. Init prepares the child panels and routes their clicks upward. Apply
 * fills every panel from rank, play and reward data and keeps the play info for later use, and
 * Update polls timers each frame to switch the play area when they expire. Each OnClick method
 * plays the OK sound and forwards to a public delegate set by the scene; OnClickRetry first checks
 * restart validity and the lose limit locally. The nested PlayUI chooses whether Play or Retry is
 * shown and which label text each carries. Update reads playInfo, so Apply must run before the
 * first frame after Init.
 */
using System;
using UnityEngine;

public class SurvivalMainSceneUI : UIBase
{
	/// <summary>
	/// isEnableEvent turns false once the event timer has expired, which stops all further updates.
	/// isEnablePlay turns true once the sleep timer has expired, which stops the countdown refresh.
	/// </summary>
	private bool isEnablePlay;
	private bool isEnableEvent;

	public System.Action onClickLineup;
	public System.Action onClickRankAdd;
	public System.Action onClickRankReward;
	public System.Action onClickPlay;
	public System.Action onClickRetry;
	public System.Action onClickPremium;
	public System.Action onClickNonePremium;
	public System.Action onClickBasic;
	public System.Action<bool> onClickRewardItem;

	[SerializeField] private SurvivalMainInfoUI					infoUI;
	[SerializeField] private SurvivalMainEmblemWinCountUI		uiEmblemWinCount;		
	[SerializeField] private SurvivalMainLoseIconListUI			uiLoseIconList;

	[SerializeField] private SurvivalMainRankUI					rankUI;
	[SerializeField] private SurvivalRewardUI					rewardUI;

	[SerializeField] private SurvivalMainSceneUI.PlayUI			playUI;

	private Survival.PlayInfo									playInfo;

	private ExpireTimer		remainTimer		{ get { return playInfo.sleepModeTimer; } }
	private ExpireTimer		eventTimer		{ get { return playInfo.eventTimer; } }

	public override void Init()
	{
		base.Init();

		infoUI.Init();
		infoUI.onClickViewLineup	= OnClickLineup;

		// The emblem and lose-icon panels are optional and are null-checked on every use; the
		// other panels are used directly.
		if(null != uiEmblemWinCount ) uiEmblemWinCount.Init();
		if(null != uiLoseIconList )	uiLoseIconList.Init();

		rankUI.Init();
		rankUI.onClickRankAdd		= OnClickRankAdd;
		rankUI.onClickRankReward	= OnClickRankReward;

		rewardUI.Init();
		rewardUI.onClickRewardItem	= OnClickRewardItem;

		isEnablePlay	= false;
		isEnableEvent	= true;
	}

	public override void Clear()
	{
		base.Clear();
	}

	/// <summary>
	/// Event expiry takes priority: when the event timer expires, the play area is redrawn once and
	/// every later frame returns at once. Before that, while the sleep timer runs, the
	/// remaining-time text is refreshed each frame; when it expires, the buttons are redrawn once.
	/// </summary>
	public void Update()
	{
		if (false == isEnableEvent)
			return;

		if (true == eventTimer.isExpire)
		{
			playUI.Apply(playInfo);
			isEnableEvent = false;
			return;
		}

		if (true == isEnablePlay)
			return;

		if (true == remainTimer.isExpire)
		{
			playUI.Apply(playInfo);
			isEnablePlay = true;
		}
		else
		{
			// Passed by ref, which the language allows only because sleepModeTimer is a field of
			// playInfo and not a property.
			string remain = Manage.Utility.ToExpireTimerStringStyle2(ref playInfo.sleepModeTimer);
			playUI.SetRemainTime(remain);
		}
	}

	public void Apply(	Survival.RankInfo rankInfo,
						Survival.PlayInfo playInfo, 
						Survival.VicRewardInfo basicInfo, 
						Survival.VicRewardInfo premiumInfo )
	{
		// Kept for Update, SetLoseIconList and the checks in OnClickRetry.
		this.playInfo = playInfo;

		infoUI.InitLoseUI(playInfo.maxLoseCount);
		infoUI.Apply(
			rankInfo.winCount,
			rankInfo.loseCount,
			playInfo.maxRestartCount - playInfo.restartCurrCount,
			playInfo.isRestartValid
		);

		rankUI.Apply(rankInfo);	
		playUI.Apply(playInfo);

		rewardUI.Apply(basicInfo, premiumInfo, rankInfo.winCount);

		SetEmblemWinCount(rankInfo);
		SetLoseIconList(rankInfo);
	}

	/// <summary>
	/// Redraws only what a restart changes, leaving the rank and reward panels as they are. The
	/// stored playInfo is not replaced, so SetLoseIconList still uses the playInfo from the last
	/// Apply.
	/// </summary>
	public void RefreshRetry(Survival.RankInfo rankInfo, Survival.PlayInfo playInfo)
	{
		infoUI.Apply(
			rankInfo.winCount,
			rankInfo.loseCount,
			playInfo.maxRestartCount - playInfo.restartCurrCount,
			playInfo.isRestartValid
		);
		
		playUI.Apply(playInfo);

		SetEmblemWinCount(rankInfo);
		SetLoseIconList(rankInfo);
	}

	public void RefreshReward(Survival.VicRewardInfo basicInfo, Survival.VicRewardInfo premiumInfo)
	{
		rewardUI.Refresh(basicInfo, premiumInfo);
	}

	private void SetEmblemWinCount( Survival.RankInfo rankInfo )
	{
		if( null != uiEmblemWinCount )
			uiEmblemWinCount.Apply( rankInfo.winCount );
	}

	private void SetLoseIconList( Survival.RankInfo rankInfo )
	{
		if( null != uiLoseIconList )
			uiLoseIconList.Apply(playInfo, rankInfo);
	}

	public void OnClickLineup()
	{
		AppSound.PlayUISound(UIEffectSound.Ok);

		if (null != onClickLineup)
			onClickLineup();
	}

	public void OnClickRankAdd()
	{
		AppSound.PlayUISound(UIEffectSound.Ok);

		if (null != onClickRankAdd)
			onClickRankAdd();
	}

	public void OnClickRankReward()
	{
		AppSound.PlayUISound(UIEffectSound.Ok);

		if (null != onClickRankReward)
			onClickRankReward();
	}

	public void OnClickPlay()
	{
		AppSound.PlayUISound(UIEffectSound.Ok);

		if (null != onClickPlay)
			onClickPlay();
	}

	public void OnClickRetry()
	{
		AppSound.PlayUISound(UIEffectSound.Ok);

		if (false == playInfo.isRestartValid)
		{
			MessageUI.Active(917129);
			return;
		}

		// Retry is refused when the run is limited and the lose count has reached the maximum,
		// even if restarts are still valid.
		if (true == playInfo.isLimit && true == playInfo.isMaxLose)
		{
			MessageUI.Active(917060);
			return;
		}

		if( null != onClickRetry )
			onClickRetry();
	}

	public void OnBasic()
	{
		AppSound.PlayUISound(UIEffectSound.Ok);

		if (null != onClickBasic)
			onClickBasic();
	}
	
	public void OnPremium()
	{
		AppSound.PlayUISound(UIEffectSound.Ok);

		if (null != onClickPremium)
			onClickPremium();
	}

	public void OnClickRewardItem(bool isPremium)
	{
		AppSound.PlayUISound(UIEffectSound.Ok);

		if (null != onClickRewardItem)
			onClickRewardItem(isPremium);
	}

	public void OnClickNonePremium()
	{
		AppSound.PlayUISound( UIEffectSound.Ok );
		
		if( null != onClickNonePremium )
			onClickNonePremium();
	}

	/// <summary>
	/// Serialized nested view that owns the Play and Retry buttons, their description labels and
	/// grids, and the event-period labels.
	/// </summary>
	[Serializable]
	public class PlayUI
	{
		[SerializeField] private UIButton	button_Play;
		[SerializeField] private UILabel	label_PlayDesc;
		[SerializeField] private UIGrid		uiPlayLabelGrid;
		[SerializeField] private UIButton	button_Retry;
		[SerializeField] private UILabel	label_RetryDesc;
		[SerializeField] private UIGrid		uiRetryLabelGrid;
		[SerializeField] private UILabel	label_EventTitle;
		[SerializeField] private UILabel	label_EventDate;

		public void Apply(Survival.PlayInfo info)
		{
			SetButton(info);
			SetEventDate(info.eventStartTime, info.eventEndTime);
		}

		private void SetButton(Survival.PlayInfo info)
		{
			// Once the event has ended, both buttons stay hidden.
			if (true == info.eventTimer.isExpire)
			{
				SetActiveButton(false, false);
				return;
			}
			
			// Otherwise there are four layouts. While the sleep timer runs, Play shows with its
			// description label, which carries the countdown. When it has expired below the lose
			// maximum, Play shows without that label. At the lose maximum, Retry shows with a
			// used/max restart count when restarts are valid, and with a different caption and no
			// description when they are not.
			bool isExpire = info.sleepModeTimer.isExpire;

			// Both buttons are hidden first; each branch below then turns exactly one of them back
			// on.
			SetActiveButton(false, false);

			if (true == isExpire)
			{
				if (true == info.isMaxLose)
				{
					if (true == info.isRestartValid)
					{
						SetActiveButton(false, true);
						UIUtil.SetButton(button_Retry, true, Manage.Utility.GetString(917028));
						UIUtil.SetLabel(label_RetryDesc, Manage.Utility.GetStringFormat(917027, info.restartCurrCount, info.maxRestartCount));
					}
					else
					{
						SetActiveButton(false, true);
						UIUtil.SetButton(button_Retry, true, Manage.Utility.GetString(917059));
						UIUtil.SetActive(label_RetryDesc, false);
						// Grids are repositioned after a label is hidden or shown, so the
						// remaining children are laid out again.
						uiRetryLabelGrid.Reposition();
					}
				}
				else
				{
					SetActiveButton(true, false);
					UIUtil.SetButton(button_Play, true, Manage.Utility.GetString(917026));
					UIUtil.SetActive(label_PlayDesc, false);
					uiPlayLabelGrid.Reposition();
				}
			}
			else
			{
				SetActiveButton(true, false);
				UIUtil.SetButton(button_Play, true, Manage.Utility.GetString(917026));
				UIUtil.SetActive(label_PlayDesc, true);
				uiPlayLabelGrid.Reposition();
			}
		}
		
		private void SetActiveButton(bool isPlay, bool isRetry)
		{
			UIUtil.SetActive(button_Play, isPlay);
			UIUtil.SetActive(button_Retry, isRetry);
		}

		private void SetEventDate(DateTime startDate, DateTime endDate)
		{
			UIUtil.SetLabel(label_EventTitle, Manage.Utility.GetString(917024));
			// Start and end are each passed as year, month, day, hour and minute, ten arguments in
			// that order.
			UIUtil.SetLabel(label_EventDate,
				Manage.Utility.GetStringFormat(917025,
					startDate.Year, startDate.Month, startDate.Day, startDate.Hour, startDate.Minute,
					endDate.Year, endDate.Month, endDate.Day, endDate.Hour, endDate.Minute)
			);
		}

		public void SetRemainTime(string remain)
		{
			UIUtil.SetLabel(label_PlayDesc, remain);
		}
	}
}
