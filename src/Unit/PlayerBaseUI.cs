/*
 * Fills a player card's widgets from a PlayerBase record. The serialized fields are groups of
 * widget references, and some groups carry enum settings that pick an icon size, language or asset
 * variant. FindUIs can look up part of these references by child name; Apply then calls each
 * setter in turn with those settings. Many setters skip a widget that is not assigned, so a card
 * prefab can leave parts out. The card-kind and emblem setters are chained overloads that go from
 * PlayerBase to a kind number to a table row, and the row overload does the actual work.
 */
using UnityEngine;
using Card;
using Unit.UnitSub;

namespace Unit
{
    public class PlayerBaseUI : UIBase
    {
        [SerializeField] protected PlayerName names;
        [SerializeField] protected PlayerYear year;
        [SerializeField] protected TeamBase team;
        [SerializeField] protected UnitSub.PlayerPosition position;
        [SerializeField] protected PlayerEnchant enchant;
        [SerializeField] protected PlayerCard cardData;
        [SerializeField] protected PlayerMonthly monthly;
        [SerializeField] protected OverallUI overall = null;
        [SerializeField] protected PlayerLiveOverall liveOverall;
        [SerializeField] protected PlayerCardKind cardKind;

		#region Public

        /// <summary>
        /// Looks up children of this transform by exact name and overwrites only the name, year,
        /// team and position references. The enchant, card, monthly, live-overall and kind widgets
        /// are not searched and must come from the inspector.
        /// </summary>
        public void FindUIs() {
            names.label_Name			= GameObjectUtil.FindChildComponentByName<UILabel>(transform, "Label_Name");
            year.label_Year				= GameObjectUtil.FindChildComponentByName<UILabel>(transform, "Label_Year");
            year.sprite_YearBG			= GameObjectUtil.FindChildComponentByName<UISprite>(transform, "Sprite_YearBG");
            team.label_TeamName			= GameObjectUtil.FindChildComponentByName<UILabel>(transform, "Label_TeamName");
            team.sprite_TeamSymbol		= GameObjectUtil.FindChildComponentByName<UISprite>(transform, "Sprite_TeamSymbol");
            team.texture_TeamEmblem		= GameObjectUtil.FindChildComponentByName<UITexture>(transform, "Sprite_TeamEmblem");
            position.label_Position		= GameObjectUtil.FindChildComponentByName<UILabel>(transform, "Label_Position");
            position.label_SlotIndex	= GameObjectUtil.FindChildComponentByName<UILabel>(transform, "Label_SlotIndex");
        }

        public void Apply(PlayerBase playerBase) {
            SetPlayerName(playerBase.name);
            SetPlayerYear(playerBase, year.enum_YearSize);
            SetTeamNameFromTeamID(playerBase.teamID, team.enum_Language, team.enum_TeamName);
            SetTeamSymbolFromTeamID(playerBase.teamID, team.enum_Symbol);
            SetTeamEmblemFromTeamID(playerBase.teamID, team.enum_Emblem);
            SetTeamColorFromTeamID(playerBase.teamID);
            SetTeamSubColorFromTeamID(playerBase.teamID);
            SetPlayerEnchantEx(playerBase, enchant.enum_EnchantKind);
            SetPlayerSlotIndex(playerBase.batterIndex, playerBase.isPitcher);
            SetPlayerOverall(playerBase);
            SetPlayerPicture(cardData.enum_PictureSize, playerBase.playerID);
            SetPlayerCondition(playerBase.condition);
            SetPlayerHands(playerBase);
            SetAuctionPrice(playerBase.price);
            SetPlayerLevel(playerBase);

			SetPlayerSpecialMotion(playerBase);
			SetPlayerRental(playerBase);

            SetLiveOverall(playerBase);
            SetPlayerCardKind(playerBase);
            SetPlayerMonthly(playerBase, (UnitEnum.Size.Small == monthly.enum_MonthlySize)?true:false);
			// With LineupPos the label shows the lineup position, and otherwise the main position.
			// The English setting selects the English name through the bool overload, and every
			// other language selects GetPositionName.
			SetPlayerPosition((UnitEnum.PositionType.LineupPos == position.enum_PosType)? playerBase.position : playerBase.mainPosition, (UnitEnum.Language.English == position.enum_Language)? true : false);
        }

		#region User Settings.

        public void SetPlayerName(string playerName) {
            UIUtil.SetLabel(names.label_Name, playerName);
        }

