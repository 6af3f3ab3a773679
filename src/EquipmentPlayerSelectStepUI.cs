/*
 * A step screen that holds the player list, player info and set-equipment panels and relays their
 * events to its owner through delegates. Apply closes open boxes, calls
 * setInfo.ResetChangeDestEquip, rebuilds the list, refreshes the set panels, and restores the
 * slot-flip and the goggle/helmet display toggles. The two toggles are stored in PlayerPrefs, with
 * defaults of 0 (off) for goggles and 1 (on) for the helmet. IState's Enter and Exit show and hide
 * the screen. EquipSetOnOffUI colors a set indicator by whether the selected player has any set
 * equipment.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using TeamManage.Equip;

/// <summary>
/// As an IState, Enter shows the screen and raises onEnterEvent, Exit hides it, and Execute does
/// nothing.
/// </summary>
public class EquipmentPlayerSelectStepUI : UIBase, IState
{
    public delegate void dgOnRosterFilter(TeamManage.Equip.RosterType type);
    public delegate void dgOnPositionFilter(TeamManage.Equip.PlayerFilterType type);
    public delegate void dgOnPlayerSort(TeamManage.Equip.PlayerSortType type);

    public dgOnUIEventArg1 onClickCard;
    public dgOnRosterFilter onRosterFilter = null;
    public dgOnPositionFilter onPosFilter = null;
    public dgOnPlayerSort onPlayerSort = null;
    /// <summary>
    /// Raised by OnShowEquipStat. The screen never changes the flip state itself; it redraws only
    /// when SetEquipSlotFlip is called.
    /// </summary>
    public Action onClickEquipSlotFlip = null;

    [SerializeField]
    private UIButtonEx buttonEx_NextStep;
    [SerializeField]
    private UIButtonEx buttonEx_SetCollection;
    [SerializeField]
    private UIButton buttonEX_ShowEquipStat;
    public EquipSetOnOffUI uiSetOnOff;

    [SerializeField]
    OnOffButtonUI button_InGameActiveGogle = null;

    [SerializeField]
    OnOffButtonUI button_InGameActiveHelmat = null;

    [Serializable]
    public class OnOffButtonUI
    {
        [SerializeField]
        GameObject root;
        [SerializeField]
        UISpriteGx sprite_BG;
        [SerializeField]
        UILabel    label_Value;

        public void SetActive(bool active)
        {
            UIUtil.SetActive(root, active);
        }

        public void Apply(bool state)
        {
            UIUtil.SetColor(sprite_BG, ContentsColorTBL.GetColor((state ? 12 : 10)));
            UIUtil.SetLabel(label_Value, (state ? "ON" : "OFF"),
                            ContentsColorTBL.GetColor((state ? 7 : 11)));
        }
    }

    public Action<PlayerEquipManage.StepType> onChangeStep = null;

    public Action<EquipBase> onEquipExpUp = null;
    public Action<EquipBase> onEquipTranscend = null;
    public Action<EquipBase> onEquipDetail = null;
    public Action<EquipBase> onUnEquip = null;
    public Action<EquipBase> onEquipCancel = null;
    public EquipmentPlayerSelectPlayerInfoUI uiPlayerInfo;
    public EquipmentPlayerSelectPlayerListUI uiPlayerList;
    public PlayerSetEquipInfoUI uiSetEquipInfoUI;

    /// <summary>
    /// isSetEquip is copied from SetInfo in ApplySetOnOff. isSetOn is a toggle kept only in this
    /// field, and it is forced to false whenever isSetEquip is false.
    /// </summary>
    bool isSetEquip;
    bool isSetOn;

    /// <summary>
    /// Stored in PlayerPrefs as an int and read on every access. With no saved value the default 0
    /// means off.
    /// </summary>
    int inGameEquipOn
    {
        get { return PlayerPrefs.GetInt("InGame_Display_Goggle", 0); }
        set { PlayerPrefs.SetInt("InGame_Display_Goggle", value);}
    }

    bool isInGameOn
    {
        // Any positive stored value counts as on, and writing the property stores 1 or 0.
        get { return (0 < inGameEquipOn)? true : false; }
        set { inGameEquipOn = (value)? 1 : 0;}
    }

    int helmatOn
    {
        // The helmet default is 1, so it counts as on until it is first toggled off.
        get { return PlayerPrefs.GetInt("InGame_Display_Helmat", 1); }
        set { PlayerPrefs.SetInt("InGame_Display_Helmat", value);}
    }

    bool isHelmatOn
    {
        get { return (0 < helmatOn)? true : false; }
        set { helmatOn = (value)? 1 : 0;}
    }
        

    /// <summary>
    /// Wires list clicks through OnClickPlayer, resets the set toggle to off, and sets up the
    /// set-collection button before hiding it.
    /// </summary>
    public override void Init()
    {
        base.Init();

        if (null != uiPlayerList)
        {
            uiPlayerList.Init();
            uiPlayerList.onClickCard = OnClickPlayer;
        }

        if (uiSetOnOff != null) { uiSetOnOff.Init(); OnSetOnOff(false); }

        if (null != uiSetEquipInfoUI)
            uiSetEquipInfoUI.Init();

        UIUtil.SetButton(buttonEx_SetCollection, true, 932133);
        UIUtil.SetActive(buttonEx_SetCollection, false);
        UIUtil.SetButton(buttonEx_NextStep, true, 929058);
    }

    /// <summary>
    /// OnCloseBox runs first so no filter or sort box stays open over the rebuilt list.
    /// SetEquipSlotFlip runs after ApplyPlayerList so the new rows receive the flip state.
    /// </summary>
    public void Apply(PlayerEquipManage.SetInfo setInfo, List<PlayerBase> pList)
    {
        uiPlayerList.OnCloseBox();
        setInfo.ResetChangeDestEquip();
        ApplyPlayerList(setInfo, pList);
        ApplySetOnOff(setInfo);
        SetEquipSlotFlip(setInfo.isEquipSlotFlip);
        SetInGameOnOff(isInGameOn);
        SetInGameOnOff_Helmat(isHelmatOn);
    }

    public void ApplyPlayerList(PlayerEquipManage.SetInfo setInfo, List<PlayerBase> pList)
    {
        if( null != uiPlayerList )
            uiPlayerList.Apply(setInfo, pList);
    }

    /// <summary>
    /// uiSetOnOff and uiSetEquipInfoUI are used without null checks, so both must be assigned.
    /// Example: when isSetEquip is false, isSetOn becomes false whatever it was before.
    /// </summary>
    public void ApplySetOnOff(PlayerEquipManage.SetInfo setInfo)
    {
        isSetEquip = setInfo.isSetEquip;
        uiSetOnOff.Apply(setInfo.selPlayer);
        uiSetEquipInfoUI.Apply(setInfo.selPlayer);
        OnSetOnOff(isSetEquip ? isSetOn : false);
    }

    public void RefreshSort(PlayerEquipManage.SetInfo setInfo)
    {
        uiPlayerList.RefreshSort(setInfo);
    }

    public void RefreshFilter(PlayerEquipManage.SetInfo setInfo)
    {
        uiPlayerList.RefreshFilter(setInfo);
    }

    /// <summary>
    /// Called when the selection changes. It moves the row highlight and refreshes the set panels
    /// for the new selPlayer.
    /// </summary>
    public void SetPlayerSelected(PlayerEquipManage.SetInfo setInfo)
    {
        uiPlayerList.SetPlayerSelected(setInfo);
        ApplySetOnOff(setInfo);
    }

    public void SetEquipSlotFlip(bool isFlip)
    {
        if (null != uiPlayerList)
            uiPlayerList.SetEquipSlotFlip(isFlip);

        // The stat button keeps its text id, and its color shows whether the slots are flipped.
        UIUtil.SetButton(buttonEX_ShowEquipStat, true, 930407, ContentsColorTBL.GetColor(isFlip ? 13 : 7));
    }

    public void OnClickPlayer(int uID)
    {
        if (null != onClickCard)
            onClickCard(uID);
    }

    /// <summary>
    /// Asks the owner to move to the EquipSelect step.
    /// </summary>
    public void OnClickNextStep()
    {
        AppSound.PlayUISound(UIEffectSound.MenuSelect);
        if (null != onChangeStep)
            onChangeStep(PlayerEquipManage.StepType.EquipSelect);
    }

    public void OnEquipExpUp(EquipBase equipBase)
    {
        AppSound.PlayUISound(UIEffectSound.Ok);
        if (null != onEquipExpUp)
            onEquipExpUp(equipBase);
    }

    public void OnEquipTranscend(EquipBase equipBase)
    {
        AppSound.PlayUISound(UIEffectSound.Ok);
        if (null != onEquipTranscend)
            onEquipTranscend(equipBase);
    }

    void OnEquipDetail(EquipBase equipBase)
    {
        AppSound.PlayUISound(UIEffectSound.Ok);
        if (null != onEquipDetail)
            onEquipDetail(equipBase);
    }

    void OnUnEquip(EquipBase equipBase)
    {
        AppSound.PlayUISound(UIEffectSound.Ok);
        if (null != onUnEquip)
            onUnEquip(equipBase);
    }

    void OnEquipCancel(EquipBase equipBase)
    {
        AppSound.PlayUISound(UIEffectSound.Ok);
        if (null != onEquipCancel)
            onEquipCancel(equipBase);
    }

    #region Set Equip Function

    public void OnSetCollection()
    {
        EquipSetCollectionBoxUI.Open();
    }

    /// <summary>
    /// When the player has no set equipment, a message is shown for 1.5 seconds instead of
    /// toggling.
    /// </summary>
    public void OnClickSetOnOff()
    {
        if (false == isSetEquip)
        {
            MessageUI.Active(932126, 1.5f);
        }
        else
        {
            OnSetOnOff(!isSetOn);
        }
    }

    public void OnSetDetailOn()
    {
        if (null != uiSetOnOff)
            uiSetOnOff.OnSetDetailOn();
    }

    public void OnSetDetailOff()
    {
        if (null != uiSetOnOff)
            uiSetOnOff.OnSetDetailOff();
    }

    public void OnSetOnOff(bool bActive)
    {
        isSetOn = bActive;
    }
    #endregion Set Equip Function

    /// <summary>
    /// The new state is saved to PlayerPrefs before the button is redrawn, and the message id is
    /// chosen by the new state.
    /// </summary>
    public void OnInGameOnOff()
    {
        isInGameOn = !isInGameOn;
        SetInGameOnOff(isInGameOn);

        MessageUI.Active(isInGameOn ? 932147 : 932148, 1.5f);
        AppSound.PlayUISound(UIEffectSound.Ok);
    }

    public void OnHelmatOnOff()
    {
        isHelmatOn = !isHelmatOn;
        SetInGameOnOff_Helmat(isHelmatOn);

        MessageUI.Active(isHelmatOn ? 932158 : 932159, 1.5f);
        AppSound.PlayUISound(UIEffectSound.Ok);
    }
    public void OnShowEquipStat()
    {
        if (null != onClickEquipSlotFlip)
            onClickEquipSlotFlip();
    }

    public void OnClickSoundOK()
    {
        AppSound.PlayUISound(UIEffectSound.Ok);
    }

    void SetInGameOnOff(bool state)
    {
        if (button_InGameActiveGogle != null)
            button_InGameActiveGogle.Apply(state);
    }

    void SetInGameOnOff_Helmat(bool state)
    {
        if (button_InGameActiveHelmat != null)
            button_InGameActiveHelmat.Apply(isHelmatOn);
    }

    #region Interface

    public dgOnUIEvent onEnterEvent = null;

    public void Enter()
    {
        SetActive(true);

        if (null != onEnterEvent)
            onEnterEvent();
    }

    public void Execute()
    {
    }

    public void Exit()
    {
        SetActive(false);
    }

    #endregion Interface

}

/// <summary>
/// The on/off colors are cached in Init, so Init must run before Apply or the indicator is drawn
/// with default colors.
/// </summary>
[Serializable]
public class EquipSetOnOffUI
{
    [SerializeField]
    UISprite sprite_SetOnOff;
    [SerializeField]
    UILabel label_SetOnOff;
    [SerializeField]
    EquipSetActiveDetailViewUI uiSetDetailView;

    private Color color_SpriteOn;
    private Color color_SpriteOff;
    private Color color_LabelOn;
    private Color color_LabelOff;

    public void Init()
    {
        color_SpriteOn = ContentsColorTBL.GetColor(12);
        color_SpriteOff = ContentsColorTBL.GetColor(8);
        color_LabelOn = ContentsColorTBL.GetColor(7);
        color_LabelOff = ContentsColorTBL.GetColor(10);
        if (null != uiSetDetailView)
            uiSetDetailView.Init();
    }

    public void Apply(PlayerBase player)
    {
        // When no detail view is assigned, nothing is updated, including the on/off indicator.
        if( null != uiSetDetailView )
        {
            uiSetDetailView.Apply(player);
            SetActiveOnOff(player);
        }
    }

    void SetActiveOnOff(PlayerBase player)
    {
        if (player != null)
        {
            // On when the player's equipment reports at least one set, and off for a null player.
            SetActiveOnOff((0 < player.equipment.GetSetCount()));
        }
        else
        {
            SetActiveOnOff(false);
        }
    }

    void SetActiveOnOff(bool bActive)
    {
        UIUtil.SetColor(sprite_SetOnOff, bActive ? color_SpriteOn : color_SpriteOff);
        UIUtil.SetLabel(label_SetOnOff, bActive ? 932145 : 932146);
        UIUtil.SetColor(label_SetOnOff, bActive ? color_LabelOn : color_LabelOff);
    }

    public void OnSetDetailOn()
    {
        if (null != uiSetDetailView)
            uiSetDetailView.SetActive(true);
    }

    public void OnSetDetailOff()
    {
        if (null != uiSetDetailView)
            uiSetDetailView.SetActive(false);
    }
}
