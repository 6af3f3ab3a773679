/// <summary>
/// Six difficulty levels from VeryEasy to CakeWalk; Max equals their count, six.
/// </summary>
public enum GlobalConstLevel
{
	VeryEasy,
	Easy,
	Normal,
	Hard,
	VeryHard,
	CakeWalk,

	Max,
}
