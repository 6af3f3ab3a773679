/*
 * Content kinds 0 to 2: team manage, home run mode, survival.
 */
namespace TeamManage
{
	public enum ContentsType
	{
		TeamManageScene = 0,
		HomeRunModeScene,
		SurvivalScene,
	}
}
