/// <summary>
/// One loading tip image: the sprite name and how many seconds it stays before the next.
/// </summary>
public class CommonAppImageData
{
	public int uID;
	public string imageName;
	public float second;
}
