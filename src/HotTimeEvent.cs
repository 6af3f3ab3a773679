/// <summary>
/// Plain record of hot-time event fields with no behaviour; each value stays as assigned.
/// </summary>
public class HotTimeEvent
{
    public int          nSeq;
    public byte         btMode;
    public byte         btDetail;
    public int          nExpireTime;
    public byte         btType;
    public int          nValue;
    public byte         btPlayType;
    public int          nPlayCount;
    public int          nMaxCount;
    public int          nItemUID;
    public int          nItemCount;
}
