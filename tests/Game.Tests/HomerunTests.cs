using System.Linq;
using System.Reflection;
using Match;
using Xunit;

// The homerun mode: a run played in the play scene, its balls told to the server and
// its result recorded by it.
namespace Game.Tests
{
public class HomerunTests
{
	/// <summary>Mode select, homerun, select player: the roster's batters are listed, the person taps one and he is
	/// marked and named as the pick; start; a swing too early misses, then the person swings
	/// when the ball is in the batting zone and meets it; the clock runs out and back in the homerun scene
	/// the server's record of the run (its points, homeruns and longest ball) is shown and the batter's line counts it; the
	/// run does not beat the team's best (its first card's), so the ranking still names that run's batter.</summary>
	[Fact]
	public void HomerunModeRunReachesItsResultWithTheServersRecord()
	{
		Lobby.Enter();
		// a team whose best point is of a week gone (the server makes it for this check and takes it off the lists after)
		GameServer.Account past;
		lock (Lobby.Server.gate)
		{
			past = Lobby.Server.store.Create("homerun-past-week");
			past.teamName = "Wrens";
			past.teamCreated = true;
			past.homerunWeek = GameServer.LobbyInfoHandlers.WeekNo() - 2;
			past.progress.homerunPoint = 900000;
		}
		// the person's team at 0 points this week, having played the mode before (put back after)
		GameServer.Account own = Lobby.Account;
		int ownWeek, ownPoint;
		int[] ownRecord;
		lock (Lobby.Server.gate)
		{
			ownWeek = own.homerunWeek;
			ownPoint = own.progress.homerunPoint;
			own.records.TryGetValue("homerun", out ownRecord);
			own.homerunWeek = GameServer.LobbyInfoHandlers.WeekNo();
			own.progress.homerunPoint = 0;
			own.records["homerun"] = new[] { 1, 0, 100, 0, 0 };
		}
		string modeSelect;
		try
		{
			Lobby.Open(nameof(MainMenuSceneUI.OnPlayMode), "GameModeScene");
			modeSelect = string.Join(" | ", UnityEngine.Internal.Host.ActiveBehaviours().OfType<GameModeItemUI>().Select(i => string.Join(", ", i.GetComponentsInChildren<UILabel>(false).Select(l => l.text))));
			Person.Tap<GameModeSceneUI>(nameof(GameModeSceneUI.OnClickAction), GameModeSelectUI.BTN.Homerun, null);
			Assert.True(Person.WaitFor(() => Person.Scene == "HomerunScene", 10), "not opened: " + Person.Shown());
			Lobby.Settle();
		}
		finally
		{
			lock (Lobby.Server.gate)
			{
				past.teamCreated = false;
				own.homerunWeek = ownWeek;
				own.progress.homerunPoint = ownPoint;
				if (ownRecord != null) own.records["homerun"] = ownRecord; else own.records.Remove("homerun");
			}
		}
		// the ranking and "My rank" count this week's points alone, alike
		Homerun.RankListInfo ranking = Singleton<HomerunManager>.Inst.GetRankInfo();
		Assert.True(!ranking.lstUserRank.Exists(x => x.teamName == "Wrens") && ranking.myRankInfo.rank == ranking.lstUserRank.FindIndex(x => x.teamName == Lobby.TeamName) + 1,
			"my rank " + ranking.myRankInfo.rank + " of the ranking: " + string.Join(", ", ranking.lstUserRank.Select(x => x.teamName)));
		// a team at 0 points this week is not rated on either screen: the mode select's "Not rated", the homerun screen's rank 0, off its list
		Assert.Contains(modeSelect.Split(" | "), i => i.StartsWith(Manage.Utility.GetString(901008) + ", ") && i.Contains(Manage.Utility.GetString(901067)));
		Assert.True(ranking.myRankInfo.rank == 0, "a team at 0 points ranks " + ranking.myRankInfo.rank + " on the homerun screen; the mode select shows " + modeSelect);
		Person.Tap<HomerunMainSceneUI>(nameof(HomerunMainSceneUI.OnClickSelectPlayer));
		// the start screen lists the roster's batters on cards; the person taps one not marked, not the team's first card
		var batters = Singleton<CardManager>.Inst.GetRosterBatters().Select(b => b.uniqueID).OrderBy(u => u);
		SmallCardItem[] cards = null;
		Assert.True(Person.WaitFor(() => Person.Screen<HomerunLineupInfoUI>() != null
			&& (cards = Person.Screen<HomerunLineupInfoUI>().GetComponentsInChildren<SmallCardItem>().Where(c => c.playerBase != null).ToArray()).Select(c => c.uniqueID).OrderBy(u => u).SequenceEqual(batters), 5),
			"the start screen does not list the batters: " + (cards == null ? Person.Shown() : string.Join(" ", cards.Select(c => c.uniqueID))));
		int first, firstID;
		lock (Lobby.Server.gate) { first = Lobby.Account.cards[0].uniqueID; firstID = Lobby.Account.cards[0].playerID; }
		SmallCardItem card = cards.First(c => c.uniqueID != first && !c.isSelected);
		PlayerBase picked = card.playerBase;
		int batter = picked.uniqueID;
		card.OnCardClick();
		Assert.Equal(new[] { batter }, cards.Where(c => c.isSelected).Select(c => c.uniqueID));
		Assert.Contains("label_Name: " + picked.name, Person.Labels<HomerunSelectPlayerInfoUI>());
		// the buff choice: a line for each buff of the table, its name, its price, off; a tap turns one on, another off again
		string Buffs() => Person.Labels<HomerunBuffItemInfoUI>() + "\n";
		HomerunBuffItemData power = HomerunBuffItemTBL.GetData((int)BuffItemEffectType.Buff_Power);
		string powerLine = Manage.Utility.GetString(power.buffNameStringID) + ": " + Manage.Utility.GetStringFormat(901062, Manage.Utility.GetMoneyText(power.buffMoney)) + " (";
		Assert.True(Buffs().Contains(powerLine + Manage.Utility.GetString(STRING.ACTIVE_OFF) + ")\n") && Buffs().Split('\n').Length == (int)BuffItemEffectType.e_MAX + 1, "the buffs: " + Buffs());
		Person.Tap<HomerunBuffItemInfoUI>(nameof(HomerunBuffItemInfoUI.OnClickBuff), (int)BuffItemEffectType.Buff_Power);
		Assert.Contains(powerLine + Manage.Utility.GetString(STRING.ACTIVE_ON) + ")\n", Buffs());
		Person.Tap<HomerunBuffItemInfoUI>(nameof(HomerunBuffItemInfoUI.OnClickBuff), (int)BuffItemEffectType.Buff_Power);
		Assert.Contains(powerLine + Manage.Utility.GetString(STRING.ACTIVE_OFF) + ")\n", Buffs());
		GameServer.Account account = Lobby.Account;
		int games;
		long cash;
		lock (Lobby.Server.gate)
		{
			// the team's best run so far was hit with its first card, for more points than this run makes
			account.homerunPlayer = first;
			account.progress.homerunPoint = 100000;
			// 5 diamonds, which the start's answer tells the client (put back after)
			cash = account.cash;
			account.cash = 5;
			games = account.LineOf(false, batter, "homerun")[(int)BatterRecord.Type.Game];
		}
		Person.Tap<HomerunStartSceneUI>(nameof(HomerunStartSceneUI.OnClickStartGame));
		Assert.True(Person.WaitFor(() => Person.Scene == "GamePlayScene" && Instance.gameMgr != null && !Instance.isLoading && Instance.gameMgr.GetGameState() == StateType.MatchInfo, 20), "no play scene: " + Person.Shown());
		Person.Tap<GameHRModePlayUI>(nameof(GameHRModePlayUI.OnClickStart));
		// the play screen shows the clock the run has left, and the points and combo the batter has made
		HRDerbyPlayerEx user = Instance.dataMgr.hrDerby.GetPlayerRound().GetUserPlayer();
		string shown = "";
		System.Func<bool> boardShowsTheRun = () =>
		{
			string Text(string name) => Person.Screen<GameHRModePlayUI>()?.GetComponentsInChildren<UILabel>().Where(l => l.name == name).Select(l => l.text).FirstOrDefault() ?? "none";
			shown = Text("label_Time") + " s, " + Text("label_Point") + " points, combo " + Text("label_Combo");
			return Instance.dataMgr != null && Text("label_Time") == UnityEngine.Mathf.CeilToInt(UnityEngine.Mathf.Max(0f, Instance.dataMgr.hrDerby.info.playTime)).ToString()
				&& Text("label_Point") == Manage.Utility.GetMoneyText(user.curPoint) && Text("label_Combo") == user.comboCount.ToString();
		};
		Assert.True(Person.WaitFor(boardShowsTheRun, 2), "the play screen shows " + shown);
		bool pointsShown = false;
		// a swing as the ball leaves the hand meets nothing
		Assert.True(Person.WaitFor(() => Instance.gameMgr.GetGameState() == StateType.Throw, 10) && ZoneRatio() < 0f, "no pitch");
		Person.Tap<MatchBatterUI>(nameof(MatchBatterUI.OnSwing));
		Assert.True(Instance.gameMgr.gameInfo.isSwing && !Instance.gameMgr.gameInfo.isHit, "an early swing met the ball");
		Person.WaitFor(() => Instance.gameMgr.GetGameState() != StateType.Throw, 5);
		int swings = 0, hits = 0;
		for (int pitch = 0; Person.Scene == "GamePlayScene" && pitch < 60; ++pitch)
		{
			// the person swings at the first pitches when the ball comes into the batting zone, then
			// takes the pitches (long homeruns add time) until the clock runs out
			if (!Person.WaitFor(() => Person.Scene != "GamePlayScene" || Instance.gameMgr.GetGameState() == StateType.Throw && 0f <= ZoneRatio(), 10) || Person.Scene != "GamePlayScene") break;
			if (swings < 5 && ZoneRatio() <= 1f)
			{
				Person.Tap<MatchBatterUI>(nameof(MatchBatterUI.OnSwing));
				if (Instance.gameMgr.gameInfo.isSwing) ++swings;
				if (Instance.gameMgr.gameInfo.isHit) ++hits;
			}
			Person.WaitFor(() => Person.Scene != "GamePlayScene" || Instance.gameMgr.GetGameState() != StateType.Throw, 5);
			if (!pointsShown && 0 < user.curPoint && Person.Scene == "GamePlayScene")
			{
				Assert.True(Person.WaitFor(() => Person.Scene != "GamePlayScene" || boardShowsTheRun(), 2), "the play screen shows " + shown + " after the batter made " + user.curPoint);
				pointsShown = true;
			}
		}
		Assert.True(swings > 0, "no swing taken");
		Assert.True(hits > 0, "no swing of " + swings + " made contact");
		Assert.True(pointsShown, "no points made");
		Assert.True(Person.WaitFor(() => Person.Scene == "HomerunScene" && (Person.Screen<MessageItemBoxUI>() != null || Person.Screen<MessageBoxUI>() != null), 30), "no result: " + Person.Shown());
		Homerun.ResultInfo result = Singleton<HomerunManager>.Inst.GetResult();
		// the server's record of the run: the balls put in play scored and the longest one's distance
		Assert.True(result.point > 0 && result.distance > 0, "no ball in play recorded: " + result.point + " " + result.distance);
		lock (Lobby.Server.gate)
		{
			Assert.False(account.inMatch);
			Assert.Equal(games + 1, account.LineOf(false, batter, "homerun")[(int)BatterRecord.Type.Game]);
			Assert.Equal(first, account.homerunPlayer);
			Assert.True(result.hrCount <= account.Record("homerun")[0] && result.distance <= account.Record("homerun")[2] && result.point <= account.progress.homerunPoint, "not recorded");
		}
		Assert.True(Person.Thrown() == "", Person.Thrown());
		Lobby.Settle();
		// the ranking's row of the team names the player its best run was hit with
		Assert.True(Person.WaitFor(() => Singleton<HomerunManager>.Inst.GetRankInfo().lstUserRank.Exists(x => x.teamName == Lobby.TeamName && x.playerID == firstID), 5),
			"the ranking names another player: " + Person.Labels<HomerunRankInfoUI>());
		// "My rank": the team's rank and its row's rewards (gold and the item) in the reward slots
		int rank;
		lock (Lobby.Server.gate) rank = Lobby.Server.store.all.Count(x => x.teamCreated && x.homerunWeek == account.homerunWeek && x.progress.homerunPoint > account.progress.homerunPoint) + 1;
		HomerunWeeklyResultRewardData row = HomerunWeeklyResultRewardTBL.GetRewardItemData(rank);
		string mine = Person.Labels<HomerunUserInfoUI>() + " |";
		Assert.True(mine.Contains("label_UserRankValue: " + Manage.Utility.GetStringFormat(900414, rank) + " |")
			&& mine.Contains("label_ItemName: " + Manage.Utility.GetItemName(GameServer.ShopHandlers.ITEM_GOLD, row.rewardMoney) + " |")
			&& mine.Contains("label_ItemName: " + Manage.Utility.GetItemName(row.rewardItem, row.rewardItem_Value) + " |"), "my rank " + rank + " shows: " + mine);
		// the rank rewards' box lists each row of the table: its ranks and its rewards
		Person.Tap<HomerunMainSceneUI>(nameof(HomerunMainSceneUI.OnClickRankRewardInfo));
		Assert.True(Person.WaitFor(() => Person.Screen<HomerunRankRewardBoxUI>() != null, 5), "no rank rewards: " + Person.Shown());
		string tiers = Person.Labels<HomerunRankRewardBoxUI>();
		foreach (HomerunWeeklyResultRewardData tier in HomerunWeeklyResultRewardTBL.GetRewardItemDataList())
			Assert.True(tiers.Contains((tier.rankingMIN == tier.rankingMAX ? Manage.Utility.GetStringFormat(900414, tier.rankingMIN) : Manage.Utility.GetStringFormat(917105, tier.rankingMIN, tier.rankingMAX))
				+ "  " + Manage.Utility.GetStringFormat(901062, Manage.Utility.GetMoneyText(tier.rewardMoney)) + ", " + Manage.Utility.GetItemName(tier.rewardItem) + " x" + Manage.Utility.GetMoneyText(tier.rewardItem_Value)), "the rank rewards: " + tiers);
		Person.Tap<HomerunRankRewardBoxUI>(nameof(HomerunRankRewardBoxUI.OnClickClose));
		// a start with Combo Shield (10 diamonds) is refused: the shop's question for diamonds shows
		Person.Tap<HomerunMainSceneUI>(nameof(HomerunMainSceneUI.OnClickSelectPlayer));
		Person.Tap<HomerunBuffItemInfoUI>(nameof(HomerunBuffItemInfoUI.OnClickBuff), (int)BuffItemEffectType.Buff_Combo_Shield);
		Person.Tap<HomerunStartSceneUI>(nameof(HomerunStartSceneUI.OnClickStartGame));
		bool asked = Person.WaitFor(() => Person.Screen<MessageBoxUI>() != null, 5);
		lock (Lobby.Server.gate) account.cash = cash;
		Assert.True(asked && Person.Labels<MessageBoxUI>().Contains("Message: [00deff]" + Manage.Utility.GetString(900084) + "[-] " + Manage.Utility.GetString(900601)), "no refusal shown: " + Person.Shown());
		Person.Tap<MessageBoxUI>(nameof(MessageBoxUI.OnCancel));
		Lobby.Home();
	}

