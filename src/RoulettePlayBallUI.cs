/*
 * Drives the lucky-ball play panel: a gauge bar, an animated accumulated-gold number with a tier
 * sprite, an event marker and the play animation. Apply and Adjust both redraw all of these from a
 * RouletteManager. OnPlayBall starts the play and shake animations and stores a callback. Update
 * then polls anim_Play every frame and, once it stops, hides the play effect and runs the callback
 * a single time.
 */
using UnityEngine;
using Roulette.App;
using Manage.App;
using System;

public class RoulettePlayBallUI : UIBase
{
	[SerializeField]	UIProgressBar progressBar_LuckyGauge;
	[SerializeField]	UILabel label_AccGold;
	[SerializeField]	UISprite sprite_AccGold;
	[SerializeField]	UITweenNumber tweenNumber;
	[SerializeField]	GameObject eff_Play;
	[SerializeField]	GameObject eff_Gauge;
	[SerializeField]	Animation anim_Play;
	[SerializeField]	Animation anim_Gauge;
	[SerializeField]	Animation anim_Shake;
	[SerializeField]	GameObject eventGroup;
	
	public Action onPlayEnd;

	/// <summary>
	/// These read table values on each access; the tier thresholds in SetSpriteAccGold are the last
	/// three multiplied by unit.
	/// </summary>
	private int unit { get { return LuckyBallDefineTBL.GetData(LuckyBallDefine.Roulette_Lucky_Unit); } }
	private int firstGauge { get { return LuckyBallDefineTBL.GetData(LuckyBallDefine.Roulette_Lucky_First_Gauge_MaxCost); } }
	private int secondGauge { get { return LuckyBallDefineTBL.GetData(LuckyBallDefine.Roulette_Lucky_Second_Gauge_1); } }
	private int thirdGauge { get { return LuckyBallDefineTBL.GetData(LuckyBallDefine.Roulette_Lucky_Second_Gauge_2); } }

	public override void Init()
	{
		base.Init();
	}

	public override void Clear()
	{
		base.Clear();
	}

	void Update()
	{
		// While idle this branch runs every frame, so eff_Play is kept hidden; OnPlayEnd only
		// calls out when a callback is pending.
		if(null != anim_Play)
		{
			if(false == anim_Play.isPlaying)
			{
				UIUtil.SetActive(eff_Play, false);
				OnPlayEnd();
			}
		}
	}

	public void Apply(RouletteManager rouletteMgr)
	{
		SetProgressBar(rouletteMgr);
		SetAccGold(rouletteMgr);
		SetSpriteAccGold(rouletteMgr);
		SetEvent(rouletteMgr.bonusReward.isValid);
	}

	public void Adjust(RouletteManager rouletteMgr)
	{
		SetAccGold(rouletteMgr);
		SetSpriteAccGold(rouletteMgr);
		SetProgressBar(rouletteMgr);
		SetEvent(rouletteMgr.bonusReward.isValid);
	}

	void SetProgressBar(RouletteManager rouletteMgr)
	{
		UIUtil.SetProgressBar(progressBar_LuckyGauge, rouletteMgr.luckyRate, true);
	}

	void SetAccGold(RouletteManager rouletteMgr)
	{
		string formatString = Manage.Utility.GetString(936157);
		// This local string shadows the unit property; it is the text suffix handed to the number
		// tween, not the gauge multiplier.
		string unit = Manage.Utility.GetString(936158);

		tweenNumber.Set(rouletteMgr.luckyPrice, formatString, unit);
	}

	void SetSpriteAccGold(RouletteManager rouletteMgr)
	{
		// Casting before multiplying keeps the product in long, so large table values don't
		// overflow int. Example: firstGauge 50 and unit 1000 give one = 50000.
		long one = (long)firstGauge * unit;
		long two = (long)secondGauge * unit;
		long three = (long)thirdGauge * unit;

		UIUtil.SetActive(sprite_AccGold, true);

		// The highest threshold is tested first and comparisons are strict. With thresholds 50000,
		// 100000 and 200000, a luckyPrice of 120000 picks R_IMG_005, while exactly 50000 hides the
		// sprite.
		if(three < rouletteMgr.luckyPrice)
		{
			UIUtil.SetSprite(sprite_AccGold, "R_IMG_006", true);
		}
		else if(two < rouletteMgr.luckyPrice)
		{
			UIUtil.SetSprite(sprite_AccGold, "R_IMG_005", true);
		}
		else if(one < rouletteMgr.luckyPrice)
		{		
			UIUtil.SetSprite(sprite_AccGold, "R_IMG_004", true);
		}
		else
		{
			UIUtil.SetActive(sprite_AccGold, false);
		}
	}

	void SetEvent(bool isEvent)
	{
		UIUtil.SetActive(eventGroup, isEvent);
	}

	public bool IsPlayBall()
	{
		// With no animation assigned this reports true, as if a play were running.
		return (null != anim_Play)? anim_Play.isPlaying: true;
	}

	public void OnPlayBall(bool isPlay, Action onPlayEnd)
	{
		// Replaces any callback still pending from an earlier play.
		this.onPlayEnd = onPlayEnd;
		UIUtil.SetActive(eff_Play, isPlay);
		if(null != anim_Play)
		{
			// Rewind restarts the clip from its start even if it was mid-play.
			anim_Play.Rewind();
			anim_Play.Play();
			AppSound.PlayUISound(UIEffectSound.LuckyBall_Start, true, 0f, 0f);
		}

		if(null != anim_Shake)
		{
			anim_Shake.Rewind();
			anim_Shake.Play();
		}
	}

	void OnPlayEnd()
	{
		if(null != onPlayEnd)
		{
			onPlayEnd();
			// Cleared after the call so later idle frames in Update don't run it again.
			onPlayEnd = null;
		}
	}
}
