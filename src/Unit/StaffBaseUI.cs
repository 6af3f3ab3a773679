/*
 * Fills one staff card's widgets from a StaffBase record: name, year, team name, symbol, emblem
 * and colors, grade, position, kind art, photo and experience. Apply drives every section in a
 * fixed order. Each section reads a lookup table or the StaffCard and Manage helpers and writes
 * only into its own serialized widget group. Several setters take their size, card kind or
 * language from values serialized on those groups, not from arguments. The helper classes below
 * hold those widget references, and StaffGrade also remembers whether the grade is drawn as text
 * or as a sprite.
 */
namespace Unit
{
	using UnityEngine;
	using Unit.UnitSub;
	using UnitEnum;

	//####################################################################
	// STAFF BASE UI
	//####################################################################
	public class StaffBaseUI : UIBase
	{
		[SerializeField]	protected PlayerName		names;
		[SerializeField]	protected PlayerYear		years;
		/// <summary>
		/// Besides its widgets, the team group carries the language, name length, symbol size and
		/// emblem variant that Apply passes to the team setters.
		/// </summary>
		[SerializeField]	protected TeamBase			teams;
		[SerializeField]	protected StaffPosition		positions;
		[SerializeField]	protected StaffGrade		grades;
		[SerializeField]	protected StaffKind			kinds;
		[SerializeField]	protected StaffExp			exps;

		//=============================================================
		// PUBLIC
		//=============================================================
		public void Apply(StaffBase stBase)
		{
			// stBase must not be null here, because its fields are read directly before any
			// section's own null check runs.
			SetStaffName(stBase.name);
			SetStaffYear(stBase);
			SetTeamNameFromTeamID(stBase.teamID, teams.enum_Language, teams.enum_TeamName);
			SetTeamSymbolFromTeamID(stBase.teamID, teams.enum_Symbol);
			SetTeamEmblemFromTeamID(stBase.teamID, teams.enum_Emblem);
			// Both team colors are drawn fully opaque on the card; the alpha argument replaces
			// whatever alpha the team color table holds.
			SetTeamColorFromTeamID(stBase.teamID, 1f);
            SetTeamSubColorFromTeamID(stBase.teamID, 1f);
            SetStaffGrade(stBase);
			SetStaffPosition(stBase);
			SetStaffKind(stBase);
			SetStaffExp(stBase);
		}

		//-------------------------------------------------------------
		#region [NAME]
		public void SetStaffName(StaffBase stBase)
		{
			// A null record leaves the name label unchanged instead of clearing it.
			if(null != stBase)
			{
				SetStaffName(stBase.name);
			}
		}

		public void SetStaffName(string stName)
		{
			UIUtil.SetLabel(names.label_Name, stName);
		}

		public void SetStaffNameColor(int colorID)
		{
			// The color ID is resolved through ContentsColorTBL, so callers can pass a table entry
			// instead of a Color.
			SetStaffNameColor(ContentsColorTBL.GetColor(colorID));
		}

		public void SetStaffNameColor(Color color)
		{
			UIUtil.SetColor(names.label_Name, color);
		}

		public void SetStaffNameOption(int optionID)
		{
			UIUtil.SetLabelOption(names.label_Name, optionID);
		}

		public void SetStaffNameOption(LabelOptionData opData)
		{
			UIUtil.SetLabel(names.label_Name, opData);
		}

		#endregion
		
		//-------------------------------------------------------------
		#region [YEAR]
		public void SetStaffYear(StaffBase stBase)
		{
			if(null != stBase)
			{
				// The year text and the year background icon come from different fields: the icon
				// is picked from the staff kind, not the year.
				SetStaffYear(stBase.year);
				SetStaffYearIcon(stBase.kind);
			}
		}

		public void SetStaffYear(int stYear)
		{
			UIUtil.SetLabel(years.label_Year, StaffCard.Utility.GetYear(stYear));
		}

		public void SetStaffYearIcon(int stKind)
		{
			StaffCard.Utility.SetCardIcon(years.sprite_YearBG, StaffCard.Utility.GetYearIcon(stKind));
		}

		#endregion

