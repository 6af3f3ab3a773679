/*
 * Drives the staff experience-up screen from one SetInfo state object: Apply stores it and Refresh
 * pushes it into each nested panel in a fixed order, then clears the change flag and redraws the
 * event banner. Each panel decides its own visibility from setInfo: the empty group outside select
 * mode, the mode tabs inside it, the staff-card or card-pack selection panel by modeType, and the
 * preview whenever a target exists. User input is not acted on here; clicks bubble from inventory
 * lists and pooled cards through each panel's callback to the public Action fields, and the
 * listener is expected to update the state and call Apply again. Init must run first, because it
 * builds the panels' object pools and wires their callbacks.
 */
using Manager;
using Staff.App;
using Staff.Expup;
using System;
using System.Collections.Generic;
using UnityEngine;

public class StaffExpupSceneUI : UIBase
{
    /// <summary>
    /// Outgoing events for the screen's owner. Each is null-checked before it is invoked, so an
    /// unassigned one turns its input into a no-op, although the handlers that play a sound still
    /// play it.
    /// </summary>
    public Action<StaffBase> onClickCard;
    public Action<StaffExpupHelper.HelpItem> onClickCardPack;
    public Action onUnSelected;
    public Action onExpupOK;
    public Action onStaffList;
    public Action onAutoSelect;
    public Action onAutoSelectByCardPack;
    public Action<ExpModeType> onExpMode;

    [SerializeField]
    private EmptyGroupUI uiEmptyGroup = null;
    [SerializeField]
    private ModeSelectGroup uiModeSelectGroup = null;
    [SerializeField]
    private SelectGroupUI uiSelectGroup = null;
    [SerializeField]
    private CardPackSelectGroupUI uiCardPackGroup = null;
    [SerializeField]
    private EventGroupUI uiEventGroup = null;
    [SerializeField]
    private PreviewGroupUI uiPreviewGroup = null;
    [SerializeField]
    private UIButtonGx buttonGx_ExpupOk = null;

    /// <summary>
    /// Screen state last passed to Apply. Init creates a blank instance so the property is non-null
    /// before the first Apply.
    /// </summary>
    public SetInfo setInfo { get; private set; }


    /// <summary>
    /// Wires each panel's card callbacks to this scene's forwarders, so clicks from deep inside the
    /// inventory lists reach onClickCard and onClickCardPack.
    /// </summary>
    public override void Init()
    {
        base.Init();

        if(null == setInfo)
            setInfo = new SetInfo();

        if (null != uiEmptyGroup)
        {
            uiEmptyGroup.Init();
            // The empty group and the staff-card select group share OnClickCard, so a listener
            // cannot tell which panel a staff card click came from.
            uiEmptyGroup.onClickCard = OnClickCard;
        }

        if (null != uiModeSelectGroup)
            uiModeSelectGroup.Init();

        if (null != uiSelectGroup)
        {
            uiSelectGroup.Init();
            uiSelectGroup.onClickCard = OnClickCard;
        }

        if (null != uiCardPackGroup)
        {
            uiCardPackGroup.Init();
            uiCardPackGroup.onClickCard = OnClickCardPack;
        }

        if (null != uiPreviewGroup)
            uiPreviewGroup.Init();

        SetStaticUI();
    }

    /// <summary>
    /// Sets the fixed screen texts and the OK button from numeric string-table ids.
    /// </summary>
    void SetStaticUI()
    {
        UIUtil.SetLabel(transform, "LabelGx_ExpDesc", 929414);
        UIUtil.SetLabel(transform, "Label_StaffListMove", 929416);
        UIUtil.SetButton(buttonGx_ExpupOk, false, 929415);
    }


    /// <summary>
    /// Stores the given reference as the new state rather than a copy, then redraws every panel.
    /// </summary>
    public void Apply(SetInfo _setInfo)
    {
        setInfo = _setInfo;
        Refresh();
    }

    /// <summary>
    /// Adjust is a plain alias for Apply, so it rebuilds every panel instead of patching cards in
    /// place.
    /// </summary>
    public void Adjust(SetInfo _setInfo)
    {
        Apply(_setInfo);
    }

