/*
 * Renders a compact player card from a PlayerBase or Match.Player on top of PlayerCardUI, plus a
 * RosterActiveUI block showing roster membership. Apply and Adjust call the base first, then read
 * the playerBase it stored to draw the PlayerBaseUI child, background, lock and training icons and
 * background effect. Apply also clears selection and condition and sets the icon atlas. It fills
 * the roster block but leaves it hidden until SetActiveRosterIcon shows it. Clicks play a menu
 * sound and forward the player id, unique id and PlayerBase to the base's callbacks.
 */
using UnityEngine;

using Unit;

using Card;



[RequireComponent(typeof(PlayerBaseUI))]
public class SmallCardItem : PlayerCardUI
{
    [SerializeField]
    UISprite sprite_CardBG = null;

    [SerializeField]
    UISprite sprite_SelectMark = null;

    [SerializeField]
    UISprite sprite_SelectBG = null;

    [SerializeField]
    UISprite sprite_Training = null;

    [SerializeField]
    UISprite sprite_Lock = null;

    [SerializeField]
    RosterActiveUI uiRosterActive = null;

    #region 프로퍼티

    public SelectType selectType { get; private set; }
    public bool isSelected { get { return selectType != SelectType.None; } }
    public bool isPress { get; private set; }

    /// <summary>
    /// False when no player is applied; otherwise it is whatever IsIncludeToRoster with no argument
    /// returns.
    /// </summary>
    public bool isRosterResisted
    {
        get { return (playerBase != null ? playerBase.IsIncludeToRoster() : false); }
    }

    /// <summary>
    /// Searched again on every access, since there is no cached field.
    /// </summary>
    public PlayerBaseUI unit_PlayerBase
    {
        get { return GameObjectUtil.FindChildInComponent<PlayerBaseUI>(this.transform); }
    }
    #endregion

    /// <summary>
    /// Serialized inline as a field of the card, holding the roster icon row, its grid and its
    /// description label.
    /// </summary>
    [System.Serializable]
    public class RosterActiveUI
    {
        [SerializeField]
        GameObject root = null;
        [SerializeField]
        UILabel label_RosterEquipDesc = null; // 속성 선수 설명
        [SerializeField]
        UIGrid grid = null;
        [SerializeField]
        GameObject[] rosterIcons = null;

        public PlayerBase player { get; private set; }

        /// <summary>
        /// Reset hides every icon before SetRosterIcons turns on the ones matching this player.
        /// </summary>
        public void Apply(PlayerBase player)
        {
            this.player = player;
            Reset();
            SetRosterIcons(player);
          
            UIUtil.SetLabel(label_RosterEquipDesc, 925021); // 속성 선수 설명
        }

        void Reset()
        {
            if (rosterIcons != null && 0 < rosterIcons.Length)
            {
                foreach (var go in rosterIcons)
                {
                    UIUtil.SetActive(go, false);
                }
            }
            if (null != grid)
            {
                grid.Reposition();
            }
        }

        /// <summary>
        /// Exactly two slots are used: rosterIcons[0] follows IsIncludeToRoster(1) and
        /// rosterIcons[1] follows IsIncludeToRoster(2). A non-empty array therefore needs at least
        /// two entries, and any later entries stay hidden from Reset.
        /// </summary>
        void SetRosterIcons(PlayerBase player)
        {
            if (rosterIcons != null && 0 < rosterIcons.Length)
            {
                int index = 0;
                UIUtil.SetActive(rosterIcons[index++], player.IsIncludeToRoster(1));
                UIUtil.SetActive(rosterIcons[index++], player.IsIncludeToRoster(2));
            }              
            if (null != grid)
            {
                grid.Reposition();
            }
        }

        /// <summary>
        /// Shows or hides the whole root, and relays out the grid in both cases.
        /// </summary>
        public void SetActive(bool active)
        {
            UIUtil.SetActive(root, active);
            if (null != grid)
            {
                grid.Reposition();
            }
        }
    }

    /// <summary>
    /// The selection visuals start hidden.
    /// </summary>
    public override void Init()
    {
        base.Init();
        SetSelected(false);
    }

    public override void Clear()
    {
        base.Clear();
    }

