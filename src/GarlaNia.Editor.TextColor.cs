using UnityEngine;

namespace GarlaNia.Editor
{
    /// <summary>
    /// One state's text look for a Gx widget: a colour-table ID and a label-option ID, with a plain
    /// colour used when no table colour is set. A value type, so every field that starts from init
    /// keeps its own copy.
    /// </summary>
    [System.Serializable]
    public struct TextColor
    {
        // 颜色表ID（ContentsColorTBL），0以下不使用
        public int colorID;
        // 文字选项ID（UILabelOptionTBL），负数不使用
        public int optionID;
        // 未设置颜色表ID时使用的颜色
        public Color color;

        public static TextColor init
        {
            get { return new TextColor { colorID = 0, optionID = -1, color = Color.white }; }
        }

        /// <summary>
        /// Takes the label's current colour as this entry's plain colour.
        /// </summary>
        public void BackUp(UILabel label)
        {
            if (null != label)
                color = label.color;
        }

        public void SetTBLID(int colorID, int optionID)
        {
            this.colorID = colorID;
            this.optionID = optionID;
        }

        public void Reset()
        {
            this = init;
        }

        /// <summary>
        /// Shows this entry on the label when isUse is set: the table colour if there is one,
        /// otherwise the plain colour, then the label option if there is one.
        /// </summary>
        public void Apply(ref UILabel label, bool isUse)
        {
            if (null == label || !isUse)
                return;

            label.color = (0 < colorID) ? ContentsColorTBL.GetColor(colorID) : color;
            if (0 <= optionID)
                ApplyOption(label, UILabelOptionTBL.GetData(optionID));
        }

        // Font style, gradation and effect of the option row, as UIUtil.SetLabel applies them.
        static void ApplyOption(UILabel label, LabelOptionData opData)
        {
            if (null == opData)
                return;
            label.fontStyle = opData.fontStyle;
            if (null != opData.gradation)
            {
                label.applyGradient = opData.gradation.isGradation;
                if (label.applyGradient)
                {
                    label.gradientTop = opData.gradation.topColor;
                    label.gradientBottom = opData.gradation.botColor;
                }
            }
            if (null != opData.effect)
            {
                label.effectStyle = opData.effect.style;
                label.effectColor = opData.effect.color;
                label.effectDistance = opData.effect.spacing;
            }
        }
    }
}
