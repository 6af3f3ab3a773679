/*
 * Loads in-app purchase products from ChargeTBL, one NewChargeData per market and product, and
 * formats their prices. ChargeTBL finds products by UID and market, by item id, or by product id
 * and market, or lists one market's products. Each single-product lookup is a linear scan that
 * returns the first match or null.
 */
using System.Collections.Generic;
using UnityEngine;

public class NewChargeData
{
	public int UID;					// 기본키
	public int market;				// 마켓종류
	public string productID;		// 인앱결제 상품 ID
	public string itemID;			// 인앱결제 상품 시리얼
	public byte chargeType;			// 블루칩 구매가능상품, 골드구매가능상품 구분
	public string useMoney;			// 상품 원가
	public string realPrice;		// 가격(이베이는 전송을 하지 않습니다)
	
	/// <summary>
	/// Market 2 is treated as won, and every other market as dollars.
	/// </summary>
	public string getCurrencyCd()
	{
		return (market == 2) ? "KRW" : "USD";
	}

    public string getCurrencySymbol()
    {
        return (market == 2) ? "₩" : "$";
    }

    /// <summary>
    /// For markets 2 and 3, useMoney must be a whole number and gains group separators; for
    /// example, "12000" becomes "12,000" under an English locale. Other markets return the text
    /// unchanged, such as "0.99".
    /// </summary>
    public string getAmount()
	{
		if (market == 2 || market == 3)
		{
			return string.Format("{0:n0}", int.Parse(useMoney));
		}
		return useMoney;
	}

    /// <summary>
    /// Joins the symbol and the amount: market 2 with "12000" gives "₩12,000", and market 1 with
    /// "0.99" gives "$0.99".
    /// </summary>
    public string getDispAmount()
    {
        return string.Format("{0}{1}", getCurrencySymbol(), getAmount());
    }
}

public class ChargeTBL : Singleton<ChargeTBL>, ITable
{
	private List<NewChargeData> listData;

	public ChargeTBL()
	{
		listData = new List<NewChargeData>();
	}
	
	public override string ToString()
	{
		return string.Format("ChargeTBL({0})", listData.Count);
	}
	
	public bool Initialize()
	{
		return LoadData("TBL", "ChargeTBL");
	}
	
	public void Destroy()
	{
		listData.Clear();
	}
	
	bool LoadData(string path, string file)
	{
		TableReader T = new TableReader();

		if (!T.Open(path, file, false))
		{
			return false;
		}

		// Seven columns per line. Only UID, market and chargeType are parsed as numbers; the rest
		// are kept as text, so price formatting happens later in getAmount.
		while (T.ReadLine(out string[] data))
		{
			NewChargeData tblData = new NewChargeData();
			int index = 0;
			
			tblData.UID			= int.Parse	(data[index++]);
			tblData.market		= int.Parse	(data[index++]);
			tblData.productID	= data[index++];
			tblData.itemID		= data[index++];
			tblData.chargeType	= byte.Parse(data[index++]);
			tblData.useMoney	= data[index++];
			tblData.realPrice	= data[index++];
			
			listData.Add(tblData);
		}
		
		T.Close();
		
		return true;
	}

	/// <summary>
	/// 상품 UID 와 마켓타입으로 상품정보 찾기
	/// </summary>
	public static NewChargeData GetData(int UID, int marketType)
	{
		NewChargeData tmpVariable = null;
		for(int i=0; i<Inst.listData.Count; i++)
		{
			if(UID == Inst.listData[i].UID && marketType == Inst.listData[i].market)
			{
				tmpVariable = Inst.listData[i];
				break;
			}
		}
		return tmpVariable;
	}

    /// <summary>
    /// Matches itemID across all markets, so when markets share an item id the first row in file
    /// order wins.
    /// </summary>
    public static NewChargeData GetData(string itemID)
    {
        NewChargeData tempData = null;
        for (int i = 0; i < Inst.listData.Count; i++)
        {
            if (itemID == Inst.listData[i].itemID)
            {
                tempData = Inst.listData[i];
                break;
            }
        }
        return tempData;
    }

    /// <summary>
    /// 상품 구매가능 아이디와 마켓타입으로 상품정보 찾기
    /// </summary>
    public static NewChargeData GetProductData(string productID, int marketType)
	{
		NewChargeData tmpVariable = null;
		for(int i=0; i<Inst.listData.Count; i++)
		{
			if(productID == Inst.listData[i].productID && marketType == Inst.listData[i].market)
			{
				tmpVariable = Inst.listData[i];
				break;
			}
		}
		return tmpVariable;
	}

	/// <summary>
	/// 상품 마켓타입으로 상품정보 리스트 가져오기
	/// </summary>
	public static List<NewChargeData> GetList(int marketType)
	{
		// Always returns a new list, which is empty when no product belongs to the market.
		List<NewChargeData> tmpVariable = new List<NewChargeData>();
		for(int i=0; i<Inst.listData.Count; i++)
		{
			if(marketType == Inst.listData[i].market)
			{
				tmpVariable.Add(Inst.listData[i]);
			}
		}
		return tmpVariable;
	}
}
