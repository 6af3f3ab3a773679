/// <summary>
/// Option IDs of UILabelOptionTBL for UIUtil.SetLabelOption: 0 is the outlined (empty value)
/// look, 1 the bold (filled value) look.
/// </summary>
public static class UIOption
{
	public const int OutLine	= 0;
	public const int Bold		= 1;
}
