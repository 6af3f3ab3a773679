using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Player inventory screen: the cards kept out of the roster (the team's every card counts against the inventory size),
/// the cards picked, and the lock, release and extend buttons. Each card is shown (a tap picks
/// it or takes the pick back), picked ones and locked ones marked.
/// </summary>
public class PlayerInvenSceneUI : UIBase
{
	[SerializeField] UILabel label_Count = null;
	[SerializeField] PlayerTradeListUI lstCard = null;

	public List<PlayerBase> players { get; private set; }
	public List<int> selected { get; private set; }

	public dgOnUIEventArg1 onClickCard;
	public Action onClickLock;
	public Action onClickRelease;
	public Action onClickExtend;

	public void Apply(List<PlayerBase> list, int invenCount, List<int> picked)
	{
		players = (list != null) ? list : new List<PlayerBase>();
		selected = picked;
		UIUtil.SetLabel(label_Count, string.Format("{0}/{1}", Singleton<CardManager>.Inst.cardCount, invenCount));
		if (null == lstCard) return;
		lstCard.Apply(players, null, OnClickCard);
		lstCard.SetMarks(picked, true);
	}

	public void OnClickCard(int uID) { if (null != onClickCard) onClickCard(uID); }
	public void OnClickLock() { if (null != onClickLock) onClickLock(); }
	public void OnClickRelease() { if (null != onClickRelease) onClickRelease(); }
	public void OnClickExtend() { if (null != onClickExtend) onClickExtend(); }
}
