/// <summary>
/// String IDs (StringTBL) of the awaken, draft and compose result effects.
/// </summary>
public static class StringMsg
{
	public const int Common_Confirm = 906000;
	public const int PlayerAwaken_Ability = 906001;
	public const int PlayerAwaken_Fail = 906002;
	public const int PlayerAwaken_Overall = 906003;
	public const int PlayerAwaken_Success = 906004;
	public const int PlayerComposeResult_AuctionPrice = 906005;
	public const int PlayerDraftResult_AuctionPrice = 906006;
	public const int PlayerDraftResult_AuctionPriceTotal = 906007;
	public const int PlayerDraftResult_Msg = 906008;
	public const int PlayerResult_Awaken_Touch = 906009;
}
