/*
 * A paged image viewer. Open activates the box, and Apply looks up the guide entry by UID, loads
 * its textures from Texture/ImageGuide, and shows the first page. Prev and Next go through
 * MovePage, which ignores out-of-range indices and toggles the arrow sprites.
 */
using UnityEngine;
using System.Collections.Generic;

public class ImageGuideBoxUI : UIBase
{
    [SerializeField]
    private List<Texture2D> lstImage;
    [SerializeField]
    private UITexture texture;
    [SerializeField]
    private UISprite sprite_Prev;
    [SerializeField]
    private UISprite sprite_Next;
    [SerializeField]
    private ImageGuideBoxBaseFrameUI baseFrameUI;

    private int currentIdx;

    /// <summary>
    /// Zero when no images have been loaded.
    /// </summary>
    public int pageCount { get { return lstImage != null ? lstImage.Count : 0; } }

    public override void Init()
    {
        base.Init();
    }

    public override void Clear()
    {
        base.Clear();
    }

    public override bool Shuts()
    {
        AppSound.PlayUISound(UIEffectSound.Cancel);

        SetActive(false);

        return true;
    }

    public void Apply(int imageGuideUID, int titleStringID)
    {
        CommonImageGuideData data = CommonImageGuideTBL.GetData(imageGuideUID);
        // An unknown guide UID hides the box instead of showing an empty viewer.
        if (data == null)
        {
            SetActive(false);
            return;
        }

        // An ID of 0 keeps the frame title; Open passes 0 when no title is given.
        if (null != baseFrameUI && 0 != titleStringID)
            baseFrameUI.SetTitleString(titleStringID);

        currentIdx = 0;
        lstImage = new List<Texture2D>();

        // Empty names and textures that fail to load are dropped, so pageCount can be smaller than
        // lstImageName.Count, and page indices refer only to loaded images.
        for (int i = 0; i < data.lstImageName.Count; i++)
        {
            var image = GetTexture(data.lstImageName[i]);    
            if (null != image)
            {
                lstImage.Add(image);
            }
        }

        // If no image loaded, MovePage(0) returns early, and the texture and arrows keep whatever
        // they showed before.
        MovePage(currentIdx);
    }


    public Texture2D GetTexture(string textureName)
    {
        if (!string.IsNullOrEmpty(textureName))
        {
            return AssetLoader.LoadAsset<Texture2D>("Texture/ImageGuide", textureName);
        }

        return null;
    }

    /// <summary>
    /// Adds the language after an underscore, so "guide" becomes "guide_" plus
    /// GameSetting.Language; empty or null input gives an empty string.
    /// </summary>
    string GetTextureName(string originalName)
    {
        string strName = string.Empty;

        if (!string.IsNullOrEmpty(originalName))
        {
            strName = string.Format("{0}_{1}", originalName, GameSetting.Language);
        }

        return strName;
    }

    private void MovePage(int moveIdx)
    {
        // With 3 pages, index 0 hides Prev and shows Next, and index 2 shows Prev and hides Next.
        // Indices outside 0 to 2 change nothing and play no sound.
        if (moveIdx < 0 || pageCount <= moveIdx)
            return;

        currentIdx = moveIdx;

        UIUtil.SetTexture(texture, lstImage[currentIdx]);
        UIUtil.SetActive(sprite_Prev, 0 < currentIdx ? true : false);
        UIUtil.SetActive(sprite_Next, currentIdx < pageCount - 1 ? true : false);

        AppSound.PlayUISound(UIEffectSound.Ok);
    }

    public void OnClickPrev()
    {
        MovePage(currentIdx - 1);
    }

    public void OnClickNext()
    {
        MovePage(currentIdx + 1);
    }

    public void OnClickClose()
    {
        SetActive(false);
    }

    public static ImageGuideBoxUI Open(int uid, int titleStringID = 0)
    {
        // Returns null while the box is already open, so a second call does not reload it.
        if (MainUI.IsActiveUI(UI.ImageGuideBoxUI))
            return null;

        ImageGuideBoxUI ui = MainUI.ActiveUI<ImageGuideBoxUI>(UI.ImageGuideBoxUI, new UIResc("BoxUI/ImageGuideBoxUI"));
        if (ui != null)
        {
            ui.Apply(uid, titleStringID);
        }

        return ui;
    }
}
