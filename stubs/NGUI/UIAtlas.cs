// Small working replacement for the NGUI widget kit: UIAtlas, a named list of sprites with its material.
using System.Collections.Generic;
using UnityEngine;

public class UIAtlas : MonoBehaviour
{
	public List<UISpriteData> spriteList = new List<UISpriteData>();
	Material material;
	UIAtlas mReplacement;
	float mPixelSize = 1f;

	public Material spriteMaterial { get { return mReplacement != null ? mReplacement.spriteMaterial : material; } set { material = value; } }
	public Texture texture { get { Material m = spriteMaterial; return m != null ? m.mainTexture : null; } }
	public float pixelSize { get { return mPixelSize; } set { mPixelSize = Mathf.Clamp(value, 0.25f, 4f); } }
	public UIAtlas replacement { get { return mReplacement; } set { mReplacement = value == this ? null : value; } }

	public UISpriteData GetSprite(string name)
	{
		if (mReplacement != null) return mReplacement.GetSprite(name);
		if (string.IsNullOrEmpty(name)) return null;
		for (int i = 0, imax = spriteList.Count; i < imax; ++i)
		{
			UISpriteData s = spriteList[i];
			if (s != null && s.name == name) return s;
		}
		return null;
	}

	public BetterList<string> GetListOfSprites()
	{
		if (mReplacement != null) return mReplacement.GetListOfSprites();
		BetterList<string> list = new BetterList<string>();
		for (int i = 0, imax = spriteList.Count; i < imax; ++i)
		{
			UISpriteData s = spriteList[i];
			if (s != null && !string.IsNullOrEmpty(s.name)) list.Add(s.name);
		}
		return list;
	}

	public BetterList<string> GetListOfSprites(string match)
	{
		BetterList<string> all = GetListOfSprites();
		if (string.IsNullOrEmpty(match)) return all;
		BetterList<string> list = new BetterList<string>();
		string m = match.ToLowerInvariant();
		for (int i = 0; i < all.size; ++i) if (all[i].ToLowerInvariant().Contains(m)) list.Add(all[i]);
		return list;
	}

	public void SortAlphabetically() { spriteList.Sort((a, b) => string.CompareOrdinal(a.name, b.name)); }

	/// <summary>
	/// This body is empty. In NGUI, this marks every sprite and label that uses the atlas as
	/// changed so that they rebuild.
	/// </summary>
	public void MarkAsChanged() { }
}
