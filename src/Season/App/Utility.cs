/*
 * Builds display strings for the season screens from string-table IDs, including round, series and
 * inning names, post-season round names and result titles. Several outputs depend on Config flags.
 * Under CYVERA, a league name prefix is chosen for league 1 versus any other league.
 * GetPostSeasonSeriseResultName picks a format per flag and stays empty when no matching flag is
 * set. The bool overload of GetPostSeasonSeriseTypeNameID returns string IDs, while the int
 * overload returns finished text with the league prefix.
 */
using System.Text;

namespace Season.App
{
	static class Utility
	{
		//From Master Data Converting
		public static string GetSeasonRoundName(int noRound)
		{
			return Manage.Utility.GetStringFormat(911621, noRound);
		}

		public static string GetSeasonSeriesName(SeasonSeries series)
		{
			switch (series)
			{
				// Pennant race and pennant result share one name; any series not listed shows "-".
				case SeasonSeries.PennantRace: case SeasonSeries.PennantResult:
					return Manage.Utility.GetString(911038);
				case SeasonSeries.PostSeason_C:
					return Manage.Utility.GetString(911039);
				case SeasonSeries.PostSeason_B:
					return Manage.Utility.GetString(911040);
				case SeasonSeries.PostSeason_A:
					return Manage.Utility.GetString(911041);
				case SeasonSeries.PostSeason_S:
					return Manage.Utility.GetString(911042);
				case SeasonSeries.SeasonResult:
					return Manage.Utility.GetString(911089);
			}
			return "-";
		}

		public static string GetSeasonInningTypeName(int inning, Match.InningType inningType)
		{
			// Example: inning 3 with Top fills 911043 with 3 and the 910020 text; any other inning
			// type uses 910021 instead.
			return Manage.Utility.GetStringFormat(911043,
				inning, (inningType == Match.InningType.Top) ? Manage.Utility.GetString(910020) : Manage.Utility.GetString(910021));
		}

		public static int GetPostSeasonSeriseTypeNameID(SeasonSeries type, bool isShortName)
		{
			// Short IDs 900416 to 900419 and long IDs 911039 to 911042 map rounds C through S; any
			// other series returns 0.
			if (isShortName)
			{
				switch (type)
				{
					case SeasonSeries.PostSeason_C:
						return 900416;
					case SeasonSeries.PostSeason_B:
						return 900417;
					case SeasonSeries.PostSeason_A:
						return 900418;
					case SeasonSeries.PostSeason_S:
						return 900419;
				}
			}
			else
			{
				switch (type)
				{
					case SeasonSeries.PostSeason_C:
						return 911039;
					case SeasonSeries.PostSeason_B:
						return 911040;
					case SeasonSeries.PostSeason_A:
						return 911041;
					case SeasonSeries.PostSeason_S:
						return 911042;
				}
			}
			return 0;
		}

		public static string GetPostSeasonSeriseTypeNameID(SeasonSeries type, int league)
		{
			string leagueName = string.Empty;
			// A league prefix is added only under CYVERA: league 1 gets one name and any other value
			// the second; round S never gets a prefix.
			if(Config.isCYVERA)
			{
				if(league == 1)
				{
					leagueName = Manage.Utility.GetString(900402);
				}
				else
				{
					leagueName = Manage.Utility.GetString(900403);
				}
			}

			switch (type)
			{
				case SeasonSeries.PostSeason_C:
					return leagueName + Manage.Utility.GetString(900416);
				case SeasonSeries.PostSeason_B:
					return leagueName + Manage.Utility.GetString(900417);
				case SeasonSeries.PostSeason_A:
					return leagueName + Manage.Utility.GetString(900418);
				case SeasonSeries.PostSeason_S:
					return Manage.Utility.GetString(900419);
			}
			return string.Empty;
		}
		public static string GetSeasonResultTitle(SeasonSeries type, int userLeague)
		{
			string title = string.Empty;
			// Relies on enum order: every series up to and including PennantResult gets the
			// pennant title, and every later one gets the 900423 title.
			if (type <= SeasonSeries.PennantResult)
			{
				if (Config.isCYVERA)
				{
					int viewName = 0;
					if (userLeague == 1)
					{
						viewName = 900402;
					}
					else
					{
						viewName = 900403;
					}
					title = string.Format("{0} {1}", Manage.Utility.GetString(viewName), Manage.Utility.GetString(900422));
				}
				else
				{
					title = Manage.Utility.GetString(900422);
				}
			}
			else
			{
				title = Manage.Utility.GetString(900423);
			}
			return title;
		}
 
