using System;
using System.Collections.Generic;
using UnityEngine;


namespace Item
{
    public static class Filter
    {
        /// <summary>
        /// Ignores the filter value and accepts every non-null item.
        /// </summary>
        public static bool IsNone(ItemData item, int filter)
        {
            return (null != item);
        }

        public static bool IsEqual(ItemData item, int filter)
        {
            // Exact match on nItemFilter, unlike IsIncluded, which tests bits.
            return (null != item) ? (filter == item.nItemFilter) : false;
        }

        public static bool IsIncluded(ItemData item, int filter)
        {
            // The filter is a bit mask: an item passes if it shares any bit with its
            // nInvenSortFilter. For example, a filter of 15 accepts any value with one of the low
            // four bits set. A filter of 0 accepts nothing.
            return (null != item) ? (0 < (filter & item.nInvenSortFilter)) : false;
        } //IsIncluded

        /// <summary>
        /// An item must pass the bit filter, have a config row for its effect category, and have
        /// that row marked for display. A missing row hides the item.
        /// </summary>
        public static bool IsInvenItems(ItemData item, int filter)
        {
            if (false == IsIncluded(item, filter))
            {
                return false;
            }

            InvenItemConfig config = InvenItemConfigTBL.GetData((ITEM_EFFECT_CATEGORY)item.nItemEffCategory);
            if (null == config)
            {
                return false;
            }

            return config.isDisplay;
        } //IsInvenItems
    } //class Filter

    // 20150515 객체(클라) identifier 관련 변경으로 인한 정렬 수정
    // 적용 시점은 상점 판매 및 보관함 진열 (20150518 기준)
    // property 변동 : 왼쪽->오른쪽
    //  header      label       type                optional description
    //  nItemID     key         unique              UNSIGNED NOT NULL       detailed id.
    //  nBaseID     foreignkey  item.nID            UNSIGNED NOT NULL       base id.
    //  nItemEffCategory        item_effect_config  UNSIGNED NOT NULL       item effct if.
    //  nInvenSortFilter        itemContentsFilter  UNSIGNED NOT NULL       item inventory filter and order index
    public static class Compare
    {
        /// <summary>
        /// Explicit comparisons instead of subtraction, so large unsigned IDs cannot overflow into
        /// the wrong sign.
        /// </summary>
        public static int ByItemID(ItemData left, ItemData right)
        {
            if (left.nItemID > right.nItemID) { return 1; }
            if (left.nItemID < right.nItemID) { return -1; }
            return 0;
        }

        public static int ByEffectCategory(ItemData left, ItemData right)
        {
            if (left.nItemEffCategory > right.nItemEffCategory) { return 1; }
            if (left.nItemEffCategory < right.nItemEffCategory) { return -1; }
            if (left.nItemID > right.nItemID) { return 1; }
            if (left.nItemID < right.nItemID) { return -1; }
            return 0;
        }

        /// <summary>
        /// Ordered by sort filter ascending, then effect category ascending, then item ID
        /// descending, so newer IDs come first within a category.
        /// </summary>
        public static int ByInvenSortFilter(ItemData left, ItemData right)
        {
            if (left.nInvenSortFilter > right.nInvenSortFilter) { return 1; }
            if (left.nInvenSortFilter < right.nInvenSortFilter) { return -1; }
            if (left.nItemEffCategory > right.nItemEffCategory) { return 1; }
            if (left.nItemEffCategory < right.nItemEffCategory) { return -1; }
            if (left.nItemID < right.nItemID) { return 1; }
            if (left.nItemID > right.nItemID) { return -1; }
            return 0;
        }
    } //class Compare

    public static class Utility
    {
        private static ItemManager itemMgr { get { return Singleton<ItemManager>.Inst; } }

        public static ItemData GetItemData(int itemID)
        {
            return itemMgr.GetItemByItemID(itemID);
        }

        public static List<ItemData> GetInvenItems(int invenFilterFlag)
        {
            // The filter flag is the bit mask passed to IsIncluded for each item.
            List<ItemData> items = Singleton<ItemManager>.Inst.GetItemList(Filter.IsInvenItems, invenFilterFlag);
            // Sorts the returned list in place. List.Sort is not stable, but the final tie-break
            // on item ID fixes the order unless IDs repeat.
            items.Sort(Compare.ByInvenSortFilter);
            return items;
        }

        /// <summary>
        /// Counts items matched by the fixed mask 15, meaning the low four filter bits, not a
        /// caller-chosen filter. This count can differ from GetInvenItems for other flags.
        /// </summary>
        public static int GetInvenItemCount() // 20150514 우선 전체 수.
        {
            int containter = 15;
            List<ItemData> items = Singleton<ItemManager>.Inst.GetItemList(Filter.IsInvenItems, containter);
            return items.Count;
        }
    } //class Utility
}
