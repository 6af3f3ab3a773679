// Small working replacement for the NGUI widget kit: UILabel, a text widget. It keeps its text, colour,
// font, size and settings, and works out the processed (wrapped) text and the printed size with NGUIText;
// nothing is drawn.
using UnityEngine;

public class UILabel : UIWidget
{
	public enum Effect { None, Shadow, Outline, Outline8 }
	public enum Overflow { ShrinkContent, ClampContent, ResizeFreely, ResizeHeight }
	public enum Crispness { Never, OnDesktop, Always }
	public enum Modifier { None, ToUppercase, ToLowercase, Custom = 255 }

	[SerializeField] string mText = "";
	[SerializeField] int mFontSize = 16;
	UIFont mFont;
	Font mTrueTypeFont;
	[SerializeField] Effect mEffectStyle = Effect.None;
	[SerializeField] Color mEffectColor = Color.black;
	[SerializeField] Vector2 mEffectDistance = Vector2.one;
	[SerializeField] Overflow mOverflow = Overflow.ShrinkContent;
	[SerializeField] NGUIText.Alignment mAlignment = NGUIText.Alignment.Automatic;
	[SerializeField] bool mEncoding = true;
	[SerializeField] int mMaxLineCount = 0;
	[SerializeField] int mSpacingX = 0;
	[SerializeField] int mSpacingY = 0;
	[SerializeField] bool mApplyGradient = false;
	[SerializeField] Color mGradientTop = Color.white;
	[SerializeField] Color mGradientBottom = new Color(0.7f, 0.7f, 0.7f);
	[SerializeField] Modifier mModifier = Modifier.None;
	[SerializeField] NGUIText.SymbolStyle mSymbols = NGUIText.SymbolStyle.Normal;

	public Crispness keepCrispWhenShrunk = Crispness.OnDesktop;

	/// <summary>Glyph density: how wide a glyph is against its font size (1 = as NGUI measures it; 0.5 packs glyphs twice as close).</summary>
	public float mDensity = 1f;

	[SerializeField] FontStyle mFontStyle = FontStyle.Normal;

	public FontStyle fontStyle { get { return mFontStyle; } set { if (mFontStyle != value) { mFontStyle = value; MarkAsChanged(); } } }
	public bool useFloatSpacing = false;

	bool mShouldBeProcessed = true;
	string mProcessedText = "";
	Vector2 mPrintedSize = Vector2.zero;
	float mScale = 1f;
	int mFinalFontSize = 16;

	public string text
	{
		get { return mText; }
		set
		{
			if (mText == value) return;
			mText = value ?? "";
			MarkAsChanged();
		}
	}

	public int fontSize
	{
		get { return mFontSize; }
		set
		{
			value = Mathf.Clamp(value, 0, 256);
			if (mFontSize != value) { mFontSize = value; MarkAsChanged(); }
		}
	}

	public int defaultFontSize { get { return mFont != null ? mFont.defaultSize : mFontSize; } }

	public int finalFontSize { get { Process(); return mFinalFontSize; } }

	public UIFont bitmapFont { get { return mFont; } set { if (mFont != value) { mFont = value; MarkAsChanged(); } } }

	public UIFont font { get { return bitmapFont; } set { bitmapFont = value; } }

	public Font trueTypeFont { get { return mTrueTypeFont; } set { if (mTrueTypeFont != value) { mTrueTypeFont = value; MarkAsChanged(); } } }

	public Object ambigiousFont
	{
		get { return mFont != null ? mFont : mTrueTypeFont; }
		set
		{
			UIFont bf = value as UIFont;
			if (bf != null) { bitmapFont = bf; }
			else { trueTypeFont = value as Font; }
		}
	}

	public Effect effectStyle { get { return mEffectStyle; } set { mEffectStyle = value; } }
	public Color effectColor { get { return mEffectColor; } set { mEffectColor = value; } }
	public Vector2 effectDistance { get { return mEffectDistance; } set { mEffectDistance = value; } }
	public bool shadow { get { return mEffectStyle == Effect.Shadow; } set { mEffectStyle = value ? Effect.Shadow : Effect.None; } }

	public Overflow overflowMethod { get { return mOverflow; } set { if (mOverflow != value) { mOverflow = value; MarkAsChanged(); } } }

	public NGUIText.Alignment alignment { get { return mAlignment; } set { mAlignment = value; } }

	public bool supportEncoding { get { return mEncoding; } set { if (mEncoding != value) { mEncoding = value; MarkAsChanged(); } } }

	public NGUIText.SymbolStyle symbolStyle { get { return mSymbols; } set { mSymbols = value; } }

	public int maxLineCount { get { return mMaxLineCount; } set { if (mMaxLineCount != value) { mMaxLineCount = Mathf.Max(value, 0); MarkAsChanged(); } } }

	public bool multiLine { get { return mMaxLineCount != 1; } set { maxLineCount = value ? 0 : 1; } }

	public int spacingX { get { return mSpacingX; } set { if (mSpacingX != value) { mSpacingX = value; MarkAsChanged(); } } }
	public int spacingY { get { return mSpacingY; } set { if (mSpacingY != value) { mSpacingY = value; MarkAsChanged(); } } }

	public bool applyGradient { get { return mApplyGradient; } set { mApplyGradient = value; } }
	public Color gradientTop { get { return mGradientTop; } set { mGradientTop = value; } }
	public Color gradientBottom { get { return mGradientBottom; } set { mGradientBottom = value; } }

