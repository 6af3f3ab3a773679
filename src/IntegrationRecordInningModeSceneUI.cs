/*
 * Implements the inning-mode record UI as a UIManager with four slots, each holding a record group
 * at the index of its TabType and starting hidden. Tab buttons play a select sound and forward the
 * chosen TabType through onClickTab, and the main group's player buttons forward a uID through
 * onPlayerDetail. SetTabGroup redraws the tab toggles and mode guide from a SetInfo. As an IState,
 * entering runs onEnterEvent, while Execute and Exit do nothing.
 */
using Integration;
using Integration.Record;
using System;
using UnityEngine;

public class IntegrationRecordInningModeSceneUI : UIManager,IState
{
    /// <summary>
    /// One tab button whose serialized type decides both its label text and whether its toggle is
    /// on.
    /// </summary>
    [Serializable]public class TabUI
    {
        public TabType type;
        #region SerializeField
        /// <summary>
        /// トグル.
        /// </summary>
        [SerializeField]
        private UIToggle uiToggle = null;
        /// <summary>
        /// ラベル(戦績名)
        /// </summary>
        [SerializeField]
        private UILabel label_Name = null;
        #endregion


        /// <summary>
        /// 初期化.
        /// </summary>
        public void Init()
        {
            SetName();
        }

        /// <summary>
        /// 状態適用.
        /// </summary>
        /// <param name="tab"></param>
        public void Apply(TabType tab)
        {
            if (null != this.uiToggle)
            {
                // The toggle is on only when this tab's type equals the selected tab, so applying
                // one TabType to every TabUI leaves only the matching tabs on.
                this.uiToggle.Set(type.Equals(tab), true);
            }
        }

        private void SetName()
        {
            // Types outside these four cases leave the label untouched.
            switch (type)
            {
                case TabType.Main: UIUtil.SetLabel(this.label_Name, 940009); break;
                case TabType.Team: UIUtil.SetLabel(this.label_Name, 940010); break;
                case TabType.Pitcher: UIUtil.SetLabel(this.label_Name, 940011); break;
                case TabType.Batter: UIUtil.SetLabel(this.label_Name, 940012); break;
            }
        }
    }

    [Serializable]public class TabGroupUIs
    {
        #region SerializeField
        [SerializeField]
        private TabUI[] uiTabs = null;

		#endregion

		public void Init()
        {
            // A null or empty tab array does nothing.
            if (null != uiTabs && 0 < uiTabs.Length)
            {
                for (int i = 0; i < uiTabs.Length; i++)
                {
                    uiTabs[i].Init();
                }
            }
        }
        public void Apply(TabType tab)
        {
            if (null != uiTabs && 0 < uiTabs.Length)
            {
                foreach (var tabUI in uiTabs)
                {
                    tabUI.Apply(tab);
                }
            }
        }
    }

    /// <summary>
    /// Enter時コールバック設定.
    /// </summary>
    public Action onEnterEvent = null;
    /// <summary>
    /// Set by the scene to forward a player uID and a selected tab; each stays unused while null.
    /// </summary>
    public Action<int> onPlayerDetail = null;
    public Action<TabType> onClickTab = null;

    #region SerializeField
    /// <summary>
    /// タブグループ.
    /// </summary>
    [SerializeField]
    private TabGroupUIs uiTabGroup = null;

    /// <summary>
    /// ガイドUI.
    /// </summary>
    [SerializeField]
    private GuideMarkUI uiGuide = null;

	#endregion

	/// <summary>
	/// ステップ：メイン.
	/// </summary>
	public IntegrationRecordMainStepUI uiMainGroup = null;
    /// <summary>
    /// ステップ：チーム.
    /// </summary>
	public IntegrationRecordTeamStepUI uiTeamGroup = null;
    /// <summary>
    /// ステップ：投手.
    /// </summary>
	public IntegrationRecordPitcherStepUI uiPitcherGroup = null;
    /// <summary>
    /// ステップ：打者.
    /// </summary>
	public IntegrationRecordBatterStepUI uiBatterGroup = null;