		//-------------------------------------------------------------
		#region [TEAM]
		/// <summary>
		/// 선수가 소속한 팀이름 설정하기
		/// </summary>
		public void SetTeamNameFromTeamID(int teamID, Language language = Language.English, Length length = Length.Full)
		{
			// Names and colors are looked up by team number, while symbols and emblems are looked
			// up by team ID, so each setter converts to the key its table needs.
			byte teamNO = Manage.Utility.GetTeamNoFromTeamID(teamID);
			SetTeamNameFromTeamNO(teamNO, language, length);
		}

		public void SetTeamNameFromTeamNO(byte teamNO, Language language = Language.English, Length length = Length.Full)
		{
			// Cards without a team name label skip this step.
			if(null != teams.label_TeamName)
			{
				UIUtil.SetLabel(teams.label_TeamName, Manage.Utility.GetTeamName(teamNO, language, length));
			}
		}

		
		//-------------------------------------------------------------
		/// <summary>
		/// 선수가 소속한 팀 심볼 설정하기 By TeamID
		/// </summary>
		public void SetTeamSymbolFromTeamID(int teamID, TeamSymbol symbolType = TeamSymbol.Symbol_32)
		{
			// Nothing changes when the symbol sprite is missing or the team ID has no row in
			// TeamListTBL.
			if(null != teams.sprite_TeamSymbol)
			{
				TeamListData listData = TeamListTBL.GetData(teamID);
				if(null != listData)
				{
					switch(symbolType)
					{
					// The 32 and 64 variants use different atlases and different table columns, so
					// the atlas is swapped before the sprite name is set.
					case TeamSymbol.Symbol_32:
						teams.sprite_TeamSymbol.atlas = Manage.Utility.GetTeamSymbolAtlas();
						UIUtil.SetSprite(teams.sprite_TeamSymbol, listData.teamSymbol);
						break;
					case TeamSymbol.Symbol_64:
						teams.sprite_TeamSymbol.atlas = Manage.Utility.GetTeamSymbolAtlas_64();
						UIUtil.SetSprite(teams.sprite_TeamSymbol, listData.teamLogo_Temp01);
						break;
					// Any other symbol type keeps the current atlas and sets the sprite name to
					// "-".
					default:	UIUtil.SetSprite(teams.sprite_TeamSymbol, "-");															break;
					}
					// Marks the sprite as changed so the new atlas and sprite are redrawn.
					teams.sprite_TeamSymbol.MarkAsChanged();
				}
			}
		}

		public void SetTeamSymbolFromTeamNO(byte teamNO, TeamSymbol symbolType = TeamSymbol.Symbol_32)
		{
			int teamID = Manage.Utility.GetTeamIDFromTeamNO(teamNO);
			SetTeamSymbolFromTeamID(teamID, symbolType);
		}


		//-------------------------------------------------------------
		/// <summary>
		/// 선수가 소속한 팀 상징  By TeamID
		/// </summary>
		public void SetTeamEmblemFromTeamID(int teamID, TeamEmblem emblemType = TeamEmblem.Emblem_Base)
		{
			if(null == teams.texture_TeamEmblem)
			{
				return;
			}

			// The old texture is cleared first, so an unknown team ID leaves the emblem empty
			// instead of showing the previous team's emblem.
			UIUtil.SetTexture(teams.texture_TeamEmblem, null);
			TeamListData listData = TeamListTBL.GetData(teamID);
			if(null != listData)
			{
				string sprayName = null;
				// If emblemType matches no case, sprayName stays null and that null is passed on
				// to GetTeamEmblemTexture.
				switch(emblemType)
				{
				case TeamEmblem.Emblem_Base:			sprayName = listData.teamEmblem;		break;
				case TeamEmblem.Emblem_Primart:			sprayName = listData.teamLogo_Temp02;	break;
				case TeamEmblem.Emblem_Primart_main:	sprayName = listData.teamLogo_Temp03;	break;
				}

				UIUtil.SetTexture(teams.texture_TeamEmblem, Manage.Utility.GetTeamEmblemTexture(sprayName));
			}
		}

		public void SetTeamEmblemFromTeamNO(byte teamNO, TeamEmblem emblemType = TeamEmblem.Emblem_Base)
		{
			int teamID = Manage.Utility.GetTeamIDFromTeamNO(teamNO);
			SetTeamEmblemFromTeamID(teamID, emblemType);
		}