    /// <summary>
    /// A new player has its selection and condition cleared through ResetUI, and the roster row
    /// stays hidden until SetActiveRosterIcon is called.
    /// </summary>
    public override void Apply(PlayerBase player = null)
    {
        base.Apply(player);
        if (playerBase == null)
        {
            Debug.LogError("PlayerBase Null : " + player);
            return;
        }

        SetCardUI(playerBase);
        /// 카드 이펙트 배경 구현
        SetCardEffectBG(playerBase);
        ResetUI(playerBase);
        Card.Utility.AllSetPlayerCardIconAtlas(gameObject);
        SetRosterIcon(playerBase);
        SetActiveRosterIcon(false);
    }

    /// <summary>
    /// Draws from the stored playerBase rather than the argument; unlike Apply, it leaves
    /// selection, condition and atlas untouched.
    /// </summary>
    public override bool Adjust(PlayerBase player)
    {
        if (base.Adjust(player))
        {
            SetCardUI(playerBase);
            /// 카드 이펙트 배경 구현
            SetCardEffectBG(playerBase);
            SetRosterIcon(playerBase);
            SetActiveRosterIcon(false);
            return true;
        }
        return false;
    }

    /// <summary>
    /// The null check is on playerBase as stored by base.Apply, while the card body uses the match
    /// player so realOverall is shown.
    /// </summary>
    public override void Apply(Match.Player player = null)
    {
        base.Apply(player);
        if (playerBase == null)
        {
            Debug.LogError("PlayerBase Null : " + player);
            return;
        }

        SetCardUI(player);
        /// 카드 이펙트 배경 구현
        SetCardEffectBG(player.playerBase);
        ResetUI(player.playerBase);
        Card.Utility.AllSetPlayerCardIconAtlas(gameObject);
        SetRosterIcon(player.playerBase);
        SetActiveRosterIcon(false);
    }

    /// <summary>
    /// The roster row is hidden before the base check, so it stays hidden even when this returns
    /// false; this overload does not refill the roster icons.
    /// </summary>
    public override bool Adjust(Match.Player player)
    {
        SetActiveRosterIcon(false);
        if (base.Adjust(player))
        {
            SetCardUI(player);
            /// 카드 이펙트 배경 구현
            SetCardEffectBG(player.playerBase);
            return true;
        }
        return false;
    }

    /// <summary>
    /// The base always receives Dest while this class records the given type. Src shows Color_13
    /// with one check sprite, and any other type shows Color_21 with the other. sprite_SelectBG's
    /// colour is set directly, so it must be assigned.
    /// </summary>
    public override void SetSelected(bool isActive, SelectType type = SelectType.Dest)
    {
        base.SetSelected(isActive, SelectType.Dest);
        UIUtil.SetActive(sprite_SelectMark, isActive);
        UIUtil.SetActive(sprite_SelectBG, isActive);
        selectType = isActive ? type : SelectType.None;

        switch (type)
        {
            case SelectType.Src:
                sprite_SelectBG.color = CustomColor.Color_13;
                UIUtil.SetSprite(sprite_SelectMark, "CHECK_003", true);
                break;
            case SelectType.Dest:
            default:
                sprite_SelectBG.color = CustomColor.Color_21;
                UIUtil.SetSprite(sprite_SelectMark, "CHECK_002", true);
                break;
        }
    }

    /// <summary>
    /// Passes true as the second argument of the icon-name lookup, where FrontCardItem passes only
    /// isActive; the training setter below does the same.
    /// </summary>
    public override void SetLockActive(bool isActive)
    {
        base.SetLockActive(isActive);
        if (null != sprite_Lock)
        {
            Card.Utility.SetCardIcon(sprite_Lock, Card.Utility.GetLockIconName(isActive, true), true);
        }
    }

    public override void SetConditionActive(bool isActive)
    {
        if (null != unit_PlayerBase)
        {
            unit_PlayerBase.SetActiveCondition(isActive);
        }
    }

    public override void SetCheckActive(bool isActive)
    {
        base.SetCheckActive(isActive);
    }

    public override void SetTrainingActive(bool isActive)
    {
        base.SetTrainingActive(isActive);
        if (null != sprite_Training)
        {
            Card.Utility.SetCardIcon(sprite_Training, Card.Utility.GetTrainingIconName(isActive, true), true);
        }
    }

    public override void SetOverall(int overall)
    {
        if (unit_PlayerBase != null)
        {
            unit_PlayerBase.SetPlayerOverall(overall);
        }
    }

