/// <summary>
/// Texture folders that UtilityUI.GetTextureByType loads from.
/// </summary>
public enum ASSET_TYPE
{
	Texture_Icon = 0,
	Texture_Banner,
	Texture_Logo,
	Texture_Guide,
	Texture_StaffRoll,
	Texture_Emoticon,
}