    /// <summary>
    /// Every panel reads setInfo before the change flag is cleared, so the flag stays set for this
    /// whole pass and is off for the next one.
    /// </summary>
    void Refresh()
    {
        SetEmptyGroup();
        SetExpModeGroup();
        SetSelectGroup();
        SetCardPackSelectGroup();
        SetPreviewGroup();
        SetExpupOK();

        if (setInfo.isChange)
            setInfo.ResetChangeFlag();

        // The event banner is drawn last. Its visibility comes from the live event data, not from
        // setInfo.
        uiEventGroup.Apply(setInfo);
    }

    /// <summary>
    /// Empty Group UI 셋팅
    /// </summary>
    void SetEmptyGroup()
    {
        if (null != uiEmptyGroup)
            uiEmptyGroup.Apply(setInfo);
    }

    /// <summary>
    /// Exp Mode Group UI 셋팅
    /// </summary>
    void SetExpModeGroup()
    {
        uiModeSelectGroup.Apply(setInfo);
    }

    /// <summary>
    /// Selected Group UI 셋팅
    /// </summary>
    void SetSelectGroup()
    {
        if (null != uiSelectGroup)
            uiSelectGroup.Apply(setInfo);
    }

    /// <summary>
    /// CardPack Select Group UI 셋팅
    /// </summary>
    void SetCardPackSelectGroup()
    {
        if (null != uiCardPackGroup)
            uiCardPackGroup.Apply(setInfo);
    }

    /// <summary>
    /// Preview Group UI 셋팅
    /// </summary>
    void SetPreviewGroup()
    {
        if(null != uiPreviewGroup)
            uiPreviewGroup.Apply(setInfo);
    }

    void SetExpupOK()
    {
        // OK is usable when either kind of material is chosen. For example, no staff cards but one
        // card pack still enables it.
        UIUtil.SetButtonEnable(buttonGx_ExpupOk, (setInfo.isMaterial || setInfo.isCardPackMaterial));
    }

    /// <summary>
    /// Forwards card clicks from the empty group and the staff-card select group to the owner.
    /// </summary>
    void OnClickCard(StaffBase stBase)
    {
        if (null != onClickCard)
            onClickCard(stBase);
    }

    void OnClickCardPack(StaffExpupHelper.HelpItem hpItem)
    {
        if (null != onClickCardPack)
            onClickCardPack(hpItem);
    }

    public void OnUnSelected()
    {
        if (null != onUnSelected)
            onUnSelected();
    }

    /// <summary>
    /// The confirmation sound plays even when no listener is attached.
    /// </summary>
    public void OnExpupOK()
    {
        AppSound.PlayUISound(UIEffectSound.Ok);

        if (null != onExpupOK)
            onExpupOK();
    }

    public void OnStaffList()
    {
        AppSound.PlayUISound(UIEffectSound.Ok);

        if (null != onStaffList)
            onStaffList();
    }

    public void OnClickAutoSelect()
    {
        if (null != onAutoSelect)
            onAutoSelect();
    }

    public void OnClickAutoSelectByCardPack()
    {
        if (null != onAutoSelectByCardPack)
            onAutoSelectByCardPack();
    }

    /// <summary>
    /// The mode buttons do not change setInfo.modeType themselves. They only report the requested
    /// mode, and the tabs switch only after the listener applies updated state.
    /// </summary>
    public void OnClickCardPackMode()
    {
        if (null != onExpMode)
            onExpMode(ExpModeType.CardPack);
    }

    public void OnClickStaffCardMode()
    {
        if (null != onExpMode)
            onExpMode(ExpModeType.StaffCard);
    }

    public void OnSoundByOK()
    {
        AppSound.PlayUISound(UIEffectSound.Ok);
    }

    public void OnSoundByMenu()
    {
        AppSound.PlayUISound(UIEffectSound.MenuSelect);
    }

    public void OnSoundByCancel()
    {
        AppSound.PlayUISound(UIEffectSound.Cancel);
    }


    /// <summary>
    /// Panel shown outside select mode. Its inventory list lets the user pick a staff card, which
    /// is passed upward through onClickCard.
    /// </summary>
    [Serializable]
    public class EmptyGroupUI
    {
        public Action<StaffBase> onClickCard;

