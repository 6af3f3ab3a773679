/*
 * Holds one owned piece of equipment: its unique ID, the item it was built from, experience,
 * transcend count and a set of tuning stats. SetEquipBase resolves a chain of table lookups. It
 * finds the item row first, then the equipment row named by the item's effect value, then the
 * grade row and the per-part grade row from that entry's grade and type. Most read-only properties
 * fall back to 0, an empty string or a default when a link in that chain is missing. The static
 * Compare methods supply sort orders for lists of these objects.
 */
using System;
using UnityEngine;

// -------------------------------------------------------------------------------
// 장비 기본 정보
// -------------------------------------------------------------------------------
public class EquipBase
{
    /// <summary>
    /// Raw experience as last set; reads go through exp, which caps it at the part's maxExpPoint.
    /// </summary>
    int expReal = 0;

    public EquipBase(int _uID, int _itemID, int _exp = 0, byte _transcendCount = 0)
    {
        this.uniqueID = _uID;
        // The tuning set is created before SetEquipBase, so it exists even when the item ID
        // resolves to nothing.
        this.tuningAddStat = new EquipTuning();

        SetEquipBase(_itemID, _exp, _transcendCount);
    }

    public int uniqueID { get; set; }               // 고유 ID
    public int playerUniqueID { get; set; }         // 소유자 ID

    /// <summary>
    /// An item counts as equipped when its owner ID is positive; 0 marks an item in the free
    /// inventory.
    /// </summary>
    public bool isEquip { get { return (0 < playerUniqueID) ? true : false; } }

    public ItemTBLData itemData { get; private set; }
    public int itemID { get { return (itemData != null) ? itemData.uID : 0; } }
    public int nameID { get { return (itemData != null) ? itemData.itemName : 0; } }
    public int itemEffValue { get { return (itemData != null) ? itemData.itemEffectValue : 0; } }
    public bool isItem { get { return (itemData != null) ? true : false; } }

    public PlayerEquipData equipData { get; private set; }
    public int equipID { get { return (equipData != null) ? equipData.uniqueID : 0; } }
    public int equipType { get { return (equipData != null) ? equipData.equipType : 0; } }
    public EquipType enum_EquipType { get { return (equipData != null) ? equipData.enum_EquipType : EquipType.Max; } }
    public int grade { get { return (equipData != null) ? equipData.grade : 0; } }
    public string gradeIcon { get { return (equipData != null) ? equipData.gradeIcon : string.Empty; } }
    public int setID { get { return (equipData != null) ? equipData.setID : 0; } }
    public bool isSetEquip { get { return (equipData != null) ? equipData.isSetEquip : false; } }

    public EquipGradeData gradeData { get; private set; }
    public string gradeName { get { return (gradeData != null) ? gradeData.gradeName : "-"; } }
    /// <summary>
    /// A grade with no next grade (gradeEquipNext 0) is the top one, so transcending stops there.
    /// </summary>
    public bool isTranscendMax { get { return (gradeData != null && gradeData.gradeEquipNext == 0) ? true : false; } }

    public EquipPartsGradeData partsData { get; private set; }
    public int maxExpPoint { get { return (partsData != null) ? partsData.maxExpPoint : 0; } }
    public int addExpPoint { get { return (partsData != null) ? partsData.addExpPoint : 0; } }

    public bool isPitcher { get { return equipData.isPitcher; } }
    public bool isBatter { get { return equipData.isBatter; } }
    public bool isEQData { get { return (equipData != null) ? true : false; } }

    /// <summary>
    /// For example, maxExpPoint 500 and expReal 620 give 500. With no parts data the cap is 0, so
    /// any non-negative raw value reads as 0.
    /// </summary>
    public int exp { get { return ((maxExpPoint < expReal) ? maxExpPoint : expReal); } }            // 현재 경험치
    /// <summary>
    /// Fraction of the cap from 0 to 1, for example 250 of 500 gives 0.5; it stays 0 while exp is 0
    /// or parts data is missing.
    /// </summary>
    public float expAmount { get { return ((0 < exp) && (partsData != null)) ? (float)exp / (float)partsData.maxExpPoint : 0.0f; } }            // 현재 경험치 퍼센트
    public int expPrecent { get { return GetExpPercent(expAmount); } }
    public byte transcend { get; set; }             // 초월
    /// <summary>
    /// Transcending is offered once exp has reached the cap and the grade still has a next step.
    /// </summary>
    public bool isTranscend { get { return ((partsData != null) && (partsData.maxExpPoint <= exp) && (isTranscendMax == false)) ? true : false; } }        // 초월 가능 여부

    public EquipTuning tuningAddStat { get; private set; }                                    // 튜닝
    public bool isTuning { get { return (tuningAddStat != null) ? tuningAddStat.isTuning: false; } }


    public bool isValid
    {
        get
        {
            // Valid only when both the item row and the equipment row it points to were found.
            return (isItem && isEQData);
        }
    }

    public EquipBase Clone()
    {
        // Copies the IDs, the capped exp, the transcend count and a cloned tuning set.
        // playerUniqueID is not carried over, so the copy starts unequipped. An invalid item gives
        // null.
        if (isValid == true)
        {
            return new EquipBase(uniqueID, itemID, exp, transcend)
            {
                tuningAddStat = tuningAddStat.Clone()
            };
        }

        return null;
    }

    public bool IsEqual(EquipBase item)
    {
        // Matches on uniqueID and itemID only; exp, transcend and tuning are not compared.
        if (item.uniqueID != this.uniqueID) return false;
        if (item.itemID != this.itemID) return false;

        return true;
    }

