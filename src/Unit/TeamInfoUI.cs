/*
 * Fills a team panel with the team name, symbol, emblem, colors, deck name, uniform icon and user
 * details, writing each into a widget held by the serialized groups teamBase, userBase, teamDeck
 * and teamUniform. FindUIs binds most of those widgets by child name, so it should run before any
 * Apply unless the inspector has already set them. The three Apply overloads take season, versus
 * or match team records and call the Set methods, many of which return early when their widget is
 * null. Team IDs and team numbers are both accepted and are converted through Manage.Utility.
 */
using System;
using System.Text;
using Unit.UnitSub;
using UnityEngine;

namespace Unit
{
    /// <summary>
    /// Component whose transform is the root searched by FindUIs; the four serialized groups below
    /// are the only state it keeps.
    /// </summary>
    [Serializable]
    public class TeamInfoUI : UIBase
    {
        #region Initializers

        /// <summary>
        /// Widgets and display options for the team part of the panel; its enum fields choose the
        /// name language, name length, symbol size and emblem kind used by every Apply.
        /// </summary>
        [SerializeField]
        protected TeamBase teamBase;

        /// <summary>
        /// Widgets for the user name, nation flag, user-team marker and player-number label.
        /// </summary>
        [SerializeField]
        protected UnitSub.UserBase userBase;

        /// <summary>
        /// Deck name label and rank sprite, filled by SetTeamDeck.
        /// </summary>
        [SerializeField]
        protected UnitSub.TeamDeck teamDeck;

        /// <summary>
        /// Holds the uniform icon toggled by SetTeamUniIcon.
        /// </summary>
        [SerializeField]
        protected TeamUniform teamUniform;

        #endregion

        public TeamInfoUI()
            : base()
        {

        }

        //---------------------------------------------------------------
        //      Find UIs..
        //---------------------------------------------------------------
        public void FindUIs()
        {
            // TeamName
            teamBase.label_TeamName = GameObjectUtil.
                FindChildComponentByName<UILabel>(transform, "Label_TeamName");

            // TeamSymbol
            teamBase.sprite_TeamSymbol = GameObjectUtil.
                FindChildComponentByName<UISprite>(transform, "Sprite_TeamSymbol");

            // TeamEmblem
            teamBase.texture_TeamEmblem = GameObjectUtil.
                FindChildComponentByName<UITexture>(transform, "Texture_TeamEmblem");

            // TeamColor
            teamBase.widget_TeamColor = GameObjectUtil.
                FindChildComponentByName<UIWidget>(transform, "Widget_TeamColor");

            // team deck
            teamDeck.label_DeckName = GameObjectUtil.
                FindChildComponentByName<UILabel>(transform, "Label_DeckName");

            // Only these eight widgets are bound by name; the sub and symbol color widgets, nation
            // sprite, user-team marker and uniform icon keep whatever the inspector assigned. The
            // player-number label is found by the generic child name "Label".
            teamDeck.sprite_DeckRank = GameObjectUtil.
                FindChildComponentByName<UISprite>(transform, "Sprite_DeckRank");

            // UserName
            userBase.label_UserName = GameObjectUtil.
                FindChildComponentByName<UILabel>(transform, "Label_UserName");

            // PlayerNum
            userBase.label_playerNum = GameObjectUtil.
                FindChildComponentByName<UILabel>(transform, "Label");
        }
        //---------------------------------------------------------------
        //      Apply data..
        //---------------------------------------------------------------
        public void Apply(Season.Team team, bool isWatch = false)
        {
            // Team Panel..
            SetTeamNameFromTeamID(team.teamID, teamBase.enum_Language, teamBase.enum_TeamName);
            // Symbol, emblem and colors are driven by the team ID alone; the sub-color call does
            // nothing unless widget_TeamSubColor has been assigned, which FindUIs does not do.
            SetTeamSymbolFromTeamID(team.teamID, teamBase.enum_Symbol);
            SetTeamEmblemFromTeamID(team.teamID, teamBase.enum_Emblem);
            SetTeamColorFromTeamID(team.teamID);
            SetTeamSubColorFromTeamID(team.teamID);

            // User Info Panel..
            if (userBase.label_UserName != null)
            {
                // For season teams the user label shows the team's full Korean name regardless of
                // teamBase.enum_Language, and the nation is cleared to the placeholder.
                string team_name = Manage.Utility.GetTeamNameFromID(team.teamID, UnitEnum.Language.Korean, UnitEnum.Length.Full);
                SetUserName(team_name);
                // user nation
                SetUserNation(0);
                // This block runs only when the user name label exists, so a panel without it
                // never updates the user-team marker either.
                SetIsUserTeam(team.isUserTeam, isWatch);           
            }
        }

