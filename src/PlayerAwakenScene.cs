/*
 * Drives the player awaken screen. PlayerAwakenScene owns one SetInfo that holds the chosen target
 * card, the material card and the protect flag, and PlayerAwakenSceneUI draws that state. A button
 * press travels from a UI panel through a private relay that plays a sound, then into a public
 * action that the scene wires in Enter, then into a scene handler that changes SetInfo and pushes
 * it back through uiAwakenScene.Apply. Choosing a target also sends a card price request, and
 * RefreshNextPrice stores a price and redraws only the next-info panel. Confirming sends the
 * awaken request, asking first through a message box when protection is off.
 */
using UnityEngine;
using TeamManage;
using TeamManage.App;
using TeamManage.Awaken;
using SetInfo = TeamManage.Awaken.SetInfo;



//=====================================================================
//
//   PlayerAwakenScene
//
//=====================================================================
public class PlayerAwakenScene : TeamManageSubScene
{
    /// <summary>
    /// Creates the selection state and clears its target. setInfo is assigned only here, so it is
    /// never null while the scene object exists.
    /// </summary>
    public PlayerAwakenScene(TeamManageScene root,
                        bool bRootScene, bool bBackScene)
        : base(root, TeamManageSubScene.Type.PlayerAwaken, bRootScene, bBackScene)
    {
        setInfo = new SetInfo();
        setInfo.ResetTargetBase();
    }

    /// <summary>
    /// Assigned in Enter and set to null in Exit. Most handlers below use it without a null check,
    /// so they need Enter to have run first.
    /// </summary>
    public PlayerAwakenSceneUI uiAwakenScene { get; private set; }

    public SetInfo setInfo { get; private set; }
    //-------------------------------------------------------------
    //-------------------------------------------------------------
    public override void Enter()
    {
        base.Enter();

        // Every entry starts with no target. ResetTargetBase also clears the protect flag and the
        // material.
        setInfo.ResetTargetBase();
        // 선수정보에서 각성으로 들어온 경우처리
        if (TeamManage.App.Utility.isSelPlayer == true)
        {
            // A player preselected elsewhere becomes the target. The shared selection is then
            // cleared so that a later Enter or Refresh does not pick it again.
            setInfo.SetTargetBase(TeamManage.App.Utility.selPlayer);
            TeamManage.App.Utility.ClearSelPlayer();
        }

        MainBottomUI.Active(MainBottomUI.Type.Default,
                    TeamManage.Utility.GetCurrSceneName(TeamManageSubScene.Type.PlayerAwaken), null);

        AppScene.Change((int)this.sceneType);

        // ActivePlayerAwakenUI may return null, and the callbacks are wired only when a UI comes
        // back.
        uiAwakenScene = this.sceneUI.ActivePlayerAwakenUI();
        if (null != uiAwakenScene)
        {
            // Wires each UI action to a scene handler that updates setInfo and redraws.
            uiAwakenScene.onTargetSlot      = this.OnOpenTargetList;
            uiAwakenScene.onMaterialSlot    = this.OnOpenMaterialList;
            uiAwakenScene.onClickCard       = this.OnClickCard;
            uiAwakenScene.onResetCard       = this.OnResetCard;
            uiAwakenScene.onResetTarget     = this.OnResetTarget;
            uiAwakenScene.onResetMaterial   = this.OnResetMaterial;
            uiAwakenScene.onAwakenOK        = this.OnAwakenOK;
            uiAwakenScene.onProtect         = this.OnProtect;

            // The player list starts closed.
            uiAwakenScene.OnClosePlayerList();
        }
    }

    public override void Exit()
    {
        if (setInfo != null)
        { setInfo.Reset(); }

        if (null != uiAwakenScene)
        {
            // The reference is dropped before the UI is deactivated, so Apply does nothing after
            // exit.
            uiAwakenScene = null;
            this.sceneUI.InactivePlayerAwakenUI();
        }

        base.Exit();
    }

    public override bool OnBack()
    {
        return false;
    }

    //-------------------------------------------------------------
    //-------------------------------------------------------------
    public override void Adjust()
    {}

    //-------------------------------------------------------------
    //-------------------------------------------------------------
    public void Apply()
    {
        if (null != uiAwakenScene)
        { uiAwakenScene.Apply(setInfo); }
    }

