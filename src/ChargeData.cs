using UnityEngine;

/// <summary>
/// An in-app product entry with its pricing, bonus cash and bonus items.
/// </summary>
public class ChargeData
{
	public string szProductID;			// 상품 ID

	public ChargeType eChargeType;		// 상품 살 때 필요한 종류
	public string szName;				// 상품 명

	public string UseMoney;				// 실 결제 금액
	public string OriginalMoney;		// 실 상품 금액

	public int nChargeMoney;			// 기본 구매 금액
	public int nBonusMoney;				// 추가 보너스 캐쉬

	/// <summary>
	/// Always has exactly 3 slots, and nBonusItem_Value below lines up with it by index.
	/// </summary>
	public int[] nBonusItem;			// 보너스 아이템 ID
	public int[] nBonusItem_Value;		// 보너스 아이템 개수

	public string szCommon_Icon;		// 상품 아이콘

    public byte btTag;					// 상품 태그 -> 티켓 만료형인지
    public int nLinkID;					// 티켓 연동 아이템 ID

	public string currencyType;			// 마켓별 통화단위
	public byte btMarketType;			// 마켓별 상품구분
	public string szItemID;				// 마켓별 인앱결제 식별자
	public int nUseCheck;				// 프로모션 구분
	
	public ChargeData()
	{
		nBonusItem			= new int[3];		// 보너스 아이템
		nBonusItem_Value	= new int[3];		// 보너스 아이템 개수
	}

		/// <summary>
		/// 원화(KRW)인 경우 1.1배 금액으로 표시
		/// </summary>
	public string GetUseMoney()
	{
		// string.Copy throws when UseMoney is null.
		string szUseMoney = string.Copy (UseMoney);
		// Only KRW prices are scaled. Every other currency is returned unchanged.
		if (!string.IsNullOrEmpty (currencyType) && currencyType.Equals ("KRW")) {
			double dConvert = 0;
			// If the price cannot be parsed, the copied string is returned unchanged.
			if (double.TryParse (UseMoney, out dConvert))
			{
				// For example, 1000 becomes 1,100 when formatted with group separators and no
				// decimals.
				var revise = dConvert * 1.1;
				szUseMoney = string.Format ("{0:n0}", revise);
			}
		}
		return szUseMoney;
	}
}
