/*
 * Static helpers for the equipment screens. The filter and sort helpers take the toolbar settings
 * held by the two SetInfo types and turn them into display strings. They also map between
 * EquipType and the toolbar filter enum, and decide whether an equipment entry passes a filter.
 * The upgrade helpers read the grade, tuning, equipment and item tables to report materials,
 * costs, restore cost, success-rate text and the next equipment ID. They then compare those needs
 * with the user's money and item stacks. The methods keep no state of their own and read the
 * UserBase, ItemManager and DynamicEventManager singletons at call time.
 */
using System.Collections.Generic;
using UnityEngine;
using EquipUpgrade;
using ENUM_ITEM = ITEM_EFFECT_CATEGORY;

namespace Equip
{
    /// <summary>
    /// Has no fields; the two properties forward to singleton instances on each access, so results
    /// follow whatever those singletons hold when a method runs.
    /// </summary>
    public static class Utility
    {
        #region Properties
        /// <summary>
        /// IsHaveMoney asks this instance for the user's balance per money type.
        /// </summary>
        public static UserBase userBase { get { return Singleton<UserBase>.Inst; } }
        static EquipManager equipMgr { get { return Singleton<EquipManager>.Inst; } }
        #endregion

        #region 툴바 필터 변경에 의하여 텍스트 변경
        /// <summary>
        /// Both SetInfo overloads return an empty string for a null set and otherwise hand their
        /// stored equipFilterType to the filter-type overload.
        /// </summary>
        public static string GetCurFilterName(PlayerEquipManage.SetInfo setInfo)
        {
            if (null == setInfo)
                return string.Empty;
            return GetCurFilterName(setInfo.equipFilterType);
        }
        public static string GetCurFilterName(EquipUpgrade.SetInfo setInfo)
        {
            if (null == setInfo)
                return string.Empty;
            return GetCurFilterName(setInfo.equipFilterType);
        }
        /// <summary>
        /// Converts the equipment type first, so ElbowGuard, AnkleGuard and BatterGuard all show
        /// the BatterGuard label, and a type with no case in GetFilterTypeByEquipType shows the
        /// BatterGoggles label.
        /// </summary>
        public static string GetCurFilterName(EquipType _type)
        {
            TeamManage.Equip.EquipFilterType curType = GetFilterTypeByEquipType(_type);
            return GetCurFilterName(curType);
        }
        /// <summary>
        /// Each filter value is mapped to a localized string through Manage.Utility.GetString; a
        /// value with no case falls through to an empty string.
        /// </summary>
        public static string GetCurFilterName(TeamManage.Equip.EquipFilterType type)
        {
            switch (type)
            {
                case TeamManage.Equip.EquipFilterType.All:
                    return Manage.Utility.GetString(929029);
                case TeamManage.Equip.EquipFilterType.Pitcher:
                    return Manage.Utility.GetString(929030);
                case TeamManage.Equip.EquipFilterType.Batter:
                    return Manage.Utility.GetString(929031);
                case TeamManage.Equip.EquipFilterType.BatterGoggles:
                    return Manage.Utility.GetString(929094);
                case TeamManage.Equip.EquipFilterType.Bat:
                    return Manage.Utility.GetString(929095);
                case TeamManage.Equip.EquipFilterType.BatterGlove:
                    return Manage.Utility.GetString(929096);
                case TeamManage.Equip.EquipFilterType.BatterDefGlove:
                    return Manage.Utility.GetString(929097);
                case TeamManage.Equip.EquipFilterType.BatterGuard:
                    return Manage.Utility.GetString(929098);
                case TeamManage.Equip.EquipFilterType.BatterSpikes:
                    return Manage.Utility.GetString(929099);
                case TeamManage.Equip.EquipFilterType.PitcherGoggles:
                    return Manage.Utility.GetString(929088);
                case TeamManage.Equip.EquipFilterType.PitcherBubblegum:
                    return Manage.Utility.GetString(929089);
                case TeamManage.Equip.EquipFilterType.PitcherNecklace:
                    return Manage.Utility.GetString(929090);
                case TeamManage.Equip.EquipFilterType.PitcherGlove:
                    return Manage.Utility.GetString(929091);
                case TeamManage.Equip.EquipFilterType.PitcherRosinbag:
                    return Manage.Utility.GetString(929092);
                case TeamManage.Equip.EquipFilterType.PitcherSpikes:
                    return Manage.Utility.GetString(929093);
            }
            return string.Empty;
        }
        #endregion

