using Net;

/// <summary>
/// Scout sub-scene: a scouter of a kind is sent out with the options chosen (R_SCOUT_DISPATCH),
/// the players it found are shown (R_SCOUT_DETAIL_INFO), one is recruited (R_SCOUT_RECRUIT, after
/// the Scout_Confirm popup) or the scouter is called home (R_SCOUT_RELEASE).
/// </summary>
public class PlayerRecruitScoutScene : PlayerRecruitSubScene
{
	private PlayerRecruitScoutSceneUI scoutSceneUI;
	private ScoutManager scoutMgr { get { return Singleton<ScoutManager>.Inst; } }

	/// <summary>The option chosen for each SCOUTER_OPTION_TYPE (0 none), sent with the dispatch.</summary>
	private int[] optionData = new int[(int)SCOUTER_OPTION_TYPE.MAX];

	public PlayerRecruitScoutScene(PlayerRecruitScene root, bool bRootScene, bool bBackScene)
		: base(root, Type.Scout, bRootScene, bBackScene)
	{
	}

	public PlayerRecruit.ScoutState currStat { get; private set; }

	public override void Enter()
	{
		base.Enter();

		scoutSceneUI = sceneUI.ActivePlayerRecruitScoutUI();
		if (null != scoutSceneUI)
		{
			scoutSceneUI.onClickScouter = OnClickScouter;
			scoutSceneUI.onClickScouterOption = OnClickScouterOption;
			scoutSceneUI.onClickPlayer = OnClickPlayer;
			scoutSceneUI.onClickDispatch = OnClickDispatch;
			scoutSceneUI.onClickRecruit = OnClickRecruit;
			scoutSceneUI.onClickRelease = OnClickRelease;
		}

		MainBottomUI.Active(MainBottomUI.Type.Default, Manage.Utility.GetString(933093));

		currStat = PlayerRecruit.ScoutState.Send;
		System.Array.Clear(optionData, 0, optionData.Length);
		GProtocol.OnSend_R_SCOUT_INFO();
	}

	public override void Exit()
	{
		base.Exit();
		scoutSceneUI = null;
		sceneUI.InactivePlayerRecruitScoutUI();
	}

	public void Apply()
	{
		if (null != scoutSceneUI) scoutSceneUI.Apply(optionData);
	}

	/// <summary>A scouter out shows what it found; one at home is made ready to send.</summary>
	private void OnClickScouter(byte scoutKind)
	{
		scoutMgr.SetSelectScouter(scoutKind);
		Scouter scouter = scoutMgr.GetScouterByKind(scoutKind);
		if (scouter != null && scouter.IsEmpty == 0)
		{
			currStat = PlayerRecruit.ScoutState.Report;
			scouter.lstPlayerData.Clear();
			GProtocol.OnSend_R_SCOUT_DETAIL_INFO(scoutKind);
			return;
		}
		currStat = PlayerRecruit.ScoutState.Send;
		Apply();
	}

	/// <summary>optionState is the option's ID: chosen for its type, or taken off when it was.</summary>
	private void OnClickScouterOption(SCOUTER_OPTION_TYPE type, byte optionState)
	{
		optionData[(int)type] = optionData[(int)type] == optionState ? 0 : optionState;
		Apply();
	}

	private void OnClickPlayer(int playerIndex)
	{
		scoutMgr.selectPlayerIndex = playerIndex;
		Apply();
	}

	/// <summary>Sends the selected scouter with the options, once the money for its cost is there.</summary>
	private void OnClickDispatch()
	{
		int[] row = ManageScoutSendTBL.GetDataList().Find(x => x[0] == scoutMgr.selectScoutKind);
		if (row == null || currStat != PlayerRecruit.ScoutState.Send) return;

		long gold = row[1] == 1 ? row[2] : 0, cash = row[1] == 2 ? row[2] : 0;
		foreach (ManageScoutOptionData option in ManageScoutOptionTBL.GetDataList())
		{
			if (optionData[option.scoutOptionType] != option.scoutOptionID) continue;
			gold += option.scoutOptionCostGameMoney;
			cash += option.scoutOptionCostCash;
		}
		if (!Manage.App.Utility.OpenMoveShopMessageBox(E_GAME_MONEY.eGM_POINT, gold)) return;
		if (!Manage.App.Utility.OpenMoveShopMessageBox(E_GAME_MONEY.eGM_CASH, cash)) return;

		GProtocol.OnSend_R_SCOUT_DISPATCH(scoutMgr.selectScoutKind, optionData);
	}

	private void OnClickRecruit()
	{
		if (scoutMgr.GetSelectedScoutPlayer() == null) return;
		PlayerRecruitCommonPopupUI.Open(PlayerRecruitCommonPopupUI.Type.Scout_Confirm, OnRecruitConfirm);
	}

	private void OnRecruitConfirm(MsgID id)
	{
		ScouterPlayer player = scoutMgr.GetSelectedScoutPlayer();
		if (id != MsgID.Ok || player == null) return;

		if (userBase.GetMoney(E_GAME_MONEY.eGM_POINT) < player.nScoutCost)
		{
			MessageUI.Active(933089, 3f);
			return;
		}
		GProtocol.OnSend_R_SCOUT_RECRUIT(scoutMgr.selectScoutKind, player.btPlayerIndex);
	}

	private void OnClickRelease()
	{
		Scouter scouter = scoutMgr.GetScouterByKind(scoutMgr.selectScoutKind);
		if (scouter != null && scouter.IsEmpty == 0) GProtocol.OnSend_R_SCOUT_RELEASE(scoutMgr.selectScoutKind);
	}

	/// <summary>The scouter is out: the options chosen went with it.</summary>
	public void ApplyDispatch()
	{
		System.Array.Clear(optionData, 0, optionData.Length);
		currStat = PlayerRecruit.ScoutState.Report;
		Apply();
	}

	/// <summary>The recruited player's card joins the team.</summary>
	public void ApplyRecruit(ScoutPlayerInfo info)
	{
		cardMgr.BuildCard(info.nUniqueID, info.nPlayerUID, info.btEnchant, info.btBreakValue);
		MainTopUI.RefreshMyMoney();
		currStat = PlayerRecruit.ScoutState.Send;
		Apply();
	}
}
