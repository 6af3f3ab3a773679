/*
 * Shows or hides a goods tag: tagType None hides the whole component, and any other type shows
 * tagText with the sprite tinted by tag colour.
 */
using UnityEngine;

public class GoodsEventUI : MonoBehaviour 
{
    [SerializeField]
    UISprite sprite_event;

    [SerializeField]
    UILabel label_event;

    public void Apply(GoodsData goods)
    {
        switch (goods.tagType)
        {
            case GoodsTagType.None:
                UIUtil.SetActive(this, false);
                break;
            default:
                UIUtil.SetActive(this, true); 
                UIUtil.SetLabel(label_event, goods.tagText);
                Apply_TagColor(sprite_event, goods.tagType);
                break;
        }
    }

    /// <summary>
    /// Colours the sprite_event field whatever sprite is passed in; unlisted tag types keep their
    /// previous colour.
    /// </summary>
    void Apply_TagColor(UISprite sprite, GoodsTagType type)
    {
        switch (type)
        {
            case GoodsTagType.Red:
                UIUtil.SetColor(sprite_event, CustomColor.Color_14);
                break;
            case GoodsTagType.Orange:
                UIUtil.SetColor(sprite_event, CustomColor.Color_12);
                break;
            case GoodsTagType.Yellow:
                UIUtil.SetColor(sprite_event, CustomColor.Color_13);
                break;
            case GoodsTagType.Green:
                UIUtil.SetColor(sprite_event, CustomColor.Color_16);
                break;
            case GoodsTagType.Blue:
                UIUtil.SetColor(sprite_event, CustomColor.Color_19);
                break;
            default:
                break;
        }
    }

    public float GetDiscount(GoodsSlotData slotData)
    {
        // Percent off the real price: salePrice 80 with realPrice 100 gives 20. Because the
        // division is in floats, realPrice 0 yields infinity or NaN instead of throwing.
        return (1.0f - (((float)slotData.salePrice) / (float)slotData.realPrice)) * 100.0f;
    }
}
