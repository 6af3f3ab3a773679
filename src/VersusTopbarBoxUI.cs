/*
 * Draws the versus top bar: the season number and time remaining, and the ticket count with an
 * optional refill countdown. The scene calls ApplyDateInfo and ApplyTicketInfo repeatedly, and
 * Init sets the fixed titles once.
 */
using UnityEngine;

using Versus;
using Match;

public class VersusTopbarBoxUI : UIBase
{
	[SerializeField]
	UILabel			label_DateTitle;
	[SerializeField]
	UILabel			Label_RefreshTitle;
	[SerializeField]
	UILabel			label_Time;
	[SerializeField]
	UILabel			label_TicketCount;
	[SerializeField]
	GameObject		go_TimeGroup;
	[SerializeField]
	UILabel			label_TicketTime;
	[SerializeField]
	UILabel			label_Plus;

	public override void Init()
	{
		base.Init();
		SetDefaultUI();
	}

	void SetDefaultUI()
	{
		UIUtil.SetLabel(Label_RefreshTitle, 912003);
		UIUtil.SetLabel(label_Plus, 981059);
	}

	public void ApplyDateInfo(VersusDescInfo vsDescInfo)
	{
		UIUtil.SetLabel(label_DateTitle, Manage.Utility.GetStringFormat(912002, vsDescInfo.seasonNo));

		UpdateTime(vsDescInfo.seasonExpireTime.remainTime);
	}

	public void ApplyTicketInfo(VersusDescInfo vsDescInfo, bool bActive = true)
	{
		// The current count is wrapped in an NGUI colour tag. Example: 3 tickets of a maximum of 5
		// gives the label text followed by [d7ff00]3[-]/5.
		string strCount = string.Format("{0} {1}",Manage.Utility.GetString(912008), string.Format("[d7ff00]{0}[-]/{1}", vsDescInfo.ticketCount, Versus.Utility.maxTicketCount));
		UIUtil.SetLabel(label_TicketCount, strCount);

		// bActive hides the whole timer group, and the text is written only while it is shown.
		go_TimeGroup.SetActive(bActive);
		if (bActive)
		{
			// Total minutes are used, not the minute part, so 75 minutes 5 seconds shows as 75:05.
			UIUtil.SetLabel(label_TicketTime, string.Format("{0:D2}:{1:D2}", (int)vsDescInfo.ticketRefillTime.totalMinutes, vsDescInfo.ticketRefillTime.seconds));
		}
	}

	void UpdateTime(System.TimeSpan dt)
	{
		// More than 24 hours uses days and hours. Example: 30 h 10 m 5 s gives 1 day 6 hours, 10
		// minutes, 5 seconds. Exactly 24 hours falls to the else branch and shows 24 hours.
		if(24 < dt.TotalHours)
		{
			string strTime = string.Format("{0} {1} {2}", Manage.Utility.GetStringFormat(912006, (int)dt.TotalDays, dt.Hours),
				Manage.Utility.GetStringFormat(912005, dt.Minutes),
				Manage.Utility.GetStringFormat(912004, dt.Seconds));

			UIUtil.SetLabel(label_Time, strTime);
		}
		else
		{
			string strTime = string.Format("{0} {1} {2}", Manage.Utility.GetStringFormat(912007, (int)dt.TotalHours),
				Manage.Utility.GetStringFormat(912005, dt.Minutes),
				Manage.Utility.GetStringFormat(912004, dt.Seconds));

			UIUtil.SetLabel(label_Time, strTime);
		}
	}
}