    public void Refresh()
    {
        // Handles the preselected player the same way Enter does, then redraws everything. Unlike
        // Enter, it does not rewire the callbacks or reactivate the UI.
        setInfo.ResetTargetBase();
        // 선수정보에서 각성으로 들어온 경우처리
        if (TeamManage.App.Utility.isSelPlayer == true)
        {
            setInfo.SetTargetBase(TeamManage.App.Utility.selPlayer);
            TeamManage.App.Utility.ClearSelPlayer();
        }

        Apply();
    }

    public void RefreshNextPrice(long price)
    {
        // Stores the price for the next enchant level and redraws only the next-info panel,
        // leaving the slots and the list as they are.
        setInfo.SetTargetNextPrice(price);
        uiAwakenScene.RefreshNextPrice(setInfo);        
    }

    //-------------------------------------------------------------
    //-------------------------------------------------------------
    private void OnClickCard(PlayerBase player)
    {
        // isStepTarget reflects which list SetInfo built last. Reading lstTartget switches to
        // target selection and reading lstMaterial switches to material selection, so a card tap
        // goes to whichever list was built most recently.
        if (setInfo.isStepTarget == true)
        { this.OnClickTarget(player); }
        else
        { this.OnClickMaterial(player); }

    }

    private void OnResetCard()
    {
        // Cancel in the list clears the slot for the current step.
        if (setInfo.isStepTarget == true)
        { this.OnResetTarget(); }
        else
        { this.OnResetMaterial(); }
    }

    private void OnClickTarget(PlayerBase player)
    {
        // Tapping the current target again clears it, because SetTargetBase toggles when the
        // uniqueID matches. Any other card becomes the target and drops the material and the
        // protection.
        setInfo.SetTargetBase(player);
        uiAwakenScene.Apply(setInfo);

        // The price request is sent only when a target remains after the toggle. The enchant value
        // is narrowed to a byte for the request.
        if (setInfo.isTarget == true)
        { this.sceneProtocol.OnSend_R_TEAMCARD_ENCHANT_CARD_PRICE(setInfo.targetBase.playerID, (byte)setInfo.targetBase.playerEnchant, setInfo.targetBase.breakValue, 0); }
    }

    private void OnClickMaterial(PlayerBase player)
    {
        // Materials follow the same toggle rule: tapping the chosen material again clears it.
        setInfo.SetMaterialBase(player);
        uiAwakenScene.Apply(setInfo);
    }

    /// <summary>
    /// The UI decides whether the list opens. The target list opens only while no target is set.
    /// </summary>
    private void OnOpenTargetList()
    { uiAwakenScene.OnOpenTargetList(setInfo); }

    /// <summary>
    /// The material list opens only when a target is set and no material has been chosen yet.
    /// </summary>
    private void OnOpenMaterialList()
    { uiAwakenScene.OnOpenMaterialList(setInfo); }

    private void OnResetTarget()
    {
        // Clearing the target also clears the material and the protect flag. The list is then
        // closed.
        setInfo.ResetTargetBase();
        uiAwakenScene.Apply(setInfo);
        uiAwakenScene.OnClosePlayerList();
    }

    private void OnResetMaterial()
    {
        // Clearing only the material keeps the target and the protection.
        setInfo.ResetMaterialBase();
        uiAwakenScene.Apply(setInfo);
        uiAwakenScene.OnClosePlayerList();
    }

    private void OnAwakenOK()
    {
        // With protection on, the request goes out at once. Without it, the OK/Cancel box must be
        // answered with Ok; Cancel sends nothing.
        if (setInfo.isProtect == true)
        { sceneProtocol.OnSend_R_TEAMCARD_AWAKEN(setInfo); }
        else
        {
            MessageBoxUI.Open(MsgType.OkCancel, 925589, (msgID) =>
                {
                    if (msgID == MsgID.Ok)
                    { sceneProtocol.OnSend_R_TEAMCARD_AWAKEN(setInfo); }
                }
            );
        }
    }

    private void OnProtect()
    {
        // Protection toggles only while a target is chosen. Otherwise a message is shown and the
        // flag stays as it was.
        if (setInfo.isTarget == true)
        {
            setInfo.SetProtect(!(setInfo.isProtect));
            uiAwakenScene.Apply(setInfo);
        }
        else
        { MessageUI.Active(925583); }
    }
}



