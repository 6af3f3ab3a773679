/*
 * Shows the match result badges. From the two scores it lights exactly one of win, lose or draw
 * for the away side, one for the home side and one for the user, whose side is chosen by
 * isUserAway. The win effect object is shown only when the user's side scored more. The three
 * SetUser methods each toggle one user badge and leave the other two as they were, so a caller
 * using them sets the other two itself.
 */
using UnityEngine;

/// <summary>
/// File : ResultUI.cs
/// Desc : 경기 승패표시 UI
/// </summary>
//*-----------------------------------------------------------------------------
namespace GameUI
{
    public class ResultUI : UIBase
    {
		[SerializeField]
		private UISprite sprite_AwayWin;
		[SerializeField]
		private UISprite sprite_AwayLose;
		[SerializeField]
		private UISprite sprite_AwayDraw;
		[SerializeField]
		private UISprite sprite_HomeWin;
		[SerializeField]
		private UISprite sprite_HomeLose;
		[SerializeField]
		private UISprite sprite_HomeDraw;

		[SerializeField]
		private UISprite sprite_UserWin;
		[SerializeField]
		private UISprite sprite_UserLose;
		[SerializeField]
		private UISprite sprite_UserDraw;

		[SerializeField]
		private GameObject go_WinEffect;

		//*---------------------------------------------------------------------
		//*---------------------------------------------------------------------
		public void Apply(int awayScore, int homeScore, bool isUserAway)
		{
			// The three comparisons are exclusive and cover every pair of integers, so exactly one
			// away badge is on. With away 3 and home 1, that badge is AwayWin.
			UIUtil.SetActive(sprite_AwayWin, awayScore > homeScore);
			UIUtil.SetActive(sprite_AwayLose, awayScore < homeScore);
			UIUtil.SetActive(sprite_AwayDraw, awayScore == homeScore);

			UIUtil.SetActive(sprite_HomeWin, homeScore > awayScore);
			UIUtil.SetActive(sprite_HomeLose, homeScore < awayScore);
			UIUtil.SetActive(sprite_HomeDraw, homeScore == awayScore);

			// The user badges mirror whichever side the user played. With away 3, home 1 and
			// isUserAway false, UserLose is shown and the win effect is hidden.
			if (isUserAway)
			{
				UIUtil.SetActive(go_WinEffect, awayScore > homeScore);
				UIUtil.SetActive(sprite_UserWin, awayScore > homeScore);
				UIUtil.SetActive(sprite_UserLose, awayScore < homeScore);
				UIUtil.SetActive(sprite_UserDraw, awayScore == homeScore);
			}
			else
			{
				UIUtil.SetActive(go_WinEffect, homeScore > awayScore);
				UIUtil.SetActive(sprite_UserWin, homeScore > awayScore);
				UIUtil.SetActive(sprite_UserLose, homeScore < awayScore);
				UIUtil.SetActive(sprite_UserDraw, homeScore == awayScore);
			}
		}

		//*---------------------------------------------------------------------
		//*---------------------------------------------------------------------
		public void SetUserWin(bool bWin)
		{
			UIUtil.SetActive(sprite_UserWin, bWin);
		}

		//*---------------------------------------------------------------------
		//*---------------------------------------------------------------------
		public void SetUserLose(bool bLose)
		{
			UIUtil.SetActive(sprite_UserLose, bLose);
		}

		//*---------------------------------------------------------------------
		//*---------------------------------------------------------------------
		public void SetUserDraw(bool bDraw)
		{
			UIUtil.SetActive(sprite_UserDraw, bDraw);
		}
	}
};
