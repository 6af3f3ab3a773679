// Small working replacement for the NGUI widget kit: UIFont, a font reference kept by labels (bitmap
// sprite font or dynamic font). No glyphs are rasterised.
using UnityEngine;

public class UIFont : MonoBehaviour
{
	Material mMat;
	UIAtlas mAtlas;
	UIFont mReplacement;
	Font mDynamicFont;
	[SerializeField] int mDefaultSize = 16;
	[SerializeField] string mSpriteName = "";

	public Material material { get { return mReplacement != null ? mReplacement.material : mMat; } set { mMat = value; } }
	public UIAtlas atlas { get { return mReplacement != null ? mReplacement.atlas : mAtlas; } set { mAtlas = value; } }
	public UIFont replacement { get { return mReplacement; } set { mReplacement = value == this ? null : value; } }
	public Font dynamicFont { get { return mReplacement != null ? mReplacement.dynamicFont : mDynamicFont; } set { mDynamicFont = value; } }
	public bool isDynamic { get { return dynamicFont != null; } }
	public int defaultSize { get { return mReplacement != null ? mReplacement.defaultSize : mDefaultSize; } set { mDefaultSize = value; } }
	public string spriteName { get { return mSpriteName; } set { mSpriteName = value ?? ""; } }
	public Texture texture { get { Material m = material; return m != null ? m.mainTexture : null; } }
}