		/// <summary>
		/// 포스트 시즌에서 현재 라운드 또는 승패 결정을 반환 함
		/// </summary>
		public static string GetPostSeasonSeriseResultName(int rank, int league)
		{
			string name = string.Empty;
			// rank is cast straight to SeasonSeries, so it must hold the enum's numeric value.
			switch ((SeasonSeries)rank)
			{
				// Under CYVERA, rounds C and B both name round B. When neither CYVERA nor SYVIZO is set,
				// the name stays empty.
				case SeasonSeries.PostSeason_C:
				{
					if (Config.isCYVERA)
					{
						name = Manage.Utility.GetStringFormat(911205, GetPostSeasonSeriseTypeNameID(SeasonSeries.PostSeason_B, league));
					}
					else if(Config.isSYVIZO)
					{
						name = Manage.Utility.GetStringFormat(900414, 5);
					}
					break;
				}
				case SeasonSeries.PostSeason_B:
				{
					if (Config.isCYVERA)
					{
						name = Manage.Utility.GetStringFormat(911205, GetPostSeasonSeriseTypeNameID(SeasonSeries.PostSeason_B, league));
					}
					else if(Config.isSYVIZO)
					{
						name = Manage.Utility.GetStringFormat(900414, 4);
					}
					break;
				}
				case SeasonSeries.PostSeason_A:
				{
					if (Config.isCYVERA)
					{
						// (rank - 1) is the series one enum value below the current one, named
						// through the league-aware overload.
						name = Manage.Utility.GetStringFormat(911204, GetPostSeasonSeriseTypeNameID((SeasonSeries)(rank - 1), league));
					}
					else if(Config.isSYVIZO)
					{
						name = Manage.Utility.GetStringFormat(900414, 3);
					}
					break;
				}
				case SeasonSeries.PostSeason_S:
				{
					if (Config.isCYVERA)
					{
						name = Manage.Utility.GetStringFormat(911204, GetPostSeasonSeriseTypeNameID((SeasonSeries)(rank - 1), league));
					}
					else if(Config.isSYVIZO || Config.isCPBL)
					{
						// The bool overload returns the short round-S ID here, which is looked up
						// and joined with the 911726 text.
						name = string.Format("{0} {1}", Manage.Utility.GetString(GetPostSeasonSeriseTypeNameID(SeasonSeries.PostSeason_S, false)), Manage.Utility.GetString(911726));
					}
					break;
				}
				case SeasonSeries.SeriesResult:
				{
					if (Config.isCYVERA)
					{
						name = Manage.Utility.GetStringFormat(911203, GetPostSeasonSeriseTypeNameID(SeasonSeries.PostSeason_S, league));
					}
					else
					{
						// Every flag other than CYVERA takes this branch, unlike the cases above,
						// which stay empty without a matching flag.
						name = string.Format("{0} {1}", Manage.Utility.GetString(GetPostSeasonSeriseTypeNameID(SeasonSeries.PostSeason_S, false)), Manage.Utility.GetString(911725));
					}
					break;
				}
			}
			return name;
		}

		//Lineup Item Name
		public static string GetLineupItemPitcherName(int slotIndex)
		{
			// Slots 0 to 4 share one label, 5 to 10 each have their own, and any other index shows
			// "--".
			switch (slotIndex)
			{
				case 0: case 1: case 2: case 3: case 4: return Manage.Utility.GetString(900026);	
				case  5: return Manage.Utility.GetString(900034);
				case  6: return Manage.Utility.GetString(900035);			
				case  7: return Manage.Utility.GetString(900036);
				case  8: return Manage.Utility.GetString(900037);
				case  9: return Manage.Utility.GetString(900038);
				case 10: return Manage.Utility.GetString(900028);
			}
			return "--";
		}
	}
}