        /// <summary>
        /// Versus teams show the server-sent team name in the user label and add deck and uniform;
        /// unlike the other overloads this one leaves the nation, user-team marker and symbol color
        /// untouched.
        /// </summary>
        public void Apply(Versus.MatchTeam team)
        {
            // Team Panel..
            SetTeamNameFromTeamID(team.teamID, teamBase.enum_Language, teamBase.enum_TeamName);
            // User Name 에 팀명을 직접 선언해서 넣어준다.
            SetUserName(team.teamName);     // Versus 의 경우 서버에서 넘어온 구단명 정보를 그대로 넣어 표시해준다.

            SetTeamSymbolFromTeamID(team.teamID, teamBase.enum_Symbol);
            SetTeamEmblemFromTeamID(team.teamID, teamBase.enum_Emblem);
            SetTeamColorFromTeamID(team.teamID);
            SetTeamSubColorFromTeamID(team.teamID);
            SetTeamDeck(team.teamDeckIDs);
            SetTeamUniIcon(team.teamUniformID);
        }

        /// <summary>
        /// The fullest overload, and the only one that also sets the symbol color: nation from the
        /// team's country code, user-team marker, all three colors, deck and uniform icon.
        /// </summary>
        public void Apply(Match.TeamInfo team, bool isWatch = false)
        {
            // Team Panel..
            SetTeamNameFromTeamID(team.teamID, teamBase.enum_Language, teamBase.enum_TeamName);
            // User Name 에 팀명을 직접 선언해서 넣어준다.
            SetUserName(team.teamName);     // Versus 의 경우 서버에서 넘어온 구단명 정보를 그대로 넣어 표시해준다.

            // User Info Panel..
            SetUserNation(team.countryCode);
            SetIsUserTeam(team.isUserTeam, isWatch);           

            SetTeamSymbolFromTeamID(team.teamID, teamBase.enum_Symbol);
            SetTeamEmblemFromTeamID(team.teamID, teamBase.enum_Emblem);
            SetTeamColorFromTeamID(team.teamID);
            SetTeamSubColorFromTeamID(team.teamID);
            SetTeamSymbolColorFromTeamID(team.teamID);
            //set TeamDeck
            SetTeamDeck(team.teamDeckIDs);

            SetTeamUniIcon(team.teamUniformID);
        }


        //---------------------------------------------------------------
        //      Setting
        //---------------------------------------------------------------
        public void SetTeamNameFromTeamID(int teamID, UnitEnum.Language language, UnitEnum.Length length)
        {
            // Unlike the color setters there is no null check here; the label is handed to
            // UIUtil.SetLabel as it is.
            string name = Manage.Utility.GetTeamNameFromID(teamID, language, length);
            UIUtil.SetLabel(teamBase.label_TeamName, name, null);
        }

        public void SetTeamNameFromTeamNO(byte teamNo, UnitEnum.Language language, UnitEnum.Length length)
        {
            string name = Manage.Utility.GetTeamName(teamNo, language, length);
            UIUtil.SetLabel(teamBase.label_TeamName, name, null);
        }

        public void SetTeamNameColor(Color color)
        {
            if (teamBase.label_TeamName != null)
            {
                UIUtil.SetColor(teamBase.label_TeamName, color);
            }
        }

