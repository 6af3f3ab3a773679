/*
 * Renders one player card in a selection list: basic player info, one slot per equipment position
 * and a summary of active set-equipment bonuses. It also handles click versus long-press input.
 * Apply extends the base card by pushing the player into uiPlayerBase, each equipment slot and the
 * set-option group. A long press can mark isPress so that the click arriving afterwards is
 * swallowed by OnCardClick. The nested SetOptionGroupUI gathers every set-bonus tier the player
 * qualifies for across all equipped sets and shows them in fixed rows. Leftover rows are padded
 * with placeholders, or an empty-message row is shown instead.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 선수들 카드 UI
/// </summary>
public class PlayerSelectPlayerInfoItemUI : PlayerCardUI
{
    public Unit.PlayerBaseUI uiPlayerBase;
    [SerializeField] EquipmentEquipInfoItemUI[] uiEquipSlots;
    [SerializeField] SetOptionGroupUI uiSetOptions;
    public EquipGradeIconItemUI[] uiEquipIcons;

    [SerializeField] UISprite sprite_Selected;           // 선택된 유저

    #region 프로퍼티
    /// <summary>
    /// Set by OnLongPress and cleared by the next OnCardClick, which returns without notifying
    /// anyone, so a long press is not also treated as a click.
    /// </summary>
    public bool isPress { get; private set; }
    #endregion

    #region 공개함수
    /// <summary>
    /// The base card is filled first, then this card's extra parts; each helper reads the same
    /// player.
    /// </summary>
    public override void Apply(PlayerBase player)
    {
        base.Apply(player);

        // 선수 정보 컨트롤
        SetPlayerBase(player);

        // 장비 정보 컨트롤
        SetEquipInfo(player);
        SetEquipIcons(player);
        SetEquipSetOption(player);
    }

    public void SetSelected(bool bActive)
    {
        UIUtil.SetActive(sprite_Selected, bActive);
        // The name color changes only when uiPlayerBase is assigned, while the selected sprite
        // toggles either way.
        if (null != uiPlayerBase) { uiPlayerBase.SetPlayerNameColor(bActive ? ContentsColorTBL.GetColor(7) : ContentsColorTBL.GetColor(8)); }
    }

    /// <summary>
	/// 카드 클릭 이벤트
	/// </summary>
	public void OnCardClick()
    {
        // 클릭
        if (isPress) { isPress = false; return; }

        // The menu-select sound plays only when at least one click listener exists, so cards
        // without handlers stay silent.
        if (null != onClick || null != onClickUID)
        {
            // 클릭음(강)
            AppSound.PlayUISound(UIEffectSound.MenuSelect);
        }

        // Both listeners may fire for a single click: onClick receives playerID and onClickUID
        // receives uniqueID.
        if (null != onClick) { onClick(playerID); }
        if (null != onClickUID) { onClickUID(uniqueID); }
    }

    /// <summary>
    /// 선택 기능 UI가 순간 눌려있는 경우
    /// </summary>
    public void OnLongPress()
    {
        // When onPressEvent is assigned, the press and release events both fire at once and
        // OnLongPressRelease clears isPress again, so the following click is not swallowed.
        // Without a press handler, isPress stays true until the next click consumes it.
        isPress = true;

        if (null != onPressEvent) { onPressEvent(uniqueID); OnLongPressRelease(); }
        // Re-applies the current selection, read back from the selected sprite, so the name color
        // matches the sprite after the press.
        SetSelected(sprite_Selected.isActiveAndEnabled);
    }

    /// <summary>
    /// Fires onReleaseEvent and clears isPress; OnLongPress also calls it directly whenever a press
    /// handler exists.
    /// </summary>
    public void OnLongPressRelease()
    {
        if (null != onReleaseEvent) { onReleaseEvent(uniqueID); }
        isPress = false;
        SetSelected(sprite_Selected.isActiveAndEnabled);
    }
    #endregion

    #region 비공개 함수
    private void SetPlayerBase(PlayerBase player)
    {
        if (null == player) return;

        if (null != uiPlayerBase) { uiPlayerBase.Apply(player); }
    }

    private void SetEquipInfo(PlayerBase player)
    {
        if (null == player) return;

        var eqList = player.GetEquipList();

        // uiEquipSlots must be assigned. Every Apply re-initializes each slot with its index and
        // the player's pitcher flag before the equipment at that index is applied.
        for (int i = 0; i < uiEquipSlots.Length; i++)
        {
            uiEquipSlots[i].Initialize(i, player.isPitcher);
            uiEquipSlots[i].Apply(player.GetEquip(i));
        }
    }

    private void SetEquipIcons(PlayerBase player)
    {
        // 21.02.16 기존 Icon 슬롯이 SetOption 으로 변환됨
    }

    private void SetEquipSetOption(PlayerBase player)
    {
        // Initialize only sets the empty-row text; Apply then decides every row's content and
        // visibility.
        uiSetOptions.Initialize();
        uiSetOptions.Apply(player);
    }

    /// <summary>
    /// 슬롯 UI방향을 전환함.
    /// </summary>
    /// <param name="isFlip"></param>
    public void SetEquipSlotFlip(bool isFlip)
    {
        // Applies the same flip state to every equipment slot.
        foreach (var slot in uiEquipSlots)
        {
            slot.SetFlip(isFlip);
        }
    }

    /// <summary>
    /// 장비슬롯 인덱스에 해당하는 장비를 반환한다.
    /// </summary>
    /// <param name="index"></param>
    EquipUnit FindEquipUnit(int index, bool bPitcher, List<EquipUnit> list)
    {
        // Maps a slot index to an EquipType according to the player's role and returns the first
        // matching unit. A null or empty list, or an index outside 0 to 5, yields null.
        if (null != list &&
            0 < list.Count)
        {
            if (bPitcher)
            {
                switch (index)
                {
                    case 0: return IsValidEquip(EquipType.PitcherGoggles, list);
                    case 1: return IsValidEquip(EquipType.PitcherBubblegum, list);
                    case 2: return IsValidEquip(EquipType.PitcherNecklace, list);
                    case 3: return IsValidEquip(EquipType.PitcherGlove, list);
                    case 4: return IsValidEquip(EquipType.PitcherRosinbag, list);
                    case 5: return IsValidEquip(EquipType.PitcherSpikes, list);
                }
            }
            else
            {
                switch (index)
                {
                    case 0: return IsValidEquip(EquipType.BatterGoggles, list);
                    case 1: return IsValidEquip(EquipType.Bat, list);
                    case 2: return IsValidEquip(EquipType.BatterGlove, list);
                    case 3: return IsValidEquip(EquipType.BatterDefGlove, list);
                    case 5: return IsValidEquip(EquipType.BatterSpikes, list);
                    // Batter slot 4 accepts either guard: an ankle guard wins, and an elbow guard
                    // is used only if no ankle guard exists. Example: a list holding only an
                    // ElbowGuard returns it on the second lookup, and a list holding neither
                    // returns null.
                    case 4:
                        {
                            var findEquip = default(EquipUnit);

                            findEquip = IsValidEquip(EquipType.AnkleGuard, list);
                            if (null != findEquip) { return findEquip; }

                            findEquip = IsValidEquip(EquipType.ElbowGuard, list);
                            if (null != findEquip) { return findEquip; }

                            return findEquip;
                        }
                }
            }
        }

        return null;
    }

    /// <summary>
    /// 해당 장비 타입과 리스트를 비교해 유효 여부 리턴
    /// </summary>
    /// <param name="type"></param>
    /// <param name="list"></param>
    /// <returns></returns>
    EquipUnit IsValidEquip(EquipType type, List<EquipUnit> list)
    {
        // Linear scan that returns the first unit of the given type, so with duplicates the
        // earliest in the list wins; null when nothing matches.
        foreach (var equip in list) { if (equip.equipData.enum_EquipType == type) { return equip; } }

        return null;
    }
    #endregion

    #region SetOptionUI
    /// <summary>
    /// One bonus row that shows either a real set unit or a placeholder unit, with colors marking
    /// which one it is.
    /// </summary>
    [System.Serializable]
    public class SetOptionUI
    {
        [SerializeField] GameObject root;
        [SerializeField] UISprite sprite_value;
        [SerializeField] UILabel label_value;
        public EquipSetUnit setUnit { get; private set; }

        private bool isValid;

        public void Apply(EquipSetUnit _unit, EquipSetUnit _unitEmpty)
        {
            // A non-null _unit is shown as active; otherwise _unitEmpty is shown as a placeholder,
            // and the row hides only when both are null. SetStat reads setUnit without a check, so
            // at least one argument must be non-null.
            isValid = !(null == _unit);

            // Setting Data
            setUnit = (isValid) ? _unit : _unitEmpty;

            // Active
            SetActive(!(null == setUnit));

            // Set Stat
            SetStat();
            SetStatBG();
        }

        public void SetActive(bool active)
        {
            UIUtil.SetActive(root, active);
        }

        private void SetStat()
        {
            // Active and placeholder rows show the same name-and-value text and differ only in
            // label and background colors.
            UIUtil.SetLabel(label_value, Manage.Utility.GetStringFormat(932132, new object[] { GetAddStatName(setUnit.addStats.statType), setUnit.addStats.statValue }),
                                                                isValid ? CustomColor.Color_07 : CustomColor.Color_11);
        }
        private void SetStatBG()
        {
            UIUtil.SetColor(sprite_value, isValid ? CustomColor.Color_12 : CustomColor.Color_10);
        }

        /// <summary>
        /// Stat types not listed here yield an empty name rather than an error.
        /// </summary>
        private string GetAddStatName(AddStatType statType)
        {
            switch (statType)
            {
                case AddStatType.P_Power: return Manage.Utility.GetString(932110);
                case AddStatType.P_Control: return Manage.Utility.GetString(932111);
                case AddStatType.P_Movement: return Manage.Utility.GetString(932112);
                case AddStatType.P_Speed: return Manage.Utility.GetString(932113);
                case AddStatType.P_Stamina: return Manage.Utility.GetString(932114);
                case AddStatType.P_Spirits: return Manage.Utility.GetString(932115);
                case AddStatType.P_Recovery: return Manage.Utility.GetString(932116);
                case AddStatType.B_Contact: return Manage.Utility.GetString(932117);
                case AddStatType.B_Power: return Manage.Utility.GetString(932118);
                case AddStatType.B_BattingEye: return Manage.Utility.GetString(932119);
                case AddStatType.C_Speed: return Manage.Utility.GetString(932120);
                case AddStatType.C_Defense: return Manage.Utility.GetString(932121);
                case AddStatType.C_Throw: return Manage.Utility.GetString(932122);
                case AddStatType.B_AllStat: return Manage.Utility.GetString(932123);
                case AddStatType.P_AllStat: return Manage.Utility.GetString(932124);
                default: return string.Empty;
            }
        }
    }

    /// <summary>
    /// Message row shown when no set bonus applies; its text comes from Initialize.
    /// </summary>
    [System.Serializable]
    public class SetEmptyUI
    {
        [SerializeField] GameObject root;
        [SerializeField] UISprite sprite_value;
        [SerializeField] UILabel label_value;

        public void SetActive(bool active)
        {
            UIUtil.SetActive(root, active);
        }

        public void Initialize()
        {
            UIUtil.SetLabel(label_value, Manage.Utility.GetString(930406));
        }
    }

    /// <summary>
    /// Coordinates the bonus rows and the empty-message row for one player.
    /// </summary>
    [System.Serializable]
    public class SetOptionGroupUI
    {
        [SerializeField] SetOptionUI[] uiSetOptions;
        [SerializeField] SetEmptyUI uiEmpty;

        public void Initialize()
        {
            if (null != uiEmpty) { uiEmpty.Initialize(); }
        }

        public void Apply(PlayerBase player)
        {
            // Everything is hidden first, so rows from a previous player never linger. player must
            // be non-null, and player.equipment is read without a check.
            SetActive(false);

            // check Valid
            bool isValid = (null == player.equipment.setEquips || 0 >= player.equipment.setEquips.Count) ? false : true;

            // Set Active Root
            SetActiveRoot(isValid);

            // Set Data
            if (isValid)
            {
                // One list collects the qualifying tiers from every equipped set, so rows fill in
                // setEquips order and then in each set's own data order.
                List<EquipSetUnit> eqSetUnits = new List<EquipSetUnit>();
                EquipSetData eqSetData = null;
                for (int i = 0; i < player.equipment.setEquips.Count; i++)
                {
                    eqSetData = EquipSetTBL.GetData(player.equipment.setEquips[i].setID);
                    GetValidDatas(ref eqSetUnits, player, eqSetData);
                }

                // 적용 가능한 세트 옵션이 존재하는가
                if (0 < eqSetUnits.Count)
                {
                    // Example with three rows and two qualifying tiers: rows 0 and 1 show the
                    // tiers, and row 2 shows eqSetData.GetData(2) as a placeholder. eqSetData is
                    // the table entry of the last set handled in the loop above, and a null
                    // placeholder hides the row.
                    for (int i = 0; i < uiSetOptions.Length; ++i)
                    {
                        if (null != eqSetUnits && i < eqSetUnits.Count)
                        {
                            uiSetOptions[i].Apply(eqSetUnits[i], null);
                        }
                        else
                        {
                            // 없을 경우 빈값으로 초기화
                            uiSetOptions[i].Apply(null, (null != eqSetData) ? eqSetData.GetData(i) : null);
                        }
                    }
                }
                else
                {
                    // Sets exist but none reaches a tier, so the empty-message row is shown
                    // instead of the bonus rows.
                    SetActiveRoot(false);
                }
            }
        }

        /// <summary>
        /// Puts every row and the empty row into the same state; Apply uses it to hide everything
        /// before deciding what to show.
        /// </summary>
        public void SetActive(bool active)
        {
            if (null != uiSetOptions)
            {
                for (int i = 0; i < uiSetOptions.Length; ++i)
                {
                    if (null != uiSetOptions[i]) { uiSetOptions[i].SetActive(active); }
                }
            }

            if (null != uiEmpty) { uiEmpty.SetActive(active); }
        }

        private void GetValidDatas(ref List<EquipSetUnit> eqSetUnits, PlayerBase player, EquipSetData _eqSet)
        {
            // Check Equipment SetCount
            if (null != player.equipment.setEquips && 0 < player.equipment.setEquips.Count)
            {
                // _eqSet must be non-null. The player's SetEquip for that set id is looked up, and
                // every tier whose setCount is at most that entry's setUnitData.setCount is
                // appended. Example: tiers at 2, 4 and 6 against a setCount of 4 add the first
                // two.
                SetEquip eqSet = player.equipment.GetSetEquip(_eqSet.uID);
                foreach (var setUnit in _eqSet.setDatas)
                {
                    if (setUnit.setCount <= eqSet.setUnitData.setCount)
                    {
                        eqSetUnits.Add(setUnit);
                    }
                }
            }
        }

        private void SetActiveRoot(bool active)
        {
            if (null != uiSetOptions)
            {
                for (int i = 0; i < uiSetOptions.Length; ++i)
                {
                    if (null != uiSetOptions[i]) { uiSetOptions[i].SetActive(active); }
                }
            }

            // Within this method the bonus rows and the empty row always end up in opposite
            // states.
            uiEmpty.SetActive(!active);
        }
    }
    #endregion
}
