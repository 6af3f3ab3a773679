/*
 * Shows a popup that splits the draft list into groups of five entries and previews one group at a
 * time on the card items. Numbered group buttons and previous/next navigation, which wraps around,
 * choose the group. Open activates the popup through MainUI and calls Apply. Apply resets the
 * group data and pooled buttons through ClearPool, builds the groups and buttons, refreshes group
 * 0 and sets whether the play button is enabled. Every group change goes through OnClickGroupNo,
 * which refreshes only when the number differs from selectGroupNo. Confirming invokes onPlayDraft
 * before the static Close hides the popup.
 */
using UnityEngine;
using System.Collections.Generic;

public class PlayerDraftNominationResultBoxUI : UIBase
{
    #region Constant

    #endregion

    #region SerializeField

    [SerializeField]
    private UIGrid grid_GroupNo;

    [SerializeField]
    private PlayerDraftResultPreviewCardItemUI[] cardItems;

    [SerializeField]
    private UIButton button_OnPlayDraft;

    #endregion

    #region Object

    public System.Action onPlayDraft;
    public List<PlayerDraftBase> lstData;
    /// <summary>
    /// Pool of group number buttons, made from the NominationGroupNoItemUI prefab on the first
    /// Init; ClearPool calls Remove on it for grid_GroupNo before each rebuild.
    /// </summary>
    private GameObjectPool goPoolWrap;
    #endregion

    #region Property

    /// <summary>
    /// Consecutive slices of the draft list, each cardCount entries long; the list index is the
    /// group number.
    /// </summary>
    public List<List<PlayerDraftBase>> lstDraftBaseGroupDatas { get; private set; }

    public List<NominationGroupNoItemUI> lstGroupNoItems { get; private set; }

    /// <summary>
    /// Fixed group size, which is also the number of preview cards shown at once.
    /// </summary>
    private int cardCount
    {
        get
        {
            return 5;
        }
    }

    /// <summary>
    /// Number of whole groups; it is set in Apply only when lstDrafts is present, and ClearPool
    /// does not reset it.
    /// </summary>
    public int groupCount { get; private set; }
    /// <summary>
    /// Group currently shown on the cards; ClearPool resets it to 0.
    /// </summary>
    public int selectGroupNo { get; private set; }
    #endregion

    #region Init, Clear

    public override void Init()
    {
        base.Init();
        // The pool is created only on the first Init, so later Init calls keep the same pool.
        if( null == this.goPoolWrap)
        {
            this.goPoolWrap = GameObjectPool.MakeComponent(this.gameObject, UIManager.LoadOBJ( new UIResc( "PlayerDraft/NominationGroupNoItemUI")), 10, 10);
        }

        if( null != cardItems)
        {
            foreach( var item in cardItems)
            {
                item.Init();
            }
        }
        SetStaticUI();
    }

    public override void Clear()
    {
        base.Clear();
    }

    //팝업 나갈 때 부모 재정의
    public override bool Shuts()
    {
        Close();
        return true;
    }
    #endregion

    #region Private method

    /// <summary>
    /// Resets the selection to group 0 and empties the group data and button lists, creating them
    /// on first use so that the Apply builders can append to them.
    /// </summary>
    private void ClearPool()
    {
        selectGroupNo = 0;

        if (null == this.lstDraftBaseGroupDatas)
        {
            this.lstDraftBaseGroupDatas = new List<List<PlayerDraftBase>>();
        }

        this.lstDraftBaseGroupDatas.Clear();

        if( null == this.lstGroupNoItems )
        {
            this.lstGroupNoItems = new List<NominationGroupNoItemUI>();
        }
        
        this.lstGroupNoItems.Clear();

        if( null != this.goPoolWrap)
        {
            this.goPoolWrap.Remove(this.grid_GroupNo.gameObject);
        }
    }
    #endregion

    #region public method
    //기본 정보 적용
    public void Apply(PlayerDraft.SetInfo setInfo)
    {
        // This must run first, because the builders below append to the lists that ClearPool
        // empties.
        ClearPool();

        if (null != setInfo.lstDrafts)
        {
            // Integer division drops a trailing partial group: 12 entries give 12 / 5 = 2 groups,
            // and the last 2 entries are never shown.
            this.groupCount = setInfo.lstDrafts.count / cardCount;
            ApplyDraftBaseGroupListDatas(this.groupCount, setInfo.lstDrafts.lstDraftBases);
            ApplyNominationGroupNoUI(groupCount);
        }
        // Runs even without data; Refresh then skips the card and button updates because both
        // lists are empty.
        Refresh(selectGroupNo);
        SetEnableButton(setInfo);
    }
    #endregion

    #region onClick
    //뽑기 시작하기 선택
    public void OnPlayDraft()
    {
        // The callback runs before Close, so the caller acts while the popup is still active.
        if (null != this.onPlayDraft)
        {
            this.onPlayDraft();
        }
        Close();
    }

    //닫기
    public void OnClose()
    {
        Close();
    }

    //이전 그룹 넘버
    public void OnPrevGroup()
    {
        // Wraps backwards: with 3 groups, stepping back from group 0 goes to group 2.
        int prevGroup = this.selectGroupNo - 1;

        if (prevGroup < 0)
        {
            prevGroup = this.groupCount - 1;
        }

        OnClickGroupNo(prevGroup);
    }