        [SerializeField]
        private GameObject root = null;
        [SerializeField]
        private UILabelGx labelGx_ExpupDesc = null;
        [SerializeField]
        private UILabelGx labelGx_StaffEmptyDesc = null;
        [SerializeField]
        private UILabelGx labelGx_StaffSelectDesc = null;
        [SerializeField]
        private UILabelGx labelGx_StaffExceptDesc = null;
        [SerializeField]
        private StaffExpupInvenListUI uiInvenGroup = null;

        public void Init()
        {
            if (null != uiInvenGroup)
            {
                uiInvenGroup.Init();
                uiInvenGroup.onClickCard = OnClickCard;
            }
            SetStaticUI();
        }


        void SetStaticUI()
        {
            UIUtil.SetLabel(labelGx_ExpupDesc, 929408);
            UIUtil.SetLabel(labelGx_StaffEmptyDesc, 929409);
            UIUtil.SetLabel(labelGx_StaffSelectDesc, 929410);
            UIUtil.SetLabel(labelGx_StaffExceptDesc, 929411);
        }

        /// <summary>
        /// The inventory is rebuilt only while the panel is visible. The filter is reset first so a
        /// filter chosen earlier cannot hide cards, and the selection marks are set only after the
        /// list has been filled.
        /// </summary>
        public void Apply(SetInfo setInfo)
        {
            bool bActive = IsActive(setInfo);

            SetActive(bActive);

            if(bActive)
            {
                uiInvenGroup.ResetFilter();
                uiInvenGroup.Apply(setInfo);
                uiInvenGroup.SetSelected();
            }
        }

        /// <summary>
        /// A null SetInfo is treated as visible rather than skipped.
        /// </summary>
        public void SetActive(SetInfo setInfo)
        {
            if (null != setInfo)
                SetActive(IsActive(setInfo));
            else
                SetActive(true);
        }

        public void SetActive(bool bActive)
        {
            UIUtil.SetActive(root, bActive);
        }

        /// <summary>
        /// This is the exact opposite of ModeSelectGroup.IsActive, so for any non-null setInfo
        /// exactly one of those two panels is shown.
        /// </summary>
        bool IsActive(SetInfo setInfo)
        {
            return !setInfo.isSelectMode;
        }


        void OnClickCard(StaffBase stBase)
        {
            if (null != onClickCard)
                onClickCard(stBase);
        }
    }

    /// <summary>
    /// Two mode tabs. The tab for the current modeType shows its mark sprite and gets a LightBrown
    /// label, and the other tab gets DarkBrown.
    /// </summary>
    [Serializable]
    public class ModeSelectGroup
    {
        [SerializeField]
        private GameObject root = null;
        [SerializeField]
        private UISprite sprite_CardPackMark = null;
        [SerializeField]
        private UISprite sprite_StaffCardMark = null;
        [SerializeField]
        private UILabel label_CardPackMark = null;
        [SerializeField]
        private UILabel label_StaffCardMark = null;

        public void Init()
        {
            SetStaticUI();
        }

        public void Apply(SetInfo setInfo)
        {
            UIUtil.SetActive(root, IsActive(setInfo));
            UIUtil.SetActive(sprite_CardPackMark, setInfo.modeType == ExpModeType.CardPack);
            UIUtil.SetActive(sprite_StaffCardMark, setInfo.modeType == ExpModeType.StaffCard);

            UIUtil.SetColor(label_CardPackMark, ContentsColorTBL.GetColor(setInfo.modeType == ExpModeType.CardPack ? ContentsColorTBL.Type.LightBrown : ContentsColorTBL.Type.DarkBrown));
            UIUtil.SetColor(label_StaffCardMark, ContentsColorTBL.GetColor(setInfo.modeType == ExpModeType.StaffCard ? ContentsColorTBL.Type.LightBrown : ContentsColorTBL.Type.DarkBrown));
        }

        bool IsActive(SetInfo setInfo)
        {
            if (null != setInfo && setInfo.isSelectMode)
                return true;

            return false;
        }

