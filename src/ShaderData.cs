/// <summary>How a stadium shader is recolored: its texture and value names and whether it blends colors.</summary>
public class ShaderData
{
	public string name = "";
	public bool useBlendColor;
	public string textureColorName = "";
	public string[] textureName = new string[0];
	public string[] valueName = new string[0];
}
