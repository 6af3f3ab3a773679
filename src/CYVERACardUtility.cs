/*
 * Supplies the card display details that CardAdjust asks for: a short year label, the level entry,
 * the player photo, and the enchant border and background sprite names. The photo first tries the
 * photo named in the player's table row. It falls back to a generic image chosen by throwing hand
 * for pitchers or by batting hand for batters. The enchant lookups read PlayerDefineEnchantTBL,
 * except that a rental card gets fixed sprite names whatever its level. A size value of 0 picks
 * the small variant, and any other value picks the large one.
 */
using System.IO;
using Card;
using UnityEngine;

public class CYVERACardUtility : CardAdjust
{
    /// <summary>
    /// Keeps the last two digits after a leading backquote, so 2017 gives "`17" and 2005 gives
    /// "`05". A null player or a year of zero or less gives an empty string.
    /// </summary>
    public override string GetYearText(PlayerData player)
    {
        if (player != null && 0 < player.year)
        {
            int _year = player.year % 100;

            return string.Format("`{0:D2}", _year);
        }

        return string.Empty;
    }

    /// <summary>
    /// Delegates to the level-number overload and returns null for a null player.
    /// </summary>
    public override PlayerDefineLevelData GetLevelText(PlayerBase player)
    {
        return player != null ? GetLevelText(player.playerLevel) : null;
    }

    /// <summary>
    /// pb must not be null, because its hand and id are read without a check.
    /// </summary>
    public override Texture2D GetCardTexture(UnitEnum.Size size, PlayerBase pb)
    {
        Texture2D img = null;

        string resourceFolder = string.Empty;
        string image = string.Empty;
        {
            resourceFolder = ResourcePathConfig.g_PathPlayerPhotoTexture;
        }

        // The fallback image is chosen before the table lookup, so it is ready if the row or its
        // photo fails. A hand value outside the listed cases leaves no fallback name.
        if (pb.IsPitcher())
        {
            switch (pb.pitcherHand)
            {
                case PlayerPitcherHand.R_Over:
                case PlayerPitcherHand.R_Side:
                case PlayerPitcherHand.R_Under:
                    image = string.Format("Common/170124_PLAYER_004");
                    break;

                case PlayerPitcherHand.L_Over:
                case PlayerPitcherHand.L_Side:
                case PlayerPitcherHand.L_Under:
                    image = string.Format("Common/170124_PLAYER_002");
                    break;

                default:
                    break;
            }
        }
        else
        {
            switch (pb.batterHand)
            {
                case PlayerHand.RTRH:
                case PlayerHand.LTRH:
                    image = string.Format("Common/170124_PLAYER_003");
                    break;

                case PlayerHand.RTLH:
                case PlayerHand.LTLH:
                case PlayerHand.RTBH:
                case PlayerHand.LTBH:
                    image = string.Format("Common/170124_PLAYER_001");
                    break;

                default:
                    break;
            }
        }
        
        // A row with an empty photo name goes straight to the fallback image. A named photo that
        // fails to load falls through to the second attempt below.
        var playerData = PlayerTBL.GetData(pb.playerID);
        if (playerData != null)
        {
            var strPlayerPhoto = string.IsNullOrEmpty(playerData.playerPhoto) ? image : playerData.playerPhoto;
            var texturePath = Path.Combine(resourceFolder, strPlayerPhoto);
            img = AssetLoader.LoadAsset<Texture2D>(texturePath);
        }

        // This attempt also covers a missing table row; if the fallback load fails too, null is
        // returned.
        if (null == img)
        {
            var texturePath = Path.Combine(resourceFolder, image);
            img = AssetLoader.LoadAsset<Texture2D>(texturePath);
        }
        
        return img;
    }

    /// <summary>
    /// A non-rental enchant with no table row returns "--".
    /// </summary>
    public override string GetEnchantBorderName(int enchant, UnitEnum.Size sizeType, bool bRental = false)
    {
        string enchantBorder = "--";
        if (bRental)
        {
            enchantBorder = (int)sizeType == 0 ? "STROK_006_S" : "STROK_006_L";
        }
        else
        {
            var enchantData = PlayerDefineEnchantTBL.GetData(enchant);
            if (enchantData != null)
            {
                enchantBorder = (int)sizeType == 0 ? enchantData.enchantBorder_S : enchantData.enchantBorder_L;
            }
        }

        return enchantBorder;
    }

    public override string GetEnchantBG(int enchant, UnitEnum.Size sizeType, bool bRental = false)
    {
        string enchantBg = "--";
        if (bRental)
        {
            enchantBg = (int)sizeType == 0 ? "MARK_006_S" : "MARK_006";
        }
        else
        {
            var enchantData = PlayerDefineEnchantTBL.GetData(enchant);
            if (enchantData != null)
            {
                enchantBg = (int) sizeType == 0 ? enchantData.enchantIcon_S : enchantData.enchantIcon_L;
            }
        }

        return enchantBg;
    }
}