        /// <summary>
        /// The color ID is resolved through ContentsColorTBL and then passed to the Color overload.
        /// </summary>
        public void SetPlayerNameColor(int colorID) {
            SetPlayerNameColor(ContentsColorTBL.GetColor(colorID));
        }

        public void SetPlayerNameColor(Color color) {
            UIUtil.SetColor(names.label_Name, color);
        }

		/// <summary>
		/// Writes straight to names.label_Name with no null check, so that label must be assigned.
		/// Each color ID is resolved through ContentsColorTBL, and effectOption is cast to
		/// UILabel.Effect.
		/// </summary>
		public void SetNameOption(LabelOptionInfo labelOption) {
			names.label_Name.color						= ContentsColorTBL.GetColor(labelOption.nameColorID);
			names.label_Name.effectStyle				= (UILabel.Effect)labelOption.effectOption;
			names.label_Name.effectColor				= ContentsColorTBL.GetColor(labelOption.effColorID);
			names.label_Name.applyGradient				= labelOption.isGradation;
			names.label_Name.gradientTop				= ContentsColorTBL.GetColor(labelOption.topGradationColorID);
			names.label_Name.gradientBottom				= ContentsColorTBL.GetColor(labelOption.botGradationColorID);
		}

        /// <summary>
        /// The label text and the background icon are both derived from player.playerData. sizeType
        /// picks the icon variant, and makePixelPerfect is passed on to SetCardIcon.
        /// </summary>
        public void SetPlayerYear(PlayerBase player, UnitEnum.Size sizeType = UnitEnum.Size.Small, bool makePixelPerfect = true) {
            UIUtil.SetLabel(year.label_Year, Card.Utility.GetYearText(player.playerData));
            Card.Utility.SetCardIcon(year.sprite_YearBG, Card.Utility.GetYearIcon(player.playerData, sizeType), makePixelPerfect);
        }

        /// <summary>
        /// Converts the team ID to a byte team number and delegates. The name label is optional.
        /// </summary>
        public void SetTeamNameFromTeamID(int teamID, UnitEnum.Language language = UnitEnum.Language.English, UnitEnum.Length length = UnitEnum.Length.Full) {
            byte teamNo = Manage.Utility.GetTeamNoFromTeamID(teamID);
            SetTeamNameFromTeamNO(teamNo, language, length);
        }

        public void SetTeamNameFromTeamNO(byte teamNO, UnitEnum.Language language = UnitEnum.Language.English, UnitEnum.Length length = UnitEnum.Length.Full) {
            if(null != team.label_TeamName) {
                UIUtil.SetLabel(team.label_TeamName, Manage.Utility.GetTeamName(teamNO, language, length));
			}
        }

		/// <summary>
		/// Does nothing when the sprite is unassigned or TeamListTBL has no row for the ID, so the
		/// previous symbol stays. Symbol_32 and Symbol_64 each switch the sprite to their own atlas
		/// before setting the name. Any other type sets "-" on the current atlas. MarkAsChanged
		/// then asks NGUI to rebuild the widget.
		/// </summary>
		public void SetTeamSymbolFromTeamID(int teamID, UnitEnum.TeamSymbol symbolType = UnitEnum.TeamSymbol.Symbol_32) {
			if(team.sprite_TeamSymbol != null) {
                TeamListData data = TeamListTBL.GetData(teamID);
                if(data != null) {
                    switch(symbolType) {
                        case UnitEnum.TeamSymbol.Symbol_32: {
                            team.sprite_TeamSymbol.atlas = Manage.Utility.GetTeamSymbolAtlas();
                            UIUtil.SetSprite(team.sprite_TeamSymbol, data.teamSymbol);
                        }
                        break;
                        case UnitEnum.TeamSymbol.Symbol_64: {
                            team.sprite_TeamSymbol.atlas = Manage.Utility.GetTeamSymbolAtlas_64();
                            UIUtil.SetSprite(team.sprite_TeamSymbol, data.teamLogo_Temp01);
                        }
                        break;
                        default: {
                            UIUtil.SetSprite(team.sprite_TeamSymbol, "-");
                        }
                        break;
                    }
                    team.sprite_TeamSymbol.MarkAsChanged();
                }
            }
        }

