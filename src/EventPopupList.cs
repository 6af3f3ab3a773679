/// <summary>
/// Holds the event records decoded from server packets and supplies the order in which they are
/// shown. BuildEventPopup reads one record per call from a PacketRead, creates the list on first
/// use and starts each record's expiry timer from its expireSecond. CompareByEvent puts records
/// with a higher rewardCount first and breaks ties by the smaller expireSecond. Cleanup replaces
/// the list with a new empty one instead of clearing the existing list.
/// </summary>
public class EventPopupList
{
    public System.Collections.Generic.List<EventPopupData> events { get; private set; }

    public void Cleanup()
    {
        this.events = new System.Collections.Generic.List<EventPopupData>();
    }

    /// <summary>
    /// Suitable for List.Sort. Ties on both keys return 0, so the relative order of such records is
    /// left to the sort.
    /// </summary>
    public int CompareByEvent(EventPopupData left, EventPopupData right)
    {
        int result = this.CompareByState(left, right);
        if (result == 0)
        {
            result = this.CompareByTime(left, right);
        }
        return result;
    }

    /// <summary>
    /// Sorts by ascending expireSecond; for example, 60 comes before 3600.
    /// </summary>
    private int CompareByTime(EventPopupData left, EventPopupData right)
    {
        int result;
        if (left.expireSecond > right.expireSecond)
        {
            result = 1;
        }
        else if (left.expireSecond < right.expireSecond)
        {
            result = -1;
        }
        else
        {
            result = 0;
        }
        return result;
    }

    /// <summary>
    /// Sorts by descending rewardCount; for example, 2 comes before 0.
    /// </summary>
    private int CompareByState(EventPopupData left, EventPopupData right)
    {
        int result;
        if (left.rewardCount > right.rewardCount)
        {
            result = -1;
        }
        else if (left.rewardCount < right.rewardCount)
        {
            result = 1;
        }
        else
        {
            result = 0;
        }
        return result;
    }

    /// <summary>
    /// Fields are read in a fixed order and with fixed widths (int32 or byte) that must match the
    /// packet layout. Moving any read would shift every field after it.
    /// </summary>
    public void BuildEventPopup(PacketRead reader)
    {
        if (this.events == null)
        {
            this.events = new System.Collections.Generic.List<EventPopupData>();
        }
        EventPopupData eventPopupData = new EventPopupData();
        eventPopupData.eventID = reader.ReadInt32();
        eventPopupData.eventType = reader.ReadByte();
        eventPopupData.eventCategory = reader.ReadByte();
        eventPopupData.eventCategorySub = reader.ReadByte();
        eventPopupData.eventExtraValue = reader.ReadByte();
        eventPopupData.eventValue = reader.ReadInt32();
        eventPopupData.destID = reader.ReadInt32();
        eventPopupData.srcID = reader.ReadInt32();
        eventPopupData.currentCount = reader.ReadInt32();
        eventPopupData.totalCount = reader.ReadInt32();
        eventPopupData.expireSecond = reader.ReadInt32();
        eventPopupData.state = reader.ReadByte();
        eventPopupData.expireTimer.Active(eventPopupData.expireSecond);
        this.events.Add(eventPopupData);
    }
}