    /// <summary>
    /// 初期化.
    /// </summary>
    public override void Init()
    {
        // Four base slots are created before base.Init, one for each group that Active then places
        // at its TabType index.
        NewBases(4);
        base.Init();

        Active<IntegrationRecordMainStepUI>((int)TabType.Main, new UIResc(uiMainGroup));
        Active<IntegrationRecordTeamStepUI>((int)TabType.Team, new UIResc(uiTeamGroup));
        Active<IntegrationRecordPitcherStepUI>((int)TabType.Pitcher, new UIResc(uiPitcherGroup));
        Active<IntegrationRecordBatterStepUI>((int)TabType.Batter, new UIResc(uiBatterGroup));
        // Every group starts hidden after being registered.
        SetActiveAll(false);

        if (null != this.uiTabGroup)
        {
            this.uiTabGroup.Init();
        }

        // コールバック設定.
        if (null != this.uiMainGroup)
        {
            // This is a plain field assignment: the scene also sets uiMainGroup.onEnterEvent when
            // it enters, and whichever assignment runs last is the one invoked.
            this.uiMainGroup.onEnterEvent = new Action(this.ApplyMainGroup);
            // Player buttons in the main group reach the scene through OnClickPlayerDetail and
            // onPlayerDetail.
            this.uiMainGroup.onPlayerDetail = new Action<int>(this.OnClickPlayerDetail);
        }

        SetStaticUI();
    }

    /// <summary>
    /// 状態適用.
    /// </summary>
    public void Apply(SetInfo setInfo)
    {
        // Tab state is drawn first, then OnClickTab plays the sound and forwards the tab. When the
        // scene handles it, its OnChangTab calls SetTabGroup again with its own setInfo.
        SetTabGroup(setInfo);
        OnClickTab(setInfo.tabType);
    }

    private void ApplyMainGroup()
    {

    }

    /// <summary>
    /// タブ状態適用.
    /// </summary>
    public void SetTabGroup(SetInfo setInfo)
    {
        // Expects uiTabGroup and uiGuide to be assigned in the inspector.
        this.uiTabGroup.Apply(setInfo.tabType);
        SetGuideString(setInfo);
    }

    /// <summary>
    /// 静的なUIパーツの更新
    /// </summary>
    private void SetStaticUI()
    {

    }


    /// <summary>
    /// ガイド文言の更新
    /// </summary>
    private void SetGuideString(SetInfo setInfo)
    {
        // Only the Season, VersusAction and VersusSimul modes update the guide; any other mode
        // leaves the guide as it was.
        switch (setInfo.modeType)
        {
            case IntegrationRecordSubScene.Type.Season: this.uiGuide.Apply(100, 2); break;
            case IntegrationRecordSubScene.Type.VersusAction: this.uiGuide.Apply(101, 2); break;
            case IntegrationRecordSubScene.Type.VersusSimul: this.uiGuide.Apply(102, 2); break;
        }
    }

    #region コールバック設定.
    /// <summary>
    /// [メイン]ボタン.
    /// </summary>
    public void OnClickMainTab()
    {
        // Like the other tab buttons, this goes through OnClickTab, so the select sound plays and
        // the scene is told.
        OnClickTab(TabType.Main);
    }
    /// <summary>
    /// [チーム]ボタン.
    /// </summary>
    public void OnClickTeamTab()
    {
        OnClickTab(TabType.Team);
    }
    /// <summary>
    /// [投手]ボタン.
    /// </summary>
    public void OnClickPitcherTab()
    {
        OnClickTab(TabType.Pitcher);
    }
    /// <summary>
    /// [打者]ボタン.
    /// </summary>
    public void OnClickBatterTab()
    {
        OnClickTab(TabType.Batter);
    }
    /// <summary>
    /// [TAB]ボタンの処理.
    /// </summary>
    private void OnClickTab(TabType type)
    {
        // The sound plays even when no onClickTab handler is set.
        AppSound.PlayUISound(UIEffectSound.MenuSelect);

        if (null != this.onClickTab)
        {
            this.onClickTab(type);
        }
    }
    /// <summary>
    /// [選手ボタン]押したときの処理.
    /// </summary>
    /// <param name="uID"></param>
    private void OnClickPlayerDetail(int uID)
    {
        if (null != this.onPlayerDetail)
        {
            this.onPlayerDetail(uID);
        }
    }
    #endregion

    #region IState 実装
    public void Enter()
    {
        if (null != this.onEnterEvent) { this.onEnterEvent(); }
    }
    public void Execute() {}
    public void Exit() {}
    #endregion
}