	/// <summary>The homerun week of the team's best run ends: the next visit to the homerun mode pays the ended week's
	/// rank its HomerunWeeklyResultRewardTBL row and the box shows the week, the rank, the record and the rewards; the
	/// gold reaches the top bar and the new week's point starts at 0.</summary>
	[Fact]
	public void TheEndedHomerunWeekIsPaidAndShown()
	{
		Lobby.Enter();
		GameServer.Account account = Lobby.Account;
		int week = GameServer.LobbyInfoHandlers.WeekNo() - 1;
		long gold, cash;
		lock (Lobby.Server.gate)
		{
			// the team's best run was made last week, the best of that week
			account.homerunWeek = week;
			account.progress.homerunPoint = 123456;
			gold = account.point;
			cash = account.cash;
		}
		HomerunWeeklyResultRewardData row = HomerunWeeklyResultRewardTBL.GetRewardItemData(1);
		Lobby.Open(nameof(MainMenuSceneUI.OnPlayMode), "GameModeScene");
		Person.Tap<GameModeSceneUI>(nameof(GameModeSceneUI.OnClickAction), GameModeSelectUI.BTN.Homerun, null);
		Assert.True(Person.WaitFor(() => Person.Scene == "HomerunScene" && Person.Screen<HomerunWeeklyRewardBoxUI>() != null, 10), "no weekly reward: " + Person.Shown());
		Lobby.Settle();
		string labels = Person.Labels<HomerunWeeklyRewardBoxUI>();
		Assert.True(labels.Contains(Manage.Utility.GetStringFormat(914033, week)) && labels.Contains("label_Rank: " + Manage.Utility.GetStringFormat(900414, 1))
			&& labels.Contains("label_Record: " + Manage.Utility.GetMoneyText(123456)), "the box shows: " + labels);
		Homerun.RewardInfo shown = Singleton<HomerunManager>.Inst.GetWeeklyRewardInfo().rewardItemInfo;
		Unit.ItemUnitUI[] slots = Person.Screen<HomerunWeeklyRewardBoxUI>().GetComponentsInChildren<Unit.ItemUnitUI>(false);
		Assert.True(shown.GetRewardItemCount() == 2 && slots.Length == 2 && shown.lstRewardItem[0].itemCount == row.rewardMoney && shown.lstRewardItem[1].itemID == row.rewardItem && shown.lstRewardItem[1].itemCount == row.rewardItem_Value,
			"rewards shown: " + slots.Length + " of " + string.Join(" ", shown.lstRewardItem.Select(r => r.itemID + "x" + r.itemCount)));
		lock (Lobby.Server.gate)
			Assert.True(account.point == gold + row.rewardMoney && account.cash == cash + row.rewardItem_Value && account.progress.homerunPoint == 0,
				"paid " + (account.point - gold) + " gold, " + (account.cash - cash) + " cash, point " + account.progress.homerunPoint);
		Assert.True(Person.WaitFor(() => SeasonTests.TopBarGold() == gold + row.rewardMoney, 5), "top bar: " + SeasonTests.TopBarGold());
		Person.Tap<HomerunWeeklyRewardBoxUI>(nameof(HomerunWeeklyRewardBoxUI.OnClick_Close));
		Assert.True(Person.Thrown() == "", Person.Thrown());
		Lobby.Home();
	}

	/// <summary>Where a swing now would meet the pitch in the batting zone (0 its front, 1 its back), as the
	/// tutorial's batting steps time it.</summary>
	internal static float ZoneRatio()
	{
		GameManager g = Instance.gameMgr;
		UnityEngine.Vector3 contact = g.ballMgr.splineBall.FindPosition(g.ballMgr.pitchRatio + GameGlobal.Inst.hitMotionTime / g.gameInfo.ballSpeed);
		float distance = UnityEngine.Mathf.Abs(contact.z - (GameConfigTBL.GetData(GameConfigType.ThrowDistance) - 1f));
		return Utility.Ratio(GameConfigTBL.GetData(GameConfigType.StrikeZoneBeginPerone), GameConfigTBL.GetData(GameConfigType.StrikeZoneEndPerone), distance);
	}
}
}