// ====================================================
//  UI
// ====================================================
public class PlayerAwakenSceneUI : UIBase
{
    /// <summary>
    /// Target slot. It shows the empty group with a selection highlight until a target is chosen,
    /// then shows a card built from prefabCard.
    /// </summary>
    [System.Serializable]
    public class TargetSlotUI
    {
        [SerializeField] private GameObject     root;
        [SerializeField] private GameObject     rootEmptyGroup;
        [SerializeField] private GameObject     rootCardGroup;
        [SerializeField] private Unit.PlayerBaseUI[] unit_EmptyEnchantIcons;
        [SerializeField] private UISprite       sprite_SelectedBG;
        [SerializeField] private PlayerCardUI   prefabCard;

        public PlayerCardUI targetCard { get; private set; }

        public void Init()
        {
            // The card is created once under rootCardGroup. If prefabCard or rootCardGroup is
            // unassigned, targetCard stays null.
            if (null != prefabCard && null != rootCardGroup )
            { targetCard = UIUtil.GetPrefab<PlayerCardUI>(rootCardGroup, prefabCard, false); }

            // unit_EmptyEnchantIcons needs at least three entries; fewer entries throw an
            // IndexOutOfRangeException.
            this.SetEmptyEnchantIcons();

            UIUtil.SetLabel( rootEmptyGroup, "Label_TargetDesc", 925575);
            UIUtil.SetLabel(rootEmptyGroup, "Label_TargetSelectDesc", 925576 );
            UIUtil.SetLabel(rootEmptyGroup, "Label_TargetSelectDetailDesc", 925562);
        }

        public void Apply(SetInfo setInfo)
        {
            this.SetActiveGroup(setInfo);
            this.SetCardGroup(setInfo);
        }

        private void SetActiveGroup(SetInfo setInfo)
        {
            // The highlight is on only while the target slot is empty, which marks it as the slot
            // to fill first.
            UIUtil.SetActive(rootEmptyGroup,    !(setInfo.isTarget));
            UIUtil.SetActive(rootCardGroup,       (setInfo.isTarget));
            UIUtil.SetActive(sprite_SelectedBG,  !(setInfo.isTarget));
        }

        private void SetCardGroup(SetInfo setInfo)
        {
            if (setInfo.isTarget == true)
            { targetCard.Apply(setInfo.targetBase); }
        }

        private void SetEmptyEnchantIcons() 
        {
            int idx = 0;
            this.unit_EmptyEnchantIcons[idx++].SetPlayerEnchantEx(10, 0);
            this.unit_EmptyEnchantIcons[idx++].SetPlayerEnchantEx(11, 0);
            this.unit_EmptyEnchantIcons[idx++].SetPlayerEnchantEx(12, 0);
        }

    }

    /// <summary>
    /// Material slot, built like the target slot but driven by isMaterial.
    /// </summary>
    [System.Serializable]
    public class MaterialSlotUI
    {
        [SerializeField] private GameObject     root;
        [SerializeField] private GameObject     rootEmptyGroup;
        [SerializeField] private GameObject     rootCardGroup;
        [SerializeField] private UISprite       sprite_SelectedBG;
        [SerializeField] private PlayerCardUI   prefabCard;
        
        public PlayerCardUI materialCard { get; private set; }

        public void Init()
        {
            if (null != prefabCard && null != rootCardGroup )
            { materialCard = UIUtil.GetPrefab<PlayerCardUI>(rootCardGroup, prefabCard, false); }

            UIUtil.SetLabel( rootEmptyGroup, "Label_MaterialDesc", 925563);
            UIUtil.SetLabel(rootEmptyGroup, "Label_MaterialSelectDesc", 925564 );
            UIUtil.SetLabel(rootEmptyGroup, "Label_MaterialSelectDetailDesc", 925565);
        }

        public void Apply(SetInfo setInfo)
        {
            this.SetActiveGroup(setInfo);
            this.SetCardGroup(setInfo);
        }

        private void SetActiveGroup(SetInfo setInfo)
        {
            UIUtil.SetActive(rootEmptyGroup,    !(setInfo.isMaterial));
            UIUtil.SetActive(rootCardGroup,        (setInfo.isMaterial));
            // The material highlight shows only once a target exists and no material has been
            // chosen. Combined with the target slot's rule, at most one of the two slots is
            // highlighted at a time.
            UIUtil.SetActive(sprite_SelectedBG,     (setInfo.isTarget) && !(setInfo.isMaterial));
        }

