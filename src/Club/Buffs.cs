using System;
using System.Collections.Generic;
using System.Linq;

namespace Club
{
    /// <summary>
    /// The club's buff slots. The club level decides how many are open (ClubLevelUpTBL); each
    /// open slot may hold one buff, which lasts the time its ClubBuffTBL row gives.
    /// </summary>
    public class Buffs
    {
        public const int MaxSlot = 5;

        public List<BuffSlot> buffSlot { get; private set; }
        public List<int> emptySlot { get; private set; }
        public List<ClubBuffType> useTypes { get; private set; }
        public long clubPoint { get; private set; }

        public Buffs()
        {
            buffSlot = new List<BuffSlot>();
            emptySlot = new List<int>();
            useTypes = new List<ClubBuffType>();
            Initialize(0);
        }

        public int Count { get { return buffSlot.Count; } }

        public void Initialize(int level)
        {
            buffSlot.Clear();
            for (int i = 0; i < MaxSlot; ++i)
                buffSlot.Add(new BuffSlot() { slotIndex = i });
            UnLock(level);
        }

        public void Clear()
        {
            foreach (BuffSlot slot in buffSlot) slot.Clear();
            emptySlot.Clear();
            useTypes.Clear();
        }

        /// <summary>Opens as many slots as the club level allows.</summary>
        public void UnLock(int level)
        {
            ClubLevelUpData data = 0 < level ? ClubLevelUpTBL.GetData(level) : null;
            int open = data != null ? data.buffSlotCount : (0 < level ? 1 : 0);
            for (int i = 0; i < buffSlot.Count; ++i)
                buffSlot[i].isLock = open <= i;
        }

        /// <summary>
        /// Puts a buff in a slot; remain is the seconds it has left (0 takes the table's time).
        /// An id of 0 empties the slot.
        /// </summary>
        public void Equip(int slot, int buffID, int remain)
        {
            if (slot < 0 || buffSlot.Count <= slot) return;
            BuffSlot s = buffSlot[slot];
            s.buffID = buffID;
            s.count = remain;
            s.expireTimer = new ExpireTimer();
            if (0 < buffID)
            {
                ClubBuffData data = ClubBuffTBL.GetData(buffID);
                s.expireTimer.Active(0 < remain ? remain : (data != null ? data.remainTime : 0));
            }
            SetBuffType();
        }

        public void RefreshCount(int buffID, long clubPoint)
        {
            this.clubPoint = clubPoint;
            foreach (BuffSlot s in buffSlot)
                if (s.buffID == buffID) s.count++;
        }

        public void SetBuffEmptyList()
        {
            emptySlot.Clear();
            for (int i = 0; i < buffSlot.Count; ++i)
                if (!buffSlot[i].isLock && (!buffSlot[i].isEqiup || buffSlot[i].expireTimer.isExpire))
                    emptySlot.Add(i);
        }

        public void SetBuffType()
        {
            useTypes.Clear();
            foreach (BuffSlot s in buffSlot)
            {
                ClubBuffData data = s.data;
                if (data != null && !s.expireTimer.isExpire && !useTypes.Contains(data.buffType))
                    useTypes.Add(data.buffType);
            }
        }

        public bool IsUseBuff(ClubBuffType type)
        {
            return GetBuffSlotByType(type) != null;
        }

        /// <summary>The running buff of this type, or null.</summary>
        public ClubBuffData GetBuffSlotByType(ClubBuffType type)
        {
            foreach (BuffSlot s in buffSlot)
            {
                ClubBuffData data = s.data;
                if (data != null && data.buffType == type && !s.expireTimer.isExpire)
                    return data;
            }
            return null;
        }
    }
}
