/*
 * Renders one row of the season difficulty list from a create info and its difficulty table row.
 * The row shows a background and effect chosen by background number, a name, description, icon,
 * game count, reward icon, lock state and an enchant-buff tooltip button. The level and event
 * getters, the selection refresh and the click handler all read the stored info, so Apply must run
 * first. A click on an unlocked row reports its difficulty and event index to onSelectLevel, and
 * the parent list then calls RefreshSelectStateUI on every row to move the highlight.
 */
using UnityEngine;
using Manage;

/// <summary>
/// 시즌 타입 선택의 각 아이템에 대한 역할 수행.
/// </summary>
public class SeasonLevelSelectListItem : UIBase
{
    [SerializeField] UILabel label_SeasonName = null;     
    [SerializeField] UILabel label_SeasonDesc = null;     
    [SerializeField] UILabel label_MatchCount = null;     
    [SerializeField] UISprite sprite_SeasonIcon = null;     
    [SerializeField] GameObject go_LockGroup = null; //잠금처리      
    [SerializeField] UILabel label_LockDesc = null;  //잠금처리 설명

    [SerializeField] UISprite sprite_SelectedBG = null;
    [SerializeField] UIButton button_ToolTip = null;

    //event
    [SerializeField] UISprite sprite_EventBG = null;
    [SerializeField] UITexture rewardIcon = null;
    [SerializeField] GameObject[] goEffectEvent = null;


    public dgOnUIEventArg2         onSelectLevel;

    Season.CreateBaseInfo currCreateInfo = null;
    SeasonSettingDifficult currTBLInfo = null;
    /// <summary>
    /// Set by SetLockGroup; a locked row ignores clicks and hides the tooltip button.
    /// </summary>
    bool isLocked = false;

    //tootip
    ToolTipEX tooltip_EnchantBuff = null;


    /// <summary>
    /// Read by the parent list to match this row against the selected difficulty and event index.
    /// </summary>
    public int SEASON_LEVEL
    { 
        get { return currCreateInfo.difficult; }
    }

    public int SEASON_EVENT
    {
        get { return currCreateInfo.evtIndex; }
    }


    /// <summary>
    /// The tooltip passed in is shared by all rows of the list. A null info, or a difficulty with
    /// no table row, hides the row and skips all the setters.
    /// </summary>
    public void Apply(Season.CreateBaseInfo info, ToolTipEX tooltip)
    {
        tooltip_EnchantBuff = tooltip;
        if (info == null)
        {
            SetActive(false);
            return;
        }

        currCreateInfo = info;
        currTBLInfo = SeasonSettingDifficultTBL.GetData(info.difficult);
        if (currTBLInfo == null)
        {
            SetActive(false);
            return;
        }

        SetBG();
        SetTitle();
        SetDesc();
        SetSeasonIcon();
        SetMatchCount();
        SetRewardIcon();
        SetLockGroup();

    }

    /// <summary>
    /// The background number picks both the sprite and the one effect object that is shown. For
    /// example, list_BG_no 2 gives the sprite E_SEASON_BG_002 and leaves only goEffectEvent[1]
    /// active; a number outside 1 to the array length shows no effect.
    /// </summary>
    void SetBG()
    {
        UIUtil.SetSprite(sprite_EventBG, string.Format("E_SEASON_BG_00{0}", currTBLInfo.list_BG_no));

        for (int i = 0; i < goEffectEvent.Length; i++)
        {
            UIUtil.SetActive(goEffectEvent[i], (i+1) == currTBLInfo.list_BG_no);
        }
    }

    void SetTitle()
    {
        UIUtil.SetLabel(label_SeasonName, Utility.GetString(currTBLInfo.nameStringID));
    }

    void SetDesc()
    {
        UIUtil.SetLabel(label_SeasonDesc, Utility.GetString(currTBLInfo.descStringID));
    }

    void SetSeasonIcon()
    {        
        if (!Utility.SetGradeEmblemAtlas(sprite_SeasonIcon, currTBLInfo.difficultIconName, UnitEnum.IconSize.IconSize_64))
        {
            UIUtil.SetActive(sprite_SeasonIcon, false);
        }
               
    }

    /// <summary>
    /// The game count is hidden for event seasons, though its text is still set.
    /// </summary>
    void SetMatchCount()
    {
        UIUtil.SetActive(label_MatchCount, currCreateInfo.isEventSeason == false);
        UIUtil.SetLabel(label_MatchCount, Utility.GetString(currTBLInfo.gameCountStringID));
    }

