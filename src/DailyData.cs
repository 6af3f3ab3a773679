/// <summary>
/// Holds the monthly login-check state as bytes set from outside and decides whether the daily
/// popup should show and whether a day can still be added. Attendance terms 1 to 12 use the regular
/// rules; any other term, including 0, switches to the new-daily rules.
/// </summary>
public class DailyData
{
    public bool isLoadDailyCheck = false;

    private byte btLoginMonth;
    private byte btAttendanceTerm;
    private byte btLoginCount;
    private byte btLoginMaxCount;

    public bool isNewDaily
    {
        get
        {
            return GetIsNewDaily();
        }
    }

    public void SetLoginData(byte btMonth, byte btCount, byte btMaxCount, byte btTerm)
    {
        btLoginMonth = btMonth;
        btLoginCount = btCount;
        btLoginMaxCount = btMaxCount;
        btAttendanceTerm = btTerm;
    }

    public void SetAttendanceTerm(byte btTerm)
    {
        btAttendanceTerm = btTerm;
    }

    public byte GetAttendanceTerm()
    {
        return btAttendanceTerm;
    }

    public void SetLogintMonth( byte btMonth )
    {
        btLoginMonth = btMonth;
    }

    public byte GetLoginMonth()
    {
        return btLoginMonth;
    }

    public void SetLogintCount( byte btCount )
    {
        btLoginCount = btCount;
    }

    public byte GetLoginCount()
    {
        return btLoginCount;
    }

    public bool CheckDailyPopup()
    {
        if(isNewDaily == false)
        {
            // In regular mode the popup needs a nonzero month, a nonzero count, no load yet and at
            // most 28 logins. In new mode only the load flag matters.
            if (btLoginMonth != 0 && btLoginCount != 0 && isLoadDailyCheck == false && btLoginCount <= 28)
                return true;
        }
        else
        {
            return !isLoadDailyCheck;
        }
        
        return false;
    }

    public bool CheckAddDay()
    {
        if(isNewDaily == false)
            if (btLoginCount < 28 && btLoginCount < btLoginMaxCount)
                return true;

        return false;
    }

    private bool GetIsNewDaily()
    {
        if (btAttendanceTerm <= 12 && btAttendanceTerm>=1)
            return false;

        return true;
    }
}
