public class MailData
{
    public int nMailUID;
    public int nMailType;
    public int nItemUID;
    public int nItemCount;
    public byte btConditionValue;
    public short wRemainHour;
	public byte bNotice;
	public byte btBreakValue;
	public string teamName;

	// 우편 확인 정렬 : bNotice 역순 -> UID 역순
	public static int CompareByNotice(MailData left, MailData right)
	{
		// 중요 공지를 우선
		if(left.bNotice > right.bNotice)		return -1;
		if(left.bNotice < right.bNotice)		return 1;
		// UID 역순
		if(left.nMailUID > right.nMailUID)		return -1;
		if(left.nMailUID < right.nMailUID)		return 1;
		return 0;
	}
}
