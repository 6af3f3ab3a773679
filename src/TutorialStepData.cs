/// <summary>
/// One step of a tutorial (a row of TutorialStepTBL): its text, box, up to two images and action.
/// </summary>
public class TutorialStepData
{
	public TutorialInfoTBL.TYPE	kind;
	public int		Number;
	public int		Active;
	public int		nString;
	public int		type;
	public int		typePosX;
	public int		typePosY;
	public int[]	imageType = new int[2];
	public int[]	imagePosX = new int[2];
	public int[]	imagePosY = new int[2];
	public int		imagewidth;
	public int		imageHeight;
	public int		action;
	public int		anchor;
	public string	spriteName;
}
