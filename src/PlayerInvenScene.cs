using System.Collections.Generic;

/// <summary>
/// Player inventory sub-scene of team management: the cards not in the roster. Cards are picked
/// with a tap; the picked ones are locked or unlocked together, or released for points; the
/// inventory is extended a ManageInventoryTBL step at a time.
/// </summary>
public class PlayerInvenScene : TeamManageSubScene
{
	public PlayerInvenScene(TeamManageScene root, bool bRootScene, bool bBackScene)
		: base(root, TeamManageSubScene.Type.PlayerInven, bRootScene, bBackScene)
	{
	}

	public PlayerInvenSceneUI uiInvenScene { get; private set; }

	private readonly List<int> selected = new List<int>();

	public override void Enter()
	{
		base.Enter();
		MainBottomUI.Active(MainBottomUI.Type.Default, TeamManage.Utility.GetCurrSceneName(sceneType), null, -1, false);
		uiInvenScene = sceneUI.ActivePlayerInventoryUI();
		if (uiInvenScene != null)
		{
			uiInvenScene.onClickCard = OnClickCard;
			uiInvenScene.onClickLock = OnClickLock;
			uiInvenScene.onClickRelease = OnClickRelease;
			uiInvenScene.onClickExtend = OnClickExtend;
		}
		selected.Clear();
		Apply();
	}

	public override void Exit()
	{
		uiInvenScene = null;
		sceneUI.InactivePlayerInventoryUI();
		base.Exit();
	}

	public override void Adjust() { Apply(); }

	/// <summary>
	/// Redraws the list from the card manager; picks of cards no longer there are dropped.
	/// </summary>
	public void Apply()
	{
		List<PlayerBase> players = cardMgr.GetNonRosterPlayers();
		selected.RemoveAll(uID => !players.Exists(p => p.uniqueID == uID));
		if (uiInvenScene != null) uiInvenScene.Apply(players, cardMgr.invenCount, selected);
	}

	void OnClickCard(int uID)
	{
		if (!selected.Remove(uID) && cardMgr.GetNonRosterPlayers().Exists(p => p.uniqueID == uID)) selected.Add(uID);
		Apply();
	}

	/// <summary>All picked cards locked unlock; otherwise all are locked.</summary>
	void OnClickLock()
	{
		if (selected.Count == 0) { MessageUI.Active(925528); return; }
		bool allLocked = selected.TrueForAll(uID => cardMgr.FindCard(uID).isLock);
		sceneProtocol.OnSend_R_TEAMCARD_LOCK(new List<int>(selected), !allLocked);
	}

	void OnClickRelease()
	{
		if (selected.Count == 0) { MessageUI.Active(925528); return; }
		if (selected.Exists(uID => cardMgr.FindCard(uID).isLock)) { MessageUI.Active(925013); return; }
		sceneProtocol.OnSend_R_TEAMCARD_RELEASE(new List<int>(selected));
	}

	void OnClickExtend()
	{
		ManageInventoryTBLData data = ManageInventoryTBL.GetCost(cardMgr.invenCount, 1);
		if (data == null) { MessageUI.Active(925261); return; }
		if (userBase.GetMoney(E_GAME_MONEY.eGM_CASH) < data.Cost) { MessageUI.Active(929722); return; }
		// asked first with its cost, as the staff inventory's extend
		MessageBoxUI.Open(MsgType.OkCancel, msg => { if (MsgID.Ok == msg) sceneProtocol.OnSend_R_PLAYER_INVENTORY_EXTEND((byte)data.IncreaseNum); },
			NotiType.Notification, null, Manage.Utility.GetStringFormat(929721, data.IncreaseNum), null, null, data.Cost);
	}
}
