/*
 * Fills one club chat row from either a board line (date, writer, text) or a news feed entry (date
 * and colored text); a null input leaves the labels as they were.
 */
using UnityEngine;

public class ClubChatItemUI : UIBase
{
	#region Serialized private fields
	[SerializeField] UILabel label_Date;
	[SerializeField] UILabel label_Name;
	[SerializeField] UILabel label_Chat;
	#endregion

	#region public methods
	public void Apply(Club.Board.Line chat)
	{
		if (chat == null)
			return;

		if (label_Date != null)
			UIUtil.SetLabel(label_Date, chat.GetChattingDate(), null);

		if (label_Name != null)
			UIUtil.SetLabel(label_Name, chat.writer, null);

		if (label_Chat != null)
			UIUtil.SetLabel(label_Chat, chat.desc, null);
	}

	/// <summary>
	/// Feeds have no writer, so the name label keeps whatever it showed before.
	/// </summary>
	public void Apply(Club.NewsFeeds.Feed feed)
	{
		if (feed == null)
			return;

		if (label_Date != null)
			UIUtil.SetLabel(label_Date, feed.GetDateString(), null);

		if (label_Chat != null)
			UIUtil.SetLabel(label_Chat, feed.GetColorString(), null);
	}

	public void SetActive(bool bActive)
	{
		if (gameObject != null)
			UIUtil.SetActive(gameObject, bActive);
	}
	#endregion
}
