using UnityEngine;

namespace GarlaNia.Editor
{
    /// <summary>
    /// One state's sprite look for a Gx widget: a colour-table ID, a plain colour used when no table
    /// colour is set, and a sprite name (empty keeps the sprite). A value type, so every field that
    /// starts from init keeps its own copy.
    /// </summary>
    [System.Serializable]
    public struct SpriteColor
    {
        // 颜色表ID（ContentsColorTBL），0以下不使用
        public int colorID;
        // 未设置颜色表ID时使用的颜色
        public Color color;
        // 精灵名（空则不变）
        public string spriteName;

        public static SpriteColor init
        {
            get { return new SpriteColor { colorID = 0, color = Color.white, spriteName = string.Empty }; }
        }

        /// <summary>
        /// Takes the sprite's current colour and sprite name as this entry's values.
        /// </summary>
        public void BackUp(UISprite sprite)
        {
            if (null == sprite)
                return;
            color = sprite.color;
            spriteName = sprite.spriteName;
        }

        public void SetTBLID(int colorID)
        {
            this.colorID = colorID;
        }

        public void Reset()
        {
            this = init;
        }

        /// <summary>
        /// Shows this entry on the sprite when isUse is set: the sprite name if one is set, and the
        /// table colour if there is one, otherwise the plain colour.
        /// </summary>
        public void Apply(ref UISprite sprite, bool isUse)
        {
            if (null == sprite || !isUse)
                return;

            if (!string.IsNullOrEmpty(spriteName))
                sprite.spriteName = spriteName;
            sprite.color = (0 < colorID) ? ContentsColorTBL.GetColor(colorID) : color;
        }
    }
}
