/// <summary>
/// Holds one enchant deck table row looked up by UID; until Apply succeeds every getter returns
/// zero, AddStatType.None or false. Apply returns false for a UID of 0 or less or one missing from
/// the table, keeping any earlier row, and otherwise replaces the row.
/// </summary>
public class StaffEnchantDeck
{
	public StaffEnchantDeck()
	{
	}

	public int		UID			{get{ return data != null ? data.uID : 0;}}
	public int		minEffectRange
	{
		get
		{
			return data != null ? data.minValue : 0;
		}
	}

	public int		maxEffectRange
	{
		get
		{
			return data != null ? data.maxValue : 0;
		}
	}

	public AddStatType	type
	{
		get
		{
			return data != null ? data.statData.statType : AddStatType.None;	
		}
	}

	public int			value	{get{ return data != null ? data.statData.statValue : 0;}}
	public bool			isValid	{ get { return data != null ? true : false; } }


	// 외부생성 금지. StaffBase로 부터만 생성됨.
	public bool Apply(int enchantDeckUID)
	{
		// 인챈트로 보충
		if(enchantDeckUID <= 0) return false;

		// 보정 수정치 치환
		StaffEnchantDeckData bounsValue = StaffEnchantDeckTBL.GetData(enchantDeckUID);
		if(bounsValue == null) return false;

		data = bounsValue;

		return true;
	}
	StaffEnchantDeckData	data;
}