	public Modifier modifier { get { return mModifier; } set { if (mModifier != value) { mModifier = value; MarkAsChanged(); } } }

	/// <summary>The text after the modifier, wrapping and line limits: what the label would show.</summary>
	public string processedText { get { Process(); return mProcessedText; } }

	public Vector2 printedSize { get { Process(); return mPrintedSize; } }

	public override Vector4 drawingDimensions { get { Process(); return base.drawingDimensions; } }

	public override void MarkAsChanged()
	{
		mShouldBeProcessed = true;
		// A label that sizes itself takes its new size at once, so width and height read right.
		if (mOverflow == Overflow.ResizeFreely || mOverflow == Overflow.ResizeHeight) Process();
		base.MarkAsChanged();
	}

	void Process()
	{
		if (!mShouldBeProcessed) return;
		mShouldBeProcessed = false;
		ProcessText(false, true);
	}

	public void ProcessText() { ProcessText(false, true); }

	void ProcessText(bool legacyMode, bool full)
	{
		string txt = mText;
		if (mModifier == Modifier.ToUppercase) txt = txt.ToUpperInvariant();
		else if (mModifier == Modifier.ToLowercase) txt = txt.ToLowerInvariant();

		mScale = 1f;
		mFinalFontSize = mFontSize;
		UpdateNGUIText();
		if (mOverflow == Overflow.ResizeFreely)
		{
			NGUIText.regionWidth = 1000000;
			NGUIText.regionHeight = 1000000;
		}
		else if (mOverflow == Overflow.ResizeHeight)
		{
			NGUIText.regionHeight = 1000000;
		}

		string final;
		bool fits = NGUIText.WrapText(txt, out final);
		if (mOverflow == Overflow.ShrinkContent && !fits)
		{
			for (int size = mFontSize - 1; size > 0 && !fits; --size)
			{
				NGUIText.fontSize = size;
				fits = NGUIText.WrapText(txt, out final);
				mFinalFontSize = size;
			}
			mScale = mFontSize > 0 ? (float)mFinalFontSize / mFontSize : 1f;
		}
		mProcessedText = final;
		mPrintedSize = NGUIText.CalculatePrintedSize(mProcessedText);

		if (mOverflow == Overflow.ResizeFreely)
		{
			mWidth = Mathf.Max(minWidth, Mathf.RoundToInt(mPrintedSize.x));
			mHeight = Mathf.Max(minHeight, Mathf.RoundToInt(mPrintedSize.y));
			if ((mWidth & 1) == 1) ++mWidth;
			if ((mHeight & 1) == 1) ++mHeight;
		}
		else if (mOverflow == Overflow.ResizeHeight)
		{
			mHeight = Mathf.Max(minHeight, Mathf.RoundToInt(mPrintedSize.y));
			if ((mHeight & 1) == 1) ++mHeight;
		}
	}

	/// <summary>Puts this label's settings into NGUIText.</summary>
	public void UpdateNGUIText()
	{
		// Unlike NGUI's UpdateNGUIText, this stub never passes the bitmap or dynamic font, font
		// style, gradient or symbol style to NGUIText. Wrapping and printed size therefore ignore
		// the font assigned to the label.
		NGUIText.fontSize = mFontSize;
		NGUIText.fontScale = 1f;
		NGUIText.density = mDensity > 0f ? mDensity : 1f;
		NGUIText.spacingX = mSpacingX;
		NGUIText.spacingY = mSpacingY;
		NGUIText.rectWidth = mWidth;
		NGUIText.rectHeight = mHeight;
		NGUIText.regionWidth = mWidth;
		NGUIText.regionHeight = mHeight;
		NGUIText.maxLines = mMaxLineCount;
		NGUIText.encoding = mEncoding;
		NGUIText.alignment = mAlignment;
		NGUIText.tint = mColor;
	}

	public bool Wrap(string text, out string final) { return Wrap(text, out final, 1000000); }

	public bool Wrap(string text, out string final, int height)
	{
		UpdateNGUIText();
		NGUIText.regionHeight = height;
		return NGUIText.WrapText(text ?? "", out final);
	}

	public Vector2 CalculatePrintedSize(string text)
	{
		UpdateNGUIText();
		return NGUIText.CalculatePrintedSize(text ?? "");
	}

	public override void MakePixelPerfect()
	{
		base.MakePixelPerfect();
		if (mOverflow == Overflow.ResizeFreely || mOverflow == Overflow.ResizeHeight) { Process(); return; }
		Overflow prev = mOverflow;
		mOverflow = Overflow.ResizeFreely;
		mShouldBeProcessed = true;
		Process();
		mOverflow = prev;
		mShouldBeProcessed = true;
	}

	public void AssumeNaturalSize() { MakePixelPerfect(); }

	protected override void OnDimensionsChangedInternal() { mShouldBeProcessed = true; }

	public void SetCurrentProgress() { if (UIProgressBar.current != null) text = UIProgressBar.current.value.ToString("F"); }

	public void SetCurrentPercent() { if (UIProgressBar.current != null) text = Mathf.RoundToInt(UIProgressBar.current.value * 100f) + "%"; }

	/// <summary>
	/// Does nothing in this stub. In NGUI it copies the selected value of UIPopupList.current into
	/// the label's text.
	/// </summary>
	public void SetCurrentSelection() { }
}
