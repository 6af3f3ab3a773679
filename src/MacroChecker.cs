/*
 * Flags repeated identical input positions as likely automated play. Every input goes to two
 * MacroInfo windows. mainData records up to capacity distinct positions and counts repeats of
 * them; once its timer has expired and it has seen at least limitCount inputs, its most repeated
 * entry moves to subData and main starts over. subData only counts repeats of those promoted
 * entries and is emptied only by Restart. IsMacro reports a macro when either window's highest
 * repeat count reaches macroCount. Setting must be called first, because it creates both windows.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using UnityEngine;

/// <summary>
/// 酶垈 煎梃 贗葬疸 贍壁 〕餌 贍部 蕨諼 и棻.
/// 婁 煎梃 酣餌 偃 贗葬疸 貲滌 蕨諼 и棻.
/// </summary>
public class MacroChecker
{
    [StructLayout(LayoutKind.Sequential, Size = 1)]
    public struct MacroInputData
    {
        public MacroInputData(Vector3 pos)
        {
            this.pos = pos;
        }
        /// <summary>
        /// One input sample, identified only by its position.
        /// </summary>
        public Vector3 pos { get; private set; }
    }

    public class MacroSaveData
    {
        public MacroSaveData(MacroInputData data)
        {
            this.data = data;
            // The count starts at 1 because creating an entry is itself the first sighting.
            this.equalsCount = 1;
        }
        public int equalsCount { get; private set; }
        public MacroInputData data { get; private set; }
        public void AddEqualsCount(int count)
        {
            equalsCount += count;
        }
        // 摹鷗腆 衛除 酣瀗 罹睡渠 接 除檜
        public bool IsEquals(MacroInputData inData)
        {
            // Vector3.Equals compares components exactly, so positions that differ by any tiny
            // amount count as distinct.
            if(data.pos.Equals(inData.pos))
                return true;
            return false;
        }
    }

    public class MacroInfo
    {
        public int capacity { get; set; }                           // 訌 酣瀗 儅撩и 婁 偃熱
        public int expireTime { get; set; }                         // 接 鼻鷓 蛔.
        public int limitCount { get; set; }                         // .檣千楣橫腹腦酶или 薄渠 偃熱 (偃熱 歲 鼻鷓 蟾晦)
        public ExpireTimer expireTimer = new ExpireTimer();         // 訌 衛除 諫猿
        public int inputCount { get; set; }                         // 釭 啻 腦覷
        public int equalsCount { get; set; }                        // 釭 啻 偌羹й 賅萇 等檜攪 醞 陛濰 歷 腦覷 

        public List<MacroSaveData> lstData { get; set; }

        public MacroInfo(int capacity, int expireTime, int limitCount)
        {
            this.capacity = capacity;
            this.expireTime = expireTime;
            this.limitCount = limitCount;

            this.inputCount = 0;
            // 1 is the floor for the highest repeat count, matching the count of a freshly created
            // entry.
            this.equalsCount = 1;
            this.expireTimer.Active(expireTime);

            this.lstData = new List<MacroSaveData>(capacity);
        }

        public void Push(MacroSaveData inData)
        {
            if(inData == null)
                return;
            lstData.Add(inData);

            // The pushed entry keeps its count, so a promoted position carries its main-window
            // tally into this window and can raise equalsCount right away.
            if (equalsCount < inData.equalsCount) equalsCount = inData.equalsCount;
        }

        public bool Check(MacroInputData inData, bool isAdd)
        {
            // Every input counts toward limitCount, whether or not it matches a stored entry.
            inputCount++;
            foreach (MacroSaveData data in lstData)
            {
                if(data.IsEquals(inData))
                {
                    data.AddEqualsCount(1);
                    // equalsCount only ever rises here, so it holds the highest count of any entry
                    // since the last Clear.
                    if(equalsCount <= data.equalsCount) equalsCount = data.equalsCount;
                    return true;
                }
            }
            // A new position is stored only when isAdd is set and there is room. Once the list is
            // full, unseen positions are counted but not tracked.
            if(isAdd && lstData.Count < capacity)
            {
                lstData.Add(new MacroSaveData(inData));
            }
            return false;
        }

        public void Clear()
        {
            inputCount = 0;
            equalsCount = 1;
            lstData.Clear();
            expireTimer.Active(expireTime);
        }

        public bool IsReset()
        {
            // Both conditions are needed: an expired timer with fewer than limitCount inputs keeps
            // the window open.
            if (expireTimer.isExpire == true && limitCount <= inputCount)
                return true;
            return false;
        }

        public MacroSaveData GetTop()
        {
            foreach (MacroSaveData data in lstData)
            {
                // Returns the first entry holding the highest count, or null when no entry
                // matches, as with an empty list.
                if(data.equalsCount == equalsCount)
                    return data;
            }
            return null;
        }
    }
    public int macroCount;
    public MacroInfo mainData;
    public MacroInfo subData;

    public bool isActive { get; private set; }
    public bool isMacro { get; private set; }

    public void Setting(int macroCount, int capacity, int expireTime, int limitCount)
    {
        this.isActive = false;
        this.isMacro = false;

        this.macroCount = macroCount;
        this.mainData = new MacroInfo(capacity, expireTime, limitCount);
        this.subData = new MacroInfo(capacity, expireTime, limitCount);
    }

    public void Restart()
    {
        isMacro = false;
        mainData.Clear();
        subData.Clear();
    }

    public void Active(bool value)
    {
        this.isActive = value;
    }

    public void Check(MacroInputData data)
    {
        // The same input is stored as new only in main. Sub just counts hits on entries it already
        // holds.
        mainData.Check(data, true);
        subData.Check(data, false);

        if(mainData.IsReset())
        {
            MacroSaveData mainOverData = mainData.GetTop();
            if(mainOverData != null)
                subData.Push(mainOverData);
            // main is cleared even when it has no entry to promote.
            mainData.Clear();
        }
    }

    public bool IsMacro()
    {
        // Example: with macroCount 10, one position seen 10 times in either window makes this
        // true.
        if (macroCount <= mainData.equalsCount)
        {
            isMacro = true;
        }
        else if (macroCount <= subData.equalsCount)
        {
            isMacro = true;
        }
        else
        {
            isMacro = false;
        }

        return isMacro;
    }
    int AddValue = 2;
    public void SetMacroCheckUp()
    {
        // Lowering the threshold by AddValue makes detection stricter. It stops once macroCount is
        // below 4, so 5 becomes 3 and stays there.
        if (macroCount < 4)
            return;
        macroCount -= AddValue;
    }

    public void SetMacroCheckDown()
    {
        // Raising the threshold by AddValue loosens detection, up to a stop at 80 or more. For
        // example, 78 becomes 80.
        if (80 <= macroCount)
            return;
        macroCount += AddValue;
    }
}
