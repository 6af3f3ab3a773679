/*
 * Fills a club card made of three optional widget groups: basic info, the emblem and the detail
 * text. Apply reads one club record and hands each field to its own setter. SetClubEmblem in turn
 * splits the emblem into icon, frame, rank badge, background colour, skin, crown and win markers.
 * Most setters return quietly when their group or widget is not assigned, so the same class serves
 * cards that show only part of the data. Apply does not call SetRanking, so the ranking label is
 * set separately.
 */
using UnityEngine;

using Unit.UnitSub;

/// <summary>
/// File : ClubBaseUI.cs
/// Desc : Club 공통 UI
/// </summary>

//*-----------------------------------------------------------------------------
namespace Unit
{ 
    public class ClubBaseUI : UIBase
    {
		[SerializeField]
		protected ClubBase clubBaseUI;

		[SerializeField]
		protected ClubEmblem clubEmblemUI;

		[SerializeField]
		protected ClubDetail clubDetailUI;

		/// <summary>
		/// 클럽 정보 UI 셋팅
		/// </summary>
		public void Apply(Club.ClubBase club)
		{
			SetClubName(club.clubName);
			SetClubLevel(club.level);
			SetClubAccEXp(club.clubExp);
			SetClubActionPoint(club.actionPoint);
			SetClubOverall(club.overall);
			SetClubMemCount(club.curMemberCnt);
			// The nation is drawn pixel-perfect here, while the SetClubNation default is false.
			SetClubNation(club.nationNO, true);
			SetClubMaxMemCount(club.maxMemberCnt);

			// The emblem also gets the club level and ranking, because the frame sprite and the
			// rank badge depend on them.
			SetClubEmblem(club.emblem, club.level, club.ranking);

			SetClubDescription(club.description);
			SetClubCreateTime(club.createTime);
		}

		//*---------------------------------------------------------------------
		//*---------------------------------------------------------------------
		#region BASE_UI
		//*---------------------------------------------------------------------
		//*---------------------------------------------------------------------
		public void SetClubName(string name)
		{
			if (null != clubBaseUI && null != clubBaseUI.label_ClubName)
			{
				UIUtil.SetLabel(clubBaseUI.label_ClubName, name);
			}
		}

		/// <summary>
		/// 구단 레벨 
		/// </summary>
		public void SetClubLevel(int level)
		{
			if (null != clubBaseUI && null != clubBaseUI.label_ClubLevel)
			{
				// Level and overall are passed as int to a SetLabel overload; the member counts
				// are converted with ToString first.
				UIUtil.SetLabel(clubBaseUI.label_ClubLevel, level);
			}
		}


		/// <summary>
		/// 활동 포인트
		/// </summary>
		public void SetClubActionPoint(long actionPoint)
		{
			if (null != clubBaseUI && null != clubBaseUI.label_Exp)
			{
				// The action point value goes into label_Exp, formatted by GetMoneyText and
				// followed by P.
				UIUtil.SetLabel(clubBaseUI.label_Exp, string.Format("{0}P", Manage.Utility.GetMoneyText(actionPoint, false)));
			}
		}

		/// <summary>
		/// 누적 경험치
		/// </summary>
		public void SetClubAccEXp(long exp)
		{
			if(null != clubBaseUI && null != clubBaseUI.label_AccExp)
			{ 
				UIUtil.SetLabel(clubBaseUI.label_AccExp, string.Format("{0}P", Manage.Utility.GetMoneyText(exp, false)));
			}
		}

		/// <summary>
		/// 클럽 오버롤
		/// </summary>
		public void SetClubOverall(int overall)
		{
			if(null != clubBaseUI && null != clubBaseUI.label_ClubOverall)
			{
				UIUtil.SetLabel(clubBaseUI.label_ClubOverall, overall);
			}
		}

		public void SetClubMemCount(uint count)
		{
			if(null != clubBaseUI && null != clubBaseUI.label_ClubMemCount)
			{
				UIUtil.SetLabel(clubBaseUI.label_ClubMemCount, count.ToString());
			}
		}

		public void SetClubMaxMemCount(uint count)
		{
			if(null != clubBaseUI && null != clubBaseUI.label_ClubMaxMemCount)
			{
				UIUtil.SetLabel(clubBaseUI.label_ClubMaxMemCount, count.ToString());
			}
		}