		//-------------------------------------------------------------
		/// <summary>
		/// 선수가 소속한 팀 색상 By TeamID
		/// </summary>
		public void SetTeamColorFromTeamID(int teamID, float alpha = 1.0f)
		{
			byte teamNO = Manage.Utility.GetTeamNoFromTeamID(teamID);
			SetTeamColorFromTeamNO(teamNO, alpha);
		}

		public void SetTeamColorFromTeamNO(byte teamNO, float alpha = 1.0f)
		{
			// Alpha is applied after the lookup; for example, alpha 0.5 draws the team color at
			// half opacity whatever the table stores.
			Color color = Manage.Utility.GetTeamColor(teamNO); color.a = alpha;
			UIUtil.SetColor(teams.widget_TeamColor, color);
		}


		//-------------------------------------------------------------
		/// <summary>
		/// 선수가 소속한 팀 보조색상 By TeamID
		/// </summary>
		public void SetTeamSubColorFromTeamID(int teamID, float alpha = 1.0f)
		{
			byte teamNO = Manage.Utility.GetTeamNoFromTeamID(teamID);
			SetTeamSubColorFromTeamNO(teamNO, alpha);
		}

		public void SetTeamSubColorFromTeamNO(byte teamNO, float alpha = 1.0f)
		{
			Color color = Manage.Utility.GetTeamSubColor(teamNO); color.a = alpha;
			UIUtil.SetColor(teams.widget_TeamSubColor, color);
		}


		//-------------------------------------------------------------
		public void SetActiveEmblem(bool bActive)
		{
			// The emblem sprite belongs to the kind group even though this method sits with the
			// team setters; SetStaffKind also writes to it.
			if(null != kinds)
				UIUtil.SetActive(kinds.sprite_KindEmblem, bActive);
		}

		public UISprite GetSpriteEmblem()
		{
			if(null != kinds)
				return kinds.sprite_KindEmblem;
			return null;
		}

		#endregion

		//-------------------------------------------------------------
		#region [GRADE]
		public void SetStaffGrade(StaffBase stBase)
		{
			// The grade size comes from the serialized grade group, so every card can set its own
			// default.
			SetStaffGrade(stBase, grades.enum_Size);
		}

		public void SetStaffGrade(StaffBase stBase, Size size)
		{
			if(null != stBase)
			{
				// The grade row is read once and shared by the name and sprite setters. The icon
				// and deco setters take the raw grade number.
				StaffDefineGradeData gradeData = StaffDefineGradeTBL.GetData(stBase.grade);
				SetStaffGradeName(gradeData);
				SetStaffGradeIcon(stBase.grade, size);
				SetStaffGradeDeco(stBase.grade, size);
				SetStaffGradeSprite(gradeData);
				// The grade effects choose their prefab from grades.enum_Size, not from the size
				// argument, so passing a different size changes only the icon and deco sprites.
				SetEffectGradeMainIcon(stBase.grade);
				SetEffectGradeDecoIcon(stBase.grade);
			}
		}

		public void SetActiveGrade(bool bActive)
		{
			if(null != grades)
			{
				grades.SetActive(bActive);
			}
		}


		//-------------------------------------------------------------
		private void SettSaffGradeName(int stGrade)
		{
			StaffDefineGradeData gradeData = StaffDefineGradeTBL.GetData(stGrade);
			SetStaffGradeName(gradeData);
		}

		private void SetStaffGradeName(StaffDefineGradeData gradeData)
		{
			if(null != gradeData)
			{
				// The label is shown only when the grade row says the grade is not drawn as a
				// sprite. SetStaffGradeSprite shows the sprite in the opposite case, so exactly
				// one of the two is visible.
				UIUtil.SetActive(grades.label_Grade, !gradeData.isGradeSprite);
				// The choice is remembered so StaffGrade.SetActive can later show the right one of
				// label and sprite.
				grades.isGradeSprite = gradeData.isGradeSprite;
				UIUtil.SetLabel(grades.label_Grade, StaffCard.Utility.GetGrade(gradeData));
			}
		}

		private void SetStaffGradeName(StaffBase stBase)
		{
			if(null != stBase)
			{
				// Goes through SettSaffGradeName, which looks the grade up again from the number.
				SettSaffGradeName(stBase.grade);
			}
		}


