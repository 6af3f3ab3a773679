/*
 * Keeps per-player stat overrides and position arrays for the away and home sides in separate
 * dictionaries keyed by player ID, and the bAway flag picks which side every call reads or writes.
 * SetStat creates a player's StatUnit on first write and reuses it afterwards, while GetStat only
 * reads and falls back to 0 when there is no entry. SetPosition stores one array per player, which
 * GetPosition indexes, and Reset empties all four dictionaries and clears the three flags.
 */
using LANTENO;
using System.Collections.Generic;

namespace Match
{
    /// <summary>
    /// 멋있는 장면을 위한 스탯 조정 클래스
    /// </summary>
    public class StatForceData : IForce
    {
        /// <summary>
        /// Home Stat값이 조정 되었는가?
        /// </summary>
        public bool isHomeAdjust;
        /// <summary>
        /// Away Stat값이 조정 되었는가?
        /// </summary>
        public bool isAwayAdjust;
        /// <summary>
        /// 시작명령이 내려졌나?
        /// </summary>
        private bool isStart;
        /// <summary>
        /// Away 임의 Stat
        /// </summary>
        public Dictionary<int, StatUnit> awayStatData = new Dictionary<int, StatUnit>();
        /// <summary>
        /// Home 임의 Stat
        /// </summary>
        public Dictionary<int, StatUnit> homeStatData = new Dictionary<int, StatUnit>();
        /// <summary>
        /// Away 임의 포지션
        /// </summary>
        public Dictionary<int, int[]> awayPosition = new Dictionary<int, int[]>();
        /// <summary>
        /// Home 임의 포지션
        /// </summary>
        public Dictionary<int, int[]> homePosition = new Dictionary<int, int[]>();

        /// <summary>
        /// 초기화
        /// </summary>
        public void Reset()
        {
            if (awayStatData != null)
            {
                awayStatData.Clear();
            }
            if (homeStatData != null)
            {
                homeStatData.Clear();
            }
            isHomeAdjust = false;
            isAwayAdjust = false;
            isStart = false;
            awayPosition.Clear();
            homePosition.Clear();
        }

        /// <summary>
        /// 스탯 조정
        /// </summary>
        public void SetStat(int playerID, PlayerAddStat stat, int value, bool bAway)
        {
            // IDs of zero or below are ignored, so nothing is built or stored for them.
            if (playerID <= 0)
            {
                return;
            }

            if (bAway)
            {
                StatUnit statUnit;
                if (!awayStatData.TryGetValue(playerID, out statUnit))
                {
                    // The first write for a player builds a StatUnit from that player's PlayerTBL
                    // data and caches it; later calls reuse the same unit, so several stats set
                    // one after another for one player end up on a single unit.
                    statUnit = StatUnit.Build(PlayerTBL.GetData(playerID));
                    awayStatData.Add(playerID, statUnit);
                }
                statUnit.Set(stat, value);
            }
            else
            {
                StatUnit statUnit;
                if (!homeStatData.TryGetValue(playerID, out statUnit))
                {
                    statUnit = StatUnit.Build(PlayerTBL.GetData(playerID));
                    homeStatData.Add(playerID, statUnit);
                }
                statUnit.Set(stat, value);
            }
        }

        /// <summary>
        /// Stat 값 가져오기
        /// </summary>
        public float GetStat(int playerID, PlayerAddStat stat, bool bAway)
        {
            if (bAway)
            {
                StatUnit statUnit;
                if (!awayStatData.TryGetValue(playerID, out statUnit))
                {
                    // A player with no override and a stat overridden to 0 both read back as 0f,
                    // so callers cannot tell the two apart from the result.
                    return 0f;
                }
                return statUnit.Get(stat);
            }
            else
            {
                StatUnit statUnit;
                if (!homeStatData.TryGetValue(playerID, out statUnit))
                {
                    return 0f;
                }
                return statUnit.Get(stat);
            }
        }

        /// <summary>
        /// 포지션 조정
        /// </summary>
        public void SetPosition(int playerID, bool bAway, int[] position)
        {
            // Same ID filter as SetStat: for IDs of zero or below no array is stored, and
            // GetPosition returns -1.
            if (playerID <= 0)
            {
                return;
            }

            if (bAway)
            {
                int[] statUnit;
                // Only the first array given for a player is kept; a later call with another array
                // leaves the stored one unchanged. The array reference itself is stored, so later
                // changes to it by the caller show up in GetPosition.
                if (!awayPosition.TryGetValue(playerID, out statUnit))
                {
                    awayPosition.Add(playerID, position);
                }
            }
            else
            {
                int[] statUnit;
                if (!homePosition.TryGetValue(playerID, out statUnit))
                {
                    homePosition.Add(playerID, position);
                }
            }
        }

        /// <summary>
        /// 포지션 가져오기
        /// </summary>
        public int GetPosition(int playerID, int position, bool bAway)
        {
            int[] statUnit;
            if (bAway)
            {
                if (!awayPosition.TryGetValue(playerID, out statUnit))
                {
                    // -1 means only that the player has no stored array.
                    return -1;
                }
                // position is used directly as an index, so it must lie within the stored array's
                // length, or an IndexOutOfRangeException is thrown.
                return statUnit[position];
            }
            else
            {
                if (!homePosition.TryGetValue(playerID, out statUnit))
                {
                    return -1;
                }
                return statUnit[position];
            }
        }
    }
}
