/*
 * Builds the popup that adds experience to one target equipment, using either material equipment
 * items or card packs. One SetInfo, created in Init, holds the target, the chosen materials, the
 * card packs, the mode and the sort order. The child groups and every handler read or change it.
 * Apply sets the target and Refresh redraws everything, showing only the group that matches
 * isModeByEquipItem. Selection handlers change setInfo and then call Adjust, which updates only
 * the active group. OnClickExpupOK collects the chosen material IDs and used items into onExpup,
 * and OnEndExpupEffect ends the effect that follows.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

using TeamManage.Equip;

using EquipUpgrade.Expup;

public class PlayerEquipExpupBoxUI : UIBase
{
	/// <summary>
	/// Arguments, in order: the target unique ID, the chosen material unique IDs, the items used by
	/// expupHelper and the items used by cardPackHelper.
	/// </summary>
	public Action<int, List<int>, List<ItemData>, List<ItemData>> onExpup = null;
    public Action<EquipUpgrade.SetInfo> onSelectEquip = null;

    /// <summary>
    /// If this is not already set, Init takes it from a component on the same GameObject.
    /// </summary>
    private BoxBaseFrameUI uiBoxFrame = null;
    
    [SerializeField] Unit.StringUIs stringUIs = null;

	[SerializeField] TargetEquipInfoUI uiTargetInfo = null;
    [SerializeField] PlayerEquipExpupEquipItemGroupUI uiEquipItemGroup = null;
    [SerializeField] PlayerEquipExpupCardPackGroupUI uiCardPackGroup = null;
	[SerializeField] UIButton button_ExpupOK = null;
	[SerializeField] GameObject goEffExpupOK = null;

#region Static Methods

	/// <summary>
	/// As with the result box, a failed load returns null.
	/// </summary>
	public static PlayerEquipExpupBoxUI Open(EquipBase data)
	{
		PlayerEquipExpupBoxUI ui = MainUI.ActiveUI<PlayerEquipExpupBoxUI>(UI.PlayerEquipExpupBoxUI, new UIResc("BoxUI/EquipItemUpgradeBox/PlayerEquipExpupBoxUI"), true, false);
		if (ui != null)
        {
            ui.Apply(data);
            ui.SetActive(true);
        }

        return ui;
	}

	/// <summary>
	/// Does nothing unless the box is already active; otherwise it re-applies data with the
	/// optional effect.
	/// </summary>
	public static void Refresh(EquipBase data, bool bEffect = false)
	{
		if (!MainUI.IsActiveUI(UI.PlayerEquipExpupBoxUI))
			return;

		PlayerEquipExpupBoxUI ui = null;
		ui = MainUI.GetUI<PlayerEquipExpupBoxUI>(UI.PlayerEquipExpupBoxUI);
		if (ui == null)
			return;

		ui.RefreshUI(data, bEffect);
	}

	/// <summary>
	/// Closes through MainUI directly, bypassing OnClose, so no cancel sound plays.
	/// </summary>
	public static void Close()
	{
		MainUI.InactiveUI<PlayerEquipExpupBoxUI>(UI.PlayerEquipExpupBoxUI);
	}

#endregion
	
	/// <summary>
	/// A missing uiTargetInfo counts as playing, which blocks OnClickExpupOK.
	/// </summary>
	public bool isEffectPlaying { get { return null != uiTargetInfo ? uiTargetInfo.isEffectPlay : true; } }

    public SetInfo setInfo { get; private set; }
	
    public override void Init()
    {
        base.Init();

        //base.Init() 작업들을 끝내고 Main에서 필요한것만 하세요.

        setInfo = new SetInfo();
		// setInfo must exist before the children initialise, because every later Apply and Adjust
		// passes it to them.
		SetStaticUI();

        if (uiBoxFrame == null)
            uiBoxFrame = this.gameObject.GetComponent<BoxBaseFrameUI>();
        if (uiBoxFrame != null)
        {
            // 장비 경험치
            uiBoxFrame.SetTitleString(929158);
        }
        if (uiTargetInfo != null)
        {
            uiTargetInfo.Init();
        }

        // Both groups share the sort and mode handlers, so a change from either one updates the
        // same setInfo.
        if (null != uiEquipItemGroup)
        {
            uiEquipItemGroup.Init();
            uiEquipItemGroup.onPlus = this.OnPlus;
            uiEquipItemGroup.onMinus = this.OnMinus;
            uiEquipItemGroup.onResetSelect = this.OnClickReset;
            uiEquipItemGroup.onSelectEquip = this.OnSelectMaterialEquip;
            uiEquipItemGroup.onSortType = this.OnEquiprSort;
            uiEquipItemGroup.onModeChange = this.OnModeChange;
        }
        if (null != uiCardPackGroup)
        {
            uiCardPackGroup.Init();
            uiCardPackGroup.onResetSelect = this.OnClickResetCardPack;
            uiCardPackGroup.onClickCardPack = this.OnClickCardPack;
            uiCardPackGroup.onSortType = this.OnEquiprSort;
            uiCardPackGroup.onModeChange = this.OnModeChange;
            uiCardPackGroup.onMoveShop = this.OnClickMoveShop;
        }
    }

    public override void Clear()
    {
        base.Clear();
    }

    public override bool Shuts()        //UI창을 닫을때 취소버튼을 누른것과 같다.
    {
        OnClose();

        return true;
    }

    /// <summary>
    /// Only hides the box; setInfo and its selections remain until the next Apply.
    /// </summary>
    public void OnClose()
    {
        AppSound.PlayUISound(UIEffectSound.Cancel);

        SetActive(false);
    }

    // UI 세팅
	void SetStaticUI()
    {
        // 강화하기
        UIUtil.SetLabel(transform, "Label_ExpupOK", 929158);
        // 취소
        UIUtil.SetLabel(transform, "Label_ExpupCancel", 900082);
        // 강화시 기존 세팅정보는 초기화 됩니다.
        UIUtil.SetLabel(transform, "Label_Notice", 929171);
    }

    public void Apply(EquipBase eqBase, bool bEffect = false)
    {
        setInfo.SetTargetEquip(eqBase);

        Refresh(bEffect);
    }

    //카드팩,아이템 팩 조정
    public void Adjust()
    {
        // Adjust is lighter than Refresh: it always turns the target effect off and never toggles
        // group visibility. The equipment group is redrawn with Refresh and the card-pack group
        // with Adjust.
        this.SetTargetInfo(false);
        this.SetButton_ExpupOK();

        var isModeByEquipItem = setInfo.isModeByEquipItem;
        if (isModeByEquipItem)
        {
            uiEquipItemGroup.Refresh(setInfo);
        }
        else
        {
            uiCardPackGroup.Adjust(setInfo);
        }
    }

	public void Refresh(bool bEffect = false)
	{
		// Full redraw: it shows exactly one group, the one given by setInfo.isModeByEquipItem,
		// hides the other, and fills it.
		SetTargetInfo(bEffect);
        this.SetEquipItemGroup();
        this.SetCardPackGroup();
        this.SetButton_ExpupOK();
    }

    public void RefreshUI(EquipBase data, bool bEffectActive = false)
    {
		Apply(data, bEffectActive);
    }

    private void SetTargetInfo(bool bEffectActive = false)
    {
        uiTargetInfo.Apply(setInfo, bEffectActive);
    }

    private void SetEquipItemGroup()
    {
        var isActive = setInfo.isModeByEquipItem;
        uiEquipItemGroup.SetActive(isActive);
        if (isActive)
        {
            uiEquipItemGroup.Apply(setInfo);
        }
    }

    private void SetCardPackGroup()
    {
        var isActive = !setInfo.isModeByEquipItem;
        uiCardPackGroup.SetActive(isActive);
        if (isActive)
        {
            uiCardPackGroup.Apply(setInfo);
        }
    }

    private void SetButton_ExpupOK()
    {
        // The OK button and its glow are enabled only while setInfo.isAddExp is true.
        var isActive = setInfo.isAddExp;
        
        UIUtil.SetButton(button_ExpupOK, isActive);
        UIUtil.SetActive(goEffExpupOK, isActive);
    }

	#region 이벤트

    void OnPlus(int itemID)
    {
        setInfo.expupHelper.OnPlus(itemID);

        this.Adjust();
    }

    void OnMinus(int itemID)
    {
        setInfo.expupHelper.OnMinus(itemID);

        this.Adjust();
    }

    void OnSelectMaterialEquip(EquipBase eqBase)
    {
        // When the material slots are full, or the experience is already at maximum, only an
        // equipment that IsEqualsByMaterial matches passes through; any other shows a message and
        // stops. A null eqBase changes nothing.
        if (null != setInfo)
        {
            if( setInfo.isMaterialMax && !setInfo.IsEqualsByMaterial(eqBase))
            {
                MessageUI.Active(929188);
                return;
            }
            else if (setInfo.isMaxExp && !setInfo.IsEqualsByMaterial(eqBase))
            {
                MessageUI.Active(929195);
                return;
            }
        }

        if (null != eqBase)
        {
            setInfo.SetMaterialEquip(eqBase);

            this.Adjust();
        }
    }

    void OnClickCardPack(EquipExpUpHelper.HelpItem item)
    {
        if (null != setInfo)
        {
            // Same gate as for material equipment. The full-slots message is formatted with
            // cardPackMaxCount.
            if (setInfo.isCardPackMax && !setInfo.IsEqualsByCardPack(item))
            {
                MessageUI.Active(Manage.Utility.GetStringFormat(932164, setInfo.cardPackMaxCount));
                return;
            }
            else if (setInfo.isMaxExp && !setInfo.IsEqualsByCardPack(item))
            {
                MessageUI.Active(929195);
                return;
            }
        }

        if(null != item)
        {
            setInfo.SetCardPack(item);

            this.Adjust();
        }
    }

    public void OnClickMoveShop()
    {
        AppSound.PlayUISound(UIEffectSound.Ok);

        //박스를 접는 타이밍으로 전환하지 않으면 터치가 이벤트가 차단된다.
        ShopPopUp.Open(0);
        OnClose();
    }

    /// <summary>
    /// Called when the experience effect ends. It shows a notice and closes the box only if the
    /// target has become transcended.
    /// </summary>
    public void OnEndExpupEffect()
    {
        //이펙트 종료
		uiTargetInfo.SetEffect(false);

        MessageUI.Active(929172);
        if (setInfo.targetEquip.isTranscend)
        {
            OnClose();
        }
    }

    public void OnClickReset()
    {
        AppSound.PlayUISound(UIEffectSound.Ok);

        setInfo.ResetMaterialEquips();
        
        this.Adjust();
    }

    public void OnClickResetCardPack()
    {
        AppSound.PlayUISound(UIEffectSound.Ok);

        setInfo.ResetCardPack();

        this.Adjust();
    }

    public void OnEquiprSort(EquipSortType type)
    {
        // Choosing the active sort type again does nothing. A new type re-applies both groups,
        // including the hidden one, so each stays in the same order.
        if(setInfo.equipSortType == type)
        {
            return;
        }

        setInfo.SetEquipItemSortType(type);
        uiEquipItemGroup.Apply(setInfo);
        uiCardPackGroup.Apply(setInfo);
    }
    
    public void OnClickExpupOK()
    {
		// The click sound plays even when a running effect blocks the request.
		AppSound.PlayUISound(UIEffectSound.Ok);

        if(isEffectPlaying)
        {
            return;
        }

        List<int> materialEquipUIDs = new List<int>();
        // Only the first materialCount entries of materialEquips are sent.
        for (int i = 0; i < setInfo.materialCount; ++i)
        {
            materialEquipUIDs.Add(setInfo.materialEquips[i].uniqueID);
        }
        OnEquipExpup(setInfo.targetEquip.uniqueID, materialEquipUIDs, setInfo.expupHelper.UsedItems(), setInfo.cardPackHelper.UsedItems());
    }

    void OnEquipExpup(int eqUID, List<int> matEquipUIDs, List<ItemData> itemDatas, List<ItemData> packDatas)
    {
        if (onExpup != null)
            onExpup(eqUID, matEquipUIDs, itemDatas, packDatas);
    }
    
    public void OnModeChange(ExpupModeType mode)
    {
        // A full Refresh happens only when SetExpupModeType reports that the mode was accepted.
        if (setInfo.SetExpupModeType(mode))
        {
            this.Refresh();
        }
    }

	#endregion

    /// <summary>
    /// Serialized part of this box that draws the target equipment: its icon, its stats, an event
    /// notice and the experience bar with the pending gain.
    /// </summary>
    [Serializable]
    public class TargetEquipInfoUI
    {
        public Action<int> onPlus = null;
        public Action<int> onMinus = null;

        [SerializeField] GameObject goEventInfo = null;
        [SerializeField] UILabel label_EventDesc = null;
        [SerializeField] Unit.ItemUnitUX uiItemUnit;
        [SerializeField] UILabel label_ItemName = null;
        [SerializeField] UILabel label_ItemStat = null;
        [SerializeField] GameObject goEffTuning = null;

        [SerializeField] Animation ani_ExpupEffect = null;

        [SerializeField] UIProgressBar uiProgressBar;
        [SerializeField] UILabel label_CurrExpPer;
        [SerializeField] UILabel label_NeedExp;
        [SerializeField] UILabel label_CurrExp;
        [SerializeField] UILabel label_AddExp;
        [SerializeField] UISprite sprite_AddExp;

        /// <summary>
        /// False when no effect animation is assigned.
        /// </summary>
        public bool isEffectPlay { get { return null != ani_ExpupEffect ? ani_ExpupEffect.isPlaying : false; } }

        public void Init()
        {
            uiItemUnit.Init(new UIResc(AppResc.uiItemUnit64EQ), true);
            UIUtil.SetActive(goEffTuning, false);

            SetEffect(false);
        }

		public void Apply(SetInfo setInfo, bool bEffect = false)
		{
            SetEventInfo(setInfo.targetEquip);
            SetEquipIcon(setInfo.targetEquip);
            SetAddExpValue(setInfo);

            SetEffect(bEffect);

            // 총 경험치 량
            UIUtil.SetProgressBar(uiProgressBar, setInfo.targetEquip.expAmount);
            // The current experience and the needed experience are shown as two labels, the needed
            // value with a "/ " prefix.
            UIUtil.SetLabel(label_CurrExp, setInfo.targetEquip.exp.ToString());
            UIUtil.SetLabel(label_NeedExp, string.Format("/ {0}", setInfo.targetEquip.maxExpPoint));
        }

        /// <summary>
        /// Shows the notice only while the equipment experience event is active. Its text gets the
        /// raw value and value times 0.01; for example, 50 gives 50 and 0.5. This method also
        /// toggles the tuning effect from the target.
        /// </summary>
        void SetEventInfo(EquipBase _eqBase)
        {
            //경험치량 이벤트
            bool isActive = false;
            string desc = string.Empty;
            var perEvent = Singleton<DynamicEventManager>.Inst.GetEventData<PeriodEvent>(DynamicEvent.Type.EquipExpup);
            if (null != perEvent)
            {
                isActive = perEvent.IsActive();
                desc = Manage.Utility.GetStringFormat(932143, perEvent.value, (perEvent.value * 0.01));
            }
            UIUtil.SetActive(goEventInfo, isActive);
            UIUtil.SetLabel(label_EventDesc, desc);

            UIUtil.SetActive(goEffTuning, ((null != _eqBase) ? _eqBase.isTuning : false));
        }

        /// <summary>
        /// Lists every base addStat with a value above zero, then every tuning stat above zero when
        /// isTuning, all joined with " / ". Example: base 10 and tuning 4 give "A +10 / B +4".
        /// </summary>
        void SetEquipIcon(EquipBase data)
        {
            uiItemUnit.Apply(new ItemUnit(data.itemID, 1), false, true);
            UIUtil.SetLabel(label_ItemName, Manage.Utility.GetItemName(data.itemID, 0));

            PlayerEquipData eqData = data.equipData;

            System.Text.StringBuilder addStatString = new System.Text.StringBuilder();
            addStatString.Length = 0;

            for (int i = 0; i < eqData.addStat.Length; ++i)
            {
                if (0 < eqData.addStat[i].statValue)
                {
                    if (0 < addStatString.Length)
                        addStatString.Append(" / ");
                    addStatString.AppendFormat("{0} +{1}", Manage.Utility.GetAddStatName(eqData.addStat[i].statType), eqData.addStat[i].statValue);
                }
            }

            if (data.isTuning)
            {
                List<AddStatData> tuningStats = data.tuningAddStat.listStat;
                for (int i = 0; i < tuningStats.Count; ++i)
                {
                    if (0 < tuningStats[i].statValue)
                    {
                        if (0 < addStatString.Length)
                            addStatString.Append(" / ");
                        addStatString.AppendFormat("{0} +{1}", Manage.Utility.GetAddStatName(tuningStats[i].statType), tuningStats[i].statValue);
                    }
                }
            }

            UIUtil.SetLabel(label_ItemStat, addStatString.ToString());
        }

        /// <summary>
        /// Preview fill = (exp + customExp) / maxExpPoint, capped at 1, or 0 when maxExpPoint is 0.
        /// Example: 300 + 500 over 1000 gives 0.8; 300 + 900 gives 1.2, shown as 1.0. The label
        /// colour changes and "+N" appears only when some experience is pending.
        /// </summary>
        void SetAddExpValue(SetInfo setInfo)
        {
            int exp = setInfo.targetEquip.exp;
            int needExp = setInfo.targetEquip.maxExpPoint;

            int addExp = 0;
            addExp = setInfo.customExp;

            float percent = (needExp > 0) ? (float)(exp + addExp) / (float)needExp : 0;
            if (1.0f < percent)
                percent = 1.0f;

            sprite_AddExp.fillAmount = percent;
            UIUtil.SetLabel(label_CurrExpPer, Manage.Utility.GetPercentString(percent));
            UIUtil.SetColor(label_CurrExpPer, (addExp == 0) ? CustomColor.Color_07 : CustomColor.Color_18);

            UIUtil.SetActive(label_AddExp, (0 < addExp) ? true : false);
            // +000
            UIUtil.SetLabel(label_AddExp, string.Format("+{0}", addExp));
        }

        public void SetEffect(bool active)
        {
            if (null != ani_ExpupEffect)
            {
                UIUtil.SetActive(ani_ExpupEffect.gameObject, active);
            }
        }
    }
}
