using UnityEngine;

/// <summary>
/// A widget colour: made from 0-255 or 0-1 parts and used where a Color is; ToString gives the
/// RRGGBB form of NGUI colour tags.
/// </summary>
[System.Serializable]
public class UIColor
{
	public float r = 1f, g = 1f, b = 1f, a = 1f;

	public UIColor() { }

	public UIColor(int r, int g, int b, int a = 255)
		: this(r / 255f, g / 255f, b / 255f, a / 255f) { }

	public UIColor(float r, float g, float b, float a = 1f)
	{
		this.r = r; this.g = g; this.b = b; this.a = a;
	}

	public static implicit operator Color(UIColor c)
	{
		return (null != c) ? new Color(c.r, c.g, c.b, c.a) : Color.white;
	}

	public static implicit operator UIColor(Color c)
	{
		return new UIColor(c.r, c.g, c.b, c.a);
	}

	public override string ToString()
	{
		return string.Format("{0:X2}{1:X2}{2:X2}", Part(r), Part(g), Part(b));
	}

	/// <summary>The text wrapped in this colour's NGUI colour tags: [rrggbb]text[-].</summary>
	public string ToString(object text)
	{
		return "[" + ToString() + "]" + text + "[-]";
	}

	static int Part(float v)
	{
		return Mathf.Clamp(Mathf.RoundToInt(v * 255f), 0, 255);
	}
}
