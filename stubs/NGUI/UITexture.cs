// Small working replacement for the NGUI widget kit: UITexture, a widget showing a whole texture. Nothing
// is drawn: the texture, material, shader and UV rectangle are kept.
using UnityEngine;

/// <summary>
/// mainTexture falls back to the material's texture; MakePixelPerfect, unless tiled or sliced with
/// a border, sets the size to the uvRect share of the texture, rounded up to even.
/// </summary>
public class UITexture : UIBasicSprite
{
	[SerializeField] Rect mRect = new Rect(0f, 0f, 1f, 1f);
	[SerializeField] Vector4 mBorder = Vector4.zero;
	[SerializeField] bool mFixedAspect = false;

	public override Texture mainTexture
	{
		get
		{
			if (mTex != null) return mTex;
			if (mMat != null) return mMat.mainTexture;
			return null;
		}
		set
		{
			if (mTex != value)
			{
				mTex = value;
				MarkAsChanged();
			}
		}
	}

	public override Material material
	{
		get { return mMat; }
		set { if (mMat != value) { mMat = value; MarkAsChanged(); } }
	}

	public override Shader shader
	{
		get
		{
			if (mMat != null) return mMat.shader;
			return mShader;
		}
		set { mShader = value; }
	}

	public Rect uvRect
	{
		get { return mRect; }
		set { if (mRect != value) { mRect = value; MarkAsChanged(); } }
	}

	public override Vector4 border { get { return mBorder; } set { mBorder = value; } }

	public bool fixedAspect { get { return mFixedAspect; } set { mFixedAspect = value; } }

	public override void MakePixelPerfect()
	{
		base.MakePixelPerfect();
		if (mType == Type.Tiled) return;
		Texture tex = mainTexture;
		if (tex == null) return;
		if (mType == Type.Simple || mType == Type.Filled || !hasBorder)
		{
			int w = Mathf.RoundToInt(tex.width * mRect.width);
			int h = Mathf.RoundToInt(tex.height * mRect.height);
			if ((w & 1) == 1) ++w;
			if ((h & 1) == 1) ++h;
			width = w;
			height = h;
		}
	}

	bool hasBorder { get { return mBorder.x != 0f || mBorder.y != 0f || mBorder.z != 0f || mBorder.w != 0f; } }
}
