/*
 * Provides comparison functions for ordering card pack helper items by sort type, in a form that
 * can be passed to a list sort. Sorting picks the comparison; the two comparers return 1, -1 or 0
 * in ascending order.
 */
using UnityEngine;
using Manage;
using TeamManage.Equip;

namespace EquipUpgrade.Expup
{
    using UType = TeamManage.Equip.EquipSortType;

    /// <summary>共有ユーティリティ</summary>
    public class Utility
    {
        public Utility()
        {
        }



        /// <summary>
        /// ソート並び整理を行う
        /// </summary>
        public static int Sorting(UType               sortType,
                                  EquipExpUpHelper.HelpItem left,
                                  EquipExpUpHelper.HelpItem right)
        {
            // High swaps the arguments so larger exp comes first. Low sorts by exp in ascending
            // order, and Latest sorts by uniqueID in ascending order. Any other sort type treats
            // all items as equal.
            switch (sortType)
            {
                case UType.High   : return CompareCardPackByExp       (right, left); // 高い順 .. 指定順がright,leftだから反対
                case UType.Low    : return CompareCardPackByExp       (left,  right );
                case UType.Latest : return CompareCardPackByUniqueID  (left,  right );
            }

            return 0;
        }



        /// <summary>
        /// カードパック条件 : 付与ポイントで比較
        /// </summary>
        public static int CompareCardPackByExp(EquipExpUpHelper.HelpItem  lleftsb,
                                               EquipExpUpHelper.HelpItem  right)
        {
            // 条件を比較して並び替え
            if (lleftsb.expData != null &&
                right.expData   != null)
            {
                     // When either item has no exp data, the pair counts as equal. For example,
                     // left 300 and right 100 give 1, so in Low order left goes after right, while
                     // High's swapped call returns -1 and puts it first.
                     if (lleftsb.expData.exp > right.expData.exp) { return  1; }
                else if (lleftsb.expData.exp < right.expData.exp) { return -1; }
            }

            return 0;
        }



        /// <summary>
        /// カードパック条件 : ユニークIDで比較
        /// </summary>
        public static int CompareCardPackByUniqueID(EquipExpUpHelper.HelpItem left,
                                                    EquipExpUpHelper.HelpItem right)
        {
            if (left.uniqueID > right.uniqueID) { return  1; }
            if (left.uniqueID < right.uniqueID) { return -1; }

            return 0;
        }


    }
}
