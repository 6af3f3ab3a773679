/*
 * Renders a full-size player card from a PlayerBase or a Match.Player on top of PlayerCardUI. Each
 * Apply and Adjust override calls the base first, and the rest of the code then reads the
 * playerBase field that the base stored. Apply rebuilds the PlayerBaseUI child, background, lock
 * and training icons, name label, cleared selection and condition, background effect, sign effect
 * and limit-break animations. Adjust redraws only the card body, and only when base.Adjust returns
 * true. Click and long-press handlers forward ids to the base's callbacks, and isPress swallows
 * the click that follows a long press.
 */
using UnityEngine;

using Unit;

using Card;



[RequireComponent(typeof(PlayerBaseUI))]
public class FrontCardItem : PlayerCardUI
{

    [SerializeField]
    UISprite sprite_CardBG;

    [SerializeField]
    UISprite sprite_Training;

    [SerializeField]
    UISprite sprite_Lock;

    [SerializeField]
    UISprite sprite_SelectBG;

    [SerializeField]
    Animation[] ani_State;

    [SerializeField]
    UIGrid grid_RightGroup;

    /// <summary>
    /// SetSelected is the only writer, so isSelected mirrors the last SetSelected call and is false
    /// while selectType is None.
    /// </summary>
    public SelectType selectType { get; private set; }
    public bool isSelected { get { return selectType != SelectType.None; } }

    public bool isPress { get; private set; }

    /// <summary>
    /// There is no backing field, so every access searches the children again; SetCardUI and the
    /// setters below repeat that lookup each time.
    /// </summary>
    public PlayerBaseUI unit_PlayerBase
    {
        get { return GameObjectUtil.FindChildInComponent<PlayerBaseUI>(this.transform); }
    }

    public override void Init()
    {
        base.Init();
    }

    public override void Clear()
    {
        base.Clear();
    }

	/// <summary>
	/// The null check reads playerBase as base.Apply left it, not the argument, so whether drawing
	/// happens depends on what the base stored.
	/// </summary>
	public override void Apply(PlayerBase player = null)
	{
        base.Apply(player);
        if (playerBase == null)
        {
            Debug.LogError("[FrontCardItem] PlayerBase Null");
            return;
        }
        
        SetCardUI(playerBase);
        SetNameOption(playerBase);
        // Clearing selection and condition here means a card shown again starts unselected with
        // its condition hidden.
        SetSelected(false);
        SetConditionActive(false);
        SetCardEffectBG(playerBase);
        SetPlayerSign(playerBase);
        // SetLimitBreak first resets every animation, then plays them only if this player
        // qualifies.
        SetLimitBreak(playerBase.breakValue, playerBase.breakTeamName);
    }

    /// <summary>
    /// Only the card body is refreshed: base UI, background, lock, training, grid and atlas. The
    /// name option, effects, sign and limit break keep what Apply set.
    /// </summary>
    public override bool Adjust(PlayerBase player)
	{
		if (base.Adjust (player)) {
            SetCardUI(player);
			return true;
		}
        return false;
	}

    /// <summary>
    /// This follows the same sequence as the PlayerBase overload, but the card body comes from the
    /// match player so its realOverall is shown; later steps read the playerBase stored by
    /// base.Apply.
    /// </summary>
    public override void Apply(Match.Player player)
    {
        base.Apply(player);
        if (player == null)
        {
            Debug.LogError("Player Null : " + player);
            return;
        }
        SetCardUI(player);
        SetNameOption(playerBase);
        SetSelected(false);
        SetConditionActive(false);
        SetCardEffectBG(playerBase);
        SetPlayerSign(playerBase);
        SetLimitBreak(playerBase.breakValue, playerBase.breakTeamName);
    }

    public override bool Adjust(Match.Player player)
    {
        if (base.Adjust(player))
        {
            SetCardUI(player);
            return true;
        }
        return false;
    }

