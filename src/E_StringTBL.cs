/// <summary>
/// String IDs (StringTBL) of the market and recruit screens, named for the labels that show
/// them.
/// </summary>
public static class E_StringTBL
{
	/// <summary>
	/// The values run one apart from 933901 to 933915, and each is used once.
	/// </summary>
	public const int Market_Favorite_PurchaseListEmpty	= 933901;
	public const int PlayerRecruit_Recruit				= 933902;
	public const int PlayerRecruit_OtherFavorite		= 933903;
	/// <summary>
	/// Each market filter takes three consecutive IDs in the order Filter_X, FilterNote_X, FilterX.
	/// For example, Foreigner takes 933904 to 933906.
	/// </summary>
	public const int Market_Filter_ForeignerState		= 933904;
	public const int Market_FilterNote_Foreigner		= 933905;
	public const int Market_FilterForeigner				= 933906;
	public const int Market_Filter_BatterHand			= 933907;
	public const int Market_FilterNote_BatterHand		= 933908;
	public const int Market_FilterBatterHand			= 933909;
	public const int Market_Filter_IconicPitch			= 933910;
	public const int Market_FilterNote_Pitch			= 933911;
	public const int Market_FilterPitch					= 933912;
	public const int Market_Filter_PitcherHand			= 933913;
	public const int Market_FilterNote_PitcherHand		= 933914;
	public const int Market_FilterPitcherHand			= 933915;
}