    public void SetEquipBase(int _itemID, int _exp = 0, byte _transcendCount = 0)
    {
        SetItemID(_itemID);
        SetExp(_exp);
        transcend = _transcendCount;        
    }

    // 아이템 고유 ID 재설정
    void SetItemID(int _itemID)
    {
        // Each step reads what the previous one filled. The effect value names the equipment row,
        // whose grade and type then pick the grade and parts rows, so the order of these calls
        // matters. A non-positive ID clears every link.
        itemData = (0 < _itemID) ? ItemTBL.GetData(_itemID) : null;
        SetEquipID(isItem ? itemEffValue : 0);
        SetEquipGrade();
        SetPartsData();
    }

    // 장비 고유 ID 재설정
    void SetEquipID(int _equipID)
    {
        equipData = (0 < _equipID) ? EquipListTBL.GetData(_equipID) : null;
    }

    // 등급 정보 재설정
    void SetEquipGrade()
    {
        if (0 < grade)
        {
            gradeData = EquipGradeTBL.GetData(grade);
        }
        else
        {
            gradeData = null;
        }
    }

    void SetPartsData()
    {
        if (0 < grade && 0 < equipType)
        {
            partsData = EquipPartsGradeTBL.GetData(grade, equipType);
        }
        else
        {
            partsData = null;
        }
    }
    

    int GetExpPercent(float value)
    {
        // Math.Pow(10, 0) is 1, so this is the fraction times 100, truncated toward zero; for
        // example 0.456 gives 45.6 and then 45.
        float shifted = value * (float)Math.Pow(10, 0) * 100;
        int truncated = (int)shifted;
        double scale = Math.Pow(10, 0);
        double unshifted = truncated * scale;
        return (int)unshifted;
    }


    // 경험치 정보 재설정
    public void SetExp(int _exp)
    {
        // Stored without clamping; the cap is applied only when exp is read, so reloading parts
        // data changes what exp reports.
        expReal = _exp;
    }

    public void SetTranscend(byte _transcend)
    {
        transcend = _transcend;
    }

    public void SetTuningByPlayerAddStat(PlayerAddStat statType, int statValue)
    {
        // SetStat replaces the whole tuning list with this single stat, while SetTuning(params)
        // replaces it with every valid entry given.
        tuningAddStat.SetStat(statType, statValue);
    }

    public void SetTuning(AddStatType statType, int statValue)
    {
        tuningAddStat.SetStat(statType, statValue);
    }

    public void SetTuning(params AddStatData[] tuningStat)
    {
        tuningAddStat.Apply(tuningStat);
    }

    // 최신습득순
    public static int CompareLatest(EquipBase left, EquipBase right)
    {
        // Sorts by uniqueID ascending only.
        return CompareUniqueID(left, right);
    }

    // 높은 등급
    // 등급 > 경험치 > 타입(쉴드순) > 습득순
    public static int CompareHigh(EquipBase left, EquipBase right)
    {
        int result = 0;
        // Order of keys: higher grade, then more exp, then lower equipment type, then smaller
        // uniqueID. Both items need equipment data, since CompareGrade and CompareEquipType read
        // equipData directly.
        result = CompareGrade(left, right);
        if (result == 0)
        {
            result = CompareExp(left, right);
        }
        if (result == 0)
        {
            result = CompareEquipType(left, right);
        }
        if (result == 0)
        {
            result = CompareUniqueID(left, right);
        }

        return result;
    }

    // 낮은 등급
    // 반대
    public static int CompareLow(EquipBase left, EquipBase right)
    {
        int result = 0;
        // Only the grade order is flipped (lower grade first); exp still sorts high to low and the
        // remaining keys stay as in CompareHigh.
        result = CompareGrade(right, left);
        if (result == 0)
        {
            result = CompareExp(left, right);
        }
        if (result == 0)
        {
            result = CompareEquipType(left, right);
        }
        if (result == 0)
        {
            result = CompareUniqueID(left, right);
        }

        return result;
    }

    // 타입순
    public static int CompareType(EquipBase left, EquipBase right)
    {
        int result = 0;
        // Groups by equipment type first, then falls back to grade, exp and uniqueID.
        result = CompareEquipType(left, right);
        if (result == 0)
        {
            result = CompareGrade(left, right);
        }
        if (result == 0)
        {
            result = CompareExp(left, right);
        }
        if (result == 0)
        {
            result = CompareUniqueID(left, right);
        }

        return result;
    }


    // 등급 비교 (내림차순)
    static int CompareGrade(EquipBase left, EquipBase right)
    {
        // Returning -1 for the larger grade puts it first in an ascending sort such as List.Sort,
        // which yields descending grades.
        if (left.equipData.grade > right.equipData.grade) return -1;
        else if (left.equipData.grade < right.equipData.grade) return 1;
        else return 0;
    }

    // 타입 비교 (오름차순)
    static int CompareEquipType(EquipBase left, EquipBase right)
    {
        if (left.equipData.equipType > right.equipData.equipType) return 1;
        else if (left.equipData.equipType < right.equipData.equipType) return -1;
        else return 0;
    }

    // 경험치 비교 (내림차순)
    static int CompareExp(EquipBase left, EquipBase right)
    {
        // Returns -1 when left has more exp, so higher exp sorts first.
        if (left.exp < right.exp) return 1;
        else if (left.exp > right.exp) return -1;
        else return 0;
    }

    // 고유 ID 비교 (오름차순)
    static int CompareUniqueID(EquipBase left, EquipBase right)
    {
        if (left.uniqueID > right.uniqueID) return 1;
        else if (left.uniqueID < right.uniqueID) return -1;
        else return 0;
    }

    
}
