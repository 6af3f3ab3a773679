using System;
using System.Collections.Generic;
using System.Linq;

namespace Club
{
    /// <summary>
    /// One club buff slot: locked until the club level opens it, then holding an equipped buff
    /// for the time it lasts.
    /// </summary>
    public class BuffSlot
    {
        public int slotIndex;
        public int buffID;
        public int count;
        public bool isLock = true;
        public ExpireTimer expireTimer = new ExpireTimer();

        public bool isEqiup { get { return 0 < buffID; } }

        public ClubBuffData data { get { return isEqiup ? ClubBuffTBL.GetData(buffID) : null; } }

        public void Clear()
        {
            buffID = 0;
            count = 0;
            expireTimer = new ExpireTimer();
        }
    }
}
