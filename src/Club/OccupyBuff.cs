/*
 * Keeps the ids of the buffs the user has selected, in selection order. Select appends without
 * checking for duplicates, Deselect removes one occurrence, and IsActiveBuff scans the list for an
 * id. Every method returns false or 0 when the list is null.
 */
using System.Collections.Generic;

namespace Club
{
    public class OccupyBuff
    {
        public List<int> lstBuffs = new List<int>();
        public int Length { get { return this.lstBuffs != null ? this.lstBuffs.Count : 0; } }

        public OccupyBuff()
        {

        }

        public void Clear()
        {
            if (this.lstBuffs != null)
                this.lstBuffs.Clear();
        }

        /// <summary>
        /// 선택
        /// </summary>
        /// <param name="uID">버프 인덱스</param>
        public bool Select(int uID)
        {
            if (this.lstBuffs == null)
                return false;

            // Selecting the same id twice stores it twice, and one Deselect then leaves it active.
            this.lstBuffs.Add(uID);

            return true;
        }

        /// <summary>
        /// 선택 해제
        /// </summary>
        /// <param name="uID">버프 인덱스</param>
        public bool Deselect(int uID)
        {
            if (this.lstBuffs == null)
                return false;

            // List.Remove drops only the first match and returns false when the id is absent.
            return this.lstBuffs.Remove(uID);
        }

        /// <summary>
        ///  사용중인 버프인지 확인.
        /// </summary>
        /// <param name="uID">버프 인덱스</param>
        public bool IsActiveBuff(int uID)
        {
            if (this.lstBuffs == null)
                return false;

            for (int i = 0; i < this.Length; i++)
            {
                if (this.lstBuffs[i] == uID)
                    return true;
            }

            return false;
        }
    }
}
