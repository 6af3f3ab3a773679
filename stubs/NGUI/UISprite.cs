// Small working replacement for the NGUI widget kit: UISprite, a widget showing a named sprite of an atlas.
// Nothing is drawn: the atlas and sprite name are kept, and pixel-perfect sizing uses the sprite's rectangle.
using UnityEngine;

public class UISprite : UIBasicSprite
{
	UIAtlas mAtlas;
	[SerializeField] string mSpriteName = "";
	UISpriteData mSprite;
	bool mSpriteSet = false;
	public bool applyGradient = false;
	public Color gradientTop = Color.white;
	public Color gradientBottom = new Color(0.7f, 0.7f, 0.7f);

	public UIAtlas atlas
	{
		get { return mAtlas; }
		set
		{
			if (mAtlas != value)
			{
				mAtlas = value;
				mSpriteSet = false;
				mSprite = null;
				MarkAsChanged();
			}
		}
	}

	public string spriteName
	{
		get { return mSpriteName; }
		set
		{
			if (string.IsNullOrEmpty(value))
			{
				if (string.IsNullOrEmpty(mSpriteName)) return;
				mSpriteName = "";
				mSprite = null;
				mSpriteSet = false;
				MarkAsChanged();
			}
			else if (mSpriteName != value)
			{
				mSpriteName = value;
				mSprite = null;
				mSpriteSet = false;
				MarkAsChanged();
			}
		}
	}

	public bool isValid { get { return GetAtlasSprite() != null; } }

	public override Material material { get { return mAtlas != null ? mAtlas.spriteMaterial : base.material; } set { base.material = value; } }

	public override Texture mainTexture { get { Material m = material; return m != null ? m.mainTexture : base.mainTexture; } set { base.mainTexture = value; } }

	public override float pixelSize { get { return mAtlas != null ? mAtlas.pixelSize : 1f; } }

	public override Vector4 border
	{
		get
		{
			UISpriteData sp = GetAtlasSprite();
			if (sp == null) return base.border;
			return new Vector4(sp.borderLeft, sp.borderBottom, sp.borderRight, sp.borderTop);
		}
		set { }
	}

	/// <summary>
	/// With an empty sprite name this stub returns null. NGUI's UISprite instead falls back to the
	/// atlas's first sprite and takes that sprite's name.
	/// </summary>
	public UISpriteData GetAtlasSprite()
	{
		if (!mSpriteSet) mSprite = null;
		if (mSprite == null && mAtlas != null)
		{
			mSprite = mAtlas.GetSprite(mSpriteName);
			mSpriteSet = mSprite != null;
		}
		return mSprite;
	}

	public void SetAtlasSprite(UISpriteData sp)
	{
		mSpriteSet = sp != null;
		mSprite = sp;
		if (sp != null) mSpriteName = sp.name;
		MarkAsChanged();
	}

	public override void MakePixelPerfect()
	{
		base.MakePixelPerfect();
		if (mType == Type.Tiled) return;
		UISpriteData sp = GetAtlasSprite();
		if (sp == null) return;
		if (mType == Type.Simple || mType == Type.Filled || !sp.hasBorder)
		{
			int x = Mathf.RoundToInt(pixelSize * (sp.width + sp.paddingLeft + sp.paddingRight));
			int y = Mathf.RoundToInt(pixelSize * (sp.height + sp.paddingTop + sp.paddingBottom));
			if ((x & 1) == 1) ++x;
			if ((y & 1) == 1) ++y;
			width = x;
			height = y;
		}
	}
}
