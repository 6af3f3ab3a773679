/// <summary>
/// UIToggle.group numbers: toggles sharing a nonzero group switch one another off. 0 is no group.
/// </summary>
public enum UIToggleGroup
{
	None = 0,
	TeamManageDH,
}
