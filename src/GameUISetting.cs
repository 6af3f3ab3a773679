/*
 * Points NGUI sprites at emoticon atlases that it loads through AssetLoader. Thumbnail and
 * background sprites come from one of two fixed atlases under "UIAtlas", chosen by AtlasType.
 * Named emoticon atlases come from "Texture/Emoticon". Each Apply method returns null for an empty
 * name; otherwise it returns the sprite it was given, so a null sprite passes through unchanged.
 */
using UnityEngine;

public class GameUISetting
{
    public enum AtlasType
    {
        Sprite_Thumbnail,
        Sprite_BG
    }
    /// <summary>
    /// Process-wide flag that Initialize puts back to false.
    /// </summary>
    static public bool isSimulLineup = false;

    static public void Initialize()
    {
        isSimulLineup = false;
    }

    /// <summary>
    /// Takes the atlas from GetPatchAtlas, then sets the named sprite through UIUtil, passing
    /// refreshPixel on.
    /// </summary>
    static public UISprite ApplyEmoticonThumbnail(UISprite ui, string name, bool refreshPixel = true)
    {
        if (string.IsNullOrEmpty(name))
        {
            return null;
        }

        if (ui != null)
        {
            ui.atlas = GetPatchAtlas(AtlasType.Sprite_Thumbnail);
            UIUtil.SetSprite(ui, name, refreshPixel);
        }

        return ui;
    }

    static public UISprite ApplyEmoticon(UISprite ui, string atlasname, bool refreshPixel = true)
    {
        if (string.IsNullOrEmpty(atlasname))
        {
            return null;
        }

        if (ui != null)
        {
            ui.atlas = GetEmoticonAtlas(atlasname);
        }

        return ui;
    }

    static public UISprite ApplyEmoticonBG(UISprite ui, string name, bool refreshPixel = true)
    {
        if (string.IsNullOrEmpty(name))
        {
            return null;
        }

        if (ui != null)
        {
            ui.atlas = GetPatchAtlas(AtlasType.Sprite_BG);
            UIUtil.SetSprite(ui, name, refreshPixel);
        }

        return ui;
    }
      
    /// <summary>
    /// Loads the atlas prefab by its mapped name and returns its UIAtlas component, or null when
    /// the asset is not found.
    /// </summary>
    static public UIAtlas GetPatchAtlas(GameUISetting.AtlasType type)
    {
        GameObject obj = AssetLoader.LoadAsset<GameObject>("UIAtlas", GetResorceName(type));
        return (null == obj) ? null : obj.GetComponent<UIAtlas>();
    }

    static public UIAtlas GetEmoticonAtlas(string atlasname)
    {
        GameObject obj = AssetLoader.LoadAsset<GameObject>("Texture/Emoticon", atlasname);
        return (null == obj) ? null : obj.GetComponent<UIAtlas>();
    }

    /// <summary>
    /// Maps each AtlasType to its asset name. Any other value yields an empty name, which goes to
    /// the loader as is.
    /// </summary>
    static private string GetResorceName(GameUISetting.AtlasType type)
    {
        switch (type)
        {
            case GameUISetting.AtlasType.Sprite_Thumbnail: return "A_EmoticonThumnail";
            case GameUISetting.AtlasType.Sprite_BG: return "A_EmoticonBG";
            default: return string.Empty;
        }
    }
}
