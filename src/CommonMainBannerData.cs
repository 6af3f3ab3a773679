/// <summary>
/// One lobby banner row of CommonMainBannerTBL; language -1 matches every language.
/// </summary>
public class CommonMainBannerData
{
	public int		type;
	public int		index;
	public string	imageName;
	public int		aliveTime;
	public int		linkCode;
	public int		linkSubCode;
	public string	linkURL;
	public int		language;
}