    //다음 그룹 넘버
    public void OnNextGroup()
    {
        // Wraps forwards: with 3 groups, stepping on from group 2 goes to group 0.
        var nextGroup = this.selectGroupNo + 1;

        if (groupCount <= nextGroup)
        {
            nextGroup = 0;
        }

        OnClickGroupNo(nextGroup);
    }
    #endregion

    #region Apply
    /// <summary>
    /// Takes one pooled button per group, labels it with its index and routes its click to
    /// OnClickGroupNo; pooled objects without NominationGroupNoItemUI are skipped and not listed.
    /// </summary>
    void ApplyNominationGroupNoUI(int groupCount)
    {
        for (int i = 0; i < groupCount; i++)
        {
            GameObject obj = this.goPoolWrap.AddChild(this.grid_GroupNo.gameObject);
            if (null != obj)
            {
                NominationGroupNoItemUI ui = obj.GetComponent<NominationGroupNoItemUI>();
                if (null != ui)
                {
                    ui.Apply(i);
                    ui.onClickGroupNo = OnClickGroupNo;
                    this.lstGroupNoItems.Add(ui);
                }
            }
        }
    }

    /// <summary>
    /// Copies entries in list order, e.g. group 1 takes indices 5 to 9; lstDraftBases must hold at
    /// least groupCount * cardCount entries.
    /// </summary>
    void ApplyDraftBaseGroupListDatas(int groupCount, List<PlayerDraftBase> lstData)
    {

        if (0 < groupCount)
        {
            int index = 0;
            for (int i = 0; i < groupCount; i++)
            {
                List<PlayerDraftBase> lstGroup = new List<PlayerDraftBase>();

                for (int j = 0; j < cardCount; j++)
                {
                    lstGroup.Add(lstData[index++]);
                }
                this.lstDraftBaseGroupDatas.Add(lstGroup);

                this.grid_GroupNo.Reposition();
            }
        }
        this.grid_GroupNo.Reposition();
    }
    #endregion
    #region refresh
    /// <summary>
    /// The sound plays on every click, but clicking the group that is already selected does not
    /// refresh.
    /// </summary>
    void OnClickGroupNo(int groupNo)
    {
        AppSound.PlayUISound(UIEffectSound.MenuSelect, true, 0, 0.0f);
        if( !this.selectGroupNo.Equals(groupNo))
        {
            this.selectGroupNo = groupNo;
            Refresh(this.selectGroupNo);
        }
    }
    void Refresh(int groupNo)
    {
        SetGroupNoSelected(groupNo);

        SetDraftBaseUIs(groupNo);

        if( null != this.grid_GroupNo)
        {
            this.grid_GroupNo.Reposition();
        }
    }

    void SetDraftBaseUIs(int groupNo)
    {
        if(null != this.lstDraftBaseGroupDatas && 0 < this.lstDraftBaseGroupDatas.Count)
        {
            // groupNo must be below the group count; the wrapping in OnPrevGroup and OnNextGroup
            // keeps it in that range.
            List<PlayerDraftBase> lstDatas = this.lstDraftBaseGroupDatas[groupNo];

            for( int i=0; i < lstDatas.Count; i++)
            {
                this.cardItems[i].Apply(lstDatas[i]);
            }
        }
    }

    void SetGroupNoSelected(int groupNo)
    {
        if (null != this.lstGroupNoItems && 0 < this.lstGroupNoItems.Count)
        {
            foreach (var item in this.lstGroupNoItems)
            {
                // Every button receives the selected number and sets its own selected state from
                // it.
                item.SetSelected(groupNo);
            }
        }
    }

    void SetEnableButton(PlayerDraft.SetInfo setInfo)
    {
        // The play button is enabled only in result mode or when isMaxDraft is set.
        UIUtil.SetButton(this.button_OnPlayDraft, (setInfo.isResultMode || setInfo.isMaxDraft), null);
    }
    #endregion
    #region Static Function

    void SetStaticUI()
    {
        UIUtil.SetLabel(transform, "LabelGx_NominationResultDesc", GameTextManager.messageIdPlayerDraft.mid_934025);
        UIUtil.SetLabel(transform, "LabelGx_WarringDesc", GameTextManager.messageIdPlayerDraft.mid_934026);
        UIUtil.SetLabel(transform, "LabelGx_OnPlayDraft", GameTextManager.messageIdCommon.mid_934044);
        UIUtil.SetLabel(transform, "LabelGx_OnClose", GameTextManager.messageIdCommon.mid_934078);
    }

    /// <summary>
    /// Returns null when MainUI gives no instance, and Apply is then skipped; callers attach
    /// onPlayDraft to the returned box after Apply has already run.
    /// </summary>
    public static PlayerDraftNominationResultBoxUI Open(PlayerDraft.SetInfo setInfo)
    {
        PlayerDraftNominationResultBoxUI boxUi = MainUI.ActiveUI<PlayerDraftNominationResultBoxUI>(UI.PlayerDraftNominationResultBoxUI, new UIResc("PlayerDraft/PlayerDraftNominationResultBoxUI"));

        if (null != boxUi)
        {
            boxUi.Apply(setInfo);
        }

        return boxUi;
    }

    /// <summary>
    /// Static, so the click handlers and Shuts can hide the popup by its UI id without holding an
    /// instance.
    /// </summary>
    public static void Close()
    {
        AppSound.PlayUISound(UIEffectSound.Cancel, true, 0, 0.0f);
        MainUI.InactiveUI<PlayerDraftNominationResultBoxUI>(UI.PlayerDraftNominationResultBoxUI);
    }
    #endregion
}
