using UnityEngine;

/// <summary>
/// Root MonoBehaviour of the homerun mode. It owns the protocol handler, the sub-scene manager and
/// the scene UI, and asks the server for the mode info on start.
/// </summary>
public class HomerunScene : MonoBehaviour, IScene
{
	/// <summary>
	/// Sub-scene numbers other scenes load this scene with.
	/// </summary>
	public enum SubScene
	{
		Main = (int)HomerunSubScene.Type.HomerunMain,
		Start = (int)HomerunSubScene.Type.HomerunStart,
	}

	public HomerunSceneProtocol sceneProtocol { get; private set; }
	public HomerunSceneManager sceneMgr { get; private set; }
	public HomerunSceneUI sceneUI { get; private set; }

	public HomerunManager homerunMgr { get { return Singleton<HomerunManager>.Inst; } }

	void Start()
	{
		AppScene.Push(this);
		Initialize();
	}

	void OnDestroy()
	{
		if (sceneProtocol != null) { sceneProtocol.Destroy(); sceneProtocol = null; }
		if (sceneMgr != null) { sceneMgr.Destroy(); sceneMgr = null; }
		if (sceneUI != null) { sceneUI = null; MainUI.CleanUIs(); }
	}

	void Update()
	{
		if (sceneMgr != null) sceneMgr.Update();
	}

	bool Initialize()
	{
		sceneProtocol = new HomerunSceneProtocol();
		sceneProtocol.Initialize(this);

		sceneMgr = new HomerunSceneManager();
		sceneMgr.Initialize(this);

		sceneUI = MainUI.ActiveUI<HomerunSceneUI>(UI.HomerunScene, new UIResc("Homerun/HomerunSceneUI"));

		MainBottomUI.Active(MainBottomUI.Type.Default, string.Empty);
		MainTopUI.Active();

		// back from a run (GamePlayScene's game end set Result): the run is recorded first, its
		// answer shows the result and then the main screen is refreshed with the new record
		bool isResult = homerunMgr.status == Homerun.HomerunState.Result;
		if (!isResult) homerunMgr.OnStatus(Homerun.HomerunState.Main);
		sceneMgr.Change(HomerunSubScene.Type.HomerunMain, true);

		if (isResult) sceneProtocol.OnSend_R_HOMERUNMODE_END();
		else sceneProtocol.OnSend_R_HOMERUNMODE_INFO();
		return true;
	}

	/// <summary>
	/// The server's record of the run: its point, homeruns and distance with the rewards paid;
	/// closing it leaves the homerun main screen.
	/// </summary>
	public void OnMatchResult(Homerun.ResultInfo result, Homerun.RewardInfo reward)
	{
		homerunMgr.OnStatus(Homerun.HomerunState.Main);
		string msg = string.Format("{0}\n{1}  {2:0}m", Manage.Utility.GetMoneyText(result.point), result.hrCount, result.distance);
		string title = Manage.Utility.GetString(914006);
		if (reward == null || reward.GetRewardItemCount() == 0 || MessageItemBoxUI.OpenDialog(reward.lstRewardItem, null, null, MsgType.Ok, null, NotiType.Notification, title, msg) == null)
			MessageBoxUI.Open(MsgType.Ok, null, NotiType.Notification, title, msg);
		sceneProtocol.OnSend_R_HOMERUNMODE_INFO();
	}

	public bool OnBack()
	{
		if (sceneMgr == null) return false;
		return sceneMgr.OnBack();
	}

	public bool OnMove(int subScene)
	{
		return sceneMgr != null;
	}

	/// <summary>
	/// Redraws the current sub-scene from the manager's data and the top bar.
	/// </summary>
	public void RefreshUI()
	{
		if (sceneMgr == null) return;
		HomerunMainScene main = sceneMgr.currentObject as HomerunMainScene;
		if (main != null)
		{
			main.RefreshMainUI();
			main.UpdateTicketInfo();
		}
		HomerunStartScene start = sceneMgr.currentObject as HomerunStartScene;
		if (start != null) start.Refresh();
		MainTopUI.Active();
	}

	/// <summary>
	/// The game is played in the play scene; coming back lands on the homerun main screen.
	/// </summary>
	public void OnMatchStart()
	{
		if (!BuildMatch()) return;
		Singleton<AppScene>.Inst.ChangeSubSceneType((int)HomerunSubScene.Type.HomerunMain);
		Match.HRDerby.ApplyHomerunMode(homerunMgr.matchDataMgr, homerunMgr.GetGameSetInfo());
		GameData.OnMatchMode(Match.GameMode.HomerunMode);
		AppScene.Load(SceneType.GamePlayScene, false);
		AppSound.StopBGMSound();
	}

	/// <summary>
	/// The run's match: the chosen batter bats (away) against the chosen pitcher (home), both
	/// sides from the chosen roster, with the buffs bought for the run and the mode's play time.
	/// </summary>
	bool BuildMatch()
	{
		Homerun.GameSetInfo setInfo = homerunMgr.GetGameSetInfo();
		Match.DataManager dataMgr = homerunMgr.matchDataMgr;
		PlayerBase batter = Singleton<CardManager>.Inst.FindCard(setInfo.selectBatterUniqueID);
		int teamID = Singleton<UserBase>.Inst.TeamID;
		int pitcherID = (int)HomerunDefineTBL.GetData(setInfo.selectPitcherType == Homerun.SelectPitcherType.Right_Hand ? eHomerunDefine.eHomerunDefine_PitcherRight : eHomerunDefine.eHomerunDefine_PitcherLeft);
		dataMgr.Initialize();
		dataMgr.SetPlayType(Match.PlayType.Play);
		dataMgr.SetPlayRoster(setInfo.selectRoster);
		dataMgr.setInfo.stadiumID = (int)HomerunDefineTBL.GetData(eHomerunDefine.eHomerunDefine_Stadium);
		if (!TeamFactory.BuildSeasonHRDerby(dataMgr, FieldType.Away, teamID, batter, true, pitcherID, 0) ||
			!TeamFactory.BuildSeasonHRDerby(dataMgr, FieldType.Home, teamID, batter, false, pitcherID, 0))
			return false;
		Match.HRDerby hrDerby = new Match.HRDerby();
		hrDerby.info.playTime = HomerunDefineTBL.GetData(eHomerunDefine.eHomerunDefine_PlayTime);
		Match.HRDerbyRound round = new Match.HRDerbyRound(hrDerby.roundNumber, 0);
		round.SetPlayer(false, new Match.HRDerbyPlayer(batter, 1, teamID, true), hrDerby.info.playTime);
		round.SetPlayer(true, new Match.HRDerbyPlayer(PlayerFactory.BuildNewCard(int.MaxValue, pitcherID), 2, teamID, false), hrDerby.info.playTime);
		hrDerby.rounds.Add(round);
		for (int i = 0; i < (int)BuffItemEffectType.e_MAX; ++i)
		{
			HomerunBuffItemData buff = setInfo.selectBuffItemInfo.GetBuffItemState((BuffItemEffectType)i) ? HomerunBuffItemTBL.GetData(i) : null;
			if (buff != null) hrDerby.hrInfo.buffs.Add(buff);
		}
		dataMgr.ApplyHRDerby(hrDerby);
		return Club.Utility.BuildRealPlayerRecords(dataMgr, FieldType.Away) && Club.Utility.BuildRealPlayerRecords(dataMgr, FieldType.Home);
	}
}
