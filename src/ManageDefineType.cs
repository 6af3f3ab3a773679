/// <summary>
/// Columns of ManageDefineTBL's single row (management settings).
/// </summary>
public enum ManageDefineType
{
	AWAKEN_ENCHANT_BACE_MIN = 0,	// lowest enchant an awakening starts from
	AWAKEN_ENCHANT_BACE_MAX = 1,	// highest enchant an awakening starts from
}
