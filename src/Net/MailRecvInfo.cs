using System.Collections.Generic;

namespace Net
{
	/// <summary>One page of the mail list and the total number of mails.</summary>
	public class MailRecvInfo
	{
		public int totalCount;
		public List<MailData> lstMail;

		public MailRecvInfo(int totalCount, int capacity)
		{
			this.totalCount = totalCount;
			lstMail = new List<MailData>(capacity);
		}

		public void Add(MailData mail) { lstMail.Add(mail); }
	}
}