    /// <summary>
    /// An icon ID of 0 or less hides the texture and skips loading it.
    /// </summary>
    void SetRewardIcon()
    {
        UIUtil.SetActive(rewardIcon, (currTBLInfo.rewardIcon > 0));
        if (currTBLInfo.rewardIcon > 0)
        {
            UIUtil.SetTexture(rewardIcon, Utility.GetItemIcon(currTBLInfo.rewardIcon));
        }
    }

    /// <summary>
    /// An isOpenSeason above 0 unlocks the row. When the row is locked and openTermsValue is 1, the
    /// plain condition string is used. Otherwise the string is formatted with the required value,
    /// the current victory count and the required value again; openTermsValue 5 with victoryCount 2
    /// gives the arguments 5, 2, 5.
    /// </summary>
    void SetLockGroup()
    {
        if (currCreateInfo.isOpenSeason > 0)
        {
            go_LockGroup.SetActive(false);
            isLocked = false;
        }
        else
        {
            go_LockGroup.SetActive(true);
            isLocked = true;

            string strLock = string.Empty;
            if (currTBLInfo.openTermsValue == 1)
            {
                strLock = Utility.GetString(currTBLInfo.openTermsStringID);
            }
            else
            {
                strLock = Utility.GetStringFormat(currTBLInfo.openTermsStringID, currTBLInfo.openTermsValue, currCreateInfo.victoryCount, currTBLInfo.openTermsValue);
            }

            UIUtil.SetLabel(label_LockDesc, strLock);
        }

        SetToolTip();
    }

    /// <summary>
    /// isSeasonRoster is fixed at true, so the button shows only on unlocked rows whose difficulty
    /// has isValidEnchantBuff set.
    /// </summary>
    void SetToolTip()
    {
        var isSeasonRoster = true;

        UIUtil.SetActive(button_ToolTip, !isLocked &&(isSeasonRoster == currTBLInfo.isValidEnchantBuff));
    }

    #region Custom Event
    /// <summary>
    /// Builds the text from the difficulty's enchant cap and enchant value, then shows the shared
    /// tooltip anchored to this row's button; OnToolTipRelease hides it again.
    /// </summary>
    public void OnToolTopPress()
    {
        if (null == button_ToolTip)
            return;

        if (tooltip_EnchantBuff == null)
            return;

        string sBuffDecs = Utility.GetStringFormat(911219, currTBLInfo.limitMaxEnchant, currTBLInfo.enchantValue);
        tooltip_EnchantBuff.Active(button_ToolTip.gameObject, sBuffDecs, UIWidget.Pivot.TopLeft);
    }

    public void OnToolTipRelease()
    {
        if (null == button_ToolTip)
            return;

        if (tooltip_EnchantBuff == null)
            return;

        tooltip_EnchantBuff.Release(button_ToolTip.gameObject);
    }
    #endregion
    
    /// <summary>
    /// Normal rows toggle the selected background and switch their label colors; event rows only
    /// toggle the background and keep their label colors.
    /// </summary>
    public void RefreshSelectStateUI(bool isSelected)
    {
        if (!currCreateInfo.isEventSeason)
        {
            if (isSelected)
            {
                sprite_SelectedBG.gameObject.SetActive(true);
                label_SeasonName.color = CustomColor.Color_07;
                label_SeasonDesc.color = CustomColor.Color_07;
                label_MatchCount.color = CustomColor.Color_07;
            }
            else
            {
                sprite_SelectedBG.gameObject.SetActive(false);
                label_SeasonName.color = CustomColor.Color_09;
                label_SeasonDesc.color = CustomColor.Color_11;
                label_MatchCount.color = CustomColor.Color_20;
            }
        }
        else
        {
            sprite_SelectedBG.gameObject.SetActive(isSelected);
        }
    }
    #region Event
    /// <summary>
    /// The select sound plays even on a locked row, but a locked row reports nothing.
    /// </summary>
    public void OnSelectLevel()
    {
        AppSound.PlayUISound (UIEffectSound.MenuSelect);

        if (isLocked)
            return;

        if (onSelectLevel != null)
            onSelectLevel(currCreateInfo.difficult, currCreateInfo.evtIndex);
    }

    #endregion
}