    /// <summary>
    /// Unlike FrontCardItem, this does not reposition a grid or set the atlas here; Apply sets the
    /// atlas itself.
    /// </summary>
    void SetCardUI(PlayerBase player)
    {
        SetPlayerBaseUI(player);
        SetCardBG(sprite_CardBG, player, true);
        SetLockActive(player.isLock);
        SetTrainingActive(player.isTraining);
    }

    void SetCardUI(Match.Player player)
    {
        SetCardUI(player.playerBase);
        SetOverall(player.realOverall);
    }

    void SetRosterIcon(PlayerBase player)
    {
        if (uiRosterActive != null)
        {
            uiRosterActive.Apply(player);
        }
    }

    public void SetActiveRosterIcon(bool bActive)
    {
        if (uiRosterActive != null)
        {
            uiRosterActive.SetActive(bActive);
        }
    }

    /// <summary>
    /// Shows the roster row only when IsIncludeToRoster() is true for the current player, and does
    /// nothing without a player.
    /// </summary>
    public void SetActiveRosterIcon()
    {
        if (playerBase != null)
        {
            SetActiveRosterIcon(playerBase.IsIncludeToRoster());
        }
    }

    void ResetUI(PlayerBase player)
    {
        SetSelected(false);
        SetConditionActive(false);
    }

    public void SetNameOption(PlayerBase player)
    {
        PlayerDefineKindData kindData = PlayerDefineKindTBL.GetKindData(player.cardKind);
        if (kindData != null)
        {
            unit_PlayerBase.SetNameOption(kindData.smallLabel);
        }
    }

    /// <summary>
    /// bSmall is passed straight to GetFrontBG, and the sprite that Card.Utility.SetCardBG returns
    /// is handed back.
    /// </summary>
    UISprite SetCardBG(UISprite ui, PlayerBase player, bool bSmall)
    {
        return Card.Utility.SetCardBG(ui, Card.Utility.GetFrontBG(player, bSmall), true);
    }

    void SetCardEffectBG(PlayerBase player)
    {
        if (null != sprite_CardBG && player != null)
        {
            SetCardEffectBG(sprite_CardBG.gameObject, player);
        }
    }

    void SetCardEffectBG(GameObject root, PlayerBase player)
    {
        if (null != root && player != null)
        {
            EffectPlayerCardBGUI cardbg = UIUtil.GetPrefab<EffectPlayerCardBGUI>(root, Card.Utility.GetEffectCardBG(true));
            if (null != cardbg)
            {
                cardbg.Apply(player.cardKind);
            }
        }
    }

    public void SetPlayerBaseUI(PlayerBase player)
    {
        if (null != unit_PlayerBase)
        {
            unit_PlayerBase.Apply(player);
            unit_PlayerBase.SetPlayerPosition(player.mainPosition, true);
        }
    }

    /// <summary>
    /// The menu sound plays when either id callback is set; onClickBase alone stays silent. If a
    /// long press left isPress true, the click only clears it.
    /// </summary>
    public void OnCardClick()
    {
        if (isPress)
        {
            isPress = false;
            return;
        }

        if (onClick != null || onClickUID != null)
        {
            AppSound.PlayUISound(UIEffectSound.MenuSelect);
        }

        if (onClick != null)
        {
            onClick.Invoke(playerID);
        }
        if (onClickUID != null)
        {
            onClickUID.Invoke(uniqueID);
        }
        if (onClickBase != null)
        {
            onClickBase.Invoke(playerBase);
        }
    }

    /// <summary>
    /// When onPressEvent is set, the release path runs at once and clears isPress, so the following
    /// click is not swallowed. isPress stays true only when onPressEvent is null.
    /// </summary>
    public void OnLongPress()
    {
        isPress = true;
        // PressEvent 
        if (onPressEvent != null)
        {
            onPressEvent.Invoke(uniqueID);
            OnLongPressRelease();
        }

        SetSelected(isSelected, selectType);
    }

    /// <summary>
    /// Clears isPress and reapplies the stored selection so the visuals match selectType.
    /// </summary>
    public void OnLongPressRelease()
    {
        if (onReleaseEvent != null)
        {
            onReleaseEvent.Invoke(uniqueID);
        }
        isPress = false;
        SetSelected(isSelected, selectType);
    }

}
