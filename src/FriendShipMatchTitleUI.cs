/*
 * Init builds one MatchTopTitleUI under goRoot_title. Apply then sets its titles for the given
 * page, and does nothing if Init has not made the title or no VersusManager is given.
 */
using UnityEngine;

/// <summary>
/// Title of the friendship match result pages: the match result, or the growth page title.
/// </summary>
public class FriendShipMatchTitleUI : UIBase
{
	[SerializeField] GameObject goRoot_title;
	[SerializeField] GameObject goPrefab_title;

	public MatchTopTitleUI uiTitle { get; set; }

	public override void Init()
	{
		base.Init();
		uiTitle = UIBase.MakeUI<MatchTopTitleUI>(goRoot_title, new UIResc("Match/MatchTopTitleUI", goPrefab_title != null), true);
	}

	public void Apply(VersusManager versusMgr, FriendShipMatchResultSceneUI.UI page)
	{
		if (null == uiTitle || versusMgr == null) return;
		VersusInfo info = versusMgr.vsCurrent;
		if (page == FriendShipMatchResultSceneUI.UI.ResultGrow)
		{
			uiTitle.ApplyMainTitle(Manage.Utility.GetString(910924), null);
			// A playRoster of 1 picks string 910926; any other value, or no vsCurrent, picks
			// 910927.
			uiTitle.ApplySubTitle(Manage.Utility.GetString(info != null && info.playRoster == 1 ? 910926 : 910927), null);
			return;
		}
		uiTitle.ApplyMainTitle(Manage.Utility.GetString(961000), CustomColor.Color_20);
		// Clears any subtitle left by an earlier grow page.
		uiTitle.ApplySubTitle(null, null);
	}
}
