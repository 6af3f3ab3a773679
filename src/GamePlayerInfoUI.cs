/*
 * Shows the pitcher-versus-batter view during the PlayerStatusView match state, and hides it in
 * every other state. On entering that state it fills the pitcher panel from the defending team and
 * the batter panel from the attacking team's current batter. It also resets the description label
 * and replays both position tweens. Init registers SetSkipText for OnGameMessage, which restyles
 * the description while the state is still PlayerStatusView.
 */
using UnityEngine;

using Manage;
using Match;

using Unit;

public class GamePlayerInfoUI : UIBase, IGameStateUI
{
	[SerializeField] GamePlayerInfo pitcher, batter;
	[SerializeField] TweenPosition tween_Pitcher, tween_Batter;
	[SerializeField] GameObject prefab_Card;
	[SerializeField] UILabel label_Desc;
	[SerializeField] StringUIs unit_Strings;

	GameManager gameMgr { get { return Instance.gameMgr; } }
	Team offenceTeam { get { return gameMgr.attackTeam; } }
	Team defenceTeam { get { return gameMgr.defenseTeam; } }

	public void OnEnter(Match.StateType state)
	{
		SetActive(state);
		if (!isActive) { return; }

		Apply();
	}

	public void OnUpdate(Match.StateType state)
	{
	}

	public void OnExit(Match.StateType state)
	{
	}

	/// <summary>
	/// The static label is set once here, not on each Apply.
	/// </summary>
	public override void Init()
	{
		base.Init();
		SetStaticString();

		gameMgr.gameInterface.AttachDelegate("OnGameMessage", SetSkipText);
	}

    /// <summary>
    /// Empties the EffectAniCheck event list on this object, if there is one, before the base
    /// cleanup.
    /// </summary>
    public override void Clear()
    {
		EffectAniCheck aniCheck = gameObject.GetComponent<EffectAniCheck>();

		if (aniCheck != null)
			aniCheck.onEvent.Clear();

		base.Clear();
	}

	/// <summary>
	/// The description gets its default text, color and gradient back, undoing any change
	/// SetSkipText made in an earlier view. Tweens are reset before playing, so each entry starts
	/// from the beginning.
	/// </summary>
	void Apply()
	{
		if ( pitcher == null || batter == null) { SetActive(false); }

		pitcher.Apply(defenceTeam, defenceTeam.pitcher, prefab_Card);
		batter.Apply(offenceTeam, offenceTeam.curBatter, prefab_Card);

		if(null != label_Desc)
		{
			UIUtil.SetLabel(label_Desc, 910325);
			UIUtil.SetColor(label_Desc, CustomColor.Color_07);
			label_Desc.applyGradient = true;
		}

		if(null != tween_Pitcher)
		{
			tween_Pitcher.ResetToBeginning();
			tween_Pitcher.PlayForward();
		}

		if(null != tween_Batter)
		{
			tween_Batter.ResetToBeginning();
			tween_Batter.PlayForward();
		}
	}

	void SetStaticString()
	{
		StringUIs.SetLabel(unit_Strings, 0, 910019);
	}

	/// <summary>
	/// The args are ignored. Any OnGameMessage during PlayerStatusView swaps the description to
	/// another string and color and turns its gradient off.
	/// </summary>
	public void SetSkipText(object[] args)
	{
		if(gameMgr.GetGameState() == StateType.PlayerStatusView)
		{
			if(null != label_Desc)
			{
				UIUtil.SetLabel(label_Desc, 910315);
				UIUtil.SetColor(label_Desc, CustomColor.Color_13);
				label_Desc.applyGradient = false;
			}
		}
	}

	void EndEffect()
	{
		SetActive(false);
	}

	/// <summary>
	/// Only PlayerStatusView shows the panel.
	/// </summary>
	public void SetActive(Match.StateType state)
	{
		bool bActive = false;
		switch(state)
		{
			case Match.StateType.PlayerStatusView:
			bActive = true;
			break;
		}

		SetActive(bActive);
	}
}