        #region 툴바 정렬 방식에 의하여 텍스트 변경
        /// <summary>
        /// Same shape as the filter overloads: a null set gives an empty string, otherwise the
        /// stored equipSortType goes to the sort-type overload.
        /// </summary>
        public static string GetCurSortName(EquipUpgrade.SetInfo setInfo)
        {
            if (null == setInfo)
                return string.Empty;
            return GetCurSortName(setInfo.equipSortType);
        }
        public static string GetCurSortName(PlayerEquipManage.SetInfo setInfo)
        {
            if (null == setInfo)
                return string.Empty;
            return GetCurSortName(setInfo.equipSortType);
        }
        /// <summary>
        /// Only High, Low and Latest have labels; any other sort value yields an empty string.
        /// </summary>
        public static string GetCurSortName(TeamManage.Equip.EquipSortType type)
        {
            switch (type)
            {
                case TeamManage.Equip.EquipSortType.High:
                    return Manage.Utility.GetString(929027);
                case TeamManage.Equip.EquipSortType.Low:
                    return Manage.Utility.GetString(929028);
                case TeamManage.Equip.EquipSortType.Latest:
                    return Manage.Utility.GetString(929026);
            }
            return string.Empty;
        }
        #endregion

        #region EquipType && TeamManage.Equip.EquipFilterType --> 서로 필요해서 변환해주는 기능
        /// <summary>
        /// Covers only single-part filters. All, Pitcher, Batter and BatterGuard have no case and
        /// fall back to EquipType.BatterGoggles, so every IsFilter overload handles those group
        /// filters before reaching this method.
        /// </summary>
        public static EquipType GetEquipTypeByFilterType(TeamManage.Equip.EquipFilterType type)
        {
            switch (type)
            {
                case TeamManage.Equip.EquipFilterType.BatterGoggles:
                    return EquipType.BatterGoggles;
                case TeamManage.Equip.EquipFilterType.Bat:
                    return EquipType.Bat;
                case TeamManage.Equip.EquipFilterType.BatterGlove:
                    return EquipType.BatterGlove;
                case TeamManage.Equip.EquipFilterType.BatterDefGlove:
                    return EquipType.BatterDefGlove;
                case TeamManage.Equip.EquipFilterType.BatterSpikes:
                    return EquipType.BatterSpikes;
                case TeamManage.Equip.EquipFilterType.PitcherGoggles:
                    return EquipType.PitcherGoggles;
                case TeamManage.Equip.EquipFilterType.PitcherBubblegum:
                    return EquipType.PitcherBubblegum;
                case TeamManage.Equip.EquipFilterType.PitcherNecklace:
                    return EquipType.PitcherNecklace;
                case TeamManage.Equip.EquipFilterType.PitcherGlove:
                    return EquipType.PitcherGlove;
                case TeamManage.Equip.EquipFilterType.PitcherRosinbag:
                    return EquipType.PitcherRosinbag;
                case TeamManage.Equip.EquipFilterType.PitcherSpikes:
                    return EquipType.PitcherSpikes;
            }
            return EquipType.BatterGoggles;
        }
        /// <summary>
        /// Not a plain inverse of GetEquipTypeByFilterType: ElbowGuard, AnkleGuard and BatterGuard
        /// collapse into one BatterGuard filter, and unlisted types fall back to the BatterGoggles
        /// filter. Example: AnkleGuard gives the BatterGuard filter, and that filter maps back to
        /// BatterGoggles, so a round trip does not return the guard type.
        /// </summary>
        public static TeamManage.Equip.EquipFilterType GetFilterTypeByEquipType(EquipType type)
        {
            switch (type)
            {
                case EquipType.BatterGoggles:
                    return TeamManage.Equip.EquipFilterType.BatterGoggles;
                case EquipType.Bat:
                    return TeamManage.Equip.EquipFilterType.Bat;
                case EquipType.BatterGlove:
                    return TeamManage.Equip.EquipFilterType.BatterGlove;
                case EquipType.BatterDefGlove:
                    return TeamManage.Equip.EquipFilterType.BatterDefGlove;
                case EquipType.ElbowGuard:
                case EquipType.AnkleGuard:
                case EquipType.BatterGuard:
                    return TeamManage.Equip.EquipFilterType.BatterGuard;
                case EquipType.BatterSpikes:
                    return TeamManage.Equip.EquipFilterType.BatterSpikes;
                case EquipType.PitcherGoggles:
                    return TeamManage.Equip.EquipFilterType.PitcherGoggles;
                case EquipType.PitcherBubblegum:
                    return TeamManage.Equip.EquipFilterType.PitcherBubblegum;
                case EquipType.PitcherNecklace:
                    return TeamManage.Equip.EquipFilterType.PitcherNecklace;
                case EquipType.PitcherGlove:
                    return TeamManage.Equip.EquipFilterType.PitcherGlove;
                case EquipType.PitcherRosinbag:
                    return TeamManage.Equip.EquipFilterType.PitcherRosinbag;
                case EquipType.PitcherSpikes:
                    return TeamManage.Equip.EquipFilterType.PitcherSpikes;
            }
            return TeamManage.Equip.EquipFilterType.BatterGoggles;
        }
        #endregion

