// Small working replacement for the NGUI widget kit: UIBasicSprite, the sprite settings shared by UISprite
// and UITexture (type, flip, fill). Nothing is drawn.
using UnityEngine;

public class UIBasicSprite : UIWidget
{
	public enum Type { Simple, Sliced, Tiled, Filled, Advanced }
	public enum FillDirection { Horizontal, Vertical, Radial90, Radial180, Radial360 }
	public enum AdvancedType { Invisible, Sliced, Tiled }
	public enum Flip { Nothing, Horizontally, Vertically, Both }

	[SerializeField] protected Type mType = Type.Simple;
	[SerializeField] protected FillDirection mFillDirection = FillDirection.Radial360;
	[SerializeField] protected float mFillAmount = 1.0f;
	[SerializeField] protected bool mInvert = false;
	[SerializeField] protected Flip mFlip = Flip.Nothing;

	public AdvancedType centerType = AdvancedType.Sliced;
	public AdvancedType leftType = AdvancedType.Sliced;
	public AdvancedType rightType = AdvancedType.Sliced;
	public AdvancedType bottomType = AdvancedType.Sliced;
	public AdvancedType topType = AdvancedType.Sliced;

	public virtual Type type { get { return mType; } set { if (mType != value) { mType = value; MarkAsChanged(); } } }
	public Flip flip { get { return mFlip; } set { if (mFlip != value) { mFlip = value; MarkAsChanged(); } } }
	public FillDirection fillDirection { get { return mFillDirection; } set { if (mFillDirection != value) { mFillDirection = value; MarkAsChanged(); } } }

	public float fillAmount
	{
		get { return mFillAmount; }
		set
		{
			float val = Mathf.Clamp01(value);
			if (mFillAmount != val)
			{
				mFillAmount = val;
				MarkAsChanged();
			}
		}
	}

	public bool invert { get { return mInvert; } set { if (mInvert != value) { mInvert = value; MarkAsChanged(); } } }

	/// <summary>
	/// This is always 2 whatever the type, while NGUI raises minWidth and minHeight of sliced and
	/// advanced sprites so that they cover the border.
	/// </summary>
	public override int minWidth { get { return 2; } }
	public override int minHeight { get { return 2; } }

	public virtual float pixelSize { get { return 1f; } }
}