		//-------------------------------------------------------------
		private void SetStaffGradeIcon(int stGrade, Size size)
		{
			StaffCard.Utility.SetCardIcon(grades.sprite_GradeIcon, StaffCard.Utility.GetGradeIcon(stGrade, size));
		}
		private void SetStaffGradeDeco(int stGrade, Size size)
		{
			StaffCard.Utility.SetCardIcon(grades.sprite_GradeDeco, StaffCard.Utility.GetGradeDeco(stGrade, size));
		}
		private void SetStaffGradeSprite(StaffDefineGradeData gradeData)
		{
			if(null != gradeData)
			{
				// This is the counterpart of SetStaffGradeName: the sprite is active only when
				// isGradeSprite is true.
				UIUtil.SetActive(grades.sprite_Grade, gradeData.isGradeSprite);
				grades.isGradeSprite = gradeData.isGradeSprite;
				StaffCard.Utility.SetCardIcon(grades.sprite_Grade, StaffCard.Utility.GetGradeSpriteName(gradeData));
			}
		}

		private void SetStaffGradeSprite(int stGrade)
		{
			StaffDefineGradeData gradeData = StaffDefineGradeTBL.GetData(stGrade);
			SetStaffGradeSprite(gradeData);
		}

		private void SetEffectGradeMainIcon(StaffBase stBase)
		{
			if(null != stBase)
			{
				SetEffectGradeMainIcon(stBase.grade);
			}
		}
		private void SetEffectGradeMainIcon(int stGrade)
		{
			if(null != grades.sprite_GradeIcon)
			{
				SetEffectGradeMainIcon(grades.sprite_GradeIcon.gameObject, stGrade);
			}
		}
		private void SetEffectGradeMainIcon(GameObject root, int stGrade)
		{
			if(null != root)
			{
				// Finds or loads an EffectStaffGradeIconUI prefab under the grade icon's
				// GameObject and hands it the grade number. A null result is skipped silently.
				EffectStaffGradeIconUI effect = UIUtil.GetPrefab<EffectStaffGradeIconUI>(root, StaffCard.Utility.GetEffectGradeMainIcon(grades.enum_Size), false);
				if(null != effect)
				{
					effect.Apply(stGrade);
				}
			}
		}

		private void SetEffectGradeDecoIcon(StaffBase stBase)
		{
			if(null != stBase)
			{
				SetEffectGradeDecoIcon(stBase.grade);
			}
		}
		private void SetEffectGradeDecoIcon(int stGrade)
		{
			if(null != grades.sprite_GradeDeco)
			{
				SetEffectGradeDecoIcon(grades.sprite_GradeDeco.gameObject, stGrade);
			}
		}
		private void SetEffectGradeDecoIcon(GameObject root, int stGrade)
		{
			if(null != root)
			{
				// Does the same for the deco sprite, with the prefab name chosen by the serialized
				// grade size.
				EffectStaffGradeDecoUI effect = UIUtil.GetPrefab<EffectStaffGradeDecoUI>(root, StaffCard.Utility.GetEffectGradeDecoIcon(grades.enum_Size), false);
				if(null != effect)
				{
					effect.Apply(stGrade);
				}
			}
		}
		#endregion

		//-------------------------------------------------------------
		#region [POSITION]
		public void SetStaffPosition(StaffBase stBase)
		{
			if(null != stBase)
			{
				// One position row feeds the label, icon and widget color. Only the color setter
				// checks that row for null.
				StaffDefinePositionData posData = StaffDefinePositionTBL.GetData(stBase.position);
				SetStaffPositionName(posData);
				SetStaffPositionIcon(posData);
				SetStaffPositionWidgetColor(posData);
			}
		}

		private void SetStaffPositionName(StaffBase stBase)
		{
			if(null != stBase)
			{
				UIUtil.SetLabel(positions.label_Position, StaffCard.Utility.GetPosition(stBase));
			}
		}
		private void SetStaffPositionName(StaffDefinePositionData posData)
		{
			UIUtil.SetLabel(positions.label_Position, StaffCard.Utility.GetPosition(posData));
		}

		private void SetStaffPositionIcon(StaffBase stBase)
		{
			if(null != stBase)
			{
				UIUtil.SetSprite(positions.sprite_PositionIcon, StaffCard.Utility.GetPositionIcon(stBase));
			}
		}
		private void SetStaffPositionIcon(StaffDefinePositionData posData)
		{
			StaffCard.Utility.SetCardIcon(positions.sprite_PositionIcon, StaffCard.Utility.GetPositionIcon(posData));
		}

