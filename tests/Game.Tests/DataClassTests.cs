using Xunit;

// Team management data: a card's stats and overall, and a roster lineup (issue 10).
namespace Game.Tests
{
public class DataClassTests
{
	private static PlayerData Batter(int value)
	{
		var data = new PlayerData { playerID = 1, mainPosition = (int)PlayerPosition.CF };
		for (int i = (int)PlayerAddStat.B_LContact; i <= (int)PlayerAddStat.B_Eye; ++i) data.stats[i] = value;
		return data;
	}

	[Fact]
	public void OverallFollowsStatsAndBonuses()
	{
		var card = new PlayerBase(10, Batter(70));
		Assert.False(card.isPitcher);
		Assert.Equal(70, card.overall);

		card.trainingStatus.Set(PlayerAddStat.B_Power, 7);
		Assert.Equal(77, card.GetStat(PlayerAddStat.B_Power));
		Assert.Equal(71, card.overall);

		PlayerBase copy = card.Clone();
		copy.trainingStatus.Set(PlayerAddStat.B_Power, 0);
		Assert.Equal(77, card.GetStat(PlayerAddStat.B_Power));
		Assert.Equal(70, copy.GetStat(PlayerAddStat.B_Power));
	}

	[Fact]
	public void RosterLineupTracksCards()
	{
		var roster = new Roster(Roster.defRosterNo);
		var card = new PlayerBase(10, Batter(60));
		roster.ApplyLineup(0, PlayerPosition.CF, card, true);
		Assert.True(card.IsIncludeToRoster(Roster.defRosterNo));
		Assert.Equal(0, card.batterIndex);
		Assert.Same(card, roster.GetLineupBatterByIndex(0));

		var other = new PlayerBase(11, Batter(65));
		roster.AdjustLineup(10, other);
		Assert.False(card.IsIncludeToRoster());
		Assert.Same(other, roster.GetLineupBatter(11));
		Assert.Single(roster.GetLineupPlayers());
	}
}
}
