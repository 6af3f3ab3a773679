/// <summary>
/// The type column of CameraSlowMotionTBL: an Auto slow motion ends when its play time runs out;
/// the others (0) hold until StopSlowMotion.
/// </summary>
public static class CameraSlowMotionType
{
	public const int Auto = 1;
}
