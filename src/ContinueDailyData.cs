/*
 * Tracks consecutive-attendance progress for one term. SetContinueAttend stores the term and
 * count, loads that term's rows from DailyContGiftTBL and clamps attendCount to the row count.
 * GetGiftItem then scans the rows for the one whose attendCount equals the stored count.
 */
using System.Collections.Generic;

public class ContinueDailyData
{
    public ContinueDailyData()
    {
        lstData = new List<DailyContGiftData>();
    }

    public int maxCount { get; private set; }
    public int attendTerm { get; private set; }
    public int attendCount { get; private set; }
    public List<DailyContGiftData> lstData { get; private set; }

    public void SetContinueAttend(int term, int attendCount)
    {
        attendTerm = term;
        this.attendCount = attendCount;
        SetData();
    }

    private void SetData()
    {
        // A term of zero or below returns early, leaving lstData and maxCount as the previous
        // valid call left them.
        if (attendTerm <= 0)
            return;

        lstData = DailyContGiftTBL.GetDataList(attendTerm);

        if (lstData != null)
        {
            // If the table returns null, maxCount is reset to 0, so GetGiftItem does not index
            // a null list.
            maxCount = lstData.Count;

            if (maxCount < attendCount)
                attendCount = maxCount;
        }
        else
        {
            maxCount = 0;
        }
    }

    public DailyContGiftData GetGiftItem()
    {
        for (int i = 0; i < maxCount; ++i)
        {
            if (attendCount == lstData[i].attendCount)
                return lstData[i];
        }

        return null;
    }
}
