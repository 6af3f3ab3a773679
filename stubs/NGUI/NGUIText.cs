// Small working replacement for the NGUI widget kit: NGUIText, text measuring and wrapping for labels.
// No font is rasterised: a glyph is as wide as half the font size (a full font size for wide CJK/Hangul
// glyphs), a line is as high as the font size.
using System.Text;
using UnityEngine;

static public class NGUIText
{
	public enum Alignment { Automatic, Left, Center, Right, Justified }
	public enum SymbolStyle { None, Normal, Colored }

	static public int fontSize = 16;
	static public float fontScale = 1f;
	static public float density = 1f;
	static public float spacingX = 0f;
	static public float spacingY = 0f;
	static public int rectWidth = 1000000;
	static public int rectHeight = 1000000;
	static public int regionWidth = 1000000;
	static public int regionHeight = 1000000;
	static public int maxLines = 0;
	static public bool encoding = false;
	static public Alignment alignment = Alignment.Left;
	static public Color tint = Color.white;

	/// <summary>
	/// This takes only the character, while NGUI's GetGlyphWidth also takes the previous character
	/// so that a font's kerning can apply. No kerning is ever applied here.
	/// </summary>
	static public float GetGlyphWidth(char ch)
	{
		if (ch == '\n') return 0f;
		bool wide = (ch >= 0x1100 && ch <= 0x11FF) || (ch >= 0x2E80 && ch <= 0xA4CF) || (ch >= 0xAC00 && ch <= 0xD7A3) || (ch >= 0xF900 && ch <= 0xFAFF) || (ch >= 0xFF00 && ch <= 0xFF60);
		return (wide ? fontSize : fontSize * 0.5f) * fontScale * density;
	}

	static bool IsHex(char ch) { return (ch >= '0' && ch <= '9') || (ch >= 'a' && ch <= 'f') || (ch >= 'A' && ch <= 'F'); }

	/// <summary>Length of the NGUI markup symbol ([ff0000], [-], [b], [/b], [i], [u], [s], [sub], [sup], [url=...], [/url], [c]...) at the index, 0 when none.</summary>
	static public int ParseSymbol(string text, int index)
	{
		// NGUI's ParseSymbol returns a bool and moves a ref index past the symbol. This one
		// returns the symbol's length and leaves the index as it was.
		int length = text.Length;
		if (index + 2 >= length || text[index] != '[') return 0;
		if (text[index + 2] == ']')
		{
			char c = text[index + 1];
			if (c == '-' || c == 'b' || c == 'i' || c == 'u' || c == 's' || c == 'c' || c == 't') return 3;
		}
		if (index + 3 < length && text[index + 3] == ']')
		{
			if (text[index + 1] == '/') return 4;
			if (IsHex(text[index + 1]) && IsHex(text[index + 2])) return 4;
		}
		if (index + 4 < length && text[index + 4] == ']')
		{
			string s = text.Substring(index, 5);
			if (s == "[sub]" || s == "[sup]") return 5;
		}
		if (index + 5 < length && text[index + 5] == ']')
		{
			string s = text.Substring(index, 6);
			if (s == "[/sub]" || s == "[/sup]" || s == "[/url]") return 6;
		}
		if (index + 7 < length && text[index + 7] == ']')
		{
			bool hex = true;
			for (int i = 1; i < 7; ++i) hex &= IsHex(text[index + i]);
			if (hex) return 8;
		}
		if (index + 9 < length && text[index + 9] == ']')
		{
			bool hex = true;
			for (int i = 1; i < 9; ++i) hex &= IsHex(text[index + i]);
			if (hex) return 10;
		}
		if (index + 5 < length && text.Substring(index, 5) == "[url=")
		{
			int end = text.IndexOf(']', index + 5);
			if (end != -1) return end - index + 1;
		}
		return 0;
	}

	static public string StripSymbols(string text)
	{
		if (string.IsNullOrEmpty(text)) return text;
		StringBuilder sb = new StringBuilder(text.Length);
		for (int i = 0; i < text.Length; )
		{
			int n = ParseSymbol(text, i);
			if (n > 0) { i += n; continue; }
			sb.Append(text[i]);
			++i;
		}
		return sb.ToString();
	}

