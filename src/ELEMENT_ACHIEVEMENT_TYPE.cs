/// <summary>
/// Achievement sizes with explicit values 0 to 2 and Max 3 as their count.
/// </summary>
public enum ELEMENT_ACHIEVEMENT_TYPE : int
{
	Large = 0,
	Middle = 1,
	Small = 2,
	Max = 3,
}
