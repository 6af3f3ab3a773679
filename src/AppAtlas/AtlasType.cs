/*
 * Eight atlas kinds numbered 0 to 7, covering team symbols, player cards, banners, the shop and
 * main menu textures.
 */
namespace AppAtlas
{
	public enum AtlasType
	{
		TeamSymbol,
		PlayerCardIcon,
		PlayerCardFrontBG,
		PlayerCardBackBG,
		BannerMain,
		BannerEvent,
		ShopOverall,
		MainMenuTeamTexture
	}
}
