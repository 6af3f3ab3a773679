/// <summary>
/// Logo steps in order; End is the slot count and the step that loads the login scene.
/// </summary>
public enum LogoSceneSeq
{
	Google = 0,
	MelmeLin,
	GarlaNia,
	End,
}