		private void SetStaffPositionWidgetColor(StaffBase stBase)
		{
			if(null != stBase)
			{
				UIUtil.SetColor(positions.widget_Color, StaffCard.Utility.GetPositionWidgetColor(stBase));
			}
		}
		private void SetStaffPositionWidgetColor(StaffDefinePositionData posData)
		{
			if(null != posData)
			{
				UIUtil.SetColor(positions.widget_Color, StaffCard.Utility.GetPositionWidgetColor(posData));
			}
		}
		#endregion
		
		//-------------------------------------------------------------
		#region [KIND]
		public void SetStaffKind(StaffBase stBase)
		{
			// The card kind defaults to the serialized value, so front, back and small cards can
			// share this code.
			SetStaffKind(stBase, kinds.enum_CardKind);
		}

		public void SetStaffKind(StaffBase stBase, CardKind type)
		{
			// stBase is read directly here, so a null record is not allowed on this path.
			SetSaffKindName(stBase.kind);
			SetStaffPhoto(stBase);
			SetStaffKindMainIMG(stBase.kind, type);
			SetStaffKindCoverIMG(stBase.kind, type);
			SetStaffKindTopBarIMG(stBase.kind, type);
			// The emblem sprite is chosen from stBase.emblem, not from the kind.
			SetStaffKindEmbelmIMG(stBase.emblem);
		}


		//-------------------------------------------------------------
		private void SetSaffKindName(int stKind)
		{
			UIUtil.SetLabel(kinds.label_Kind, StaffCard.Utility.GetKind(stKind));
		}
		private void SetStaffKindName(StaffBase stBase)
		{
			UIUtil.SetLabel(kinds.label_Kind, StaffCard.Utility.GetKind(stBase));
		}


		//-------------------------------------------------------------
		private void SetStaffKindMainIMG(int stKind, CardKind type)
		{
			// Front and small cards use the normal background setter and back cards use the
			// back-card setter. Any other kind leaves the main background unchanged, but the
			// effect below is still applied.
			switch(type)
			{
			case CardKind.FrontCard:
			case CardKind.SmallCard:	StaffCard.Utility.SetCardBG(kinds.sprite_KindMainBG, StaffCard.Utility.GetKindMainIMG(stKind, type));		break;
			case CardKind.BackCard:		StaffCard.Utility.SetCardBackBG(kinds.sprite_KindMainBG, StaffCard.Utility.GetKindMainIMG(stKind, type));	break;
			}
			SetEffectStaffKindBG(stKind);
		}

		private void SetStaffKindCoverIMG(int stKind, CardKind type)
		{
			StaffCard.Utility.SetCardBG(kinds.sprite_KindCover, StaffCard.Utility.GetKindCoverIMG(stKind, type));
		}

		private void SetStaffKindTopBarIMG(int stKind, CardKind type)
		{
			StaffCard.Utility.SetCardIcon(kinds.sprite_KindBar, StaffCard.Utility.GetKindTopBarIMG(stKind, type));
		}

		private void SetStaffKindEmbelmIMG(int emblem)
		{
			StaffCard.Utility.SetCardIcon(kinds.sprite_KindEmblem, StaffCard.Utility.GetKindEmblemIMG(emblem));
		}

		public void SetActiveMainIMG(bool bActive)
		{
			if(null != kinds)
			{
				UIUtil.SetActive(kinds.sprite_KindMainBG, bActive);
				UIUtil.SetActive(kinds.sprite_KindBar, bActive);
			}
		}

		private void SetEffectStaffKindBG(StaffBase stBase)
		{
			if(null != stBase)
			{
				SetEffectStaffKindBG(stBase.kind);
			}
		}
		private void SetEffectStaffKindBG(int stKind)
		{
			if(null != kinds.sprite_KindMainBG)
			{
				SetEffectStaffKindBG(kinds.sprite_KindMainBG.gameObject, stKind);
			}
		}
		private void SetEffectStaffKindBG(GameObject root, int stKind)
		{
			// The background effect is skipped when the serialized card kind is BackCard. This
			// check reads kinds.enum_CardKind, not the type passed to SetStaffKind.
			if(null != root && kinds.enum_CardKind != CardKind.BackCard)
			{
				EffectStaffKindCardBGUI effect = UIUtil.GetPrefab<EffectStaffKindCardBGUI>(root, StaffCard.Utility.GetEffectKindBG(kinds.enum_CardKind), false);
				if(null != effect)
				{
					effect.Apply(stKind);
				}
			}
		}

