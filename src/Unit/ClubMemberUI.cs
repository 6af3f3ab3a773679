/*
 * Fills one club member row from a member record. Apply hands each field to its own setter, and
 * each setter writes one label or sprite of the serialized ClubMember group, skipping widgets that
 * are not assigned. The team symbol setter takes a team number, converts it to a team ID and looks
 * the team up in the team table to pick an atlas and a sprite. SetUserExp and SetUserWeekExp share
 * one label, so whichever runs last decides its text.
 */
using UnityEngine;

using Unit.UnitSub;

/// <summary>
/// File : ClubMemberUI.cs
/// Desc : 구단원 UI
/// </summary>

//*-----------------------------------------------------------------------------
namespace Unit
{
	public class ClubMemberUI : UIBase
	{
		[SerializeField]
		private Unit.UnitSub.ClubMember clubMember;
		
		/// <summary>
		/// 구단원 정보 셋팅
		/// </summary>
		public void Apply(Club.User member)
		{
			// A null member goes to NullSetting and returns, so none of the setters below run.
			if (null == member)
			{
				NullSetting();
				return;
			}

			SetUserName(member.userName);
			SetUserNation(member.nationNO);
			// The member record stores a team number rather than an ID, so the NO variant is used.
			// It converts the number and then draws the Symbol_32 default pixel-perfect.
			SetTeamSymbolFromTeamNO(member.teamNO);
			SetAuthLevel(member.authLevel);
			SetUserWeekExp(member.weekEXP);
			SetOverall(member.overall);
		}

		//*---------------------------------------------------------------------
		//*---------------------------------------------------------------------
		/// <summary> 
		/// 유저명 셋팅
		/// </summary> 
		//*---------------------------------------------------------------------
		//*---------------------------------------------------------------------
		public void SetUserName(string userName)
		{
			if (null != clubMember && null != clubMember.label_UserName)
			{
				UIUtil.SetLabel(clubMember.label_UserName, userName);
			}
		}

		//*---------------------------------------------------------------------
		//*---------------------------------------------------------------------
		/// <summary> 
		/// 유저 국적 셋팅
		/// </summary> 
		//*---------------------------------------------------------------------
		//*---------------------------------------------------------------------
		public void SetUserNation(int nationID, bool bPixelPerfect=true)
		{
			// As with club nations, the nation only shows when Config.isCYVERA is set; otherwise the
			// "-" placeholder at width 2 is shown.
			if(false == Config.isCYVERA)
			{
				nationID = 0;
			}
			if (null != clubMember && null != clubMember.sprite_Nation)
			{

				if (0 == nationID)
				{
					UIUtil.SetSprite(clubMember.sprite_Nation, "-", true);
					clubMember.sprite_Nation.width = 2;
				}
				else
				{
					// Any nonzero ID loads the nation icon. Unlike on the club card, bPixelPerfect
					// defaults to true here, so the icon is resized to its sprite's size.
					Manage.Utility.SetNationIcon(clubMember.sprite_Nation, nationID, true);

					if (bPixelPerfect)
					{
						clubMember.sprite_Nation.MakePixelPerfect();
					}
				}
			}
		}

		//*---------------------------------------------------------------------
		//*---------------------------------------------------------------------
		/// <summary> 
		/// 유저 팀 심볼 셋팅
		/// </summary> 
		//*---------------------------------------------------------------------
		//*---------------------------------------------------------------------
		public void SetTeamSymbolFromTeamID(int teamID, UnitEnum.TeamSymbol symbolType = UnitEnum.TeamSymbol.Symbol_32, bool pixelPerfect = true)
		{
			if (null != clubMember.sprite_TeamSymbol)
			{
				// An ID missing from the team table leaves the symbol sprite unchanged.
				TeamListData teamData = TeamListTBL.GetData(teamID);
				if (null != teamData)
				{
					switch (symbolType)
					{
						case UnitEnum.TeamSymbol.Symbol_32:
							// The atlas is swapped before the sprite name is set, so the name is
							// looked up in the 32 atlas. Symbol_64 does the same with the 64 atlas
							// and the teamLogo_Temp01 name.
							clubMember.sprite_TeamSymbol.atlas = Manage.Utility.GetTeamSymbolAtlas();
							UIUtil.SetSprite(clubMember.sprite_TeamSymbol, teamData.teamSymbol, pixelPerfect);
							break;
						case UnitEnum.TeamSymbol.Symbol_64:
							clubMember.sprite_TeamSymbol.atlas = Manage.Utility.GetTeamSymbolAtlas_64();
							UIUtil.SetSprite(clubMember.sprite_TeamSymbol, teamData.teamLogo_Temp01, pixelPerfect);
							break;
					}
					// MarkAsChanged runs for any team that is found, even for a symbol type with
					// no case, where neither the atlas nor the sprite changed.
					clubMember.sprite_TeamSymbol.MarkAsChanged();
				}
			}
		}

