/*
 * Previews a training experience session for one card. Apply binds the card and loads every Exp
 * item stack from ItemManager as an ExpPoint with zero uses. CalculateAdd and CalculateSub then
 * move one item in or out and recompute the pending experience, total experience and reachable
 * level from the card's stored training EXP.
 */
using System.Collections.Generic;

public class PlayerExp
{
	public PlayerBase playerBase;
	public int totalExp;
	public int nextLevel;
	public List<ExpPoint> listExpPoint = new List<ExpPoint>(4);

	public PlayerExp()
	{
	}

	public int trainingPoint
	{
		// Adds the points granted for the levels from the current level plus one up to nextLevel,
		// as computed by Manage.Utility.
		get { return playerBase.trainingPoint + Manage.Utility.GetTotalLevelupGivePoint(playerBase.cardKind, playerBase.playerLevel + 1, nextLevel); }
	}

	public int addExpData { get; private set; }
	public int maxLevelData { get { return null != playerBase ? Manage.Utility.GetMaxPlayerLevel(playerBase.cardKind, playerBase.breakValue) : 0; } }

	public void Apply(PlayerBase pBase)
	{
		playerBase = pBase;
		SetListData();
	}

	private void SetListData()
	{
		Reset();
		List<ItemData> listItem = null;

		Singleton<ItemManager>.Inst.GatherItemByEffCategory((int)ItemEffType.Exp, out listItem);  // 경험치 아이템 수집
		if (listItem.Count > 0)
		{
			foreach (var obj in listItem)
			{
				var exp = new ExpPoint(obj.nStackCount, 0, obj.nItemEffValue, obj.nUniqueID);
				if (null != exp)
				{
					listExpPoint.Add(exp); // [소유 아이템갯수][사용 아이템 갯수][경험치][ItemData의 유니크ID]
				}
			}
		}
	}

	/// <summary>
	/// Reads playerBase, so Apply must have set it first.
	/// </summary>
	public void Reset()
	{
		nextLevel = playerBase.playerLevel;
		totalExp = playerBase.trainingEXP;
		addExpData = 0;
		if (null != this.listExpPoint)
		{
			this.listExpPoint.Clear();
		}
	}

	public ExpPoint GetExpPoint(int index)
	{
		if (index < 0 || listExpPoint.Count <= index)
		{
			UnityEngine.Debug.LogErrorFormat("ExpPoint {0}index is not exist!", index);
			return null;
		}

		return listExpPoint[index];
	}

	//increase, decrease function
	public void CalculateAdd(int index)
	{
		// 아이템 사용갯수
		GetExpPoint(index).AddItemUseCount(1);
		// 추가 경험치
		addExpData += GetExpPoint(index).expValue;
		// 전체 경험치
		totalExp = playerBase.trainingEXP + addExpData;
		// 전체 경험치추가 레벨!
		nextLevel = Manage.Utility.GetPlayerLevelByExp(playerBase.cardKind, totalExp, playerBase.breakValue);
	}

	/// <summary>
	/// Callers must pass a valid index, because a null from GetExpPoint is dereferenced here.
	/// Example: with trainingEXP 100, adding one 50-EXP item and then removing it takes totalExp
	/// from 150 back to 100.
	/// </summary>
	public void CalculateSub(int index)
	{
		GetExpPoint(index).AddItemUseCount(-1);
		addExpData -= GetExpPoint(index).expValue;
		totalExp = playerBase.trainingEXP + addExpData;
		nextLevel = Manage.Utility.GetPlayerLevelByExp(playerBase.cardKind, totalExp, playerBase.breakValue);
	}
}
