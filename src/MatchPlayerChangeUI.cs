using UnityEngine;
using Match;

/// <summary>
/// The player change popup: while the other side changes players it waits (Waiting), else the
/// user picks who goes out and who comes in (Change).
/// </summary>
public class MatchPlayerChangeUI : UIBase, IGameStateUI
{
	[SerializeField] MatchPlayerChange.MatchChangePlayerSubListUI item_SubList;
	/// <summary>The players who can go out (the runners and the batter, or the fielders), a line each, the one picked marked.</summary>
	[SerializeField] UILabel label_MainPlayers;
	public MatchPlayerChange.MatchChangePlayerSubListUI subListUI { get { return item_SubList; } }

	public enum PopupState { None, Waiting, Change }

	public System.Action onClose;
	public PopupState state { get; private set; }
	IState current;

	public void ChangeState(PopupState next)
	{
		if (current != null) current.Exit();
		current = null;
		state = next;
		switch (next)
		{
			case PopupState.Waiting: current = new MatchPlayerChange.Waiting(this); break;
			case PopupState.Change: current = new MatchPlayerChange.Change(this); break;
		}
		SetActive(next != PopupState.None);
		if (current != null) current.Enter();
	}

	void Update()
	{
		if (current != null) current.Execute();
	}

	/// <summary>Lists the change manager's main players by their index (OnSelectMain's), the picked one marked.</summary>
	public void ShowMainPlayers(MatchPlayerChange.CacheData cache)
	{
		System.Text.StringBuilder text = new System.Text.StringBuilder();
		PlayerChangeData[] mains = cache != null ? cache.changeMgr.mainPlayers : null;
		for (int i = 0; mains != null && i < mains.Length; i++)
		{
			if (mains[i] == null || mains[i].player == null) continue;
			LineupData lineup = mains[i].lineupData;
			string position = lineup.IsPitcherPosition() ? Manage.Utility.GetLineupPositionPitcherName(lineup.pitcher_idx) : Manage.Utility.GetPositionNameENG(lineup.batter_pos);
			bool picked = cache.outPlayerData == mains[i];
			if (text.Length > 0) text.Append('\n');
			text.Append(picked ? "> " : "  ").Append(i).Append(' ').Append(position).Append(' ').Append(mains[i].player.playerBase.name);
		}
		UIUtil.SetLabel(label_MainPlayers, text.ToString());
	}

	/// <summary>A lineup card (the batter and runners when batting, the fielders when fielding): who goes out.</summary>
	public void OnSelectMain(int index)
	{
		MatchPlayerChange.Change change = current as MatchPlayerChange.Change;
		if (change != null) change.OnSelect(change.cacheData.changeMgr.mainPlayers[index]);
	}

	/// <summary>OK: the swaps made go to the game.</summary>
	public void OnClickOK()
	{
		MatchPlayerChange.Change change = current as MatchPlayerChange.Change;
		if (change != null) change.Complete();
	}

	/// <summary>
	/// The game's pause opens the popup: the user's own pause to change players, the other side's
	/// to wait for its change; any other state hides it.
	/// </summary>
	public void OnEnter(StateType type)
	{
		GameInfo info = Match.Instance.gameMgr.gameInfo;
		if (type == StateType.Pause && info.isMyPause) ChangeState(PopupState.Change);
		else if (type == StateType.Pause && info.isOtherPause) ChangeState(PopupState.Waiting);
		else if (state != PopupState.None || isActive) ChangeState(PopupState.None);
	}

	public void OnUpdate(StateType type) { }
	public void OnExit(StateType type) { }

	public void Close()
	{
		ChangeState(PopupState.None);
		if (onClose != null) onClose();
	}
}