        /// <summary>
        /// The table is keyed by team ID, so the number is converted back to an ID first.
        /// </summary>
        public void SetTeamSymbolFromTeamNO(byte teamNO, UnitEnum.TeamSymbol symbolType = UnitEnum.TeamSymbol.Symbol_32) {
            SetTeamSymbolFromTeamID(Manage.Utility.GetTeamIDFromTeamNO(teamNO), symbolType);
        }

        /// <summary>
        /// The texture is cleared before the lookup, so an unknown team shows no emblem instead of
        /// the previous team's. Emblem_Base, Emblem_Primart and Emblem_Primart_main read
        /// teamEmblem, teamLogo_Temp02 and teamLogo_Temp03. An unlisted type passes a null file
        /// name to GetTeamEmblemTexture.
        /// </summary>
        public void SetTeamEmblemFromTeamID(int teamID, UnitEnum.TeamEmblem emblemType = UnitEnum.TeamEmblem.Emblem_Base) {
			if(team.texture_TeamEmblem == null) {
                return;
            }
            UIUtil.SetTexture(team.texture_TeamEmblem, null);
            TeamListData data = TeamListTBL.GetData(teamID);
            if(data != null) {
                string teamEmblemFileName = null;
                switch(emblemType) {
                    case UnitEnum.TeamEmblem.Emblem_Base: {
                        teamEmblemFileName = data.teamEmblem;
                    }
                    break;
                    case UnitEnum.TeamEmblem.Emblem_Primart: {
                        teamEmblemFileName = data.teamLogo_Temp02;
                    }
                    break;
                    case UnitEnum.TeamEmblem.Emblem_Primart_main: {
                        teamEmblemFileName = data.teamLogo_Temp03;
                    }
                    break;
                }
                UIUtil.SetTexture(team.texture_TeamEmblem, Manage.Utility.GetTeamEmblemTexture(teamEmblemFileName));
            }
        }

        public void SetTeamEmblemFromTeamNO(byte teamNO, UnitEnum.TeamEmblem emblemType = UnitEnum.TeamEmblem.Emblem_Base) {
            SetTeamEmblemFromTeamID(Manage.Utility.GetTeamIDFromTeamNO(teamNO), emblemType);
        }

        public void SetTeamColorFromTeamID(int teamID, float alpha = 1.0f) {
            SetTeamColorFromTeamNO(Manage.Utility.GetTeamNoFromTeamID(teamID), alpha);
        }

        /// <summary>
        /// alpha replaces the alpha of the table color. For example, 0.5 draws the team color half
        /// transparent.
        /// </summary>
        public void SetTeamColorFromTeamNO(byte teamNO, float alpha = 1.0f) {
            Color color = Manage.Utility.GetTeamColor(teamNO);
            color.a = alpha;
            UIUtil.SetColor(team.widget_TeamColor, color);
        }

        public void SetTeamSubColorFromTeamID(int teamID, float alpha = 1.0f) {
            SetTeamSubColorFromTeamNO(Manage.Utility.GetTeamNoFromTeamID(teamID), alpha);
        }

        /// <summary>
        /// Same as the main team color, but uses the sub color and widget_TeamSubColor.
        /// </summary>
        public void SetTeamSubColorFromTeamNO(byte teamNO, float alpha = 1.0f) {
            Color color = Manage.Utility.GetTeamSubColor(teamNO);
            color.a = alpha;
            UIUtil.SetColor(team.widget_TeamSubColor, color);
        }

        /// <summary>
        /// Skips the update when the enchant group is missing, and otherwise forwards both values
        /// to uiEnchant.Apply.
        /// </summary>
        public void SetPlayerEnchantEx(int enchantNo, int limitBreak) {
            if(enchant != null) {
                enchant.uiEnchant.Apply(enchantNo, limitBreak);
            }
        }

		/// <summary>
		/// Applies player.playerEnchant and player.breakValue, then the limit-break team label. The
		/// training icon is set from the player whenever its sprite is assigned.
		/// </summary>
		public void SetPlayerEnchantEx(PlayerBase player, UnitEnum.CardKind kindType) {
			if(player != null && enchant != null) {
				SetPlayerEnchantEx(player.playerEnchant, player.breakValue);
				SetPlayerLimitBreakTeamName(player.breakTeamName);
			}
			if(null != enchant.sprite_Training) {
				Card.Utility.SetCardIcon(enchant.sprite_Training, Card.Utility.GetTrainingIconName(player));
			}
		}

