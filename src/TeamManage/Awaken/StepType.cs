/*
 * Awaken steps with explicit values 0, 1 and 2.
 */
namespace TeamManage.Awaken
{
	public enum StepType
	{
		Wait_None = 0,
		Select_Target = 1,
		Select_Material = 2
	};
}
