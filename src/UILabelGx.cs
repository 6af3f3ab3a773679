using UnityEngine;

/// <summary>
/// Label whose colour and label option come from a table entry, as UIToggleGx does for its text.
/// </summary>
[ExecuteInEditMode]
[AddComponentMenu("NGUI/QuabeMex/LabelGx")]
public class UILabelGx : UILabel
{
    [HideInInspector]
    public bool isUseText = false;
    // 文字颜色
    [HideInInspector]
    public GarlaNia.Editor.TextColor tColor = GarlaNia.Editor.TextColor.init;

    protected override void Start()
    {
        // The entry's plain colour is backed up from the label as authored before it is applied.
        UILabel label = this;
        tColor.BackUp(label);
        tColor.Apply(ref label, isUseText);
        base.Start();
    }

    public void SetTextColor(Color _c)
    {
        tColor.color = _c;
        this.color = _c;
    }
}
