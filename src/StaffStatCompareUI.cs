/*
 * Shows two staff members side by side, one stat per row. Each serialized StatCompareUI row reads
 * one stat from a dest and a src staff, prints both values, and tints each background by whether
 * that side is higher, lower or equal. The outer Apply overloads choose which stats go into which
 * rows, either by a pitcher/batter flag or by the dest staff's position, and fill the rows in a
 * fixed order from index 0. Apply_StatTypeChangeUI separately toggles the arrow indicators for
 * Manager and Head slots, and the StaffRosterSetInfo overload runs both.
 */
using UnityEngine;
using System;

public class StaffStatCompareUI : UIBase 
{	
	/// <summary>
	/// One comparison row holds the dest value, the src value, the stat name, and a background tint
	/// per side that shows how that side ranks against the other.
	/// </summary>
	[System.Serializable]
	public class StatCompareUI
	{
		public PlayerAddStat	statType;
		
		public UILabel			label_DestStat;
		public UISprite			sprite_DestBG;
		
		public UILabel			label_SrcStat;
		public UISprite			sprite_SrcBG;

		public UILabel			label_StatName;
		
		/// <summary>
		/// A null staff becomes -1, which the helpers treat as no value: its label shows "-" and
		/// both backgrounds use the none color. For Head staff the value is enchantDeck.value
		/// whatever statType is, so every row shows the same number.
		/// </summary>
		public void Apply(StaffBase dest, StaffBase src, ColorUI colors)
		{
			ResetUI();

			int destStat = 0;
			int srcStat = 0;

			if(dest != null)
			{
				if(dest.enum_position == StaffPosition.Head)
				{
					destStat = dest.enchantDeck.value;
				}
				else
				{
					destStat = dest.stat[statType];
				}
			}
			else
			{
				destStat = -1;
			}

			if(src != null)
			{
				if(src.enum_position == StaffPosition.Head)
				{
					srcStat = src.enchantDeck.value;
				}
				else
				{
					srcStat = src.stat[statType];
				}
			}
			else
			{
				srcStat = -1;
			}

			UIUtil.SetLabel(label_DestStat, GetStatLabel(destStat), GetColorStatLabel(destStat));
			UIUtil.SetLabel(label_SrcStat, GetStatLabel(srcStat), GetColorStatLabel(srcStat));

			// Both contact sides share the single B_Contact name. Only the label is merged; the
			// value still comes from the row's own statType.
			if(statType == PlayerAddStat.B_LContact	|| statType == PlayerAddStat.B_RContact) // 컨택 타입은 조정하여 사용.
				UIUtil.SetLabel(label_StatName, Manage.Utility.GetAddStatName(AddStatType.B_Contact));
			else 
				UIUtil.SetLabel(label_StatName, Manage.Utility.GetAddStatName(statType));

			// Each background compares its own side against the other, so the two calls pass the
			// values in swapped order. For example, dest 70 against src 65 gives dest color_High
			// and src color_Low, and equal values give color_Same on both.
			UIUtil.SetColor(sprite_DestBG, GetColorStatBG(destStat, srcStat, colors));
			UIUtil.SetColor(sprite_SrcBG, GetColorStatBG(srcStat, destStat, colors));
		}

		public void Apply(PlayerAddStat stat, StaffBase dest, StaffBase src, ColorUI colors)
		{
			this.statType = stat;
			Apply(dest, src, colors);
		}

		private string GetStatLabel(int myStat)
		{
			if(myStat < 0)
			{
				return "-";
			}
			return myStat.ToString();
		}

		private UIColor GetColorStatLabel(int myStat)
		{
			if(myStat < 0)
			{
				return CustomColor.Color_09;
			}
			return CustomColor.Color_07;
		}

