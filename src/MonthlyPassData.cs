//==============================================
// 월간 패스 데이터
//==============================================
public class MonthlyPassData
{
    public ExpireTimer timer;

    public int monthlyPassID;

    public MonthlyPassData() { }
    public MonthlyPassData(int ID , int Seconds)
    {
        monthlyPassID       = ID;
        monthlyPassSeconds  = Seconds;
    }

    /// <summary>
    /// Write-only. Setting the seconds hands them to timer.Active, and the object itself stores no
    /// value.
    /// </summary>
    public int monthlyPassSeconds
    {
        set
        {
            timer.Active(value);
        }
    }
}
