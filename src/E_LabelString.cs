/// <summary>
/// String IDs (StringTBL) of the labels of the market favourite screen.
/// </summary>
public static class E_LabelString
{
	public const int Market_AutoBidMenu_Notice = 907000;
	public const int Market_Favorite_ListEmpty = 907001;
	public const int Market_Favorite_ListTitle = 907002;
	public const int Market_Favorite_PurchasePrice = 907003;
	public const int Market_Favorite_SellerPrice = 907004;
	public const int Market_Favorite_Stat = 907005;
	public const int Market_Favorite_Title = 907006;
	public const int Market_Favorite_Weekly_Ascensions = 907007;
	public const int Market_Favorite_Weekly_List = 907008;
	public const int Market_Favorite_Weekly_MyPrice = 907009;
}
