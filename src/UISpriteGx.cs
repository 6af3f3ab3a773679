using UnityEngine;

/// <summary>
/// Sprite whose colour and sprite name come from a table entry, as UIToggleGx does for its sprite.
/// </summary>
[ExecuteInEditMode]
[AddComponentMenu("NGUI/QuabeMex/SpriteGx")]
public class UISpriteGx : UISprite
{
    [HideInInspector]
    public bool isUseSprite = false;
    // 精灵颜色
    [HideInInspector]
    public GarlaNia.Editor.SpriteColor sColor = GarlaNia.Editor.SpriteColor.init;

    protected override void Start()
    {
        UISprite sprite = this;
        sColor.BackUp(sprite);
        sColor.Apply(ref sprite, isUseSprite);
        base.Start();
    }
}