        private void SetCardGroup(SetInfo setInfo)
        {
            if (setInfo.isMaterial == true)
            { materialCard.Apply(setInfo.materialBase); }
        }
    }

    /// <summary>
    /// Wrapper that skips drawing when unit_PlayerBaseUI is unassigned.
    /// </summary>
    [System.Serializable]
    public class EnchantIconUI
    {
        [SerializeField] Unit.PlayerBaseUI      unit_PlayerBaseUI;

        public void Apply(int enchantNo, int breakValue)
        {
            if ( null != unit_PlayerBaseUI )
            { unit_PlayerBaseUI.SetPlayerEnchantEx(enchantNo, breakValue); }
        }
    }

    /// <summary>
    /// Before-and-after panel for the target: enchant icon, price and ability bonus at the current
    /// level and at the level one higher.
    /// </summary>
    [System.Serializable]
    public class NextInfoUI
    {
        [SerializeField] private GameObject     root;
        [SerializeField] private GameObject     rootEmptyGroup;
        [SerializeField] private GameObject     rootNextGroup;
        [SerializeField] private UILabelGx      labelGx_CurrPrice;
        [SerializeField] private UILabelGx      labelGx_NextPrice;
        [SerializeField] private UILabelGx      labelGx_CurrAbility;
        [SerializeField] private UILabelGx      labelGx_NextAbility;
        [SerializeField] private EnchantIconUI  uiCurrEnchantIcon;
        [SerializeField] private EnchantIconUI  uiNextEnchantIcon;

        // 초기화
        public void Init()
        {
            UIUtil.SetLabel(root, "Label_DetailDesc",    925572);
            UIUtil.SetLabel(root, "Label_EnchantDesc",   925573); // 강화
            UIUtil.SetLabel(root, "Label_PriceDesc",     925574); // 가격
            UIUtil.SetLabel(root, "Label_AbilityDesc",   925590); // 능력

            UIUtil.SetColor(labelGx_CurrPrice,  ContentsColorTBL.GetColor( ContentsColor.Black1 ) );
            UIUtil.SetColor(labelGx_NextPrice,  ContentsColorTBL.GetColor( ContentsColor.Enchant4 ) );
            UIUtil.SetColor(labelGx_CurrAbility,  ContentsColorTBL.GetColor( ContentsColor.Black1 ) );
            UIUtil.SetColor(labelGx_NextAbility,  ContentsColorTBL.GetColor( ContentsColor.Enchant4 ) );
        }

        // 반영
        public void Apply(SetInfo setInfo)
        {
            this.SetActiveGroup(setInfo);
            this.SetEnchantIcon(setInfo);
            this.SetPriceGroup(setInfo);
            this.SetCurrAbility(setInfo);
            this.SetNextAbility(setInfo);
        }

        private void SetActiveGroup(SetInfo setInfo)
        {
            UIUtil.SetActive(rootEmptyGroup, !(setInfo.isTarget) );
            UIUtil.SetActive(rootNextGroup,     (setInfo.isTarget) );
        }

        private void SetEnchantIcon(SetInfo setInfo)
        {
            // The next icon uses the current enchant plus one with the same breakValue. For
            // example, enchant 7 with breakValue 2 shows 7 and then 8, both with 2.
            if (setInfo != null && setInfo.isTarget == true) {
                if (this.uiCurrEnchantIcon != null) { this.uiCurrEnchantIcon.Apply(setInfo.targetBase.playerEnchant, setInfo.targetBase.breakValue); }
                if (this.uiNextEnchantIcon != null) { this.uiNextEnchantIcon.Apply(setInfo.targetBase.playerEnchant + 1, setInfo.targetBase.breakValue); }
            }
        }

        private void SetPriceGroup(SetInfo setInfo)
        {
            // Without a target, the price labels are left unchanged.
            if (setInfo.isTarget == true)
            {
                UIUtil.SetLabel(this.labelGx_CurrPrice, Manage.Utility.GetMoneyText(setInfo.targetBase.price, false), null);
                // targetNextPrice keeps its last stored value until SetTargetNextPrice runs again.
                // Changing the target does not reset it.
                UIUtil.SetLabel(this.labelGx_NextPrice, Manage.Utility.GetMoneyText(setInfo.targetNextPrice, false), null);
            }
        }