        /// <summary>
        /// Formats teamName into the string with ID 973100. The label is optional.
        /// </summary>
        private void SetPlayerLimitBreakTeamName(string teamName) {
			if(null != enchant.label_LimitBreakTeamName) {
				UIUtil.SetLabel(enchant.label_LimitBreakTeamName, Manage.Utility.GetStringFormat(973100, teamName));
			}
        }

		/// <summary>
		/// Shows or hides the enchant background and border sprites together. Each sprite is
		/// optional.
		/// </summary>
		public void SetEnchantActiveForEffect(bool isActive) {
			if(enchant != null) {
				if(enchant.sprite_EnchantBG != null) {
					UIUtil.SetActive(enchant.sprite_EnchantBG, isActive);
				}
				if(enchant.sprite_EnchantBorder != null) {
					UIUtil.SetActive(enchant.sprite_EnchantBorder, isActive);
				}
			}
		}

        public void SetPlayerPosition(string posName) {
            if(null == position.label_Position) {
                return;
            }
            UIUtil.SetLabel(position.label_Position, posName);
        }

        /// <summary>
        /// The isEng flag chooses between the English and the local position name. The string
        /// overload does the actual label write.
        /// </summary>
        public void SetPlayerPosition(PlayerPosition pos, bool isEng = true) {
            if(null == position.label_Position) {
                return;
            }
            SetPlayerPosition(isEng?Manage.Utility.GetPositionNameENG(pos):	Manage.Utility.GetPositionName(pos));
        }

		/// <summary>
		/// Only Korean uses GetPositionName. English and any unlisted language show the English
		/// name.
		/// </summary>
		public void SetPlayerPosition(PlayerPosition pos, UnitEnum.Language language) {
			if(null == position.label_Position) {
				return;
			}
			switch(language) {
				case UnitEnum.Language.English: {
					UIUtil.SetLabel(position.label_Position, Manage.Utility.GetPositionNameENG(pos));
				}
				break;
				case UnitEnum.Language.Korean: {
					UIUtil.SetLabel(position.label_Position, Manage.Utility.GetPositionName(pos));
				}
				break;
				default: {
					UIUtil.SetLabel(position.label_Position, Manage.Utility.GetPositionNameENG(pos));
				}
				break;
			}
		}

        /// <summary>
        /// Apply passes batterIndex here. Card.Utility.GetBattingOrder turns it into text, taking
        /// isPitcher into account.
        /// </summary>
        public void SetPlayerSlotIndex(int slotIndex, bool isPitcher) {
            if(null != position.label_SlotIndex) {
                UIUtil.SetLabel(position.label_SlotIndex, Card.Utility.GetBattingOrder(isPitcher, slotIndex));
            }
        }

        public void SetPlayerOverall(PlayerBase player) {
            if(player != null) {
                SetPlayerOverall(player.overall);
            }
        }

        /// <summary>
        /// When label_Overall is assigned, the OverallUI is bound to that label and its table flag
        /// before Apply. Otherwise it applies with its earlier setup. The overall field defaults to
        /// null and must be set in the inspector.
        /// </summary>
        public void SetPlayerOverall(int ovr) {
            if(null != cardData.label_Overall) {
                overall.SetLabel(cardData.label_Overall);
                overall.SetUseTable(cardData.isOvrTable);
            }
            overall.Apply(ovr);
        }

        public void SetPlayerPicture(UnitEnum.Size sizeType, PlayerBase pb) {
            SetPlayerPicture(sizeType, pb.playerID);
        }

        /// <summary>
        /// The value passed is the player ID, as Apply and the PlayerBase overload show.
        /// </summary>
        public void SetPlayerPicture(UnitEnum.Size sizeType, int playerUID) {
            Card.Utility.SetPlayerPhoto(cardData.texture_Picture, sizeType, playerUID);
        }

        public void SetPlayerCondition(ConditionState condition) {
            Card.Utility.SetCardIcon(cardData.sprite_Condition, Card.Utility.GetConditionIcon(condition));
        }

		public void SetActiveCondition(bool bActive) {
			UIUtil.SetActive(cardData.sprite_Condition, bActive);
		}

        public void SetAuctionPrice(long auctionPrice) {
            UIUtil.SetLabel(cardData.label_AuctionPrice, Manage.Utility.GetMoneyText(auctionPrice));
        }

