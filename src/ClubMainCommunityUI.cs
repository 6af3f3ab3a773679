/*
 * Shows the latest club news-feed entry on the main screen, falling back to a fixed string when
 * there is none.
 */
using UnityEngine;
using Club;
using Unit;

public class ClubMainCommunityUI : UIBase
{
	[SerializeField]
	private UILabel label_NewsFeed = null;

	// 뉴스피드로 이동
	public System.Action onOpenNewsFeed = null;

	// Properties
	private ClubManager clubMgr { get { return ClubManager.Inst; } }
	private NewsFeeds.Feed newsFeeds { get { return clubMgr.community.mainfeed; } }

	// Mthods
	public override void Init()
	{
		base.Init();
	}
	
	public override void Clear()
	{
		base.Clear();
	}

	public void Apply()
	{
		if(label_NewsFeed == null)
			return;

		string strContent = null;
		if(newsFeeds != null)
			strContent = newsFeeds.GetString();
		// This covers both a missing feed and a feed whose text is empty.
		if(string.IsNullOrEmpty(strContent))
			strContent = Manage.Utility.GetString(970132);
		UIUtil.SetLabel(label_NewsFeed, strContent);
	}

    // 사운드
    public void OnOKSound() { AppSound.PlayUISound(UIEffectSound.Ok); }
}