		/// <summary>
		/// 클럽 국적
		/// </summary>
		public void SetClubNation(int nationNO, bool bPixelPerfect=false)
		{

			// Nations are only shown when Config.isCYVERA is set; otherwise every club shows the
			// placeholder.
			if (false == Config.isCYVERA)
			{
				nationNO = 0;
			}
			if (null != clubBaseUI.sprite_Nation)
			{
				if (0 == nationNO)
				{
					// Nation 0 shows the "-" sprite and forces its width to 2 instead of loading a
					// nation icon.
					UIUtil.SetSprite(clubBaseUI.sprite_Nation, "-", true);
					clubBaseUI.sprite_Nation.width = 2;
				}
				else
				{
					Manage.Utility.SetNationIcon(clubBaseUI.sprite_Nation, nationNO, true);

					if (bPixelPerfect)
					{
						clubBaseUI.sprite_Nation.MakePixelPerfect();
					}
				}
			}
		}
		
		/// <summary>
		/// IGS 순위표시
		/// </summary>
		public void SetRanking(int ranking)
		{
			if (null != clubBaseUI && null != clubBaseUI.label_Ranking)
			{
				UIUtil.SetLabel(clubBaseUI.label_Ranking, ranking.ToString());
			}
		}
		#endregion
		
		#region EMBLEM
		//*---------------------------------------------------------------------
		//*---------------------------------------------------------------------
		/// <summary> 
		/// Club 엠블렘 셋팅
		/// </summary> 
		//*---------------------------------------------------------------------
		//*---------------------------------------------------------------------
		public void SetClubEmblem(Club.Emblem emblem, int lv=1, int rank=0)
		{
			// A null emblem returns before any widget changes, so the previous emblem stays on
			// screen.
			if (null == emblem)
			{
				return;
			}

			// Owning a stadium (a positive stadiumID) marks the club as a winner. That picks the
			// winner frame sprites and the back sprite, and in SetClubStadiumOwner the crown.
			bool isWinner = emblem.stadiumID > 0 ? true : false;

			SetClubEmblemIcon(emblem.iconID);
			SetClubEmblemShape(isWinner, Club.Utility.MakeEmblemLv(lv, isWinner));
			SetClubEmblemRank(rank);
			SetClubEmblemBGColor(emblem.designColorID);
			SetClubEmblemBGDesign(emblem.designID);
			SetClubEmblemBGSkin(emblem.skinID);
			SetClubStadiumOwner(emblem.stadiumID);
			SetClubOccupyWinCount(emblem.winCount);
		}

		//*---------------------------------------------------------------------
		//*---------------------------------------------------------------------
		public void SetClubEmblemIcon(byte iconID)
		{
			if (null == clubEmblemUI || null == clubEmblemUI.texture_Icon)
			{
				return;
			}

			// An iconID of 0 passes null, which clears the icon texture instead of loading one.
			Texture2D iconTexture = (iconID > 0) ? Club.Utility.GetEmblemIcon(iconID) : null;

			UIUtil.SetTexture(clubEmblemUI.texture_Icon, iconTexture);
		}



		//*---------------------------------------------------------------------
		//*---------------------------------------------------------------------
		public void SetClubEmblemRank(int rank)
		{
			// The top-rank group is shown only when IsEmblemRank accepts the rank. Rank 1 then
			// shows the first-place object, hides the trophy and reads NO.1. Any other rank shows
			// the trophy and its number.
			UIUtil.SetActive(clubEmblemUI.goTopRank, Club.Utility.IsEmblemRank(rank));
			UIUtil.SetColor(clubEmblemUI.sprite_TopRankBG, Club.Utility.MakeEmblemRankColor(rank));
			UIUtil.SetActive(clubEmblemUI.goTop1, (1 == rank ) ? true : false);
			UIUtil.SetActive(clubEmblemUI.goTopTrophy, (1 == rank) ? false : true);
			
			// PO-7287
			if( rank == 1 )
				UIUtil.SetLabel( clubEmblemUI.label_TopRank, "NO.1" );
			else
				UIUtil.SetLabel(clubEmblemUI.label_TopRank, rank.ToString());
		}


