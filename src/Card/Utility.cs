/*
 * Gives card UI code one static entry point for card art, text and effect lookups. Most methods
 * forward to the CardAdjust held by the Utility singleton, so the instance most recently installed
 * by SetAdjustClass decides their results. The sprite helpers pair a card atlas with a sprite
 * name, and the effect getters return UI objects from Resc, chosen by card size. The other methods
 * read definition tables directly for enchant, emblem and kind data, and fall back to white, 0,
 * false or "-" when an entry or kind is not matched.
 */
using UnityEngine;

namespace Card
{
    public class Utility :
        Singleton<Utility>
    {
        /// <summary>
        /// Starts as a default CardAdjust so the forwarding methods work before SetAdjustClass
        /// runs. Every caller shares it through the singleton.
        /// </summary>
        public CardAdjust cardAdjust = new CardAdjust();

        /// <summary>
        /// Swaps the adjuster for all later calls. adjust is not checked, and each forwarding
        /// method dereferences it, so it must not be null.
        /// </summary>
        public static void SetAdjustClass(CardAdjust adjust)
        {
            Singleton<Utility>.Inst.cardAdjust = adjust;
        }

        public static UIAtlas GetPlayerCardIconAtlas()
        {
            return Singleton<Utility>.Inst.cardAdjust.GetPlayerCardIconAtlas();
        }


        public static UIAtlas GetPlayerCardBGAtlas()
        {
            return Singleton<Utility>.Inst.cardAdjust.GetPlayerCardBGAtlas();
        }

        public static UIAtlas GetPlayerCardBackBGAtlas()
        {
            return Singleton<Utility>.Inst.cardAdjust.GetPlayerCardBackBGAtlas();
        }

        public static UIAtlas GetPlayerCardEdge()
        {
            return Singleton<Utility>.Inst.cardAdjust.GetPlayerCardEdgeAtlas();
        }

        public static void AllSetPlayerCardIconAtlas(GameObject root)
        {
            Singleton<Utility>.Inst.cardAdjust.AllSetPlayerCardIconAtlas(root);
        }

        /// <summary>
        /// Assigns the card icon atlas before UIUtil.SetSprite so the name is looked up in that
        /// atlas. A null ui is skipped and returned as is, so callers can use the result directly.
        /// </summary>
        public static UISprite SetCardIcon(UISprite ui, string name, bool refreshPixel = true)
        {
            if (null != ui)
            {
                ui.atlas = Utility.GetPlayerCardIconAtlas();
                UIUtil.SetSprite(ui, name, refreshPixel);
            }
            return ui;
        }


        /// <summary>
        /// Same pattern as SetCardIcon, but with the atlas from GetPlayerCardBGAtlas.
        /// </summary>
        public static UISprite SetCardBG(UISprite ui, string name, bool refreshPixel = true)
        {
            if (null != ui)
            {
                ui.atlas = Utility.GetPlayerCardBGAtlas();
                UIUtil.SetSprite(ui, name, refreshPixel);
            }
            return ui;
        }

        /// <summary>
        /// Same pattern, using the back background atlas.
        /// </summary>
        public static UISprite SetCardBackBG(UISprite ui, string name, bool refreshPixel = true)
        {
            if (null != ui)
            {
                ui.atlas = Utility.GetPlayerCardBackBGAtlas();
                UIUtil.SetSprite(ui, name, refreshPixel);
            }
            return ui;
        }

        /// <summary>
        /// Same pattern, using the edge atlas from GetPlayerCardEdge.
        /// </summary>
        public static UISprite SetCardBorderEdge(UISprite ui, string name, bool refreshPixel = true)
        {
            if (null != ui)
            {
                ui.atlas = Utility.GetPlayerCardEdge();
                UIUtil.SetSprite(ui, name, refreshPixel);
            }
            return ui;
        }

        /// <summary>
        /// The PlayerBase overload and the player UID overload both leave loading to CardAdjust and
        /// return whatever it returns.
        /// </summary>
        public static UITexture SetPlayerPhoto(UITexture ui, UnitEnum.Size size, PlayerBase pb)
        {
            return Singleton<Utility>.Inst.cardAdjust.SetPlayerPhoto(ui, size, pb);
        }
        public static UITexture SetPlayerPhoto(UITexture ui, UnitEnum.Size size, int playerUID)
        {
            return Singleton<Utility>.Inst.cardAdjust.SetPlayerPhoto(ui, size, playerUID);
        }

        /// <summary>
        /// ui is passed by reference, so CardAdjust can replace the caller's Texture variable. The
        /// overload below passes it by value and cannot reassign the caller's variable.
        /// </summary>
        public static Texture SetPlayerSign(ref Texture ui, UnitEnum.Size size, PlayerBase pb)
        {
            return Singleton<Utility>.Inst.cardAdjust.SetPlayerSign(ref ui, size, pb);
        }
        public static Texture SetPlayerSign(Texture ui, UnitEnum.Size size, int playerUID)
        {
            return Singleton<Utility>.Inst.cardAdjust.SetPlayerSign(ui, size, playerUID);
        }

        /// <summary>
        /// Unwraps player.playerData and reuses the PlayerData overload, so both overloads produce
        /// the same text. A null player throws here.
        /// </summary>
        public static string GetPlayerYearAndName(PlayerBase player)
        {
            return Utility.GetPlayerYearAndName(player.playerData);
        }

        public static string GetPlayerYearAndName(PlayerData player)
        {
            return Singleton<Utility>.Inst.cardAdjust.GetPlayerYearAndName(player);
        }

        public static string GetYearText(PlayerData player)
        {
            return Singleton<Utility>.Inst.cardAdjust.GetYearText(player);
        }

        public static string GetYearIcon(PlayerData player, UnitEnum.Size sizeType = UnitEnum.Size.Small)
        {
            return Singleton<Utility>.Inst.cardAdjust.GetYearIcon(player, sizeType);
        }

        public static PlayerDefineLevelData GetLevelText(PlayerBase player)
        {
            return Singleton<Utility>.Inst.cardAdjust.GetLevelText(player);
        }

        public static string GetOverallText(PlayerBase player)
        {
            return Singleton<Utility>.Inst.cardAdjust.GetOverallText(player);
        }

        public static Texture2D GetCardTexture(UnitEnum.Size size, PlayerBase pb)
        {
            return Singleton<Utility>.Inst.cardAdjust.GetCardTexture(size, pb);
        }

        public static string GetFrontBG(PlayerBase player, bool bSmall = true)
        {
            return Singleton<Utility>.Inst.cardAdjust.GetFrontBG(player, bSmall);
        }

        public static string GetBackBG(PlayerBase player)
        {
            return Singleton<Utility>.Inst.cardAdjust.GetBackBG(player);
        }

        /// <summary>
        /// Chooses the small or the large card-background effect from Resc. The result is null
        /// whenever the chosen Resc field is null.
        /// </summary>
        public static UIBase GetEffectCardBG(bool bSmall)
        {
            if (bSmall)
            {
                return (null != Resc.uiEffectCardBG_S ? Resc.uiEffectCardBG_S : null);
            }
            else
            {
                return (null != Resc.uiEffectCardBG_L ? Resc.uiEffectCardBG_L : null);
            }
        }

        public static string GetBorderBG(PlayerBase player, bool isSmall = true)
        {
            return Singleton<Utility>.Inst.cardAdjust.GetBorderBG(player, isSmall);
        }


        public static string GetResorcePath_EffectEnchantBg(UnitEnum.CardKind kindType)
        {
            return Singleton<Utility>.Inst.cardAdjust.GetResorcePath_EffectEnchantBg(kindType);
        }

        public static string GetResorcePath_EffectEnchantBorder(UnitEnum.CardKind kindType)
        {
            return Singleton<Utility>.Inst.cardAdjust.GetResorcePath_EffectEnchantBorder(kindType);
        }

        public static string GetResorcePath_EffectCardBG(PlayerDefineKindData kindData, UnitEnum.CardKind kindType)
        {
            return Singleton<Utility>.Inst.cardAdjust.GetResorcePath_EffectCardBG(kindData, kindType);
        }

        public static string GetEnchantBG(PlayerBase player, UnitEnum.Size sizeType = UnitEnum.Size.Small)
        {
            return Singleton<Utility>.Inst.cardAdjust.GetEnchantBG(player, sizeType);
        }
        /// <summary>
        /// bRental is passed to CardAdjust unchanged. The PlayerBase overload above passes no such
        /// flag.
        /// </summary>
        public static string GetEnchantBG(int enchant, UnitEnum.Size sizeType = UnitEnum.Size.Small, bool bRental = false)
        {
            return Singleton<Utility>.Inst.cardAdjust.GetEnchantBG(enchant, sizeType, bRental);
        }

        /// <summary>
        /// SmallCard maps to the small enchant mark, FrontCard and BackCard share the large one,
        /// and any other kind gives null.
        /// </summary>
        public static UIBase GetEffectEnchantBG(UnitEnum.CardKind kindType)
        {
            switch (kindType)
            {
                case UnitEnum.CardKind.SmallCard: return Resc.uiEffectEnchantMark_S;
                case UnitEnum.CardKind.FrontCard:
                case UnitEnum.CardKind.BackCard:
                    return Resc.uiEffectEnchantMark_L;
            }

            return null;
        }

        public static string GetEnchantBorderName(PlayerBase player, UnitEnum.Size sizeType = UnitEnum.Size.Small)
        {
            return Singleton<Utility>.Inst.cardAdjust.GetEnchantBorderName(player, sizeType);
        }

        public static string GetEnchantBorderName(int enchant, UnitEnum.Size sizeType = UnitEnum.Size.Small, bool bRental = false)
        {
            return Singleton<Utility>.Inst.cardAdjust.GetEnchantBorderName(enchant, sizeType, bRental);
        }

        /// <summary>
        /// Follows the same mapping as GetEffectEnchantBG, but for the enchant border effects:
        /// small for SmallCard, large for front and back, null otherwise.
        /// </summary>
        public static UIBase GetEffectEnchantBorder(UnitEnum.CardKind kindType)
        {
            switch (kindType)
            {
                case UnitEnum.CardKind.SmallCard: return Resc.uiEffectEnchantBorder_S;
                case UnitEnum.CardKind.FrontCard:
                case UnitEnum.CardKind.BackCard:
                    return Resc.uiEffectEnchantBorder_L;
            }

            return null;
        }

        /// <summary>
        /// Only the large sign effect is returned, whatever the card size.
        /// </summary>
        public static UIBase GetEffectPlayerSign()
        {
            return Resc.uiEffectPlayerSign_L;
        }

        public static string GetEnchantText(PlayerBase player)
        {
            return Singleton<Utility>.Inst.cardAdjust.GetEnchantText(player);
        }
        public static string GetEnchantText(int enchant)
        {
            return Singleton<Utility>.Inst.cardAdjust.GetEnchantText(enchant);
        }

        /// <summary>
        /// Finds the colour in two steps: the enchant number gives labelColorID through
        /// PlayerDefineEnchantTBL, and that ID gives a Color through ContentsColorTBL. An enchant
        /// number with no entry gives white.
        /// </summary>
        public static Color GetEnchantLabelColor(int enchantNo)
        {
            PlayerDefineEnchantData data = PlayerDefineEnchantTBL.GetData(enchantNo);
            if (null != data)
            {
                return ContentsColorTBL.GetColor(data.labelColorID);
            }

            return Color.white;
        }

        /// <summary>
        /// Reads labelOptionID from the same enchant table. An unknown enchant number gives 0.
        /// </summary>
        public static int GetEnchantLabelOption(int enchantNo)
        {
            PlayerDefineEnchantData data = PlayerDefineEnchantTBL.GetData(enchantNo);
            if (null != data)
            {
                return data.labelOptionID;
            }

            return 0;
        }

        public static string GetTrainingIconName(PlayerBase player, bool bSmall = true)
        {
            return Singleton<Utility>.Inst.cardAdjust.GetTrainingIconName(player, bSmall);
        }
        public static string GetTrainingIconName(bool bTraining, bool bSmall = true)
        {
            return Singleton<Utility>.Inst.cardAdjust.GetTrainingIconName(bTraining, bSmall);
        }

        public static string GetLockIconName(PlayerBase player, bool bSmall = true)
        {
            return Singleton<Utility>.Inst.cardAdjust.GetLockIconName(player, bSmall);
        }
        public static string GetLockIconName(bool bLock, bool bSmall = true)
        {
            return Singleton<Utility>.Inst.cardAdjust.GetLockIconName(bLock, bSmall);
        }

        public static string GetHandText(PlayerBase player)
        {
            return Singleton<Utility>.Inst.cardAdjust.GetHandText(player);
        }

        public static string GetBattingOrder(bool isPitcher, int slotIndex)
        {
            return Singleton<Utility>.Inst.cardAdjust.GetBattingOrder(isPitcher, slotIndex);
        }

        public static string GetConditionIcon(ConditionState type)
        {
            return Singleton<Utility>.Inst.cardAdjust.GetConditionIcon(type);
        }

        public static string GetMonthlyNo(int monthly)
        {
            return Singleton<Utility>.Inst.cardAdjust.GetMonthlyNo(monthly);
        }

        /// <summary>
        /// subKind is the emblem table key. A missing entry is treated as a card without a live
        /// overall.
        /// </summary>
        public static bool IsLiveOverall(int subKind)
        {
            PlayerDefineEmblemData data = PlayerDefineEmblemTBL.GetData(subKind);
            if (null != data)
            {
                return data.isLiveOverall;
            }

            return false;
        }

        /// <summary>
        /// FrontCard and BackCard share emblemIcon, while SmallCard uses emblemIcon_Small. Null
        /// data or any other kind returns "-".
        /// </summary>
        public static string GetThemeEmblem(UnitEnum.CardKind kindType, PlayerDefineEmblemData data)
        {
            if (null != data)
            {
                switch (kindType)
                {
                    case UnitEnum.CardKind.FrontCard:
                    case UnitEnum.CardKind.BackCard: return data.emblemIcon;
                    case UnitEnum.CardKind.SmallCard: return data.emblemIcon_Small;
                }
            }

            return "-";
        }

        /// <summary>
        /// Unlike the emblem and bottom-bar lookups, each of the three kinds has its own decoration
        /// field. Null kindData or another kind returns "-".
        /// </summary>
        public static string GetCardKindDeco(UnitEnum.CardKind kindType, PlayerDefineKindData kindData)
        {
            if (null != kindData)
            {
                switch (kindType)
                {
                    case UnitEnum.CardKind.FrontCard: return kindData.frontKindDeco;
                    case UnitEnum.CardKind.BackCard: return kindData.backKindDeco;
                    case UnitEnum.CardKind.SmallCard: return kindData.smallKindDeco;
                }
            }

            return "-";
        }

        /// <summary>
        /// Front and back cards share the large bottom bar and small cards use the small one, with
        /// "-" as the fallback.
        /// </summary>
        public static string GetCardKindBar(UnitEnum.CardKind kindType, PlayerDefineKindData kindData)
        {
            if (null != kindData)
            {
                switch (kindType)
                {
                    case UnitEnum.CardKind.FrontCard:
                    case UnitEnum.CardKind.BackCard: return kindData.szLargeBottomBar;
                    case UnitEnum.CardKind.SmallCard: return kindData.szSmallBottomBar;
                }
            }

            return "-";
        }

        /// <summary>
        /// Only the sign of liveOverall matters: 5 gives overallUp, -3 gives overallDown and 0
        /// gives overallEquals. data must be non-null, because every branch reads a field from it.
        /// </summary>
        public static string GetLiveOverallIcon(int liveOverall, PlayerDefineEmblemData data)
        {
            if (0 < liveOverall)
            {
                return data.overallUp;
            }
            else if (liveOverall < 0)
            {
                return data.overallDown;
            }

            return data.overallEquals;
        }
    }
}
