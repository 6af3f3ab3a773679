/*
 * Builds a grid of three Element_PriceSlot instances from a pooled prefab and fills them from a
 * GoodsData. Awake creates the pool and the list. Setup clears the pooled children, adds slots 0
 * to 2 wired to onClickSlot and repositions the grid. Adjust then matches each non-null slotData
 * entry to the slot with the same index and selects slot 0.
 */
using UnityEngine;
using System.Collections.Generic;

public class GoodsPriceListUI : MonoBehaviour 
{
    public dgOnUIEventArg1 onClickSlot;

    /// <summary>
    /// Cleanup drops both references, and Awake is the only place shown that creates them.
    /// </summary>
    GameObjectPool goPool_Slot;
    List<Element_PriceSlot> slotList;

    [SerializeField]
    UIGrid grid;

    [SerializeField]
    GameObject prefab;

    void Awake()
    {
        if(null == goPool_Slot)
        {
            goPool_Slot = GameObjectPool.MakeComponent(gameObject, prefab, 3, 1); 
        }

        if (slotList == null)
        {
            slotList = new List<Element_PriceSlot>();
        }
    }

    public void Cleanup()
    {
        goPool_Slot = null;
        if (slotList != null)
        {
            slotList.Clear();
        }
        slotList = null;
    }

    //구매 패키지
    public void Setup()
    {
        goPool_Slot.Remove(grid.gameObject);
        slotList.Clear();

        SetupSlot(0);
        SetupSlot(1);
        SetupSlot(2);
        
        grid.repositionNow = true;
    }

    GameObject SetupSlot(int slotIdx)
    {
        var goSlot = goPool_Slot.AddChild(grid.gameObject);
        // A missing instance or component skips that index, so Adjust finds no slot to fill for
        // it.
        if (null == goSlot)
            return null;

        var elementSlot = goSlot.GetComponent<Element_PriceSlot>();

        if (null == elementSlot)
            return null;

        elementSlot.onClickSlot = onClickSlot;
        elementSlot.Setup(slotIdx);
        slotList.Add(elementSlot);

        return goSlot;
    }

    public void Adjust(GoodsData goodsData)
    {
		for (int i = 0; i < goodsData.slotData.Count; i++)
		{
			if (goodsData.slotData[i] == null)
				continue;

			// slotData entries past index 2 match no slot and are not shown.
			foreach (var elementSlot in slotList)
			{
				if (elementSlot.slotIdx == i)
				{
					elementSlot.Apply(goodsData, goodsData.slotData[i], CheckDayLimitItem(goodsData), i == 0);
					break;
				}
			}
		}
    }

    bool CheckDayLimitItem(GoodsData goods)
    {
        ItemTBLData item_data = ItemTBL.GetData(goods.itemUID);
        if (item_data == null)
        {
            UnityEngine.Debug.LogErrorFormat("Find Error Item UID : {0}", goods.itemUID);
            return false;
        }

        // Property 2 marks a day-limit item; an unknown UID logs an error and counts as not
        // day-limited.
        return (item_data.itemProperty == 2) ? true : false;
    }
}