		/// <summary>
		/// Without a ColorUI, the colors come from fixed ContentsColorTBL entries instead. The none
		/// case and the same case use the same table entry.
		/// </summary>
		private UIColor GetColorStatBG(int myStat, int compareStat, ColorUI colors)
		{
			// 둘 중 하나가 -라면 회색으로 표시.
			if(myStat < 0 || compareStat < 0)
			{
				return (colors != null) ? colors.color_None : ContentsColorTBL.GetColor(8);
			}

			if(myStat < compareStat)
			{
				return (colors != null) ? colors.color_Low : ContentsColorTBL.GetColor(14);
			}
			else if(myStat > compareStat)
			{
				return (colors != null) ? colors.color_High : ContentsColorTBL.GetColor(19);
			}
			else
			{
				return (colors != null) ? colors.color_Same : ContentsColorTBL.GetColor(8);
			}
		}

		private void ResetUI()
		{
			UIUtil.SetLabel(label_DestStat, "-", CustomColor.Color_09);
			UIUtil.SetLabel(label_SrcStat, "-", CustomColor.Color_09);
			UIUtil.SetColor(sprite_DestBG, CustomColor.Color_08);
			UIUtil.SetColor(sprite_SrcBG, CustomColor.Color_08);
		}
	}

	/// <summary>
	/// These are the inspector-set tints for the comparison backgrounds, and all four are white
	/// until set.
	/// </summary>
	[System.Serializable]
	public class ColorUI
	{
		public Color color_High = new Color(1f,1f,1f);
		public Color color_Low = new Color(1f,1f,1f);
		public Color color_Same = new Color(1f,1f,1f);
		public Color color_None = new Color(1f,1f,1f);
	}

	/// <summary>
	/// Rows are filled from index 0 in a fixed stat order. The Apply overloads need at least six
	/// entries, or twelve when a Manager or Head is compared by position.
	/// </summary>
	[SerializeField] StatCompareUI[] uiStatCompare;

	[SerializeField] GameObject	uiArrowGroup;
	[SerializeField] UISprite	sprite_LeftArrow;
	[SerializeField] UISprite	sprite_RightArrow;

	[SerializeField] ColorUI	uiColor;

	#region Apply =========================================================
	/// <summary>
	/// Expects the destStaff and srcStaff wrappers to be non-null. The slot type drives the arrow
	/// display, and bPitcher picks which six stats are compared.
	/// </summary>
	public void Apply(StaffRosterSetInfo setInfo, bool bPitcher)
	{
		Apply_StatTypeChangeUI(setInfo.selectSlotType, bPitcher);
		Apply(setInfo.destStaff.staff, setInfo.srcStaff.staff, bPitcher);
	}

	/// <summary>
	/// The staff position is ignored here: bPitcher alone selects the batter or pitcher stat set.
	/// Rows past the sixth keep whatever they showed before.
	/// </summary>
	public void Apply(StaffBase dest, StaffBase src, bool bPitcher)
	{
		if(uiStatCompare != null)
		{
			int index = 0;

			// 투수와 타자 스텟 비교 시 다른 스텟들만 보여진다.
			if(!bPitcher)
			{
				uiStatCompare[index++].Apply(PlayerAddStat.B_LContact, dest, src, uiColor);
				uiStatCompare[index++].Apply(PlayerAddStat.B_Power, dest, src, uiColor);
				uiStatCompare[index++].Apply(PlayerAddStat.B_Eye, dest, src, uiColor);
				uiStatCompare[index++].Apply(PlayerAddStat.B_Speed, dest, src, uiColor);
				uiStatCompare[index++].Apply(PlayerAddStat.B_Defense, dest, src, uiColor);
				uiStatCompare[index++].Apply(PlayerAddStat.B_Throw, dest, src, uiColor);
			}
			else
			{
				uiStatCompare[index++].Apply(PlayerAddStat.P_Control, dest, src, uiColor);
				uiStatCompare[index++].Apply(PlayerAddStat.P_Movement, dest, src, uiColor);
				uiStatCompare[index++].Apply(PlayerAddStat.P_Power, dest, src, uiColor);
				uiStatCompare[index++].Apply(PlayerAddStat.P_Speed, dest, src, uiColor);
				uiStatCompare[index++].Apply(PlayerAddStat.P_Spirits, dest, src, uiColor);
				uiStatCompare[index++].Apply(PlayerAddStat.P_Recovery, dest, src, uiColor);
			}
		}
	}

