using System.Collections.Generic;

/// <summary>
/// The auto lineup of the roster screen. A player takes one place: of his cards only the best by
/// overall is lined up. Pitchers: each slot (SP 0-4, RP 5-9, CP 10) takes the best-rated pitcher left
/// at its position, the closer first (the scarcest: one slot, few rated there), then the starters,
/// then the relievers; a slot where nobody left has a rating (a pitcher without one cannot fill it)
/// takes, once all rated ones are placed, the best left by overall. Batters: each field position takes the
/// best-rated player left there, the best hitter left is the DH, and the next 5 sit on the bench
/// (Max); the batting order is by overall. Without DH the pitcher bats ninth (an empty slot,
/// uniqueId 0) and the DH joins the bench. A short list means too few players.
/// </summary>
public static class LineupOptimizer
{
	static readonly PlayerPosition[] fields = { PlayerPosition.C, PlayerPosition.FB, PlayerPosition.SB, PlayerPosition.TB, PlayerPosition.SS, PlayerPosition.LF, PlayerPosition.CF, PlayerPosition.RF };
	static readonly int[] pitcherFillOrder = { 10, 0, 1, 2, 3, 4, 5, 6, 7, 8, 9 };
	const int benchCount = 5;

	static List<PlayerBase> ByOverall(List<PlayerBase> cards)
	{
		List<PlayerBase> list = null != cards ? new List<PlayerBase>(cards) : new List<PlayerBase>();
		list.RemoveAll(p => null == p);
		list.Sort((a, b) => b.overall != a.overall ? b.overall.CompareTo(a.overall) : a.uniqueID.CompareTo(b.uniqueID));
		HashSet<int> players = new HashSet<int>();
		return list.FindAll(p => players.Add(p.playerID));
	}

	public static List<OptimizerData> PitcherOptimize(List<PlayerBase> pitchers)
	{
		List<PlayerBase> left = ByOverall(pitchers);
		PlayerBase[] slots = new PlayerBase[11];
		foreach (int i in pitcherFillOrder)
		{
			PlayerPosition pos = TeamFactory.GetPitcherPositionByLineup(i);
			foreach (PlayerBase p in left)
				if (0 < p.GetPositionStat(pos) && (null == slots[i] || p.GetPositionStat(pos) > slots[i].GetPositionStat(pos))) slots[i] = p;
			if (null != slots[i]) left.Remove(slots[i]);
		}
		List<OptimizerData> result = new List<OptimizerData>();
		for (int i = 0; i < slots.Length; i++)
		{
			if (null == slots[i] && 0 < left.Count) { slots[i] = left[0]; left.RemoveAt(0); }
			if (null == slots[i]) break;
			result.Add(new OptimizerData(slots[i], TeamFactory.GetPitcherPositionByLineup(i), i));
		}
		return result;
	}

	public static List<OptimizerData> BatterOptimize(List<PlayerBase> batters, bool isDH)
	{
		List<PlayerBase> left = ByOverall(batters);
		List<KeyValuePair<PlayerBase, PlayerPosition>> starters = new List<KeyValuePair<PlayerBase, PlayerPosition>>();
		foreach (PlayerPosition pos in fields)
		{
			PlayerBase best = null;
			foreach (PlayerBase p in left)
				if (null == best || p.GetPositionStat(pos) > best.GetPositionStat(pos)) best = p;
			if (null == best) break;
			left.Remove(best);
			starters.Add(new KeyValuePair<PlayerBase, PlayerPosition>(best, pos));
		}
		PlayerBase dh = 0 < left.Count ? left[0] : null;
		if (null != dh) left.RemoveAt(0);
		if (isDH && null != dh) starters.Add(new KeyValuePair<PlayerBase, PlayerPosition>(dh, PlayerPosition.DH));
		starters.Sort((a, b) => b.Key.overall.CompareTo(a.Key.overall));

		List<OptimizerData> result = new List<OptimizerData>();
		foreach (var s in starters) result.Add(new OptimizerData(s.Key, s.Value, result.Count));
		if (!isDH) result.Add(new OptimizerData(null, PlayerPosition.P, result.Count));
		List<PlayerBase> bench = new List<PlayerBase>();
		if (!isDH && null != dh) bench.Add(dh);
		for (int i = 0; i < left.Count && i < benchCount; i++) bench.Add(left[i]);
		foreach (PlayerBase p in bench) result.Add(new OptimizerData(p, PlayerPosition.Max, result.Count));
		return result;
	}
}