        #region 필터
        //강화 옵션의 필터 옵션
        public static bool IsFilter(EquipUpgrade.SetInfo setInfo, EquipBase itemData)
        {
            PlayerEquipData infodata = null;
            // The item's table row is looked up by itemID; an item without equip data fails every
            // filter, even All.
            if (Manage.Utility.GetEquipData(itemData.itemID, out infodata))
            {
                switch (setInfo.equipFilterType)
                {
                    // All accepts any item that has equip data, with no side or part check.
                    case TeamManage.Equip.EquipFilterType.All:
                        return true;
                    case TeamManage.Equip.EquipFilterType.Pitcher:
                        return infodata.isPitcher;
                    case TeamManage.Equip.EquipFilterType.Batter:
                        return infodata.isBatter;
                    case TeamManage.Equip.EquipFilterType.BatterGuard:
                        // This filter matches elbow and ankle guards only; an item whose own type
                        // is BatterGuard does not pass here.
                        return infodata.enum_EquipType == EquipType.ElbowGuard || EquipType.AnkleGuard == infodata.enum_EquipType;
                    default:
                        // Single-part filters compare the mapped EquipType with the item's type.
                        return GetEquipTypeByFilterType(setInfo.equipFilterType) == infodata.enum_EquipType;
                }
            }
            return false;
        }
        //강화 선수 선택으로부터의 필터 옵션
        public static bool IsFilter(PlayerEquipManage.SetInfo setInfo, EquipBase _eqBase)
        {
            PlayerEquipData infoData = null;
            // Unlike the upgrade overload, every case also requires the item's side to fit
            // setInfo.selPlayer: pitcher items for a pitcher, batter items for anyone else.
            if (Manage.Utility.GetEquipData(_eqBase.itemID, out infoData))
            {
                switch (setInfo.equipFilterType)
                {
                    case TeamManage.Equip.EquipFilterType.All:
                        // All compares the pitcher flags directly and ignores isBatter. Example: a
                        // batter (isPitcher false) matches any item whose isPitcher is false, and
                        // a pitcher matches only items with isPitcher true.
                        return setInfo.selPlayer.isPitcher == infoData.isPitcher;
                    case TeamManage.Equip.EquipFilterType.Pitcher:
                        return setInfo.selPlayer.isPitcher && infoData.isPitcher;
                    case TeamManage.Equip.EquipFilterType.Batter:
                        return !setInfo.selPlayer.isPitcher && infoData.isBatter;
                    case TeamManage.Equip.EquipFilterType.BatterGuard:
                        return !setInfo.selPlayer.isPitcher && infoData.isBatter && (infoData.enum_EquipType == EquipType.ElbowGuard || EquipType.AnkleGuard == infoData.enum_EquipType);
                    default:
                        // isPit holds when the item's side fits the player: a pitcher needs
                        // infoData.isPitcher, anyone else needs infoData.isBatter. The part type
                        // must then match as well.
                        bool isPit = (setInfo.selPlayer.isPitcher && infoData.isPitcher) || (!setInfo.selPlayer.isPitcher && infoData.isBatter) ? true : false;
                        return isPit && GetEquipTypeByFilterType(setInfo.equipFilterType) == infoData.enum_EquipType;
                }
            }
            return false;
        }
        /// <summary>
        /// 장비 필터 체크.
        /// </summary>
        /// <param name="filter">필터타입</param>
        /// <param name="_eqBase">비교 대상</param>
        /// <returns></returns>
        public static bool IsFilter(TeamManage.Equip.EquipFilterType filter, EquipBase _eqBase)
        {
            // Reads the flags cached on the EquipBase instead of a table lookup; a null entry or
            // one whose isEQData is false never passes.
            if (null != _eqBase && _eqBase.isEQData)
            {
                switch (filter)
                {
                    case TeamManage.Equip.EquipFilterType.All:
                        return true;
                    case TeamManage.Equip.EquipFilterType.Pitcher:
                        // Pitcher and Batter read the item's own side flags only; no player is
                        // involved in this overload.
                        return _eqBase.isPitcher;
                    case TeamManage.Equip.EquipFilterType.Batter:
                        return _eqBase.isBatter;
                    case TeamManage.Equip.EquipFilterType.BatterGuard:
                        return _eqBase.enum_EquipType == EquipType.ElbowGuard || EquipType.AnkleGuard == _eqBase.enum_EquipType;
                    default:
                        return GetEquipTypeByFilterType(filter) == _eqBase.enum_EquipType;
                }
            }
            return false;
        }
        /// <summary>
        /// Routes through the filter enum, so passing ElbowGuard, AnkleGuard or BatterGuard selects
        /// the guard filter, which matches elbow and ankle guards.
        /// </summary>
        public static bool IsFilter(EquipType filter, EquipBase _eqBase)
        {
            return IsFilter(GetFilterTypeByEquipType(filter), _eqBase);
        }
        #endregion

