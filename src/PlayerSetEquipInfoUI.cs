/*
 * Shows a player's set-equipment summary: one colored icon per equipment slot, text rows
 * describing active set bonuses, an empty-state message and an ON/OFF indicator for whether any
 * set is active. Init sets the empty-state texts, and Apply then refreshes the icons, the text
 * rows and the indicator. Icon colors come from each equipped unit's set table entry. Text rows
 * are built per equipped set by collecting the bonus tiers the player qualifies for and combining
 * them into one total stat. Nested serializable classes draw a single text row and the indicator.
 */
using UnityEngine;

using System.Collections.Generic;


public class PlayerSetEquipInfoUI : UIBase
{
    /// <summary>
    /// Default sizes for the serialized arrays below; the stored arrays may have other lengths, and
    /// the loops use their actual lengths.
    /// </summary>
    public const int DEFAULT_EQUIP_COUNT = 6;       //< 스트리머 선수들 장비는 6개 이다.
    public const int DEFAULT_OPTION_COUNT = 2;      //< 한 슬롯의 옵션 값들
    /// <summary>
    /// Set positions compared against a set's index in player.equipment.setEquips by
    /// GetIConColorIDx.
    /// </summary>
    public const int FIRST_SET_NUMBER = 0;          //< 첫번째 세트 넘버 (Prefab Macro No)
    public const int SECOND_SET_NUMBER = 1;         //< 두번째 세트 넘버 (Prefab Macro No)

    [SerializeField] UIGrid textGrid;
    [SerializeField] UILabel label_Empty;           //< 세트옵션이 비었을경우
    [SerializeField] UILabel label_EmptyExtend;          //< 세트옵션이 비었을경우 옵션 설명짧자
    [SerializeField] SetOptionActiveButtonUI uiSetOptionActiveBtn;  //< 세트옵션 보기 버튼 UI
    [SerializeField] EquipGradeIconItemUI[] setIcons = new EquipGradeIconItemUI[DEFAULT_EQUIP_COUNT];  //< 슬롯 UI
    [SerializeField] SetOptionTextUI[] setTexts = new SetOptionTextUI[DEFAULT_OPTION_COUNT];           //< 옵션 Text UI


    public void Init()
    {
        UIUtil.SetLabel(label_Empty, 930406);
        UIUtil.SetLabel(label_EmptyExtend, 930414);
    }

    public void Apply(PlayerBase player)
    {
        // NULL Check
        if (null == player || null == player.equipment) return;

        // 반다시 순서대로 호출해주어야 한다.
        // Icon
        ApplyIconGroup(player);

        // Option Text Effect
        ApplyTextGroup(player);

        // Option Active Button Effect
        ApplySetOptionActiveBtn(0 < player.equipment.GetSetCount() ? true : false);
    }

    /// <summary>
    /// The indicator is on when player.equipment.GetSetCount() is above zero, and other code can
    /// also drive it directly.
    /// </summary>
    public void ApplySetOptionActiveBtn( bool active )
    {
        uiSetOptionActiveBtn.Apply(active);
    }

    #region 비공개 함수
    private void ApplyIconGroup(PlayerBase player)
    {
        // NULL Check
        if (null == player || null == player.equipment) return;

        // 슬롯 아이콘 리스트 적용
        int index = 0;

        // index advances once per icon, so icon k shows slot k's equipment. GetEquipment must
        // return a unit for every index, because its equipBase is read without a check.
        foreach( var icon in this.setIcons )
        {
            // 장착하고 있는 장비 인덱스에 해당하는 장비 데이터를 들고 온다.
            var equipUnit = player.equipment.GetEquipment(index);

            // The last argument tells the icon whether the slot actually holds equipment.
            icon.Apply(GetSlotIconName(index++, player.isPitcher), GetIconColorID(equipUnit), (null != equipUnit.equipBase) );
        }
    }

