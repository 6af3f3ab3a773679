using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Training costs of one card kind at one enchant step; one Cost per training step.
/// </summary>
public class TrainingCostData
{
	public class Cost
	{
		public int trainingStep;
		public long trainingCostMoney;
		public int trainingCostItemKind;
		public int trainingCostItemCount;
		public int trainingClearTime;
	}

	public int cardKind;
	public int enchantStep;
	public List<Cost> lstCost = new List<Cost>();

	public int trainingMaxCount { get { return lstCost.Count; } }

	/// <summary>
	/// step is 1-based; a step outside the rows gives null.
	/// </summary>
	public Cost GetCost(int step)
	{
		return lstCost.Find(c => c.trainingStep == step);
	}
}

/// <summary>
/// Player training costs (트레이닝 골드 획득), by card kind and enchant step.
/// </summary>
public class TrainingCostTBL : Singleton<TrainingCostTBL>, ITable
{
	private Dictionary<int, TrainingCostData> dicData = new Dictionary<int, TrainingCostData>();

	public override string ToString()
	{
		return string.Format("TrainingCostTBL({0})", dicData.Count);
	}

	public bool Initialize()
	{
		return LoadData("TBL", "TrainingCostTBL");
	}

	public void Destroy()
	{
		dicData.Clear();
	}

	static int MakeKey(int cardKind, int enchantStep)
	{
		return (cardKind << 8) | (enchantStep & 0xFF);
	}

	/// <summary>
	/// Columns: card kind, enchant step, training step, point cost, item kind, item count, time (s).
	/// </summary>
	bool LoadData(string path, string file)
	{
		TableReader reader = new TableReader();
		if (!reader.Open(path, file, false))
			return false;

		string[] cells;
		while (reader.ReadLine(out cells))
		{
			int i = 0;
			int kind = int.Parse(cells[i++]);
			int enchant = int.Parse(cells[i++]);

			TrainingCostData data;
			if (!dicData.TryGetValue(MakeKey(kind, enchant), out data))
			{
				data = new TrainingCostData();
				data.cardKind = kind;
				data.enchantStep = enchant;
				dicData.Add(MakeKey(kind, enchant), data);
			}

			TrainingCostData.Cost cost = new TrainingCostData.Cost();
			cost.trainingStep = int.Parse(cells[i++]);
			cost.trainingCostMoney = long.Parse(cells[i++]);
			cost.trainingCostItemKind = int.Parse(cells[i++]);
			cost.trainingCostItemCount = int.Parse(cells[i++]);
			cost.trainingClearTime = int.Parse(cells[i++]);
			data.lstCost.Add(cost);
		}
		reader.Close();
		return true;
	}

	public static TrainingCostData GetData(int cardKind, int enchantStep)
	{
		TrainingCostData data = null;
		if (!Inst.dicData.TryGetValue(MakeKey(cardKind, enchantStep), out data))
			Debug.LogErrorFormat("[TBL] {0} : data({1},{2}) is not exists!", Inst.ToString(), cardKind, enchantStep);
		return data;
	}
}