        #region 강화 가능 여부
        /// <summary>
        /// 특정 장비의 강화가 가능한가?
        /// </summary>
        /// <param name="equipGrade"></param>
        /// <param name="equipType"></param>
        /// <returns></returns>
        public static bool IsPossibleTranscend(int equipGrade, int equipType)
        {
            // Returns false if no grade row exists, because GetUpgradeMaterialItems then returns null. An
            // empty material list counts as possible.
            List<EquipPartsTranscendData> transcends = GetUpgradeMaterialItems(equipGrade, equipType);
            if (null == transcends)
            {
                return false;
            }
            // Every material row must be covered, and the loop stops at the first shortfall.
            foreach (EquipPartsTranscendData transcendData in transcends)
            {
                // Each material is looked up in the player's inventory by itemID; a material with
                // no inventory entry counts as insufficient.
                ItemData itemData = Singleton<ItemManager>.Inst.GetItemByItemID(transcendData.itemID);
                if (null == itemData)
                {
                    return false;
                }
                // Example: a row asking for 5 of an item with nStackCount 4 fails; equal counts
                // pass.
                if (transcendData.itemCount > itemData.nStackCount)
                {
                    return false;
                }
            }
            return true;
        }
        #endregion

        #region 강화에 필요한 정보들
        /// <summary>
        /// 특정 장비 강화에 필요한 아이템 목록.
        /// </summary>
        /// <param name="equipGrade">강화하려는 장비의 등급</param>
        /// <param name="equipType">강화하려는 장비 타입</param>
        /// <returns></returns>
        public static List<EquipPartsTranscendData> GetUpgradeMaterialItems(int equipGrade, int equipType)
        {
            // Rows are keyed by both grade and equipment type, and the list instance held by the
            // row is returned as is.
            EquipPartsGradeData data = EquipPartsGradeTBL.GetData(equipGrade, equipType);
            if (null == data)
            {
                return null;
            }

            return data.lstTranscends;
        }
        /// <summary>
        /// 특정 장비 등급업시 일반 등급업 확률 표기 문자열.
        /// </summary>
        /// <param name="equipGrade">강화하려는 장비의 등급</param>
        /// <param name="equipType">강화하려는 장비 타입</param>
        /// <returns></returns>
        public static int GetUpgradeProbStringID(int equipGrade, int equipType)
        {
            // Returns a string ID for the success-rate text, or 0 when the grade row is missing or
            // no text row fits the rate.
            EquipPartsGradeData data = EquipPartsGradeTBL.GetData(equipGrade, equipType);
            if (null == data)
            {
                return 0;
            }
            // Working copy of the rate, so data.percent stays the base value in the event log.
            double percent = data.percent;
            DynamicEvent.LOG("[VALUE] EquipTranscend : {0}%", data.percent);
            // EventTranscendRate
            PeriodEvent eventData = Singleton<DynamicEventManager>.Inst.GetEventData<PeriodEvent>(DynamicEvent.Type.EquipTranscend);
            if (null != eventData && eventData.IsActive())
            {
                // An active EquipTranscend event scales the rate only when its value is above 100,
                // read as a percentage. Example: base 40 with value 150 gives 40 × 1.5 = 60; a
                // valueLimit of 50 caps it at 50, while a valueLimit of 0 or less leaves it
                // uncapped.
                if (100 < eventData.value)
                {
                    percent *= (eventData.value * 0.01);
                    if (0 < eventData.valueLimit && eventData.valueLimit < percent)
                    {
                        percent = eventData.valueLimit;
                    }
                }
                DynamicEvent.LOG("[EVENT] EquipTranscend : {0}% > {1}%", data.percent, percent);
            }
            // A negative rate skips the table lookup and yields 0; otherwise
            // ManageEnchantPerStringTBL picks the text row for the final rate.
            var stringData = percent < 0d ? null : ManageEnchantPerStringTBL.GetData(percent);
            if (null == stringData)
                return 0;
            return stringData.stringID;
        }
        /// <summary>
        /// 특정 장비가 강화후 될 장비 UID.  <- 장비 데이터가 필요하지만, 버릴 데이터라 return만 함.
        /// </summary>
        /// <param name="currEquipUID">강화하려는 장비의 UID</param>
        /// <returns></returns>
        public static int GetUpgradeNextEquipID(int currEquipUID)
        {
            PlayerEquipData currEquipData = EquipListTBL.GetData(currEquipUID);
            // An unknown equipment ID gives 0, which is also the result when no next equipment is
            // found.
            if (null == currEquipData)
            {
                return 0;
            }
            int nextEquipUID = 0;
            // With no explicit transcendItemID (0 or less), the search looks for the same type at
            // grade + 1, with the stat type of the first addStat entry. This path reads
            // addStat[0], so the row needs at least one added stat.
            if (0 >= currEquipData.transcendItemID)
            {
                var equips = EquipListTBL.GetDataList(
                    currEquipData.equipType, currEquipData.grade + 1,
                    (int)currEquipData.addStat[0].statType);
                // When several rows match, the order GetDataList returns decides which one wins;
                // with none, the result stays 0.
                if (0 < equips.Count)
                {
                    nextEquipUID = equips[0].uniqueID;
                }
            }
            else
            {
                // A positive transcendItemID names the next equipment directly and skips the
                // search.
                nextEquipUID = currEquipData.transcendItemID;
            }
            return nextEquipUID;
        }
        /// <summary>
        /// 특정 장비 강화에 필요한 돈 정보 리턴.
        /// </summary>
        /// <param name="equipGrade">강화하려는 장비의 등급</param>
        /// <param name="equipType">강화하려는 장비 타입</param>
        /// <param name="costType">치수 리턴</param>
        /// <param name="costValue">수량 리턴</param>
        /// <returns></returns>
        public static bool GetUpgradeCostInfo(int equipGrade, int equipType, out int costType, out long costValue)
        {
            // Outputs start at 0, so a missing row reports type 0 and value 0 along with false.
            costType = 0;
            costValue = 0;
            EquipPartsGradeData data = EquipPartsGradeTBL.GetData(equipGrade, equipType);
            if (null == data)
            {
                return false;
            }
            // Gold takes precedence: any gold cost of 0 or more is reported as type 101, and cash
            // (type 102) is used only when needCostGold is negative. If both are negative, the
            // method still returns true with type 0 and value 0.
            if (0 <= data.needCostGold)
            {
                costType = 101;
                costValue = data.needCostGold;
            }
            else if (0 <= data.needCostCash)
            {
                costType = 102;
                costValue = data.needCostCash;
            }
            return true;
        }
        /// <summary>
        /// 특정 장비 강화 전으로 되돌리기 비용 정보 리턴.
        /// </summary>
        /// <param name="equipGrade">강화하려는 장비의 등급</param>
        /// <param name="equipType">강화하려는 장비 타입</param>
        /// <param name="costType">치수 리턴</param>
        /// <param name="costValue">수량 리턴</param>
        /// <returns></returns>
        public static bool GetUpgradeRestoreCostInfo(int equipGrade, int equipType, out int costType, out long costValue)
        {
            costType = 0;
            // costValue starts at -1, so a row without a usable restore cost returns true with
            // type 0 and value -1, which callers can tell apart from a zero cost.
            costValue = -1;
            EquipPartsGradeData data = EquipPartsGradeTBL.GetData(equipGrade, equipType);
            if (null == data)
            {
                return false;
            }
            // A restore cost needs a non-negative amount and a positive restoreCostType; the
            // table's type code is converted to ITEM_EFFECT_CATEGORY before the cast to int.
            if (0 <= data.restoreCost && 0 < data.restoreCostType)
            {
                costType = (int)ConvertByCostType(data.restoreCostType);
                costValue = data.restoreCost;
            }
            return true;
        }
        /// <summary>
        /// 강화 수치 타입을 ITEM_EFFECT_CATEGORY로 변경
        /// </summary>
        /// <param name="costType"></param>
        /// <returns></returns>
        static ENUM_ITEM ConvertByCostType(int costType)
        {
            // Table codes 1, 2 and 3 map to GameMoney, Cash and Mileage; any other code falls back
            // to GameMoney.
            switch (costType)
            {
                case 1:
                    return ENUM_ITEM.GameMoney;
                case 2:
                    return ENUM_ITEM.Cash;
                case 3:
                    return ENUM_ITEM.Mileage;
            }
            return ENUM_ITEM.GameMoney;
        }
        /// <summary>
        /// EquipID 와 같은 ItemTBLData 찾기.
        /// </summary>
        /// <param name="equipID"></param>
        /// <returns></returns>
        public static ItemTBLData GetItemTBLDataByEquipID(int equipID)
        {
            // Linear scan over the PlayerEquip item rows; the first row whose itemEffectValue
            // equals equipID wins, and no match gives null.
            List<ItemTBLData> itemTBL = ItemTBL.GetDataListByCategory(ITEM_EFFECT_CATEGORY.PlayerEquip);
            if (0 < itemTBL.Count)
            {
                foreach (ItemTBLData item in itemTBL)
                {
                    if (item.itemEffectValue == equipID)
                    {
                        return item;
                    }
                }
            }
            return null;
        }
        /// <summary>
        /// 강화가능 블럭 정보 그리기.
        /// </summary>
        public static UISprite SetEquipGrade(UISprite ui, string name, bool refreshPixel = true)
        {
            // A null sprite is returned untouched. Otherwise the atlas is assigned before the
            // sprite name is set, so the name is resolved in the equipment-grade atlas. The same
            // sprite is returned for chaining.
            if (null != ui)
            {
                ui.atlas = GetEquipGradeAtlas();
                UIUtil.SetSprite(ui, name, refreshPixel);
            }
            return ui;
        }
        /// <summary>
        /// 강화가능 블럭 아틀라스 반환.
        /// </summary>
        /// <returns></returns>
        public static UIAtlas GetEquipGradeAtlas()
        {
            // Loads the asset through AssetLoader on every call and returns its UIAtlas component,
            // or null when the asset does not load.
            GameObject go = AssetLoader.LoadAsset<GameObject>("UIAtlas", "A_EQUIP");
            return (null == go) ? null : go.GetComponent<UIAtlas>();
        }
        #endregion

