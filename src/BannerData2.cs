using UnityEngine;

/// <summary>
/// A text event banner of the lobby: title, text and where a tap leads (a web page or a screen).
/// </summary>
public class BannerData2
{
    public byte eventType;
    public ExpireTimer expireTimer = new ExpireTimer();
    public string title;
    public string desc;
    public string url;
    public short mainLink;
    public short subLink;

    /// <summary>
    /// A banner with a page address opens it; otherwise it moves to the screen its link codes name.
    /// </summary>
    public void OnClickLink()
    {
        if (!string.IsNullOrEmpty(url))
            Application.OpenURL(url);
        else if (0 < mainLink)
            AppMove.Action(mainLink, subLink);
    }
}
