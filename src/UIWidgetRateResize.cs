using UnityEngine;

/// <summary>
/// Resize widget depending on available screen size
/// </summary>
public class UIWidgetRateResize : MonoBehaviour
{
    /// <summary>
    /// Target widget that will be resized
    /// </summary>
    public UIWidget widget;

    /// <summary>
    /// Base size of monitor the ui is designed to
    /// Default is 800 x 480
    /// It will be used in calculation of good ratio for ui
    /// </summary>
    public Vector2 spriteSize = new Vector2(800, 480);

    /// <summary>
    /// Last screen size in pixel
    /// </summary>
    public Vector2 screenSize = Vector2.zero;

    /// <summary>
    /// Just get this poor thing started
    /// </summary>
    void Start()
    {
        if (widget == null)
            widget = GetComponent<UIWidget>();

        if (widget == null)
        {
            // Disabled without a widget, so Update never runs on it.
            this.enabled = false;
            return;
        }

        //Fix ui aspect & ratio
        Refresh(NGUITools.screenSize);
    }

    /// <summary>
    /// Update()
    /// </summary>
    void Update()
    {
        if (widget != null)
        {
            //Check for screen size change
            Vector2 hotSize = NGUITools.screenSize;
            // Resizes only when the NGUI screen size changes from the value last stored.
            if (screenSize != hotSize)
                Refresh(hotSize);
        }
    }

    /// <summary>
    /// Refresh widget
    /// </summary>
    /// <param name="uiScreenSize"> UI screen size </param>
    private void Refresh(Vector2 uiScreenSize)
    {
        //Save latest screen size to prevent resizing
        screenSize = uiScreenSize;

        //Calculate current screen ratio
        float screenRatio = screenSize.x / screenSize.y;

        //Calculate the ratio of asset we are using
        float spriteRatio = spriteSize.x / spriteSize.y;

        //Calculate ratio
        if (screenRatio < spriteRatio)
        {
            // Screen narrower than the design ratio (e.g. 4:3 against 800x480, about 1.67): the
            // widget follows the height and its width is height times 1.67.
            widget.bottomAnchor.absolute = -1;
            widget.topAnchor.absolute = 1;
            widget.keepAspectRatio = UIWidget.AspectRatioSource.BasedOnHeight;
            widget.aspectRatio = spriteRatio;
        }
        else
        {
            // Screen as wide or wider: the widget follows the width and its height is width
            // divided by the design ratio.
            widget.leftAnchor.absolute = -1;
            widget.rightAnchor.absolute = 1;
            widget.keepAspectRatio = UIWidget.AspectRatioSource.BasedOnWidth;
            widget.aspectRatio = spriteRatio;
        }
    }
}