        private void SetCurrAbility(SetInfo setInfo)
        {
            // The current bonus is shown only when the target's enchant is strictly above
            // AWAKEN_ENCHANT_BACE_MIN. At or below that value, or when either table has no row,
            // the label is set to empty. For example, with a minimum of 5, enchant 5 shows nothing
            // and enchant 6 shows the row for 6.
            string strBonus = string.Empty;
            if (setInfo != null && setInfo.isTarget == true)
            {
                if (ManageDefineTBL.GetData(ManageDefineType.AWAKEN_ENCHANT_BACE_MIN) < setInfo.targetBase.playerEnchant)
                {
                    var statUp = ManageEnchantStatUpTBL.GetData(setInfo.targetBase.cardKind, setInfo.targetBase.playerEnchant);
                    var enchant = PlayerDefineEnchantTBL.GetData(setInfo.targetBase.playerEnchant);
                    if (statUp != null && enchant != null) {
                        // isPitcher chooses between the pitcher and batter averages. String 925587
                        // is used when the level has an ability description name and 925586
                        // otherwise; both are formatted with the bonus and the name.
                        int bonusStat = setInfo.targetBase.isPitcher ? statUp.averagePitcher : statUp.averageBatter;
                        string name = (0 < enchant.abilityDescID) ? Manage.Utility.GetString(enchant.abilityDescID) : string.Empty;
                        int stringId = string.IsNullOrEmpty(name) ? 925586 : 925587;
                        strBonus = Manage.Utility.GetStringFormat(stringId, bonusStat, name);
                    }
                }
            }

            UIUtil.SetLabel(this.labelGx_CurrAbility, strBonus, null);
        }

        private void SetNextAbility(SetInfo setInfo)
        {
            string strBonus = string.Empty;
            if (setInfo != null && setInfo.isTarget == true)
            {
                // Unlike SetCurrAbility, there is no minimum check here. The level above is looked
                // up at any enchant, and a missing row in either table leaves the label empty.
                var statUp = ManageEnchantStatUpTBL.GetData(setInfo.targetBase.cardKind, setInfo.targetBase.playerEnchant + 1);
                var enchant = PlayerDefineEnchantTBL.GetData(setInfo.targetBase.playerEnchant + 1);
                if (statUp != null && enchant != null) {
                    int bonusStat = setInfo.targetBase.isPitcher ? statUp.averagePitcher : statUp.averageBatter;
                    string name = (0 < enchant.abilityDescID) ? Manage.Utility.GetString(enchant.abilityDescID) : string.Empty;
                    int stringId = string.IsNullOrEmpty(name) ? 925586 : 925587;
                    strBonus = Manage.Utility.GetStringFormat(stringId, bonusStat, name);
                }
            }

            UIUtil.SetLabel(this.labelGx_NextAbility, strBonus, null);
        }
    }

    [SerializeField] private TargetSlotUI       uiTargetSlot;
    [SerializeField] private MaterialSlotUI     uiMaterialSlot;
    [SerializeField] private NextInfoUI         uiNextInfo;
    [SerializeField] private PlayerAwakenInfoUI uiAwakenInfo;
    [SerializeField] private PlayerAwakenListUI uiAwakenList;

    /// <summary>
    /// Set by PlayerAwakenScene.Enter. Each forwarder checks for null before invoking.
    /// </summary>
    public System.Action            onTargetSlot;
    public System.Action            onResetTarget;
    public System.Action            onMaterialSlot;
    public System.Action            onResetMaterial;
    public System.Action            onAwakenOK;
    public System.Action            onProtect;
    public System.Action<PlayerBase> onClickCard;
    public System.Action            onResetCard;

    public override void Init()
    {
        base.Init();

        // Sub-panels missing from the inspector are skipped. The info panel and the list panel
        // report back through this class's relays.
        if (uiTargetSlot != null) { uiTargetSlot.Init(); }
        if (uiMaterialSlot != null) { uiMaterialSlot.Init(); }
        if (uiNextInfo != null) { uiNextInfo.Init(); }
        if (null != uiAwakenInfo)
        {
            uiAwakenInfo.Init();
            uiAwakenInfo.onAwakenOK = this.OnAwakenOK;
            uiAwakenInfo.onProtect = this.OnProtect;
        }
        if (null != uiAwakenList)
        {
            uiAwakenList.Init();
            uiAwakenList.onClickBase = this.OnClickCard;
            uiAwakenList.onClickCancel = this.OnResetCard;
        }
    }