	/// <summary>
	/// The stat set follows dest's position. Manager and Head fill twelve rows, batter stats first
	/// and then pitcher stats, and any position not listed leaves every row untouched.
	/// </summary>
	public void Apply(StaffBase dest, StaffBase src)
	{
		if(uiStatCompare != null)
		{
			int index = 0;

			switch(dest.enum_position)
			{
			case StaffPosition.Pitcher:
				{
					uiStatCompare[index++].Apply(PlayerAddStat.P_Control, dest, src, uiColor);
					uiStatCompare[index++].Apply(PlayerAddStat.P_Movement, dest, src, uiColor);
					uiStatCompare[index++].Apply(PlayerAddStat.P_Power, dest, src, uiColor);
					uiStatCompare[index++].Apply(PlayerAddStat.P_Speed, dest, src, uiColor);
					uiStatCompare[index++].Apply(PlayerAddStat.P_Spirits, dest, src, uiColor);
					uiStatCompare[index++].Apply(PlayerAddStat.P_Recovery, dest, src, uiColor);
				}
				break;
			
			case StaffPosition.Batter:
				{
					uiStatCompare[index++].Apply(PlayerAddStat.B_LContact, dest, src, uiColor);
					uiStatCompare[index++].Apply(PlayerAddStat.B_Power, dest, src, uiColor);
					uiStatCompare[index++].Apply(PlayerAddStat.B_Eye, dest, src, uiColor);
					uiStatCompare[index++].Apply(PlayerAddStat.B_Speed, dest, src, uiColor);
					uiStatCompare[index++].Apply(PlayerAddStat.B_Defense, dest, src, uiColor);
					uiStatCompare[index++].Apply(PlayerAddStat.B_Throw, dest, src, uiColor);
				}
				break;
			
			case StaffPosition.Manager:
			case StaffPosition.Head:
				{
					uiStatCompare[index++].Apply(PlayerAddStat.B_LContact, dest, src, uiColor);
					uiStatCompare[index++].Apply(PlayerAddStat.B_Power, dest, src, uiColor);
					uiStatCompare[index++].Apply(PlayerAddStat.B_Eye, dest, src, uiColor);
					uiStatCompare[index++].Apply(PlayerAddStat.B_Speed, dest, src, uiColor);
					uiStatCompare[index++].Apply(PlayerAddStat.B_Defense, dest, src, uiColor);
					uiStatCompare[index++].Apply(PlayerAddStat.B_Throw, dest, src, uiColor);
					uiStatCompare[index++].Apply(PlayerAddStat.P_Control, dest, src, uiColor);
					uiStatCompare[index++].Apply(PlayerAddStat.P_Movement, dest, src, uiColor);
					uiStatCompare[index++].Apply(PlayerAddStat.P_Power, dest, src, uiColor);
					uiStatCompare[index++].Apply(PlayerAddStat.P_Speed, dest, src, uiColor);
					uiStatCompare[index++].Apply(PlayerAddStat.P_Spirits, dest, src, uiColor);
					uiStatCompare[index++].Apply(PlayerAddStat.P_Recovery, dest, src, uiColor);
				}
				break;
			}
		}
	}

	/// <summary>
	/// The arrow group is shown only for Manager and Head slots. There, bPitcher shows the left
	/// arrow and hides the right one, and the reverse happens otherwise; positions not named in the
	/// switch leave the arrows as they were.
	/// </summary>
	public void Apply_StatTypeChangeUI(StaffPosition position, bool bPitcher)
	{
		switch(position)
		{
		case StaffPosition.None:
		case StaffPosition.Pitcher:
		case StaffPosition.Batter:
			
			UIUtil.SetActive(uiArrowGroup, false);
			break;
		
		case StaffPosition.Manager:
		case StaffPosition.Head:
			
			UIUtil.SetActive(uiArrowGroup, true);
			if(bPitcher) 
			{
				UIUtil.SetActive(sprite_LeftArrow, true);
				UIUtil.SetActive(sprite_RightArrow, false);
			}
			else
			{
				UIUtil.SetActive(sprite_LeftArrow, false);
				UIUtil.SetActive(sprite_RightArrow, true);
			}
			break;
		}
	}
	#endregion // Apply	

	
}