    /// <summary>
    /// The type is kept only while isActive is true, yet the colour still follows the type even
    /// when hidden. Src gives Color_13, and any other type, None included, gives Color_21.
    /// </summary>
    public override void SetSelected(bool isActive, SelectType type = SelectType.Dest)
    {
        base.SetSelected(isActive, type);
        UIUtil.SetActive(sprite_SelectBG, isActive);
        selectType = isActive ? type : SelectType.None;
        switch (type)
        {
            case SelectType.Src:
                UIUtil.SetColor(sprite_SelectBG, CustomColor.Color_13);
                break;
            case SelectType.Dest:
            default:
                UIUtil.SetColor(sprite_SelectBG, CustomColor.Color_21);
                break;
        }
    }

    public override void SetLockActive(bool isActive)
    {
        if (null != sprite_Lock)
        {
            Card.Utility.SetCardIcon(sprite_Lock, Card.Utility.GetLockIconName(isActive), true);
        }
    }

    public override void SetTrainingActive(bool isActive)
    {
        if (null != sprite_Training)
        {
            Card.Utility.SetCardIcon(sprite_Training, Card.Utility.GetTrainingIconName(isActive), true);
        }
    }

    /// <summary>
    /// Unlike SetOverall, this has no null guard, so it relies on a PlayerBaseUI child being found.
    /// </summary>
    public override void SetConditionActive(bool isActive)
    {
        unit_PlayerBase.SetActiveCondition(isActive);
    }

    public override void SetEnchantActiveForEffect(bool isActive)
	{
        unit_PlayerBase.SetEnchantActiveForEffect(isActive);
	}

    public override void SetDetailActive(bool isActive)
    {
        base.SetDetailActive(isActive);
    }

    public override void SetOverall(int overall)
    {
        if (unit_PlayerBase != null)
        {
            unit_PlayerBase.SetPlayerOverall(overall);
        }
    }

    /// <summary>
    /// This parameterless form lets OnActive replay the limit-break state from the current
    /// playerBase's break value and team name.
    /// </summary>
    public override void SetLimitBreak()
    {
        if (playerBase == null) return;
        SetLimitBreak(playerBase.breakValue, playerBase.breakTeamName);
    }

    /// <summary>
    /// The texture colour is reset to white on every apply, which undoes any tint set through
    /// SetTextureColor.
    /// </summary>
    public void SetPlayerBaseUI(PlayerBase player)
    {
        if (null != unit_PlayerBase)
        {
            unit_PlayerBase.Apply(player);
            unit_PlayerBase.SetPlayerPosition(player.mainPosition, true);
            unit_PlayerBase.SetTextureColor(Color.white);
        }
    }

    /// <summary>
    /// Uses the frontLabel of the kind's table entry; a kind with no entry leaves the name option
    /// untouched.
    /// </summary>
    public void SetNameOption(PlayerBase player)
    {
        PlayerDefineKindData kindData = PlayerDefineKindTBL.GetKindData(player.cardKind);
        if (kindData != null)
        {
            unit_PlayerBase.SetNameOption(kindData.frontLabel);
        }
    }

    /// <summary>
    /// Reposition runs after the lock and training icons are toggled so the right-hand grid lays
    /// out with their new state; the atlas call comes last and covers the whole card object.
    /// </summary>
    void SetCardUI(PlayerBase player)
    {
        SetPlayerBaseUI(player);
        SetCardBG(player);
        SetLockActive(player.isLock);
        SetTrainingActive(player.isTraining);
        Reposition();
        Card.Utility.AllSetPlayerCardIconAtlas(gameObject);
    }

    /// <summary>
    /// The overall is set after the base card is applied, so realOverall is the value left on
    /// screen.
    /// </summary>
    void SetCardUI(Match.Player player)
    {
        SetCardUI(player.playerBase);
        SetOverall(player.realOverall);
    }

    void Reposition()
    {
        if (null != grid_RightGroup)
        {
            grid_RightGroup.Reposition();
        }
    }