        #region 장비 기술연마
        /// <summary>
        /// 장비 기술연마시 필수 정보가 있는지? TID 측.
        /// </summary>
        /// <param name="tuningID">TID</param>
        /// <param name="equipType">장비 타입</param>
        /// <returns></returns>
        public static bool IsValidByEquipTuning(int tuningID, int equipType)
        {
            // A missing tuning row for this ID and type fails the check, since the EquipTuningData
            // overload returns false on null.
            EquipTuningData tuningData = EquipTuningTBL.GetData(tuningID, equipType);
            return IsValidByEquipTuning(tuningData);
        }
        /// <summary>
        /// 장비 기술연마시 필수 정보가 있는지? TUID 측
        /// </summary>
        /// <param name="tuningData">EquipTuningData</param>
        /// <returns></returns>
        public static bool IsValidByEquipTuning(EquipTuningData tuningData)
        {
            // Money is checked before items, and the first shortfall ends the check; a row whose
            // itemUnits is null or empty needs only the money.
            if (null != tuningData)
            {
                if (false == IsHaveMoney(tuningData.costType, tuningData.needCostValue))
                {
                    return false;
                }
                if (null != tuningData.itemUnits && 0 < tuningData.itemUnits.count)
                {
                    for (var i = 0; i < tuningData.itemUnits.count; ++i)
                    {
                        if (false == IsHaveItemCount(tuningData.itemUnits.At(i)))
                        {
                            return false;
                        }
                    }
                }
                return true;
            }
            return false;
        }
        /// <summary>
        /// 장비 기술연마시 재화 체크.
        /// </summary>
        /// <param name="costType">재화 타입</param>
        /// <param name="costValue">소비 재화</param>
        /// <returns></returns>
        public static bool IsHaveMoney(E_GAME_MONEY costType, long costValue)
        {
            // Spending the full balance is allowed: a cost equal to GetMoney passes.
            return costValue <= userBase.GetMoney(costType);
        }
        /// <summary>
        /// 장비 기술연마시 아이템 체크.
        /// </summary>
        /// <param name="itemUnit">필요 아이템 정보</param>
        /// <returns></returns>
        public static bool IsHaveItemCount(ItemUnit itemUnit)
        {
            // An ItemUnit whose isValid is false counts as not owned, so one such entry fails
            // IsValidByEquipTuning.
            if (itemUnit.isValid)
                return IsHaveItemCount(itemUnit.itemID, itemUnit.itemCount);

            return false;
        }
        /// <summary>
        /// 장비 기술연마시 아이템 체크.
        /// </summary>
        /// <param name="needItemID">필요 아이템 ID</param>
        /// <param name="needCount">필요 수량</param>
        /// <returns></returns>
        public static bool IsHaveItemCount(int needItemID, long needCount)
        {
            // An item the player does not hold at all fails even when needCount is 0 or less.
            ItemData itemData = Item.Utility.GetItemData(needItemID);
            if (null == itemData)
            {
                return false;
            }
            // Once the item is held, a non-positive need always passes, and a positive one needs
            // nStackCount of at least needCount, e.g. need 3 with 2 in stack fails.
            if (0 < needCount && itemData.nStackCount < needCount)
            {
                return false;
            }
            return true;
        }
        #endregion
    }
}