        public void SetPlayerHands(PlayerBase player) {
            UIUtil.SetLabel(cardData.label_Hands, Card.Utility.GetHandText(player));
        }

        /// <summary>
        /// With no level definition row, the label shows "-" in white. Otherwise it shows the row's
        /// string formatted with playerLevel, in the row's table color.
        /// </summary>
        public void SetPlayerLevel(PlayerBase player) {
			PlayerDefineLevelData levelData = Card.Utility.GetLevelText(player);
            string levelText	= (null!=levelData)? Manage.Utility.GetStringFormat(levelData.stringID, player.playerLevel) : "-";
            Color levelColor	= (null!=levelData)? ContentsColorTBL.GetColor(levelData.colorID) : Color.white;

            UIUtil.SetLabel(cardData.label_Level, levelText, levelColor);
        }

		/// <summary>
		/// The special-motion sprite is visible exactly when the player's flag is set. player is
		/// dereferenced without a check.
		/// </summary>
		public void SetPlayerSpecialMotion(PlayerBase player) {
			UIUtil.SetActive(cardData.sprite_SpecialMotion, player.isSpecialMotion);
		}

		/// <summary>
		/// A null player counts as not rental.
		/// </summary>
		public void SetPlayerRental(PlayerBase player) {
			SetPlayerRental((player!=null)?player.isRentalCard : false);
		}

		public void SetPlayerRental(bool bRental) {
			UIUtil.SetActive(cardData.sprite_RentalIcon, bRental);
		}

		/// <summary>
		/// 월말카드 데이터 셋
		/// </summary>
		public void SetPlayerMonthly(PlayerBase player, bool bSmall) {
			// A null player hides the monthly label and skips everything else.
			if(null == player) {
				UIUtil.SetActive(monthly.label_MonthlyNo, false);
				return;
			}
			else {
				// Visibility follows isMonthly. The text and color below are still written when
				// the label is hidden.
				UIUtil.SetActive(monthly.label_MonthlyNo, player.isMonthly);
			}

			UIUtil.SetLabel(monthly.label_MonthlyNo, player.monthly);

			// The emblem row is looked up only for a positive subKind. A positive monthlyColorNo
			// picks a table color, and zero or less gives white. With no row, the label keeps its
			// previous color.
			PlayerDefineEmblemData emblemData = (0<player.subKind)? PlayerDefineEmblemTBL.GetData(player.subKind) : null;
			if(null != emblemData) {
				if(0 < emblemData.monthlyColorNo) {
					UIUtil.SetColor(monthly.label_MonthlyNo, ContentsColorTBL.GetColor(emblemData.monthlyColorNo));
				}
				else {
					UIUtil.SetColor(monthly.label_MonthlyNo, Color.white);
				}
			}
		}

        /// <summary>
        /// Tints the player photo. The photo texture is optional.
        /// </summary>
        public void SetTextureColor(Color inputColor) {
            if(null != cardData.texture_Picture) {
                cardData.texture_Picture.color = inputColor;
            }
        }

		/// <summary>
		/// Both widgets are hidden first, so a card whose subKind is zero or less, or has no emblem
		/// row, shows no live overall. Otherwise each widget's visibility follows the row's
		/// isLiveOverall, and the icon is chosen from the value and the row.
		/// </summary>
		public void SetLiveOverall(PlayerBase player) {
			// 라이브 오버롤 칭호 형태와 값의 출력 여부 확인 루틴 보완
			UIUtil.SetActive(liveOverall.label_Overall, false);
			UIUtil.SetActive(liveOverall.sprite_liveIcon, false);
			if(0 < player.subKind) {
				PlayerDefineEmblemData subData = PlayerDefineEmblemTBL.GetData(player.subKind);
				if(null != subData) {
					if(null != liveOverall.label_Overall) {
						UIUtil.SetActive(liveOverall.label_Overall, subData.isLiveOverall);
						UIUtil.SetLabel(liveOverall.label_Overall, player.liveOverall);
					}
					if(null != liveOverall.sprite_liveIcon) {
						UIUtil.SetActive(liveOverall.sprite_liveIcon, subData.isLiveOverall);
						Card.Utility.SetCardIcon(liveOverall.sprite_liveIcon, Card.Utility.GetLiveOverallIcon(player.liveOverall, subData));
					}
				}
			}
		}

