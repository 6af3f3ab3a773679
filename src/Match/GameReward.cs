/*
 * Carries the rewards given after a match: event rates, point totals, item grants, action points,
 * draft notices, win-streak items and per-player experience. It is filled through setter methods
 * and copied field by field with CopyTo. The nested EXP class stores one player's experience gain
 * together with card details taken from the player.
 */
using System.Collections.Generic;

namespace Match
{
/////////////////////////////////////////////////////////////////////////////////
// GameReward
public class GameReward
{
    public int                              winStreakItemID;
    public int                              winStreakItemCount;
    public int                              stopWinStreakItemID;
    public int                              stopWinStreakCount;

    public double                           eventGoldRate { get; private set; } // 이벤트 획득코인 비율(0.0~1.0)
    public double                           eventExpRate { get; private set; }  // 이벤트 경험치 획득량 비율(0.0~1.0)
    public int                              matchPoint { get; private set; }
    public int                              activePoint { get; private set; }
    public int                              additionPoint { get; private set; }
    public int                              missionPoint { get; private set; }
    public int                              mvpPoint { get; private set; }
    /// <summary>
    /// This is the sum of match, active, mission and MVP points; additionPoint is not included.
    /// </summary>
    public int                              totalPoint { get { return matchPoint+activePoint+missionPoint+mvpPoint; } }
    public ItemUnit                         pickItem { get; private set; }
    public ItemUnits                        decoItems { get; private set; }
    public ItemUnit                         comboItem { get; private set; }
    public int                              actionPoint { get; private set; }
    public List<GameReward.EXP>             addExpList { get; private set; }
    public bool                             draftFullGauge { get; private set; }
    public bool                             draftTokenFull { get; private set; }

    //////////////////////////////////////////////////////////////////////
    // Sub Classes
    public class EXP
    {
        public int                          uID;
        public int                          pID;
        public int                          enchant;
        public int                          limitBreak;
        public int                          cardKind;
        public int                          position;
        public int                          addExp;
        public int                          totalExp;
        public int                          index;
        public int                          breakValue;

        /// <summary>
        /// Copies the identity and card details from the player at creation time. Both limitBreak
        /// and breakValue take player.breakValue.
        /// </summary>
        public EXP(PlayerBase player, int _addExp, int _totalExp, int _index) {
            uID = player.uniqueID;
            pID = player.playerID;
            enchant = player.playerEnchant;
            limitBreak = player.breakValue;
            cardKind = player.cardKind;
            position = (int)player.mainPosition;
            addExp = _addExp;
            totalExp = _totalExp;
            index = _index;
            breakValue = player.breakValue;
        }

        /// <summary>
        /// Ascending comparison by index, for use with List.Sort.
        /// </summary>
        public static int CompareByIndex(GameReward.EXP left, GameReward.EXP right)
        {
            if (left.index > right.index) {
                return 1;
            } else if (left.index < right.index) {
                return -1;
            }
            return 0;
        }
    }

    //////////////////////////////////////////////////////////////////////
    // Implements
    public GameReward() {}

    /// <summary>
    /// Sets both event rates back to 1.0 and empties points and items. The draft flags and the
    /// win-streak fields are left as they were.
    /// </summary>
    public void Clear() {
        eventGoldRate = 1.0f;
        eventExpRate = 1.0f;
        matchPoint = 0;
        activePoint = 0;
        additionPoint = 0;
        missionPoint = 0;
        mvpPoint = 0;

        pickItem = default(ItemUnit);
        decoItems = null;
        comboItem = default(ItemUnit);
        actionPoint = 0;
        addExpList = null;
    }

    /// <summary>
    /// Copies values and references, so decoItems and addExpList end up shared with the target.
    /// </summary>
    public void CopyTo(GameReward obj)
    {
        obj.eventGoldRate = eventGoldRate;
        obj.eventExpRate = eventExpRate;
        obj.matchPoint = matchPoint;
        obj.activePoint = activePoint;
        obj.additionPoint = additionPoint;
        obj.missionPoint = missionPoint;
        obj.mvpPoint = mvpPoint;

        obj.pickItem = pickItem;
        obj.decoItems = decoItems;
        obj.comboItem = comboItem;
        obj.actionPoint = actionPoint;
        obj.addExpList = addExpList;
        obj.draftFullGauge = draftFullGauge;
        obj.draftTokenFull = draftTokenFull;
        obj.winStreakItemID = winStreakItemID;
        obj.winStreakItemCount = winStreakItemCount;
        obj.stopWinStreakItemID = stopWinStreakItemID;
        obj.stopWinStreakCount = stopWinStreakCount;
    }

    /// <summary>
    /// The inputs are percentages: a goldRate of 150 becomes 1.5 and 100 becomes 1.0.
    /// </summary>
    public void SetEventRate(int goldRate, int expRate)
    {
        eventGoldRate = goldRate * 0.01;
        eventExpRate = expRate * 0.01;
    }
    
    /// <summary>
    /// Replaces the stored values rather than adding to them.
    /// </summary>
    public void AddRewardPoint(int match, int active, int addition)
    {
        matchPoint = match;
        activePoint = active;
        additionPoint = addition;
    }

    public void SetDraftNoti(bool bGaugeFull, bool bTokenFull)
    {
        draftFullGauge = bGaugeFull;
        draftTokenFull = bTokenFull;
    }

    public void AddRewardPointEx(int mission, int mvp)
    {
        missionPoint = mission;
        mvpPoint = mvp;
    }

    public void SetPickItem(int iID, int count)
    {
        pickItem = new ItemUnit(iID, count);
    }

    public void NewDecoItems(int count)
    {
        decoItems = new ItemUnits(count);
    }

    /// <summary>
    /// Requires NewDecoItems to have run first, since decoItems is null after Clear. Entries with a
    /// non-positive item ID or count are ignored.
    /// </summary>
    public void AddDecoItem(int iID, int count)
    {
        if (0 < iID && 0 < count) {
            decoItems.Add(new ItemUnit(iID, count));
        }
    }

    public void SetComboItem(int iID, int count)
    {
        comboItem = new ItemUnit(iID, count);
    }
    
    public void AddActionPoint(int point)
    {
        actionPoint = point;
    }

    public void NewPlayerExp(int count)
    {
        addExpList = new List<GameReward.EXP>(count);
    }

    /// <summary>
    /// Requires NewPlayerExp to have run first, since addExpList is null after Clear.
    /// </summary>
    public void AddPlayerExp(PlayerBase player, int addExp, int totalExp, int index = 0)
    {
        addExpList.Add(new GameReward.EXP(player, addExp, totalExp, index));
    }
}
}
