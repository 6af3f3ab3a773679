/// <summary>
/// Row IDs of LabelOptionTBL (label styles) under the names screens use; 100 is the default
/// style (an ID of 0 asks for it), the stadium styles follow it.
/// </summary>
public partial class UILabelOption
{
	public const int YOUR_STADIUM = 101;
	public const int ENEMY_STADIUM = 102;
}