    void SetCardBG(PlayerBase player)
    {
        if (null != sprite_CardBG)
        {
            Card.Utility.SetCardBG(sprite_CardBG, Card.Utility.GetFrontBG(player, false), true);
        }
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
            // Effect prefabs are looked up under the background sprite; false is passed here where
            // SmallCardItem passes true.
            EffectPlayerCardBGUI effectBg = UIUtil.GetPrefab<EffectPlayerCardBGUI>(root, Card.Utility.GetEffectCardBG(false));
            if (null != effectBg)
            {
                effectBg.Apply(player.cardKind);
            }
        }
    }

    void SetPlayerSign(PlayerBase player)
    {
        if (null != sprite_CardBG && player != null)
        {
            SetPlayerSign(sprite_CardBG.gameObject, player);
        }
    }

    void SetPlayerSign(GameObject root, PlayerBase player)
    {
        if (null != root && player != null)
        {
            EffectPlayerCardSignUI sign = UIUtil.GetPrefab<EffectPlayerCardSignUI>(root, Card.Utility.GetEffectPlayerSign());
            if (null != sign)
            {
                sign.Apply(player);
                // The sign animation starts right after applying; SetSignAnimation looks the
                // prefab up again through GetPrefab under the same root.
                SetSignAnimation(true);
            }
        }
    }

    public void SetSignAnimation(bool bAnim)
    {
        if (null != sprite_CardBG)
        {
            SetSignAnimation(sprite_CardBG.gameObject, bAnim);
        }
    }

    public void SetSignAnimation(GameObject root, bool bAnim)
    {
        EffectPlayerCardSignUI sign = UIUtil.GetPrefab<EffectPlayerCardSignUI>(root, Card.Utility.GetEffectPlayerSign());
        if (null != sign)
        {
            sign.SetSignAnimation(bAnim);
        }
    }

    /// <summary>
    /// Animations play only when breakVal is above zero and the team-name test passes. For example,
    /// breakVal 0 leaves every animation reset and stopped.
    /// </summary>
    public void SetLimitBreak(int breakVal, string teamName)
    {
        ResetLimitBreakAnimation();
        bool bPlay = (0 < breakVal) && (string.Empty != teamName) ? true : false;
        if (false == bPlay)
        {
            return;
        }
        foreach (var ania in ani_State)
        {
            ania.Play();
        }
    }
    /// <summary>
    /// Play, Rewind and Sample force each animation back to its first-frame pose before Stop, and
    /// the default clip's time is zeroed, so a stopped card shows no half-played state.
    /// </summary>
    void ResetLimitBreakAnimation()
    {
        foreach (var ania in ani_State)
        {
            ania.Play();
            ania.Rewind();
            ania.Sample();
            ania[ania.clip.name].time = 0f;
            ania.Stop();
        }
    }

    /// <summary>
    /// A long press sets isPress, so the next click only clears the flag and returns. Otherwise
    /// playerID goes to onClick, then uniqueID goes to onClickUID.
    /// </summary>
    public void OnCardClick()
    {
        if (isPress)
        {
            isPress = false;
            return;
        }
        if (onClick != null)
        {
            onClick.Invoke(playerID);
        }
        if (onClickUID != null)
        {
            onClickUID.Invoke(this.uniqueID);
        }
    }

    /// <summary>
    /// isPress is not cleared on release here; OnCardClick clears it. Selection is reapplied from
    /// the stored type after the press callback runs.
    /// </summary>
    public void OnLongPress()
    {
        isPress = true;
        if (onPressEvent != null)
        {
            onPressEvent.Invoke(uniqueID);
        }
        SetSelected(isSelected, selectType);
    }

    public void OnLongPressRelease()
    {
        if (onReleaseEvent != null)
        {
            onReleaseEvent.Invoke(uniqueID);
        }
        // Reapplies the stored selection after the release callback so the visuals again match
        // selectType.
        SetSelected(isSelected, selectType);
    }

    public void OnClickDetailInfo()
	{
        
	}

    public override void SetTextureColor(Color inputColor)
    {
        if(unit_PlayerBase == null)
        {
            return;
        }

        unit_PlayerBase.SetTextureColor(inputColor);
    }

    /// <summary>
    /// Activating replays the limit-break check and lays out the grid again; deactivating only
    /// hides the card.
    /// </summary>
    public override void OnActive(bool bActive)
    {
        SetActive(bActive);

        if (bActive)
        {
            SetLimitBreak();
            Reposition();
        }
    }
}