		//*---------------------------------------------------------
		//*---------------------------------------------------------
		public void SetTeamSymbolFromTeamNO(byte teamNO, UnitEnum.TeamSymbol symbolType = UnitEnum.TeamSymbol.Symbol_32, bool pixelPerfect = true)
		{
			// Only the conversion happens here; the lookup and drawing stay in
			// SetTeamSymbolFromTeamID.
			SetTeamSymbolFromTeamID(Manage.Utility.GetTeamIDFromTeamNO(teamNO), symbolType, pixelPerfect);
		}
		//*---------------------------------------------------------------------
		//*---------------------------------------------------------------------
		/// <summary> 
		/// 주간 공헌도 셋팅
		/// </summary> 
		//*---------------------------------------------------------------------
		//*---------------------------------------------------------------------
		public void SetUserWeekExp(long weekExp)
		{
			if (null != clubMember && null != clubMember.label_WeekExp)
			{
				// Weekly contribution is formatted with GetMoneyText and no suffix, unlike the
				// club card's P values.
				UIUtil.SetLabel(clubMember.label_WeekExp, Manage.Utility.GetMoneyText(weekExp, false));
			}
		}

		/// <summary> 유저 주간 공헌도 / 시즌 공헌도 셋팅 </summary>
		public void SetUserExp(long weekExp, long accExp)
		{
			if (null != clubMember && null != clubMember.label_WeekExp)
			{
				// Shows the weekly and accumulated values as "week / acc", both formatted by
				// GetMoneyText, in the same label that SetUserWeekExp uses.
				UIUtil.SetLabel(clubMember.label_WeekExp, string.Format("{0} / {1}", Manage.Utility.GetMoneyText(weekExp, false), Manage.Utility.GetMoneyText(accExp, false)));
			}
		}

		//*---------------------------------------------------------------------
		//*---------------------------------------------------------------------
		/// <summary> 
		/// 권한 레벨 셋팅
		/// </summary> 
		//*---------------------------------------------------------------------
		//*---------------------------------------------------------------------
		public void SetAuthLevel(ClubMemberLevel authLevel)
		{
			if (null != clubMember && null != clubMember.label_AuthName)
			{
				// Name and icon are set independently, so a row that has only one of the two
				// widgets still gets that one.
				UIUtil.SetLabel(clubMember.label_AuthName, Club.Utility.GetAuthName(authLevel));
			}
			if (null != clubMember && null != clubMember.sprite_AuthIcon)
			{
				Club.Utility.SetAuthImage(clubMember.sprite_AuthIcon, authLevel, false);
			}
		}

		//*---------------------------------------------------------------------
		//*---------------------------------------------------------------------
		/// <summary> 
		/// 오버롤
		/// </summary> 
		//*---------------------------------------------------------------------
		//*---------------------------------------------------------------------
		public void SetOverall(int overall)
		{
			if (null != clubMember && null != clubMember.label_Overall)
			{
				UIUtil.SetLabel(clubMember.label_Overall, overall.ToString());
			}
		}

		//*---------------------------------------------------------------------
		//*---------------------------------------------------------------------
		/// <summary> 
		/// 초기화
		/// </summary> 
		//*---------------------------------------------------------------------
		//*---------------------------------------------------------------------
		private void NullSetting()
		{

		}
	}
}
