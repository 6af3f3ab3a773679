/*
 * Keeps the in-memory list of owned equipment as a singleton and offers lookup, add, update,
 * remove and equip/unequip operations on it. Every lookup is a linear scan that returns the first
 * match. Equipping is expressed only through each item's playerUniqueID, where 0 means not
 * equipped. Items enter through AddEquip, which rejects a duplicate of a valid uniqueID and items
 * whose tables did not resolve; SetEquip only rewrites items already present. Query methods build
 * new lists, so changing a returned list leaves the inventory as it is, though the EquipBase
 * objects inside are the same ones.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

// -------------------------------------------------------------------------------
// 장비 관리
// -------------------------------------------------------------------------------
public class EquipManager : Singleton<EquipManager>
{
    /// <summary>
    /// Created lazily by the equips property; Clear empties it but keeps the list object.
    /// </summary>
    List<EquipBase> lstEquips = null;                                           // 보유 장비 목록

    public EquipManager()
    {
    }

    public List<EquipBase> equips
    {
        get
        {
            // The first read creates the list, so this property never returns null.
            if (lstEquips == null)
            {
                lstEquips = new List<EquipBase>();
            }

            return lstEquips;
        }
    }

    // 초기화
    public void Initialize()
    {
    }

    // 초기화
    public void Clear()
    {
        if (lstEquips != null)
        {
            lstEquips.Clear();
        }
    }

    // 장비 검색
    public EquipBase FindEquip(int uID)
    {
        if ((equips != null) && (0 < equips.Count))
        {
            foreach (var eqBase in equips)
            {
                if (eqBase.uniqueID == uID)
                {
                    return eqBase;
                }
            }
        }

        return null;
    }

    // 장비 검색
    public EquipBase FindPlayerEquipByType(int equipType, int playerUniqueID)
    {
        if ((equips != null) && (0 < equips.Count))
        {
            foreach (var eqBase in equips)
            {
                // Equipment types act as slots per player; OnEquip relies on this search to find
                // the item currently in a slot.
                if ((eqBase.equipType == equipType) && (eqBase.playerUniqueID == playerUniqueID))
                {
                    return eqBase;
                }
            }
        }

        return null;
    }

    // 장비 검색
    public EquipBase FindPlayerEquipByItemID(int itemID, int playerUniqueID)
    {
        if ((equips != null) && (0 < equips.Count))
        {
            foreach (var eqBase in equips)
            {
                if ((eqBase.itemID == itemID) && (eqBase.playerUniqueID == playerUniqueID))
                {
                    return eqBase;
                }
            }
        }

        return null;
    }

    // 장비 설정
    public EquipBase SetEquip(int uID, int itemID, int exp = 0, byte transcend = 0)
    {
        // Updates in place only; an unknown uID is not added and yields null, so new items go
        // through AddEquip.
        var eqBase = FindEquip(uID);

        if (eqBase != null)
        {
            eqBase.SetEquipBase(itemID, exp, transcend);
            return eqBase;
        }

        // 못찾으면 실패!!!!
        return null;
    }

    // 장비 설정
    public EquipBase SetEquip(EquipBase setBase)
    {
        // Reads the capped exp from setBase, so raw exp above the cap is not carried over; tuning
        // and owner are not copied either.
        return SetEquip(setBase.uniqueID, setBase.itemID, setBase.exp, setBase.transcend);
    }

    // 장비 추가
    public EquipBase AddEquip(int uID, int itemID, int exp = 0, byte transcend = 0)
    {
        var eqBase = new EquipBase(uID, itemID, exp, transcend);
        return AddEquip(eqBase);
    }

    // 장비 추가
    public EquipBase AddEquip(EquipBase addBase)
    {
        var orgEQ = FindEquip(addBase.uniqueID);
        // Only a valid existing entry with the same uniqueID blocks the add; an invalid one does
        // not.
        if (orgEQ != null && orgEQ.isValid)
        {
            // EQ가 중복 추가될 경우 에러
            Debug.LogErrorFormat("[EQUIP] equip is exists! {0}, Org({1},{2}), New({3})", addBase.uniqueID, orgEQ.itemID, orgEQ.equipID, addBase.itemID);
            return null;
        }

        // 추가할 수 없음
        if (!addBase.isValid)
        {
            // An item whose item or equipment row was not found is refused and logged with its
            // IDs.
            Debug.LogErrorFormat("[EQUIP] build is failed! ({0},{1})", addBase.uniqueID, addBase.itemID);
            Debug.DebugBreak();
            return null;
        }

        // The same object is stored, not a copy, so later changes through the returned reference
        // show in the list.
        equips.Add(addBase);
        return addBase;
    }

    // 장비 삭제
    public EquipBase RemoveEquip(int uID)
    {
        EquipBase eqBase = null;
        // Removes at most the first match; if nothing matches, null is returned.
        for (int idx = 0; idx < equips.Count; ++idx)
        {
            eqBase = equips[idx];

            if (eqBase.uniqueID == uID)
            {
                // Returning right after Remove keeps the loop from continuing over the changed
                // list.
                equips.Remove(eqBase);
                return eqBase;
            }
        }

        return null;
    }

    // Equip by PlayerUID
    public void RemoveEquipByPlayerUID(int playerUID)
    {
        // IDs are gathered first and removed afterwards, because removing inside the foreach would
        // invalidate its enumerator. Passing 0 removes every unequipped item.
        List<int> rmList = new List<int>();

        if ((equips != null) && (0 < equips.Count))
        {
            foreach (var eqBase in equips)
            {
                if (eqBase.playerUniqueID == playerUID)
                {
                    rmList.Add(eqBase.uniqueID);
                }
            }
        }

        foreach (var uid in rmList)
        {
            RemoveEquip(uid);
        }
    }

    // 장착
    public EquipBase OnEquip(int eqUID, int pbUID)
    {
        var eqBase = FindEquip(eqUID);
        return OnEquip(eqBase, pbUID);
    }

    // 장착
    public EquipBase OnEquip(EquipBase eqBase, int pbUID)
    {
        if (eqBase != null)
        {
            // Only one equip per type per player: the one already in that slot is unequipped and
            // stays in the list.
            var orgEquips = FindPlayerEquipByType(eqBase.equipType, pbUID);
            if (orgEquips != null)
            {
                UnEquip(orgEquips);
            }

            // Setting the owner is the whole equip action. An item already worn by another player
            // moves to this one, and a null eqBase passes through unchanged.
            eqBase.playerUniqueID = pbUID;
        }

        return eqBase;
    }

    // 장착 해제
    public EquipBase UnEquip(int eqUID)
    {
        var eqBase = FindEquip(eqUID);
        return UnEquip(eqBase);
    }

    // 장착 해제
    public EquipBase UnEquip(EquipBase eqBase)
    {
        if (eqBase != null)
        {
            // 0 is the unequipped marker that isEquip checks.
            eqBase.playerUniqueID = 0;
        }

        return eqBase;
    }

    // Get Equips - 미사용 장비
    public List<EquipBase> GetNoneEquips()
    {
        List<EquipBase> noneList = new List<EquipBase>();

        foreach (var eq in equips)
        {
            if (eq.isEquip == false)
            {
                noneList.Add(eq);
            }
        }

        return noneList;
    }

    // Get Equips - 사용중인 장비
    public List<EquipBase> GetUsedEquips()
    {
        List<EquipBase> usedList = new List<EquipBase>();

        foreach (var eq in equips)
        {
            if (eq.isEquip == true)
            {
                usedList.Add(eq);
            }
        }

        return usedList;
    }

    // 미사용 장비 수량
    public int GetNoneEquipsCount()
    {
        if (GetNoneEquips() == null)
        {
            return 0;
        }

        // The count comes from building the filtered list again.
        return GetNoneEquips().Count;
    }

    // 사용중인 장비 수량
    public int GetUsedEquipsCount()
    {
        if (GetUsedEquips() == null)
        {
            return 0;
        }

        return GetUsedEquips().Count;
    }

    // Get Equips - by ItemID
    public List<EquipBase> GetEquipsByItemID(int itemID)
    {
        // Returns null when the inventory is empty, but an empty list when items exist and none
        // match, so callers handle both.
        if ((equips != null) && (0 < equips.Count))
        {
            List<EquipBase> resultList = new List<EquipBase>();
            foreach (var eqData in equips)
            {
                if (eqData.itemID == itemID)
                {
                    resultList.Add(eqData);
                }
            }

            return resultList;
        }

        return null;
    }

    // Get Equips - by EquipID
    public List<EquipBase> GetEquipsByEquipID(int equipID)
    {
        if ((equips != null) && (0 < equips.Count))
        {
            List<EquipBase> resultList = new List<EquipBase>();
            foreach (var eqData in equips)
            {
                if (eqData.equipID == equipID)
                {
                    resultList.Add(eqData);
                }
            }

            return resultList;
        }

        return null;
    }

    // 장비 종류별 목록 가져오기
    public List<EquipBase> GetEquipsByType(EquipBase _eqBase, bool bAdd)
    {
        if (_eqBase != null)
        {
            // Holds every owned item of the same equipment type, equipped or not.
            var EQList = GetEquipsByType(_eqBase.equipType);

            // 연강 방지
            if (bAdd == false)
            {
                // With bAdd false, the given item itself is dropped, so the list holds only the
                // other items of its type.
                EQList.Remove(_eqBase);
            }

            return EQList;
        }

        return null;
    }

    public List<EquipBase> GetEquipsByType(int eqUID, bool bAdd)
    {
        // An unknown eqUID makes FindEquip return null, and then this returns null.
        var eqBase = FindEquip(eqUID);
        return GetEquipsByType(eqBase, bAdd);
    }

    public List<EquipBase> GetEquipsByType(int equipType)
    {
        if ((equips != null) && (0 < equips.Count))
        {
            List<EquipBase> resultList = new List<EquipBase>();
            foreach (var eqData in equips)
            {
                if (eqData.equipType == equipType)
                {
                    resultList.Add(eqData);
                }
            }

            return resultList;
        }

        return null;
    }
}