    /// <summary>
    /// 세트 데이터를 순서에 맞게 얻는 함수
    /// </summary>
    /// <param name="equipments"></param>
    /// <param name="idx"></param>
    /// <returns></returns>
    private SetEquip GetSetData(PlayerBase.sEquipment equipments, int idx)
    {
        // Out-of-range indexes, negatives included, and missing lists give null instead of
        // throwing.
        return (null != equipments && 
               null != equipments.setEquips &&
               (0 <= idx && idx < equipments.setEquips.Count)) ? equipments.setEquips[idx] : null;
    }

    /// <summary>
    /// 인덱스에 맞는 아이콘 스프라이트 이름 반환
    /// </summary>
    string GetSlotIconName(int index, bool bPitcher)
    {
        // Indexes 0, 3 and 5 use the same sprite for both roles, and 1, 2 and 4 differ by role;
        // any other index gives an empty name.
        switch (index)
        {
            case 0: return (bPitcher) ? "TM_ICON_001" : "TM_ICON_001";
            case 1: return (bPitcher) ? "TM_ICON_009" : "TM_ICON_004";
            case 2: return (bPitcher) ? "TM_ICON_010" : "TM_ICON_002";
            case 3: return (bPitcher) ? "TM_ICON_003" : "TM_ICON_003";
            case 4: return (bPitcher) ? "TM_ICON_005" : "TM_ICON_006";
            case 5: return (bPitcher) ? "TM_ICON_007" : "TM_ICON_007";
            default: return string.Empty;
        }
    }

    /// <summary>
    /// 해당 unit에 맞는 컬러 데이터 ID를 찾아준다.
    /// </summary>
    /// <param name="unit"></param>
    /// <returns></returns>
    private int GetIconColorID(EquipUnit unit)
    {
        // A null unit, a setID of zero or less, or a missing table row all fall back to color id
        // 1. Example: a unit with setID 0 returns 1 without a table lookup.
        if( null != unit &&
            0 < unit.setID )
        {
            var setData = EquipSetTBL.GetData(unit.setID);

            if( null != setData )
            {
                return setData.colorID;
            }
        }

        return 1;
    }

    private int GetIConColorIDx(PlayerBase.sEquipment equipments, EquipUnit unit)
    {
        // Returns 28 if the unit's set is first in setEquips and 17 if it is second. Otherwise it
        // returns 6, including when the set sits further down the list or is not there at all.
        if (null != equipments &&
            null != unit &&
            0 < equipments.GetSetCount())
        {
            for (int i = 0; i < equipments.setEquips.Count; i++)
            {
                if (unit.setID == equipments.setEquips[i].setID)
                {
                    switch (i)
                    {
                        case FIRST_SET_NUMBER: return 28;
                        case SECOND_SET_NUMBER: return 17;
                    }
                }
            }
        }

        return 6;
    }


    private void ActiveEmptyLabelUI(bool active)
    {
        UIUtil.SetActive(label_Empty, active);
        UIUtil.SetActive(label_EmptyExtend, active);
    }

    /// <summary>
    /// Clears the text area before a rebuild: both empty labels and every option row are hidden.
    /// </summary>
    private void Reset()
    {
        // 일단 꺼놓는다.
        ActiveEmptyLabelUI(false);

        // 세트옵션 텍스트 비활성화
        if (null != setTexts &&
            0 < setTexts.Length )
        {
            foreach (var setText in setTexts)
            {
                setText.SetActive(false);
            }
        }
    }