        void SetStaticUI()
        {
            // The starting colours make CardPack look selected until the first Apply recolours
            // both labels.
            UIUtil.SetLabel(label_CardPackMark, 929466, ContentsColorTBL.GetColor(ContentsColorTBL.Type.LightBrown));
            UIUtil.SetLabel(label_StaffCardMark, 929467, ContentsColorTBL.GetColor(ContentsColorTBL.Type.DarkBrown));
        }
    }

    /// <summary>
    /// Staff-card material panel. It shows the target card, one pooled card per selected material,
    /// the inventory, the experience gauges and the auto-select button.
    /// </summary>
    [Serializable]
    public class SelectGroupUI
    {
        public Action<StaffBase> onClickCard;
        public Action<int> onPressCard;

        [SerializeField]
        private GameObject root = null;
        [SerializeField]
        private UIGrid grid = null;
        [SerializeField]
        private UILabelGx labelGx_SelectedDesc = null;
        [SerializeField]
        private Unit.StaffBaseUI unit_StaffBase = null;
        [SerializeField]
        private UISprite sprite_CurGauge = null;
        [SerializeField]
        private UISprite sprite_AddGauge = null;
        [SerializeField]
        private UILabel label_CurExpPrecent = null;
        [SerializeField]
        private UILabel label_AddExpPrecent = null;
        [SerializeField]
        private UIButtonGx buttonGx_AutoSelect = null;

        [SerializeField]
        private GameObject rootTargetCard = null;
        [SerializeField]
        private StaffCardUI targetPrefab = null;
        [SerializeField]
        private StaffCardUI selectedPrefab = null;

        [SerializeField]
        private StaffExpupInvenListUI uiInvenGroup = null;

        public StaffCardUI targetCard { get; private set; }

        /// <summary>
        /// Card views currently taken from the pool, in selection order. Adjust uses them to find
        /// cards by unique id.
        /// </summary>
        public List<StaffCardUI> staffCards { get; private set; }

        /// <summary>
        /// Pool of material card objects created from selectedPrefab and placed under grid.
        /// </summary>
        private GameObjectPool goPool;

        public void Init()
        {
            UIUtil.SetLabel(root, "LabelGx_SourceDesc", 929412);
            UIUtil.SetButton(buttonGx_AutoSelect, true, 929450);

            if (null != targetPrefab && null != rootTargetCard)
            {
                // The target card is created only once and only when both the prefab and its
                // parent are set. Otherwise it stays null and SetTargetCard does nothing.
                targetCard = UIUtil.GetPrefab<StaffCardUI>(rootTargetCard, targetPrefab, false);
            }

            goPool = GameObjectPool.MakeComponent(root, UIManager.LoadOBJ(new UIResc(selectedPrefab)), 8, 8);

            UIUtil.SetColor(label_CurExpPrecent, ContentsColorTBL.GetColor(ContentsColorTBL.Type.Lv));
            UIUtil.SetColor(label_AddExpPrecent, ContentsColorTBL.GetColor(ContentsColorTBL.Type.Green));

            if (null != uiInvenGroup)
            {
                uiInvenGroup.Init();
                uiInvenGroup.onClickCard = OnClickCard;
            }
        }

        /// <summary>
        /// When the panel is hidden, nothing past SetActive runs, so pooled cards and staffCards
        /// stay as last drawn. ClearPool runs before SetSelectCards so the previous cards go back
        /// to the pool before new ones are taken.
        /// </summary>
        public void Apply(SetInfo setInfo)
        {
            bool bActive = IsActive(setInfo);

            SetActive(bActive);

            if (bActive)
            {
                ClearPool();
                SetActive(setInfo);
                SetTargetCard(setInfo);
                SetSelectCards(setInfo);
                SetInvenCards(setInfo);
                SetStaffBaseUI(setInfo);
                SetGauge(setInfo);
                SetAutoSelectButton(setInfo);
            }
        }

        /// <summary>
        /// Updates cards that are already drawn, matched by uniqueID, without touching the pool. A
        /// selected base with no drawn card is ignored. staffCards must already exist, which means
        /// ClearPool or Apply has run.
        /// </summary>
        public void Adjust(SetInfo setInfo)
        {
            foreach(StaffBase staffBase in setInfo.selMaterialBases)
            {
                SetAdjust(staffBase);
            }
        }

