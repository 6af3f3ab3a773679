/// <summary>
/// Item box object kinds, numbered from 0: item, player, staff.
/// </summary>
public enum ITEM_BOX_OBJECT
{
	item = 0,
	player,
	staff,
}