    public void Apply(SetInfo setInfo)
    {
        // Redraws every panel from the same SetInfo, then marks the selection in the list.
        SetTartSlot( setInfo );
        SetMaterialSlot( setInfo );
        SetNextInfo( setInfo );
        SetAwakenInfo( setInfo );

        // SetSelected uses uiAwakenList without a null check, so the list must be assigned.
        SetSelected( setInfo );
    }

    public void SetSelected(SetInfo setInfo)
    {
        uiAwakenList.SetSelected(setInfo);
    }

    /// <summary>
    /// Redraws only the next-info panel.
    /// </summary>
    public void RefreshNextPrice(SetInfo setInfo)
    { SetNextInfo(setInfo); }
 
    private void SetTartSlot(SetInfo setInfo)
    {
        if (uiTargetSlot != null) { uiTargetSlot.Apply( setInfo ); }
    }

    private void SetMaterialSlot(SetInfo setInfo)
    {
        if (uiMaterialSlot != null) { uiMaterialSlot.Apply( setInfo ); }
    }

    private void SetNextInfo(SetInfo setInfo)
    {
        if (uiNextInfo != null) { uiNextInfo.Apply(setInfo); }
    }

    private void SetAwakenInfo(SetInfo setInfo)
    {
        if (null != uiAwakenInfo)
        { uiAwakenInfo.Apply(setInfo); }
    }

    //-------------------------------------------------------------
    //-------------------------------------------------------------
    public void OnOpenTargetList(SetInfo setInfo)
    {
        // Opens the target list only while no target is set; otherwise the call does nothing.
        if ( !(setInfo.isTarget) )
        { uiAwakenList.Apply(setInfo); }
    }

    public void OnOpenMaterialList(SetInfo setInfo)
    {
        // Opens the material list only with a target and no material; otherwise the call does
        // nothing.
        if ( (setInfo.isTarget) && !(setInfo.isMaterial) )
        { uiAwakenList.Apply( setInfo ); }
    }

    public void OnClosePlayerList()
    {
        if ( uiAwakenList != null )
        { uiAwakenList.SetActive(false); }
    }

    //-------------------------------------------------------------
    //-------------------------------------------------------------
    private void OnClickCard(PlayerBase player)
    {
        // List taps play the select sound before forwarding, and list cancels play the cancel
        // sound.
        AppSound.PlayUISound(UIEffectSound.MenuSelect);
        if (onClickCard != null)
        { onClickCard(player); }
    }

    private void OnResetCard()
    {
        AppSound.PlayUISound(UIEffectSound.Cancel);
        if (onResetCard != null)
        { onResetCard(); }
    }

    private void OnAwakenOK()
    {
        if (onAwakenOK != null)
        { onAwakenOK(); }
    }

    private void OnProtect()
    {
        if (onProtect != null)
        { onProtect(); }
    }

    //-------------------------------------------------------------
    //-------------------------------------------------------------
    public void OnClickTargetSlot()
    {
        // Slot taps are ignored while the player list is active.
        if (uiAwakenList.isActive == true)
        { return; }

        AppSound.PlayUISound(UIEffectSound.Ok);

        if (onTargetSlot != null)
        { onTargetSlot(); }
    }

    public void OnClickResetTartget()
    {
        // The reset buttons are not blocked by an open list.
        AppSound.PlayUISound(UIEffectSound.Cancel);

        if (onResetTarget != null)
        { onResetTarget(); }
    }

    public void OnClickMaterialSlot()
    {
        if (uiAwakenList.isActive == true)
        { return; }

        AppSound.PlayUISound(UIEffectSound.Ok);

        if (onMaterialSlot != null)
        { onMaterialSlot(); }
    }

    public void OnClickResetMaterial()
    {
        AppSound.PlayUISound(UIEffectSound.Cancel);

        if (onResetMaterial != null)
        { onResetMaterial(); }
    }
}
