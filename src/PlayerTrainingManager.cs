/*
 * Previews spending a card's training points on stats. Apply loads the card's available points and
 * builds seven TrainingPoint entries in a fixed order, pitching or batting stats depending on
 * IsPitcher. SetNeedPoint then fills each entry's cost for the next step. CalculateInformation
 * applies a plus or minus step to one entry, charging or refunding its cost in totalUsePoint, and
 * subtractionUsePoint gives what remains.
 */
using System.Collections.Generic;
using Manage;

public class TrainingPoint
{
	public TrainingPoint(PlayerAddStat type, int currStat)
	{
		stat = new StatValue(type, currStat);
		needPoint = 0;
	}

	public StatValue stat { get; private set; }
	public PlayerAddStat type { get { return stat.statType; } }
	public int needPoint { get; private set; }

	public void AddNeddPoint(int value)
	{
		needPoint += value;
	}

	public void SetNeedPoint(int value)
	{
		needPoint = value;
	}

	public class StatValue
	{
		public StatValue(PlayerAddStat type, int statValue, int addValue = 0)
		{
			statType = type;
			this.statValue = statValue;
			statAddValue = addValue;
		}

		public PlayerAddStat statType { get; private set; }
		public int statValue { get; private set; }
		public int statAddValue { get; private set; }
		public int statTotalValue { get { return statValue + statAddValue; } }

		/// <summary>
		/// If the pending amount drops below 0, it is logged and reset to 0.
		/// </summary>
		public void AddStatValue(int value)
		{
			statAddValue += value;
			if (statAddValue < 0)
			{
				UnityEngine.Debug.LogError("IncreaseValue is minus");
				SetStatValue(0);
			}
		}

		public void SetStatValue(int value)
		{
			statAddValue = value;
		}
	}
}

public class PlayerTraining
{
	public int totalUsePoint;
	public int totalCurPoint;

	public PlayerBase playerBase;
	public List<TrainingPoint> list = new List<TrainingPoint>(7);

	public PlayerTraining()
	{
	}

	public int subtractionUsePoint { get { return totalCurPoint - totalUsePoint; } }

	public void Apply(PlayerBase pBase)
	{
		playerBase = pBase;
		totalCurPoint = playerBase.trainingPoint;
		totalUsePoint = 0;

		SetPlayerData();
	}

	// 리스트에 타입과 능력치 저장
	private void SetPlayerData()
	{
		list.Clear();

		if (playerBase.IsPitcher())
		{
			list.Add(new TrainingPoint(PlayerAddStat.P_Control, playerBase.GetStat(PlayerAddStat.P_Control)));
			list.Add(new TrainingPoint(PlayerAddStat.P_Movement, playerBase.GetStat(PlayerAddStat.P_Movement)));
			list.Add(new TrainingPoint(PlayerAddStat.P_Power, playerBase.GetStat(PlayerAddStat.P_Power)));
			list.Add(new TrainingPoint(PlayerAddStat.P_Speed, playerBase.GetStat(PlayerAddStat.P_Speed)));
			list.Add(new TrainingPoint(PlayerAddStat.P_Stamina, playerBase.GetStat(PlayerAddStat.P_Stamina)));
			list.Add(new TrainingPoint(PlayerAddStat.P_Spirits, playerBase.GetStat(PlayerAddStat.P_Spirits)));
			list.Add(new TrainingPoint(PlayerAddStat.P_Recovery, playerBase.GetStat(PlayerAddStat.P_Recovery)));
		}
		else
		{
			list.Add(new TrainingPoint(PlayerAddStat.B_LContact, playerBase.GetStat(PlayerAddStat.B_LContact)));
			list.Add(new TrainingPoint(PlayerAddStat.B_RContact, playerBase.GetStat(PlayerAddStat.B_RContact)));
			list.Add(new TrainingPoint(PlayerAddStat.B_Power, playerBase.GetStat(PlayerAddStat.B_Power)));
			list.Add(new TrainingPoint(PlayerAddStat.B_Eye, playerBase.GetStat(PlayerAddStat.B_Eye)));
			list.Add(new TrainingPoint(PlayerAddStat.B_Speed, playerBase.GetStat(PlayerAddStat.B_Speed)));
			list.Add(new TrainingPoint(PlayerAddStat.B_Defense, playerBase.GetStat(PlayerAddStat.B_Defense)));
			list.Add(new TrainingPoint(PlayerAddStat.B_Throw, playerBase.GetStat(PlayerAddStat.B_Throw)));
		}
	}

	/// <summary>
	/// Must run after Apply, because each entry's needPoint starts at 0.
	/// </summary>
	public void SetNeedPoint()
	{
		for (int i = 0; i < list.Count; ++i)
		{
			CalNeedPoint(i);
		}
	}

	public TrainingPoint GetStatPoint(int index)
	{
		if (index < 0 || list.Count <= index)
		{
			UnityEngine.Debug.LogErrorFormat("TrainingPoint {0}index is not exist!", index);
			return null;
		}

		return list[index];
	}

	//increase, decrease function
	public bool CalculateInformation(int index, int value)
	{
		// Callers must pass a valid index, because a null from GetStatPoint for a bad index is
		// dereferenced directly.
		GetStatPoint(index).stat.AddStatValue(value);

		if (0 < value)//플러스버튼
		{
			// Charges the cost stored before this step, then prices the next one. With needPoint
			// 22 and 30 points available, totalUsePoint becomes 22 and subtractionUsePoint 8.
			totalUsePoint += GetStatPoint(index).needPoint;
			CalNeedPoint(index);
			return true;
		}
		else//마이너스버튼
		{
			// Reprices at the lowered stat first, so with the same table row and ffStat the refund
			// equals what was charged to raise it from that level. Returns false once no pending
			// increase is left.
			CalNeedPoint(index);
			totalUsePoint -= GetStatPoint(index).needPoint;
			if (GetStatPoint(index).stat.statAddValue < 1)//더이상 뺄수 없을때
			{
				return false;
			}
			return true;
		}
	}

	private void CalNeedPoint(int index)
	{
		// The table row is chosen by the current total, statValue plus the pending increase; when
		// no row exists, needPoint keeps its old value.
		int stat = GetStatPoint(index).stat.statValue + GetStatPoint(index).stat.statAddValue;
		ManageLevelupNeedPointData data = ManageLevelupNeedPointTBL.GetData(stat);

		// ffStat is the stat read from playerBase with only the Training type flag set.
		var vulue = new Bit32Flag();
		vulue.Active((int)UnitEnum.PlayerStatType.Training);

		if (null != data)
		{
			int ffStat = playerBase.GetStat(GetStatPoint(index).stat.statType, vulue);
			// Example: calcBase 10, calcPlus 2, ffStat 5 and one pending point give a cost of 10 +
			// 2 x 6 = 22.
			GetStatPoint(index).SetNeedPoint(data.calcBase + (data.calcPlus * (ffStat + GetStatPoint(index).stat.statAddValue)));
		}
	}
}