        /// <summary>
        /// Main, sub and symbol colors share one chain: the team ID becomes a team number, the
        /// number a color, and the color is written to the widget. Each step rechecks the widget,
        /// so the lookups are skipped when it is absent.
        /// </summary>
        public void SetTeamColorFromTeamID(int teamID, float alpha = 1.0f)
        {
            if (teamBase.widget_TeamColor == null) return;
            byte team_no = Manage.Utility.GetTeamNoFromTeamID(teamID);
            SetTeamColorFromTeamNO(team_no, alpha);
        }

        public void SetTeamColorFromTeamNO(byte teamNo, float alpha = 1.0f)
        {
            if (teamBase.widget_TeamColor == null) return;

            Color color = Manage.Utility.GetTeamColor(teamNo);
            // The alpha argument always replaces the table color's own alpha; a looked-up color
            // (r, g, b, 1) with alpha 0.5 is written as (r, g, b, 0.5).
            color.a = alpha;
            SetTeamColor(color);
        }

        public void SetTeamColor(Color color)
        {
            if (teamBase.widget_TeamColor == null) return;

            UIUtil.SetColor(teamBase.widget_TeamColor, color);
        }

        public void SetTeamSubColorFromTeamID(int teamID, float alpha = 1.0f)
        {
            if (teamBase.widget_TeamSubColor == null) return;
            byte team_no = Manage.Utility.GetTeamNoFromTeamID(teamID);
            SetTeamSubColorFromTeamNO(team_no, alpha);
        }

        public void SetTeamSubColorFromTeamNO(byte teamNo, float alpha = 1.0f)
        {
            if (teamBase.widget_TeamSubColor == null) return;

            Color color = Manage.Utility.GetTeamSubColor(teamNo);
            color.a = alpha;
            SetTeamSubColor(color);
        }

        public void SetTeamSubColor(Color color)
        {
            if (teamBase.widget_TeamSubColor == null) return;

            UIUtil.SetColor(teamBase.widget_TeamSubColor, color);
        }

        public void SetTeamSymbolColorFromTeamID(int teamID, float alpha = 1.0f)
        {
            if (teamBase.widget_TeamSymbolColor == null) return;
            byte team_no = Manage.Utility.GetTeamNoFromTeamID(teamID);
            SetTeamSymbolColorFromTeamNO(team_no, alpha);
        }

        public void SetTeamSymbolColorFromTeamNO(byte teamNo, float alpha = 1.0f)
        {
            if (teamBase.widget_TeamSymbolColor == null) return;

            // The symbol color comes from the same sub-color lookup as SetTeamSubColorFromTeamNO,
            // so both widgets receive one color.
            Color color = Manage.Utility.GetTeamSubColor(teamNo);
            color.a = alpha;
            SetTeamSymbolColor(color);
        }

        public void SetTeamSymbolColor(Color color)
        {
            if (teamBase.widget_TeamSymbolColor == null) return;

            UIUtil.SetColor(teamBase.widget_TeamSymbolColor, color);
        }

        /// <summary>
        /// The sprite's atlas is swapped to match the size before the sprite name is set, because
        /// the 32 and 64 symbols come from different atlases and different data fields. An unknown
        /// team ID leaves the current symbol in place, and a symbol type other than the two sizes
        /// changes nothing but still marks the sprite changed.
        /// </summary>
        public void SetTeamSymbolFromTeamID(int teamID, UnitEnum.TeamSymbol symbolType = UnitEnum.TeamSymbol.Symbol_32, bool pixelPerfect = true)
        {
            if (teamBase.sprite_TeamSymbol != null)
            {
                TeamListData data = TeamListTBL.GetData(teamID);
                if (data != null)
                {
                    switch (symbolType)
                    {
                        case UnitEnum.TeamSymbol.Symbol_32:
                            teamBase.sprite_TeamSymbol.atlas = Manage.Utility.GetTeamSymbolAtlas();
                            UIUtil.SetSprite(teamBase.sprite_TeamSymbol, data.teamSymbol, pixelPerfect);
                            break;
                        case UnitEnum.TeamSymbol.Symbol_64:
                            teamBase.sprite_TeamSymbol.atlas = Manage.Utility.GetTeamSymbolAtlas_64();
                            UIUtil.SetSprite(teamBase.sprite_TeamSymbol, data.teamLogo_Temp01, pixelPerfect);
                            break;
                    }
                    teamBase.sprite_TeamSymbol.MarkAsChanged();
                }
            }
        }