    private void ApplyTextGroup(PlayerBase player)
    {
        // 초기화
        Reset();

        // NULL Check
        if ( null == player || null == player.equipment ) return;

        // Valid Check
        bool valid = (null == player.equipment.setEquips || 0 >= player.equipment.setEquips.Count) ? false : true;

        // Rows are assigned in setEquips order, one per set with at least one qualifying tier.
        // When sets exist but none reaches a tier, every row stays hidden from Reset and the empty
        // labels stay off, because only valid decides them.
        if (valid)
        {
            int i = 0;
            foreach (var setEquip in player.equipment.setEquips)
            {
                List<EquipSetUnit> eqSetUnits = new List<EquipSetUnit>();
                EquipSetData eqSetData = EquipSetTBL.GetData(setEquip.setID);

                GetValidDatas(ref eqSetUnits, player, eqSetData);

                if( 0 < eqSetUnits.Count )
                {
                    // Get Count
                    int count = player.equipment.GetSetCount(setEquip.setID);

                    // Builds one combined stat per set: the first qualifying tier's type and value
                    // are copied into a new AddStatData. Later tiers are added only if their
                    // setCount is at least GetSetMaxCount(). Example: with a max count of 4 and
                    // qualifying tiers at 2 and 4, the total is the tier-2 stat plus the tier-4
                    // stat.
                    AddStatData totalStat = null;

                    foreach (var eqSetUnit in eqSetUnits)
                    {
                        // 텍스트 배열 인덱스 오버방지
                        if (i < setTexts.Length)
                        {
                            // 토탈 스탯
                            if (null == totalStat) { totalStat = new AddStatData(eqSetUnit.addStats.statType, eqSetUnit.addStats.statValue); }
                            // 해당 세트의 최대 카운트 이상일 때만!
                            else if (EquipSetTBL.GetSetMaxCount() <= eqSetUnit.setCount) { totalStat.Add(eqSetUnit.addStats); }
                        }
                    }

                    // 세트 효과는 토탈 스탯을 넘겨준다.
                    if (i < setTexts.Length) setTexts[i].Apply(setEquip, totalStat, count);

                    // A row is written only while i is within setTexts.Length, but i is still
                    // counted for every such set.
                    ++i;
                }

                // Tween Test
                textGrid.repositionNow = true;
            }
        }

        // 세트가 없는 경우
        ActiveEmptyLabelUI(!valid);
    }

    /// <summary>
    /// Alternative layout that writes one row per qualifying tier instead of one combined row per
    /// set. A set's first tier is always written, and its later tiers only when their setCount
    /// reaches GetSetMaxCount(). Example: tiers 2 and 4 with a max of 4 give two rows, and with a
    /// max of 6 only the tier-2 row. The grid is repositioned at once instead of being flagged.
    /// </summary>
    private void ApplyTextGroupx(PlayerBase player)
    {
        // 초기화
        Reset();

        // NULL Check
        if (null == player || null == player.equipment) return;

        // Valid Check
        bool valid = (null == player.equipment.setEquips || 0 >= player.equipment.setEquips.Count) ? false : true;

        if (valid)
        {
            int i = 0;
            int preSetID = 0;
            foreach (var setEquip in player.equipment.setEquips)
            {
                List<EquipSetUnit> eqSetUnits = new List<EquipSetUnit>();
                EquipSetData eqSetData = EquipSetTBL.GetData(setEquip.setID);

                GetValidDatas(ref eqSetUnits, player, eqSetData);

                if (0 < eqSetUnits.Count)
                {
                    // Get Count
                    int count = player.equipment.GetSetCount(setEquip.setID);

                    foreach (var eqSetUnit in eqSetUnits)
                    {
                        // 텍스트 배열 인덱스 오버방지
                        if (i < setTexts.Length)
                        {
                            // 이전 데이터와 같을 경우 최대필요 카운트일 때만 세팅
                            if (preSetID.Equals(setEquip.setID))
                            {
                                if (EquipSetTBL.GetSetMaxCount() <= eqSetUnit.setCount)
                                {
                                    setTexts[i].Apply(setEquip, eqSetUnit, count);
                                    ++i;
                                }
                            }
                            // 이전 데이터와 다를 경우 무조건 세팅
                            else
                            {
                                setTexts[i].Apply(setEquip, eqSetUnit, count);
                                preSetID = setEquip.setID;
                                ++i;
                            }
                        }
                    }
                }

                // Tween Test
                textGrid.Reposition();
            }
        }

        // 세트가 없는 경우
        ActiveEmptyLabelUI(!valid);
    }

