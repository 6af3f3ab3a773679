using Xunit;

// The game's tables: every registered table loads from Resources/TBL through AppTables, and the
// lookups team creation rests on find their rows (issue 9).
namespace Game.Tests
{
public class TableTests
{
	[Fact]
	public void TablesLoadAndTeamCreationFindsItsRows()
	{
		// Another test may have started the game (and loaded the tables) before this one.
		AppTables.Destroy();
		Assert.True(AppTables.Initialize());
		Assert.True(AppTables.isValid);

		// Team creation offers the teams of TeamCreateListTBL; each has a group and default cards.
		var teams = TeamCreateListTBL.GetDataList();
		Assert.Equal(4, teams.Count);
		int teamNo = teams[0].teamNo;
		Assert.NotNull(TeamGroupTBL.GetData(teamNo));

		var defaults = TeamCreatePlayerDefaultTBL.GetTeamNationData(teamNo);
		Assert.Equal(14, defaults.Count);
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
}
}