		public void SetStaffPhoto(StaffBase stBase)
		{
			StaffCard.Utility.SetStaffPhoto(kinds.texture_Photo, stBase);
		}
		public void SetStaffPhoto(int staffID)
		{
			// Builds a StaffBase card from the ID only to fetch the photo. None of the other
			// widgets change.
			StaffBase stBase = StaffBase.BuildCard(staffID);
			SetStaffPhoto(stBase);
		}
		#endregion

		//-------------------------------------------------------------
		#region [EXP]
		public void SetStaffExp(StaffBase stBase)
		{
			bool bEnable = null != stBase ? true : false;
			// The label keeps its previous text when the record is null or the card has no
			// percentage label.
			if(bEnable && null != exps.label_ExpPercent)
			{
				if(stBase.isMaxExp)
				{
					// A maxed staff shows "Max" in color table entry 27 instead of a percentage.
					UIUtil.SetLabel(exps.label_ExpPercent, "Max");
					UIUtil.SetColor(exps.label_ExpPercent, ContentsColorTBL.GetColor(27));
				}
				else
				{
					// "0.##" keeps at most two decimals and drops trailing zeros, so 45.678 shows
					// "45.68%" and 50 shows "50%", in color table entry 7.
					UIUtil.SetLabel(exps.label_ExpPercent, string.Format("{0:0.##}%", stBase.expPercent));
					UIUtil.SetColor(exps.label_ExpPercent, ContentsColorTBL.GetColor(7));
				}
			}
		}
		#endregion
	}
}


namespace Unit.UnitSub
{
	using UnitEnum;

	//=====================================================================
	[System.Serializable]
	public class StaffPosition
	{
		public Language	enum_Language;
		public UILabel	label_Position			= null;
		public UISprite	sprite_PositionIcon		= null;
		public UIWidget	widget_Color			= null;
		public UIWidget widget_SubColor			= null;
	}

	//=====================================================================
	[System.Serializable]
	public class StaffKind
	{
		public CardKind	enum_CardKind;
		public UILabel	label_Kind				= null;
		public UITexture texture_Photo			= null;
		public UISprite	sprite_KindMainBG		= null;
		public UISprite	sprite_KindCover		= null;
		public UISprite	sprite_KindBar			= null;
		public UISprite sprite_KindEmblem		= null;
	}

	//=====================================================================
	[System.Serializable]
	public class StaffGrade
	{
		public Size		enum_Size;
		public UILabel	label_Grade			= null;
		public UISprite	sprite_Grade		= null;
		public UISprite	sprite_GradeIcon	= null;
		public UISprite	sprite_GradeDeco	= null;
		/// <summary>
		/// Not serialized. It stays null until a grade row has been applied, which SetActive treats
		/// as "show both label and sprite".
		/// </summary>
		[System.NonSerialized]
		internal bool?	isGradeSprite		= null;

		/// <summary>
		/// Toggles the four grade widgets together. When showing, only the text label or the sprite
		/// version is shown, following the isGradeSprite choice made in SetStaffGradeName and
		/// SetStaffGradeSprite.
		/// </summary>
		public void SetActive(bool bActive)
		{
			// The nullable compare has three cases: true shows only the sprite, false shows only
			// the label, and null (no grade applied yet) shows both when bActive is set.
			UIUtil.SetActive(label_Grade, bActive && true != isGradeSprite);
			UIUtil.SetActive(sprite_Grade, bActive && false != isGradeSprite);
			UIUtil.SetActive(sprite_GradeIcon, bActive);
			UIUtil.SetActive(sprite_GradeDeco, bActive);
		}
	}

	//=====================================================================
	[System.Serializable]
	public class StaffExp
	{
		public UILabel	label_ExpPercent		= null;
		public UILabel	label_CurrExp			= null;
		public UILabel	label_MaxExp			= null;
	}
}