    /// <summary>
    /// Same filter as SetOptionGroupUI.GetValidDatas: tiers whose setCount does not exceed the
    /// player's SetEquip setUnitData.setCount are appended in table order, and _eqSet must be
    /// non-null.
    /// </summary>
    private void GetValidDatas(ref List<EquipSetUnit> eqSetUnits, PlayerBase player, EquipSetData _eqSet)
    {
        // Check Equipment SetCount
        if (null != player.equipment.setEquips && 0 < player.equipment.setEquips.Count)
        {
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
    #endregion

    #region SetOptionTextUI
    /// <summary>
    /// One text row showing the set name, the current and maximum count and a bonus value. The two
    /// Apply overloads take either a combined stat or a single tier.
    /// </summary>
    [System.Serializable]
    public class SetOptionTextUI
    {
        [SerializeField] GameObject root;
        [SerializeField] UILabel label_Title;
        [SerializeField] UILabel label_Count;
        [SerializeField] UILabel label_Value;

        public void SetActive( bool active )
        {
            UIUtil.SetActive(root, active);
        }

        public void Apply(SetEquip setEquip, AddStatData totalStatData, int setCount)
        {
            // The row shows only when both arguments are present. setEquip is dereferenced
            // whenever totalStatData is non-null, so a stat must never be passed with a null set;
            // a missing table row uses string id 0 for the title.
            SetActive((null != setEquip && null != totalStatData) ? true : false);

            if (null != totalStatData)
            {
                EquipSetData setData = EquipSetTBL.GetData(setEquip.setID);

                // txt
                UIUtil.SetLabel(label_Title, Manage.Utility.GetString((null != setData) ? setData.nameNO : 0));
                // Example: 3 pieces against a max of 6 reads ( 3/6 ).
                UIUtil.SetLabel(label_Count, string.Format("( {0}/{1} )", setCount, EquipSetTBL.GetSetMaxCount()));

                UIUtil.SetLabel(label_Value, Manage.Utility.GetStringFormat(930402, 
                                                                            new object[] { (null != setEquip) ? totalStatData.statValue : 0 })
                                                                            );
            }
        }

        public void Apply(SetEquip setEquip, EquipSetUnit setUnit, int setCount)
        {
            // Same as the overload above, but the value comes from a single tier's addStats.
            SetActive((null != setEquip && null != setUnit) ? true : false);

            if (null != setUnit)
            {
                EquipSetData setData = EquipSetTBL.GetData(setEquip.setID);

                // txt
                UIUtil.SetLabel(label_Title, Manage.Utility.GetString((null != setData) ? setData.nameNO : 0));
                UIUtil.SetLabel(label_Count, string.Format("( {0}/{1} )", setCount, EquipSetTBL.GetSetMaxCount()));

                UIUtil.SetLabel(label_Value, Manage.Utility.GetStringFormat(930402,
                                                                            new object[] { (null != setEquip) ? setUnit.addStats.statValue : 0 })
                                                                            );
            }
        }
    }
    #endregion

    #region SetOptionActiveButtonUI
    [System.Serializable]
    public class SetOptionActiveButtonUI
    {
        [SerializeField] GameObject root;
        [SerializeField] UISprite sprite_Deco;
        [SerializeField] UILabel label_Title;
        [SerializeField] UILabel label_State;

        /// <summary>
        /// Active picks color 20 and ON, inactive picks color 9 and OFF; the title text is set
        /// again on every call.
        /// </summary>
        public void Apply( bool active )
        {
            UIUtil.SetLabel(label_Title, 930401);
            UIUtil.SetColor(sprite_Deco, ContentsColorTBL.GetColor( active ? 20 : 9));
            UIUtil.SetLabel(label_State, active ? "ON" : "OFF");
        }
    }
    #endregion
}
