/// <summary>
/// Holds attendance and mission progress for new or returning users and decides whether the
/// new-daily popup should show. Apply copies the server snapshot and starts the expiry timer with
/// the remaining time; the short overload keeps the current isRecvDailyGift and term. The gift and
/// mission caps come from tables keyed by term and userCase. The comeback benefit ends once both
/// received counts reach their caps.
/// </summary>
public class NewDailyData
{
    public enum UserCase
    {
        BASIC               = 0,
        NEW                 = 1,
        RETURN              = 2,
    }

    public enum BenefitState
    {
        none = 0,
        active = 1,
        unactive = 2,
    }

    ExpireTimer expireTimer;
    public byte loginCnt { get; private set; }
    public byte term { get; private set; }
    public byte userCase { get; private set; }
    public System.TimeSpan endDate                  { get { return expireTimer.remainTime; } }
    public byte attend_RecvCount                    { get; private set; }
    public byte mission_ClearCount                  { get; set; }
    public byte mission_RecvCount                   { get; private set; }
    public byte mission_Current                     { get; private set; }
    public int giftMaxCnt                           { get { return GetGiftMaxCnt(userCase); } }
    public int missionMaxCnt                        { get { return GetMissionMaxCnt(userCase); } }
    public bool isRecvDailyGift                     { get; private set; }
    /// <summary>
    /// For example, with caps 7 and 5, receiving 7 gifts and 5 missions ends the benefit, while 7
    /// and 4 does not. When both caps are 0, it has already ended.
    /// </summary>
    public bool isComebackBenefitEnd                { get { return giftMaxCnt <= attend_RecvCount && missionMaxCnt <= mission_RecvCount ? true : false; } }

    public void Apply(byte btCase, byte btLoginCnt, int remainTime, byte nAttend_RecvCount, byte nMission_ClearCount, byte nMission_RecvCount, byte nMission_Current)
    {
        Apply(btCase, btLoginCnt, remainTime, nAttend_RecvCount, nMission_ClearCount, nMission_RecvCount, nMission_Current, isRecvDailyGift, term);
    }

    public void Apply(byte btCase, byte btLoginCnt, int remainTime, byte nAttend_RecvCount, byte nMission_ClearCount, byte nMission_RecvCount, byte nMission_Current, bool bRecvDailyGift, byte btTerm)
    {
        userCase = btCase;
        loginCnt = btLoginCnt;
        attend_RecvCount = nAttend_RecvCount;
        mission_ClearCount = nMission_ClearCount;
        mission_RecvCount = nMission_RecvCount;
        mission_Current = nMission_Current;
        isRecvDailyGift = bRecvDailyGift;
        term = btTerm;
        expireTimer.Active(remainTime);
    }

    public bool CheckNewDailyPopup()
    {
        // BASIC users never get the popup. For NEW or RETURN users, the notice mark state makes
        // the final decision.
        if(userCase == (int)UserCase.NEW 
            || userCase == (int)UserCase.RETURN)
        {
            if(isComebackBenefitEnd == false
                && isRecvDailyGift == false)
            {
                return Singleton<NoticeMarkManager>.Inst.GetActiveNoticeState(NoticeType.NewDailyAttend);
            }
        }

        return false;
    }

    public void SetRecvDailyGiftState(bool state)
    {
        isRecvDailyGift = state;
    }

    public void RefeshMissionRecvCnt()
    {
        // mission_RecvCount goes up by one per call but never past mission_Current.
        if (mission_RecvCount < mission_Current)
            mission_RecvCount++;
    }

    int GetGiftMaxCnt(int userType)
    {
        int cnt = 0;
        Singleton<NewDailyGiftTBL>.Inst.GetCount(term, userType, ref cnt);
        return cnt;
    }

    int GetMissionMaxCnt(int userType)
    {
        int cnt = 0;
        Singleton<NewDailyMissionTBL>.Inst.GetCount(term, userType, ref cnt);
        return cnt;
    }

    public static int GetKey(int id, int userType)
    {
        // Puts userType in the low 8 bits and id above them; for example, id 3 and type 2 give
        // 3<<8 | 2 = 770. A userType above 255 would overlap the id bits.
        return ((id << 8) | userType);
    }

    public void SetLoginCount(byte count)
    {
        loginCnt = count;
    }

    public void SetAttendRecvCount(byte count)
    {
        attend_RecvCount = count;
    }
}