        public void SetTeamSymbolFromTeamNO(byte teamNO, UnitEnum.TeamSymbol symbolType = UnitEnum.TeamSymbol.Symbol_32, bool pixelPerfect = true)
        {
            int team_id = Manage.Utility.GetTeamIDFromTeamNO(teamNO);
            SetTeamSymbolFromTeamID(team_id, symbolType, pixelPerfect);
        }

        /// <summary>
        /// The texture is cleared first, so an unknown team ID ends with an empty emblem rather
        /// than the previous team's. The emblem type picks one of three name fields in the team's
        /// table row, and any other type passes a null name to the texture lookup.
        /// </summary>
        public void SetTeamEmblemFromTeamID(int teamID, UnitEnum.TeamEmblem emblemType = UnitEnum.TeamEmblem.Emblem_Base)
        {
            if (teamBase.texture_TeamEmblem == null)
            {
                return;
            }

            UIUtil.SetTexture(teamBase.texture_TeamEmblem, null);
            TeamListData data = TeamListTBL.GetData(teamID);
            if (data != null)
            {
                string emblemName = null;
                switch (emblemType)
                {
                    case UnitEnum.TeamEmblem.Emblem_Base:
                        emblemName = data.teamEmblem;
                        break;
                    case UnitEnum.TeamEmblem.Emblem_Primart:
                        emblemName = data.teamLogo_Temp02;
                        break;
                    case UnitEnum.TeamEmblem.Emblem_Primart_main:
                        emblemName = data.teamLogo_Temp03;
                        break;
                }
                UIUtil.SetTexture(teamBase.texture_TeamEmblem, Manage.Utility.GetTeamEmblemTexture(emblemName));
            }
        }

        public void SetTeamEmblemFromTeamNO(byte teamNO, UnitEnum.TeamEmblem emblemType = UnitEnum.TeamEmblem.Emblem_Base)
        {
            int team_id = Manage.Utility.GetTeamIDFromTeamNO(teamNO);
            SetTeamEmblemFromTeamID(team_id, emblemType);
        }

        /// <summary>
        /// Writes the text directly with no lookup; Apply passes either the localized team name or
        /// the server-sent name.
        /// </summary>
        public void SetUserName(string userName)
        {
            UIUtil.SetLabel(userBase.label_UserName, userName);
        }

        public void SetUserNameColor(Color color)
        {
            if (userBase.label_UserName != null)
            {
                UIUtil.SetColor(userBase.label_UserName, color);
            }
        }

        /// <summary>
        /// Outside CYVERA builds every nation is forced to 0, the placeholder.
        /// </summary>
        public void SetUserNation(int nationID, bool bPixelPerfect = true)
        {
            if (!Config.isCYVERA)
            {
                nationID = 0;
            }

            if (userBase.sprite_Nation != null)
            {
                // Zero shows the "-" sprite set to width 2 instead of a flag; the placeholder
                // always takes the true flag in SetSprite before its width is overridden.
                if (0 == nationID)
                {
                    UIUtil.SetSprite(userBase.sprite_Nation, "-", true);
                    userBase.sprite_Nation.width = 2;
                }
                else
                {
                    // Real nations get their icon through Manage.Utility; bPixelPerfect only
                    // affects this branch.
                    Manage.Utility.SetNationIcon(userBase.sprite_Nation, nationID, true);
                    if (bPixelPerfect)
                    {
                        userBase.sprite_Nation.MakePixelPerfect();
                    }
                }
            }
        }

        /// <summary>
        /// When spectating, the user-team marker is always shown and the player-number label is
        /// left as it is. Otherwise the label gets string 913024.
        /// </summary>
        public void SetIsUserTeam(bool bUserTeam, bool isWatch = false)
        {
            // Everything here, including the player-number label, is skipped when the marker
            // object is absent.
            if (userBase.object_IsUserTeam != null)
            {
                if (isWatch)
                {
                    bUserTeam = true; // 관전 중에는 항상 표시
                }
                else
                {
                    UIUtil.SetLabel(userBase.label_playerNum, 913024);
                }
                // Outside spectating, the marker is shown only for the user's own team.
                UIUtil.SetActive(userBase.object_IsUserTeam, bUserTeam);
            }
        }

