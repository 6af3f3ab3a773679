/*
 * Runs the inning-mode record screen as a sub-scene: Enter switches the app scene, activates its
 * UI and routes that UI's tab clicks, player-detail requests and group enter events back here. The
 * four record groups become states in a TStateManager keyed by TabType, which Execute updates
 * while the scene runs. A tab change is written into the inherited setInfo before the tab toggles,
 * guide and state manager are updated.
 */
using Integration;
using Integration.Record;
using System;
using UnityEngine;

public class IntegrationRecordInningModeScene : IntegrationRecordSubScene
{
    /// <summary>
    /// モード別記録UI.
    /// </summary>
    public IntegrationRecordInningModeSceneUI uiInningMode { get; private set; }

    /// <summary>
    /// ステート管理.
    /// </summary>
    public TStateManager<TabType> stateMgr { get; private set; }
    
    /// <summary>
    /// コンストラクタ.
    /// </summary>
    public IntegrationRecordInningModeScene(IntegrationRecordScene root, Type type, bool bRootScene, bool bBackScene)
        : base(root, type, bRootScene, bBackScene)
    {
    }

	/// <summary>
	/// シーンを開始.
	/// </summary>
	public override void Enter()
	{
        base.Enter();

        // シーン開始設定
        AppScene.Change((int)sceneType);

        // UIの探索
        this.uiInningMode = sceneUI.ActiveRecordInningModeSceneUI();
        // Callbacks are wired only when the UI is found, though Initialize reads uiInningMode's
        // groups directly and so needs this lookup to succeed.
        if (null != this.uiInningMode)
        {
            // Each group's enter event runs a method here that hands the current setInfo to that
            // group.
            this.uiInningMode.uiMainGroup.onEnterEvent = new Action(this.ApplyMainGroup);
            this.uiInningMode.onClickTab = new Action<TabType>(this.OnChangTab);
            this.uiInningMode.onPlayerDetail = new Action<int>(this.OnPlayerDetail);
            this.uiInningMode.uiTeamGroup.onEnterEvent = new Action(this.ApplyTeamGroup);
            this.uiInningMode.uiPitcherGroup.onEnterEvent = new Action(this.ApplyPitcherGroup);
            this.uiInningMode.uiBatterGroup.onEnterEvent = new Action(this.ApplyBatterGroup);
        }
        // 初期化.
        Initialize();
        // Apply is given the field setInfo, so it re-selects the same tab that Initialize already
        // chose.
        Apply(setInfo);
	}

    /// <summary>
	/// シーンが実行され続けている時に呼ばれる.
	/// </summary>
	public override void Execute()
    {
        // 親の処理.
        base.Execute();

        // ステート更新.
        this.stateMgr.Update();
    }

    /// <summary>
	/// シーンを抜ける時に呼ばれる.
	/// </summary>
	public override void Exit()
    {
        this.uiInningMode = null;
        if (null != this.sceneUI)
        {
            this.sceneUI.InactiveRecordInningModeSceneUI();
        }

        // 親の処理.
        base.Exit();
    }

    /// <summary>
    /// バック処理.
    /// </summary>
    public override bool OnBack()
    {
        return false;
    }
    /// <summary>
    /// 初期化.
    /// </summary>
    /// <returns></returns>
    private bool Initialize()
    {
        // The state manager is rebuilt on every Enter, so states from a previous visit are not
        // carried over.
        this.stateMgr = new TStateManager<TabType>(null);
        if (null != this.stateMgr)
        {
            this.stateMgr.Initialize();
            this.stateMgr.Add(TabType.Main, this.uiInningMode.uiMainGroup);
            this.stateMgr.Add(TabType.Team, this.uiInningMode.uiTeamGroup);
            this.stateMgr.Add(TabType.Pitcher, this.uiInningMode.uiPitcherGroup);
            this.stateMgr.Add(TabType.Batter, this.uiInningMode.uiBatterGroup);
            this.uiInningMode.SetActiveAll(false);
            this.OnChangTab(setInfo.tabType);
        }

        return true;
    }

    public void OnChangTab(TabType tab)
    {
        // The tab is stored in the inherited setInfo first, because SetTabGroup reads tabType from
        // it. For example, a Pitcher click sets tabType to Pitcher, turns the Pitcher toggle on
        // and the others off, then switches the state manager to the Pitcher group.
        setInfo.SetTabType(tab);
        this.uiInningMode.SetTabGroup(setInfo);
        this.stateMgr.ChangeState(tab,true);
    }

    public void Apply(SetInfo setInfo)
    {
        // Only the argument's tabType is used; the selection is written into the inherited
        // setInfo, not into the argument.
        OnChangTab(setInfo.tabType);
    }

    private void ApplyMainGroup()
    {
        if (null != this.uiInningMode.uiMainGroup)
        {
            this.uiInningMode.uiMainGroup.Apply(setInfo);
        }
    }
    private void ApplyTeamGroup()
    {
        if (null != this.uiInningMode.uiTeamGroup)
        {
            this.uiInningMode.uiTeamGroup.Apply(setInfo);
        }
    }
    private void ApplyPitcherGroup()
    {
        if (null != this.uiInningMode.uiPitcherGroup)
        {
            this.uiInningMode.uiPitcherGroup.Apply(setInfo);
        }
    }
    private void ApplyBatterGroup()
    {
        if (null != this.uiInningMode.uiBatterGroup)
        {
            this.uiInningMode.uiBatterGroup.Apply(setInfo);
        }
    }
    /// <summary>
    /// Looks up the player card by uID; a found card opens the detail box, otherwise a message is
    /// shown.
    /// </summary>
    private void OnPlayerDetail(int uID)
    {
        var player = Manage.Utility.FindPlayerCard(uID);
        if (player != null)
        {
            PlayerDetailBoxUI.OpenDetail(player, PlayerDetailBoxUI.Type.Defalut, 63);
        }
        else
        {
            MessageUI.Active(940036, -1, true);
        }
    }
}
