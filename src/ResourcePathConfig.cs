/// <summary>
/// Asset paths (under Resources/ or in the bundles) of the player, judge, stadium and card
/// resources. Folder paths end with '/' where callers append a name to them.
/// </summary>
public static class ResourcePathConfig
{
	// Models and animator controllers of the in-game players and judges.
	public const string g_PlayerBaseModelPath			= "Character/Player/Prefab/PlayerBase";
	public const string g_JudgeAModelPath				= "Character/Judge/Prefab/JudgeA";
	public const string g_JudgeBModelPath				= "Character/Judge/Prefab/JudgeB";
	public const string g_AniCtrlAttackerR				= "Character/Animator/AttackerR";
	public const string g_AniCtrlAttackerL				= "Character/Animator/AttackerL";
	public const string g_AniCtrlDefender				= "Character/Animator/Defender";
	public const string g_AniCtrlJudge					= "Character/Animator/Judge";
	public const string g_AniCtrlJudgeCH				= "Character/Animator/JudgeCH";

	// Textures of the players, staff and uniform back numbers.
	public const string g_PathPlayerPhotoTexture		= "Texture/PlayerPhoto/";
	public const string g_PathPlayerSignTexture			= "Texture/PlayerSign/";
	public const string g_PathStaffPhotoTexture			= "Texture/StaffPhoto/";
	public const string g_PathPlayerTextureBackNumber	= "Character/Texture/BackNumber/";
	public const string g_PathLoadingTexture			= "Texture/Loading";

	// Stadiums: {0} the stadium name, {1} the texture folder.
	public const string g_PathStadium					= "Stadium/{0}/Texture/{1}/";
	public const string g_PathStadiumCommon				= "Stadium/A_ETC";
	public const string g_PathTextureStadium			= "Stadium/A_ETC/Texture";
}