		public void SetClubEmblemShape(bool isWinner, string emblemLv)
		{
			// The back sprite shows only for winners. The edge sprite name is the shape's prefix
			// joined to emblemLv by an underscore.
			UIUtil.SetActive(clubEmblemUI.sprite_Back, isWinner);
			if (isWinner)
			{
				UIUtil.SetSprite(clubEmblemUI.sprite_Color, "C_EMBLEM_002");
				UIUtil.SetSprite(clubEmblemUI.sprite_Edge, string.Format("C_EMBLEM_002_{0}", emblemLv));
			}
			else
			{
				UIUtil.SetSprite(clubEmblemUI.sprite_Color, "C_EMBLEM_001");
				UIUtil.SetSprite(clubEmblemUI.sprite_Edge, string.Format("C_EMBLEM_001_{0}", emblemLv));
			}
		}


		//*---------------------------------------------------------------------
		//*---------------------------------------------------------------------
		public void SetClubEmblemBGColor(byte bgColorID)
		{
			if (null == clubEmblemUI || null == clubEmblemUI.sprite_Color)
			{
				return;
			}

			// Colour ID 0 keeps the sprite white; any other ID is looked up.
			Color bgColor = (bgColorID == 0) ? Color.white : Club.Utility.GetEmblemBGColor(bgColorID);
			UIUtil.SetColor(clubEmblemUI.sprite_Color, bgColor);
		}

		
		//*---------------------------------------------------------------------
		//*---------------------------------------------------------------------
		public void SetClubEmblemBGDesign(byte bgDesignID)
		{
		}
		//*---------------------------------------------------------------------
		//*---------------------------------------------------------------------
		public void SetClubEmblemBGSkin(byte skinID)
		{
			if (null == clubEmblemUI || null == clubEmblemUI.texture_BG)
			{
				return;
			}

			// Skin ID 0 clears the background texture.
			Texture2D skinTexture = (skinID > 0) ? Club.Utility.GetEmblemBGSKin(skinID) : null;
			UIUtil.SetTexture(clubEmblemUI.texture_BG, skinTexture);
		}


		//*---------------------------------------------------------------------
		//*---------------------------------------------------------------------
		public void SetClubStadiumOwner(int stadiumID)
		{
			if (null == clubEmblemUI || null == clubEmblemUI.sprite_Crown)
			{
				return;
			}

			UIUtil.SetActive(clubEmblemUI.sprite_Crown, (0 < stadiumID) ? true : false);
		}


		/// <summary> 
		/// 구장 점령 승리 갯수 표시
		/// </summary> 
		public void SetClubOccupyWinCount(int winCount)
		{
			if (null == clubEmblemUI || null == clubEmblemUI.grid_Wins)
			{
				return;
			}

			// The marker count is winCount up to 5, winCount mod 5 from 6 to 9, and 5 from 10 up.
			// So 3 wins light 3 markers, 7 light 2, and 12 light 5.
			int	winIdx = (winCount > 5) ? winCount % 5 : winCount;

			if (winCount >= 10)
			{
				winIdx = 5;
			}

			int childCnt = clubEmblemUI.grid_Wins.transform.childCount;
			// Every child of the grid is visited so markers past the count are hidden. Lit markers
			// switch to the second icon once winCount passes 5.
			for (int i = 0; i < childCnt; ++i)
			{
				Transform childTransform = clubEmblemUI.grid_Wins.transform.GetChild(i);
				if (null != childTransform)
				{
					UIUtil.SetActive(childTransform.gameObject, (i < winIdx) ? true : false);
					if (i < winIdx)
					{
						UISprite sprite_IconWin = childTransform.gameObject.GetComponent<UISprite>();
						UIUtil.SetSprite(sprite_IconWin, (winCount > 5) ? "C_ICON_030" : "C_ICON_028");
					}
				}
			}
			
			// Reposition lays the grid out again after children were shown or hidden, so the
			// visible markers close up.
			clubEmblemUI.grid_Wins.Reposition();
		}
		#endregion

		#region DETAIL
		/// <summary>
		/// 구단 소개 
		/// </summary>
		public void SetClubDescription(string desc)
		{
			if (null != clubDetailUI && null != clubDetailUI.label_ClubDesc)
			{
				UIUtil.SetLabel(clubDetailUI.label_ClubDesc, desc);
			}
		}

		/// <summary>
		/// 구단 결성일
		/// </summary>
		public void SetClubCreateTime(System.DateTime time)
		{
			if (null != clubDetailUI && null != clubDetailUI.label_CreateTime)
			{
				// The date is written as year, month and day separated by ". " without zero
				// padding.
				UIUtil.SetLabel(clubDetailUI.label_CreateTime, string.Format("{0}. {1}. {2}", time.Year,time.Month, time.Day));
			}
		}
		#endregion
    };
};
