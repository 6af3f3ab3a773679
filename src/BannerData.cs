using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A direct-charge banner: where it opens, where it moves and the goods it sells.
/// </summary>
public class BannerData
{
    public int uIDx;
    public string bannername;
    public short openSceneCode;
    public short openSceneSubCode;
    public short moveSceneCode;
    public short moveSceneSubCode;
    public byte userCase;
    public int prdID;
    public ExpireTimer expireTimer = new ExpireTimer();

    /// <summary>The banner image, loaded by its name from Resources/Banner.</summary>
    public Texture2D GetTexture()
    {
        return string.IsNullOrEmpty(bannername) ? null : Resources.Load<Texture2D>("Banner/" + bannername);
    }

    public bool hasPrd { get { return 0 < prdID; } }

    /// <summary>Decides whether a banner opens on the current scene.</summary>
    public interface IOpenCheck
    {
        bool IsEqualScene(BannerData data);
    }
}
