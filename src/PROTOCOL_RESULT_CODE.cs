/// <summary>
/// Client-side result codes (Net.Result.client) for answers that came back with nothing usable:
/// the client's own check failed, not the server. They sit above the 1001/1002/2001 codes the
/// protocol code uses inline.
/// </summary>
public enum PROTOCOL_RESULT_CODE : ushort
{
	RESULT_CODE_CARD_SELECT_FAIL_NONE = 3001,
	RESULT_CODE_DRAFT_PACKAGE_FAIL_NONE,
	RESULT_CODE_HOMERUN_RECORD_FAIL_NONE,
	RESULT_CODE_ITEM_USE_FAIL_NONE,
	HOF_REWARD_FAIL_NONE,
}