        /// <summary>
        /// Linear search in which the first card with the same uniqueID wins. It returns false when
        /// no card matches.
        /// </summary>
        bool SetAdjust(StaffBase stBase)
        {
            foreach(StaffCardUI staffCard in staffCards)
            {
                if(staffCard.uniqueID == stBase.uniqueID)
                {
                    staffCard.Adjust(stBase);
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Returns all of the grid's children to the pool and asks the grid to re-layout only if
        /// something was removed. The list is created on first use and emptied so it matches the
        /// now-empty grid.
        /// </summary>
        public void ClearPool()
        {
            if (goPool.Remove(grid.gameObject))
            {
                grid.repositionNow = true;
            }

            if (null == staffCards)
                staffCards = new List<StaffCardUI>();
            staffCards.Clear();
        }

        void SetTargetCard(SetInfo setInfo)
        {
            if(null != targetCard)
            {
                targetCard.Apply(setInfo.targetBase);
            }
        }

        /// <summary>
        /// Takes one pooled card per selected base, in selMaterialBases order. If the pool returns
        /// nothing or the object lacks StaffCardUI, that base is skipped, so staffCards can end up
        /// shorter than the selection. The grid is repositioned after each entry.
        /// </summary>
        void SetSelectCards(SetInfo setInfo)
        {
            if(null != setInfo && setInfo.isSelectMode)
            {
                foreach (StaffBase staffBase in setInfo.selMaterialBases)
                {
                    var goCard = goPool.AddChild(grid.gameObject);
                    if (goCard != null)
                    {
                        var card = goCard.GetComponent<StaffCardUI>();
                        if (card != null)
                        {
                            card.Init();
                            card.onClickStaffBase = OnClickCard;
                            card.Apply(staffBase);
                            staffCards.Add(card);
                        }
                    }
                    grid.Reposition();
                }
            }
        }


        void SetInvenCards(SetInfo setInfo)
        {
            uiInvenGroup.ResetFilter();
            uiInvenGroup.Apply(setInfo);
            uiInvenGroup.SetSelected();
        }

        /// <summary>
        /// Without a target, the staff base view keeps whatever it last showed.
        /// </summary>
        void SetStaffBaseUI(SetInfo setInfo)
        {
            if (null != setInfo && setInfo.isTarget)
            {
                unit_StaffBase.Apply(setInfo.targetBase);
            }
        }

        /// <summary>
        /// Both sprites take NGUI fill fractions: the current gauge uses targetExpAmount and the
        /// add gauge uses resultExpAmount.
        /// </summary>
        void SetGauge(SetInfo setInfo)
        {
            if (null != sprite_CurGauge)
                sprite_CurGauge.fillAmount = setInfo.targetExpAmount;

            if (null != sprite_AddGauge)
                sprite_AddGauge.fillAmount = setInfo.resultExpAmount;

            SetCurExpPercent(setInfo);
            SetAddExpPercent(setInfo);
        }

        void SetCurExpPercent(SetInfo setInfo)
        {
            // The format "{0:0.##}" keeps at most two decimals and drops trailing zeros: 33.333
            // becomes "33.33", 12.50 becomes "12.5" and 40 becomes "40".
            UIUtil.SetLabel(label_CurExpPrecent, Manage.Utility.GetStringFormat(929428, string.Format("{0:0.##}", setInfo.targetExpPercent)));
        }

        void SetAddExpPercent(SetInfo setInfo)
        {
            // The added-percent label is hidden when no staff-card material is selected.
            UIUtil.SetActive(label_AddExpPrecent, setInfo.isMaterial);

            if(setInfo.isMaterial)
            {
                UIUtil.SetLabel(label_AddExpPrecent, Manage.Utility.GetStringFormat(929427, string.Format("{0:0.##}", setInfo.materialExpPercent)));
            }
        }

        /// <summary>
        /// The auto-select button is shown only while no material is selected. SetButton receives
        /// true only when lstMaterial has at least one entry, so with an empty list the button is
        /// shown but gets false.
        /// </summary>
        void SetAutoSelectButton(SetInfo setInfo)
        {
            UIUtil.SetActive(buttonGx_AutoSelect, !setInfo.isMaterial);
            UIUtil.SetButton(buttonGx_AutoSelect, 0 < setInfo.lstMaterial.Count);
        }

        public void SetActive(SetInfo setInfo)
        {
            if (null != setInfo)
                SetActive(IsActive(setInfo));
            else
                SetActive(true);
        }

        public void SetActive(bool bActive)
        {
            UIUtil.SetActive(root, bActive);
        }

        /// <summary>
        /// Shown only in select mode with StaffCard mode. CardPackSelectGroupUI requires CardPack
        /// mode, so at most one of the two selection panels is visible.
        /// </summary>
        bool IsActive(SetInfo setInfo)
        {
            if (setInfo.isSelectMode && setInfo.modeType == ExpModeType.StaffCard)
                return true;

            return false;
        }


        public void OnClickCard(StaffBase stBase)
        {
            if (null != onClickCard)
                onClickCard(stBase);
        }

        public void OnPressCard(int uID)
        {
            if (null != onPressCard)
                onPressCard(uID);
        }
    }

    /// <summary>
    /// Card-pack counterpart of SelectGroupUI with the same Apply order. Its entries come from
    /// cardPackHelper.items, and it uses isCardPackMaterial, cardPackExpPercent and lstCardPack
    /// instead of the staff-card fields.
    /// </summary>
    [Serializable]
    public class CardPackSelectGroupUI
    {
        public Action<StaffExpupHelper.HelpItem> onClickCard;
        public Action<int> onPressCard;

        [SerializeField]
        private GameObject root = null;
        [SerializeField]
        private UIGrid grid = null;
        [SerializeField]
        private UILabelGx labelGx_SelectedDesc = null;
        [SerializeField]
        private Unit.StaffBaseUI unit_StaffBase = null;
        [SerializeField]
        private UISprite sprite_CurGauge = null;
        [SerializeField]
        private UISprite sprite_AddGauge = null;
        [SerializeField]
        private UILabel label_CurExpPrecent = null;
        [SerializeField]
        private UILabel label_AddExpPrecent = null;
        [SerializeField]
        private UIButtonGx buttonGx_AutoSelect = null;

        [SerializeField]
        private GameObject rootTargetCard = null;
        [SerializeField]
        private StaffCardUI targetPrefab = null;
        [SerializeField]
        private StaffExpCardPackItemUI selectedPrefab = null;

        [SerializeField]
        private StaffExpCardPackInvenListUI uiInvenGroup = null;

        public StaffCardUI targetCard { get; private set; }

        /// <summary>
        /// Card-pack item views currently taken from the pool. Adjust matches them by uniqueID.
        /// </summary>
        public List<StaffExpCardPackItemUI> lstCardPacks { get; private set; }

        GameObjectPool goPool;

        public void Init()
        {
            UIUtil.SetButton(buttonGx_AutoSelect, true, 929450);

            if (null != targetPrefab && null != rootTargetCard)
            {
                targetCard = UIUtil.GetPrefab<StaffCardUI>(rootTargetCard, targetPrefab, false);
            }

            // Pool of card-pack item objects placed under grid, created from selectedPrefab.
            goPool = GameObjectPool.MakeComponent(root, UIManager.LoadOBJ(new UIResc(selectedPrefab)), 4, 4);

            UIUtil.SetColor(label_CurExpPrecent, ContentsColorTBL.GetColor(ContentsColorTBL.Type.Lv));
            UIUtil.SetColor(label_AddExpPrecent, ContentsColorTBL.GetColor(ContentsColorTBL.Type.Green));

            if (null != uiInvenGroup)
            {
                uiInvenGroup.Init();
                uiInvenGroup.onClickCard = OnClickCard;
            }
        }

        public void Apply(SetInfo setInfo)
        {
            bool bActive = IsActive(setInfo);

            SetActive(bActive);

            if (bActive)
            {
                ClearPool();
                SetActive(setInfo);
                SetTargetCard(setInfo);
                SetSelectCards(setInfo);
                SetInvenCards(setInfo);
                SetStaffBaseUI(setInfo);
                SetGauge(setInfo);
                SetAutoSelectButton(setInfo);
            }
        }

        /// <summary>
        /// Reapplies each helper item to the drawn view with the same uniqueID, so changed item
        /// state shows without rebuilding the pool.
        /// </summary>
        public void Adjust(SetInfo setInfo)
        {
            foreach (StaffExpupHelper.HelpItem itMaterial in setInfo.cardPackHelper.items)
            {
                SetAdjust(itMaterial);
            }
        }

        bool SetAdjust(StaffExpupHelper.HelpItem itUnit)
        {
            foreach (StaffExpCardPackItemUI itCardUI in lstCardPacks)
            {
                if (itCardUI.uniqueID == itUnit.uniqueID)
                {
                    itCardUI.Apply(itUnit);
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Same reset as SelectGroupUI.ClearPool: pooled children go back, the grid re-layouts only
        /// if something was removed, and the list is emptied.
        /// </summary>
        public void ClearPool()
        {
            if (goPool.Remove(grid.gameObject))
            {
                grid.repositionNow = true;
            }

            if (null == lstCardPacks)
                lstCardPacks = new List<StaffExpCardPackItemUI>();
            lstCardPacks.Clear();
        }

        void SetTargetCard(SetInfo setInfo)
        {
            if (null != targetCard)
            {
                targetCard.Apply(setInfo.targetBase);
            }
        }

        /// <summary>
        /// Takes one pooled view per helper item, in helper order, skipping any that fail to spawn
        /// or lack the component. Here the click callback is assigned after Apply.
        /// </summary>
        void SetSelectCards(SetInfo setInfo)
        {
            if (null != setInfo && setInfo.isSelectMode)
            {
                foreach (StaffExpupHelper.HelpItem itMaterial in setInfo.cardPackHelper.items)
                {
                    var goCard = goPool.AddChild(grid.gameObject);
                    if (goCard != null)
                    {
                        var card = goCard.GetComponent<StaffExpCardPackItemUI>();
                        if (card != null)
                        {
                            card.Init();
                            card.Apply(itMaterial);
                            card.onClickCardPack = OnClickCard;
                            lstCardPacks.Add(card);
                        }
                    }
                    grid.Reposition();
                }
            }
        }


        void SetInvenCards(SetInfo setInfo)
        {
            uiInvenGroup.ResetFilter();
            uiInvenGroup.Apply(setInfo);
            uiInvenGroup.SetSelected();
        }

        void SetStaffBaseUI(SetInfo setInfo)
        {
            if (null != setInfo && setInfo.isTarget)
            {
                unit_StaffBase.Apply(setInfo.targetBase);
            }
        }

        void SetGauge(SetInfo setInfo)
        {
            if (null != sprite_CurGauge)
                sprite_CurGauge.fillAmount = setInfo.targetExpAmount;

            if (null != sprite_AddGauge)
                sprite_AddGauge.fillAmount = setInfo.resultExpAmount;

            SetCurExpPercent(setInfo);
            SetAddExpPercent(setInfo);
        }

        void SetCurExpPercent(SetInfo setInfo)
        {
            UIUtil.SetLabel(label_CurExpPrecent, Manage.Utility.GetStringFormat(929428, string.Format("{0:0.##}", setInfo.targetExpPercent)));
        }

        void SetAddExpPercent(SetInfo setInfo)
        {
            // Shows the added percent only when card-pack material is selected.
            UIUtil.SetActive(label_AddExpPrecent, setInfo.isCardPackMaterial);

            if (setInfo.isCardPackMaterial)
            {
                UIUtil.SetLabel(label_AddExpPrecent, Manage.Utility.GetStringFormat(929427, string.Format("{0:0.##}", setInfo.cardPackExpPercent)));
            }
        }

        /// <summary>
        /// Same rule as the staff-card button, but driven by card-pack selection and lstCardPack.
        /// </summary>
        void SetAutoSelectButton(SetInfo setInfo)
        {
            UIUtil.SetActive(buttonGx_AutoSelect, !setInfo.isCardPackMaterial);
            UIUtil.SetButton(buttonGx_AutoSelect, 0 < setInfo.lstCardPack.Count);
        }

        public void SetActive(SetInfo setInfo)
        {
            if (null != setInfo)
                SetActive(IsActive(setInfo));
            else
                SetActive(true);
        }

        public void SetActive(bool bActive)
        {
            UIUtil.SetActive(root, bActive);
        }

        bool IsActive(SetInfo setInfo)
        {
            if (setInfo.isSelectMode && setInfo.modeType == ExpModeType.CardPack)
                return true;

            return false;
        }


        public void OnClickCard(StaffExpupHelper.HelpItem stBase)
        {
            if (null != onClickCard)
                onClickCard(stBase);
        }

        public void OnPressCard(int uID)
        {
            if (null != onPressCard)
                onPressCard(uID);
        }
    }

    /// <summary>
    /// Event banner, independent of setInfo. It appears only while a StaffExpup period event exists
    /// and reports itself active.
    /// </summary>
    [Serializable]
    public class EventGroupUI
    {
        [SerializeField]
        private GameObject root = null;
        [SerializeField]
        private UILabel label_eventTitle = null;

        public void SetActive(bool active)
        {
            UIUtil.SetActive(root, active);
        }

        public void Apply( SetInfo setInfo )
        {
            var itEvent = Singleton<DynamicEventManager>.Inst.GetEventData<PeriodEvent>(DynamicEvent.Type.StaffExpup);

            if(null != itEvent && itEvent.IsActive())
            {
                SetActive(true);
                // The format receives the raw event value and that value times 0.01, so a value of
                // 50 passes 50 and 0.5.
                UIUtil.SetLabel( label_eventTitle, string.Format( Manage.Utility.GetString(929754), itEvent.value, (itEvent.value * 0.01)));
            }
            else
            {
                SetActive(false);
            }
        }
    }

    /// <summary>
    /// Experience preview with current, added and resulting values, shown whenever a target is set.
    /// </summary>
    [Serializable]
    public class PreviewGroupUI
    {
        [SerializeField]
        private GameObject root = null;
        [SerializeField]
        private UILabel label_PlusDesc = null;
        [SerializeField]
        private UILabel label_CurrDesc = null;
        [SerializeField]
        private UILabel label_AddDesc = null;
        [SerializeField]
        private UILabel label_NextDesc = null;
        [SerializeField]
        private UILabel label_CurrExp = null;
        [SerializeField]
        private UILabel label_AddExp = null;
        [SerializeField]
        private UILabel label_NextExp = null;

        public void Init()
        {
            UIUtil.SetLabel(label_PlusDesc, 929446);
            UIUtil.SetLabel(label_CurrDesc, 929447);
            UIUtil.SetLabel(label_AddDesc, 929448);
            UIUtil.SetLabel(label_NextDesc, 929449);
        }

        public void Apply(SetInfo setInfo)
        {
            bool bActive = IsActive(setInfo);

            SetActive(bActive);

            if (bActive)
            {
                UIUtil.SetLabel(label_CurrExp, Manage.Utility.GetMoneyText(setInfo.targetCurExp, false));
                // The added experience is materialExps plus cardPackExps times eventAmount,
                // truncated to long. For example, 1000 + 200 × 1.5 = 1300, and a result such as
                // 1300.6 would print as 1300.
                UIUtil.SetLabel(label_AddExp, Manage.Utility.GetMoneyText((long)(setInfo.materialExps + (setInfo.cardPackExps * setInfo.eventAmount)), false));
                UIUtil.SetLabel(label_NextExp, Manage.Utility.GetMoneyText(setInfo.resultExpMax, false));
                // The heading text id switches with the mode: 929446 for StaffCard, otherwise
                // 929472.
                UIUtil.SetLabel(label_PlusDesc, setInfo.modeType == ExpModeType.StaffCard ? 929446 : 929472);
            }
        }

        void SetActive(bool bActive)
        {
            UIUtil.SetActive(root, bActive);
        }

        /// <summary>
        /// Visibility depends only on a target being set, not on select mode or modeType.
        /// </summary>
        bool IsActive(SetInfo setInfo)
        {
            if (null != setInfo && setInfo.isTarget)
                return true;

            return false;
        }
    }
}