		/// <summary>
		/// Looks up the kind row and the emblem row once and passes them to the row overloads.
		/// Unlike SetThemeEmblem(int), the emblem lookup here also runs for a subKind of zero or
		/// less.
		/// </summary>
		public void SetPlayerCardKind(PlayerBase player) {
			PlayerDefineKindData kindData = PlayerDefineKindTBL.GetKindData(player.cardKind);
			PlayerDefineEmblemData emblemData = PlayerDefineEmblemTBL.GetData(player.subKind);

			SetCardKindDeco(kindData);
			SetThemeEmblem(emblemData);
			SetCardKindBar(kindData);
			SetCardKindName(kindData);
		}

		public void SetCardKindDeco(PlayerBase player) {
			if(player != null) {
				SetCardKindDeco(player.cardKind);
			}
		}

		/// <summary>
		/// The table lookup is done only when the deco sprite is assigned.
		/// </summary>
		public void SetCardKindDeco(int kind) {
			if(null != cardKind.sprite_KindDeco) {
				PlayerDefineKindData kindData = PlayerDefineKindTBL.GetKindData(kind);
				SetCardKindDeco(kindData);
			}
		}

		/// <summary>
		/// The deco name depends on both enum_CardKind and the kind row, and it is applied through
		/// SetCardBG rather than SetCardIcon.
		/// </summary>
		public void SetCardKindDeco(PlayerDefineKindData kindData) {
			if((null != cardKind.sprite_KindDeco) && (kindData != null)) {
				string iconName = Card.Utility.GetCardKindDeco(cardKind.enum_CardKind, kindData);
				Card.Utility.SetCardBG(cardKind.sprite_KindDeco, iconName);
			}
		}

		private void SetThemeEmblem(PlayerBase player) {
			if(player != null) {
				SetThemeEmblem(player.subKind);
			}
		}

		/// <summary>
		/// A subKind of zero or less gives a null row, which hides the emblem.
		/// </summary>
		private void SetThemeEmblem(int subKind) {
			if(null != cardKind.sprite_ThemeEmblem) {
				PlayerDefineEmblemData emblemData = (0<subKind)? PlayerDefineEmblemTBL.GetData(subKind) : null;
				SetThemeEmblem(emblemData);
			}
		}

		/// <summary>
		/// The emblem is shown and set only when both the sprite and the row exist. Otherwise it is
		/// hidden.
		/// </summary>
		private void SetThemeEmblem(PlayerDefineEmblemData subData) {
			if((null != cardKind.sprite_ThemeEmblem) && (subData != null)) {
				UIUtil.SetActive(cardKind.sprite_ThemeEmblem, true);
				Card.Utility.SetCardIcon(cardKind.sprite_ThemeEmblem, Card.Utility.GetThemeEmblem(cardKind.enum_CardKind, subData));
			}
			else {
				UIUtil.SetActive(cardKind.sprite_ThemeEmblem, false);
			}
		}

		private void SetCardKindBar(PlayerBase player) {
            if (player != null) {
                SetCardKindBar(player.cardKind);
            }
		}

		private void SetCardKindBar(int cardKind)
		{
			PlayerDefineKindData kindData = PlayerDefineKindTBL.GetKindData(cardKind);
			SetCardKindBar(kindData);
		}

		/// <summary>
		/// Needs both the bar sprite and a kind row. The icon name comes from enum_CardKind and the
		/// row.
		/// </summary>
		private void SetCardKindBar(PlayerDefineKindData kindData)
		{
			if((null != cardKind.sprite_KindBar) && (kindData != null)) {
				string iconName = Card.Utility.GetCardKindBar(cardKind.enum_CardKind, kindData);
				Card.Utility.SetCardIcon(cardKind.sprite_KindBar, iconName);
			}
		}

		private void SetCardKindName(PlayerBase player)
		{
			if(player != null) {
				SetCardKindName(player.cardKind);
			}
		}

		private void SetCardKindName(int cardKind)
		{
			PlayerDefineKindData kindData = PlayerDefineKindTBL.GetKindData(cardKind);
			SetCardKindName(kindData);
		}

		/// <summary>
		/// The label text is the localized string for the kind row's stringID.
		/// </summary>
		private void SetCardKindName(PlayerDefineKindData kindData)
		{
			if((null != cardKind.label_KindName) && (kindData != null)) {
				UIUtil.SetLabel(cardKind.label_KindName, Manage.Utility.GetString(kindData.stringID));
			}
		}

		#endregion

		#endregion
    }
}