        /// <summary>
        /// Builds the deck name from up to four deck parts in the order year, team, kind, enchant,
        /// skipping any part whose flag is false. Each found part adds its localized string, with
        /// single spaces between, so valid year and kind IDs give "&lt;year&gt; &lt;kind&gt;". The
        /// rank sprite is hidden in both branches.
        /// </summary>
        public void SetTeamDeck(TeamDeck.IDs teamDeckIDs)
        {
            if (teamDeckIDs.isValid)
            {
                StringBuilder sb = new StringBuilder();
                sb.Length = 0;
                // count is shared by reference with AppendByTeamDeckStrings and counts only the
                // parts actually appended, so a space goes only between found parts.
                int count = 0;

                if (teamDeckIDs.isYearValid)
                {
                    AppendByTeamDeckStrings(teamDeckIDs.yearID, sb, ref count);
                }

                if (teamDeckIDs.isTeamValid)
                {
                    AppendByTeamDeckStrings(teamDeckIDs.teamID, sb, ref count);
                }

                if (teamDeckIDs.isKindValid)
                {
                    AppendByTeamDeckStrings(teamDeckIDs.kindID, sb, ref count);
                }

                if (teamDeckIDs.isEnchantValid)
                {
                    AppendByTeamDeckStrings(teamDeckIDs.enchantID, sb, ref count);
                }

                UIUtil.SetLabel(teamDeck.label_DeckName, sb.ToString());
                UIUtil.SetActive(teamDeck.sprite_DeckRank, false);
                sb.Length = 0;
            }
            else
            {
                // An invalid ID set shows string 921163 instead of an empty label.
                UIUtil.SetLabel(teamDeck.label_DeckName, 921163);
                UIUtil.SetActive(teamDeck.sprite_DeckRank, false);
            }
        }

        /// <summary>
        /// Appends nothing and leaves count unchanged when the deck ID has no table entry, so
        /// unknown IDs never add a stray space.
        /// </summary>
        private void AppendByTeamDeckStrings(int teamDeckID, StringBuilder sb, ref int count)
        {
            TeamDeckData data = TeamDeck.Utility.FindTeamDeck(teamDeckID);
            if (data != null)
            {
                if (0 < count)
                {
                    sb.Append(" ");
                }
                sb.Append(Manage.Utility.GetString(data.stringNo));
                count++;
            }
        }

        public void SetActiveUserName(bool bActive)
        {
            UIUtil.SetActive(userBase.label_UserName, bActive);
        }

        /// <summary>
        /// Shows the uniform icon only for a positive spec ID; zero or a negative value hides it.
        /// </summary>
        public void SetTeamUniIcon(int uniformSpecID)
        {
            UIUtil.SetActive(teamUniform.sp_Uniformicon, 0 < uniformSpecID ? true : false);
        }
    }

}

namespace Unit.UnitSub
{
    /// <summary>
    /// enum_Language defaults to Korean, while the other enum options start at their zero value
    /// until set in the inspector.
    /// </summary>
    [Serializable]
    public class TeamBase
    {
        public UnitEnum.Language enum_Language = UnitEnum.Language.Korean;
        public UnitEnum.Length enum_TeamName;
        public UILabel label_TeamName;

        public UnitEnum.TeamSymbol enum_Symbol;
        public UISprite sprite_TeamSymbol;

        public UnitEnum.TeamEmblem enum_Emblem;
        public UITexture texture_TeamEmblem;

        public UIWidget widget_TeamColor;
        public UIWidget widget_TeamSubColor;
        public UIWidget widget_TeamSymbolColor;
    }

    /// <summary>
    /// SetTeamDeck writes the label here and always hides the rank sprite.
    /// </summary>
    [Serializable]
    public class TeamDeck
    {
        public UILabel label_DeckName;

        public UISprite sprite_DeckRank;
    }
}