	static public string EncodeColor(Color c) { return EncodeColor24(c); }

	static public string EncodeColor24(Color c)
	{
		int i = 0xFFFFFF & (ColorToInt(c) >> 8);
		return i.ToString("X6");
	}

	static public string EncodeColor32(Color c) { return ColorToInt(c).ToString("X8"); }

	static public string EncodeColor(string text, Color c) { return "[c][" + EncodeColor24(c) + "]" + text + "[-][/c]"; }

	static int ColorToInt(Color c)
	{
		int retVal = 0;
		retVal |= Mathf.RoundToInt(c.r * 255f) << 24;
		retVal |= Mathf.RoundToInt(c.g * 255f) << 16;
		retVal |= Mathf.RoundToInt(c.b * 255f) << 8;
		retVal |= Mathf.RoundToInt(c.a * 255f);
		return retVal;
	}

	static public Color ParseColor24(string text, int offset)
	{
		int r = System.Convert.ToInt32(text.Substring(offset, 2), 16);
		int g = System.Convert.ToInt32(text.Substring(offset + 2, 2), 16);
		int b = System.Convert.ToInt32(text.Substring(offset + 4, 2), 16);
		return new Color(r / 255f, g / 255f, b / 255f);
	}

	static float LineWidth(string line)
	{
		float w = 0f;
		for (int i = 0; i < line.Length; )
		{
			if (encoding)
			{
				int n = ParseSymbol(line, i);
				if (n > 0) { i += n; continue; }
			}
			w += GetGlyphWidth(line[i]) + spacingX;
			++i;
		}
		return w;
	}

	/// <summary>Printed size of the text with the current settings.</summary>
	static public Vector2 CalculatePrintedSize(string text)
	{
		Vector2 v = Vector2.zero;
		if (string.IsNullOrEmpty(text)) return v;
		string[] lines = text.Split('\n');
		float lineHeight = fontSize * fontScale + spacingY;
		for (int i = 0; i < lines.Length; ++i) v.x = Mathf.Max(v.x, LineWidth(lines[i]));
		v.y = lines.Length * lineHeight - spacingY;
		return v;
	}

	/// <summary>Wraps the text into regionWidth, keeping at most maxLines lines (0 = any); false when some text did not fit.</summary>
	static public bool WrapText(string text, out string finalText)
	{
		finalText = "";
		if (string.IsNullOrEmpty(text)) return true;
		float lineHeight = fontSize * fontScale + spacingY;
		int lineLimit = maxLines > 0 ? maxLines : int.MaxValue;
		int byHeight = Mathf.FloorToInt((regionHeight + spacingY) / Mathf.Max(1f, lineHeight));
		if (byHeight < lineLimit) lineLimit = Mathf.Max(1, byHeight);

		StringBuilder sb = new StringBuilder(text.Length + 8);
		int lines = 1;
		float x = 0f;
		int lastSpaceInSb = -1;
		float widthAtSpace = 0f;
		bool fits = true;
		for (int i = 0; i < text.Length; )
		{
			if (encoding)
			{
				int n = ParseSymbol(text, i);
				if (n > 0) { sb.Append(text, i, n); i += n; continue; }
			}
			char ch = text[i];
			if (ch == '\n')
			{
				if (lines >= lineLimit) { fits = false; break; }
				sb.Append('\n');
				++lines;
				x = 0f;
				lastSpaceInSb = -1;
				++i;
				continue;
			}
			float w = GetGlyphWidth(ch) + spacingX;
			if (x + w - spacingX > regionWidth && x > 0f)
			{
				if (lines >= lineLimit) { fits = false; break; }
				if (ch == ' ')
				{
					sb.Append('\n');
					++lines;
					x = 0f;
					lastSpaceInSb = -1;
					++i;
					continue;
				}
				if (lastSpaceInSb >= 0)
				{
					sb[lastSpaceInSb] = '\n';
					x -= widthAtSpace;
				}
				else
				{
					sb.Append('\n');
					x = 0f;
				}
				++lines;
				lastSpaceInSb = -1;
			}
			if (ch == ' ') { lastSpaceInSb = sb.Length; widthAtSpace = x + w; }
			sb.Append(ch);
			x += w;
			++i;
		}
		finalText = sb.ToString();
		return fits;
	}
}
