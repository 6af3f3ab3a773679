/*
 * Tracks one card collection. Its series row and the list of card slots come from the collection
 * tables, and each slot is filled when an inventory card meets its requirements. Filling or
 * releasing slots moves the series state between Normal and NeedReward, and the constructor can
 * mark everything Complete outright. The state lives in NowState on the series data returned by
 * CollectionTBL.
 */
using System.Collections.Generic;

public class CollectionData
{
	public int UniqueID { get; private set; }
	private CollectionSeriesData basicData;
	private List<CollectionListItemData> componentList;

	public bool isValid { get { return (basicData != null ? true : false); } }
	public CollectionSeriesData.State State { get { return basicData.NowState; } }
	public int CardListCount { get { return componentList.Count; } }

	public CollectionData(int collectionID, bool isComplete)
	{
		UniqueID		= collectionID;
		basicData		= CollectionTBL.GetDataFromCollectionID(UniqueID);
		componentList	= CollectionListTBL.GetDataFromCollectionID(UniqueID);
		// With no series row, isValid is false and State must not be read.
		if (basicData == null)
		{
			return;
		}
		
		if(isComplete == true)
		{
			for(int i = 0; i < componentList.Count; ++i)
			{
				componentList[i].IsActive = true;
			}
			basicData.NowState = CollectionSeriesData.State.Complete;
		}
		else
		{
			CheckingCollectionState();
		}
	}

	public void OnState(CollectionSeriesData.State state)
	{
		basicData.NowState = state;
	}

	/// <summary>
	/// A slot fills when the card ID matches and both training EXP and enchant reach the slot's
	/// values. The inventory UID is kept so CancleCollection2IQID can release it. Complete is never
	/// moved back to NeedReward.
	/// </summary>
	public void CheckingCollection2PB(PlayerBase pBase)
	{
		int cnt = 0;
		for (int i = 0; i < componentList.Count; ++i)
		{
			if (componentList[i].CardUID == pBase.playerID)
			{
				if (pBase.trainingEXP >= componentList[i].CardExp 
					&& pBase.playerEnchant >= componentList[i].CardEnchantValue
					&& componentList[i].IsActive == false)
				{
					componentList[i].IsActive = true;
					componentList[i].InvenCardUID = pBase.uniqueID;
				}
			}

			if (componentList[i].IsActive == true)
			{
				++cnt;
			}
		}

		if (cnt == componentList.Count && State != CollectionSeriesData.State.Complete)
		{
			OnState(CollectionSeriesData.State.NeedReward);
		}
	}

	public int CancleCollection2IQID(int carduID)
	{
		int retid = 0;
		for (int i = 0; i < componentList.Count; ++i)
		{
			if (componentList[i].IsActive == true && componentList[i].InvenCardUID == carduID)
			{
				componentList[i].IsActive = false;
				componentList[i].InvenCardUID = 0;
				retid = componentList[i].CardUID;
			}
		}

		// Returns the CardUID of the released slot (the last one if several matched), or 0 if
		// none. Only NeedReward drops back to Normal.
		if (State == CollectionSeriesData.State.NeedReward)
		{
			if (retid > 0)
			{
				OnState(CollectionSeriesData.State.Normal);
			}
		}
		return retid;
	}

	public void CheckingCollectionState()
	{
		int cnt = 0;
		for (int i = 0; i < componentList.Count; ++i)
		{
			if (componentList[i].IsActive == true)
			{
				++cnt;
			}
		}
		if (cnt == componentList.Count)
		{
			OnState(CollectionSeriesData.State.NeedReward);
		}
		else
		{
			OnState(CollectionSeriesData.State.Normal);
		}
	}

	public int HaveCardCount2Collection(out float OutPercent)
	{
		int cnt = 0;
		for (int i = 0; i < componentList.Count; ++i)
		{
			if (componentList[i].IsActive == true)
			{
				++cnt;
			}
		}

		// Example: 3 active of 4 slots gives 75; an empty list gives NaN.
		OutPercent = (float)cnt / (float)componentList.Count;
		OutPercent = OutPercent * 100.0f;

		return cnt;
	}

	public CollectionSeriesData GetBasicInfo()
	{
		return basicData;
	}

	public List<CollectionListItemData> GetCardInfo()
	{
		return componentList;
	}
}
