/*
 * Award kinds numbered implicitly: Golden awards 1 to 10, batter awards 11 to 18, pitcher awards
 * 19 to 25, then best and MVP awards up to MaxType 30; inserting one renumbers every member after
 * it.
 */
namespace Season
{
    public enum PlayerAwardType
	{
        None,
		Golden_P,
		Golden_C,
		Golden_1B,
		Golden_2B,
		Golden_3B,
		Golden_SS,
		Golden_LF,
		Golden_CF,
		Golden_RF,
		Golden_DH,
		Batter_AVG,
		Batter_Hits,
		Batter_Homerun,
		Batter_Steal,
		Batter_RBI,
		Batter_Runs,
        Batter_OBP,
        Batter_SLG,
		Pitcher_Win,
		Pitcher_Save,
        Pitcher_WHIP,
        Pitcher_Innings,
        Pitcher_SO,
		Pitcher_ERA,
        Pitcher_Hold,
		Best_Pitcher,
		Best_Batter,
		Season_MVP,
		Series_MVP,
		MaxType			
	}
}
