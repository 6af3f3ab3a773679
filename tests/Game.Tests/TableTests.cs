using Xunit;

// The game's tables: every registered table loads from Resources/TBL through AppTables, and the
// lookups team creation rests on find their rows.
namespace Game.Tests
{
public class TableTests
{
	/// <summary>The registered tables that do not load (the game's own log is compiled out).</summary>
	static string FailedTables()
	{
		var tables = (System.Collections.Generic.List<ITable>)typeof(TableManager)
			.GetField("lstTable", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(Singleton<TableManager>.Inst);
		var failed = new System.Collections.Generic.List<string>();
		foreach (ITable table in tables)
		{
			bool ok;
			try { table.Destroy(); ok = table.Initialize(); }
			catch (System.Exception e) { ok = false; failed.Add(table.GetType().Name + " " + e.Message); continue; }
			if (!ok) failed.Add(table.GetType().Name);
		}
		return string.Join(", ", failed);
	}

	[Fact]
	public void TablesLoadAndTeamCreationFindsItsRows()
	{
		// Another test may have started the game (and loaded the tables) before this one.
		AppTables.Destroy();
		Assert.True(AppTables.Initialize());
		Assert.True(AppTables.isValid, "not loaded: " + FailedTables());

		// Team creation offers the teams of TeamCreateListTBL; each has a group and default cards.
		var teams = TeamCreateListTBL.GetDataList();
		Assert.Equal(4, teams.Count);
		int teamNo = teams[0].teamNo;
		Assert.NotNull(TeamGroupTBL.GetData(teamNo));

		var defaults = TeamCreatePlayerDefaultTBL.GetTeamNationData(teamNo);
		Assert.Equal(25, defaults.Count);   // a full roster: 14 batters, 11 pitchers
		PlayerData player = PlayerTBL.GetData(defaults[0].playeruID);
		Assert.NotNull(player);
		Assert.Equal(teamNo, player.teamNO);

		Assert.Equal("OK", StringTBL.GetString(900951, (int)GameSetting.LANGUAGE.ENG));

		// PatchComplete destroys and rebuilds the app data: the tables load again the same way.
		AppTables.Destroy();
		Assert.True(AppTables.Initialize());
		Assert.True(AppTables.isValid);
		Assert.Equal(4, TeamCreateListTBL.GetDataList().Count);
	}

	[Fact]
	public void TablesReadDecimalPointsOnACommaDecimalDevice()
	{
		var culture = System.Globalization.CultureInfo.CurrentCulture;
		try
		{
			System.Globalization.CultureInfo.CurrentCulture = new System.Globalization.CultureInfo("de-DE");
			AppTables.Destroy();
			Assert.True(AppTables.Initialize());
			Assert.Equal(0.15f, AIDefenseConstTBL.GetData(AIDefenseConstantsType.Best_Reaction_Time_Infielder));
			Assert.Equal(1.0f, GameSpeedTBL.GetData(GameSpeedType.Versus_Speed));
		}
		finally
		{
			System.Globalization.CultureInfo.CurrentCulture = culture;
			AppTables.Destroy();
			AppTables.Initialize();
		}
	}
}
}
