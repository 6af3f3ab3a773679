/*
 * Turns player card data into what NGUI card widgets show. It loads card atlases and textures
 * through AssetLoader. It maps a player's kind, enchant level, handedness, rental, training and
 * lock flags and condition to sprite names, label text and effect prefab paths. Most lookups read
 * data tables such as PlayerDefineKindTBL, PlayerDefineEnchantTBL and PlayerTBL, and return a
 * placeholder such as "-", "--" or an empty string when a row is missing. The class keeps no
 * state, so its methods can be called in any order, and every method is virtual so a subclass can
 * replace one mapping.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Card
{
    /// <summary>
    /// 대상 꾸미기, 
    /// </summary>
    public class CardAdjust
    {
        /// <summary>
        /// Loads the prefab at "CardAtlas/A_PlayerCardIcon" under "UIPlayerCard" and returns its
        /// UIAtlas component, or null when the prefab does not load. The three getters below follow
        /// the same pattern for the background, back background and edge atlases.
        /// </summary>
        public virtual UIAtlas GetPlayerCardIconAtlas()
        {
            GameObject atals = AssetLoader.LoadAsset<GameObject>("UIPlayerCard", "CardAtlas/A_PlayerCardIcon");

            return null == atals ? null : atals.GetComponent<UIAtlas>();
        }

        public virtual UIAtlas GetPlayerCardBGAtlas()
        {
            GameObject atals = AssetLoader.LoadAsset<GameObject>("UIPlayerCard", "CardAtlas/A_PlayerCardBG");

            return null == atals ? null : atals.GetComponent<UIAtlas>();
        }

        public virtual UIAtlas GetPlayerCardBackBGAtlas()
        {
            GameObject atals = AssetLoader.LoadAsset<GameObject>("UIPlayerCard", "CardAtlas/A_PlayerCardBackBG");

            return null == atals ? null : atals.GetComponent<UIAtlas>();
        }

        public virtual UIAtlas GetPlayerCardEdgeAtlas()
        {
            GameObject atals = AssetLoader.LoadAsset<GameObject>("UIPlayerCard", "CardAtlas/A_PlayerCardEdge");

            return null == atals ? null : atals.GetComponent<UIAtlas>();
        }

        /// <summary>
        /// Fills a list with the UISprite components GameObjectUtil finds from root. Only sprites
        /// whose atlas is unset or has no texture get the icon atlas, so sprites already bound to a
        /// loaded atlas keep theirs. GetPlayerCardIconAtlas is called once for each such sprite.
        /// </summary>
        public virtual void AllSetPlayerCardIconAtlas(GameObject root)
        {
            List<UISprite> atlasList_UI = new List<UISprite>();
            GameObjectUtil.FindChildInComponents(root.transform, atlasList_UI);

            foreach (UISprite ui in atlasList_UI)
            {
                if (null != ui)
                {
                    if (null == ui.atlas || null == ui.atlas.texture)
                    {
                        ui.atlas = GetPlayerCardIconAtlas();
                    }
                }
            }
        }

        /// <summary>
        /// 선수 사진 가져옴.
        /// </summary>
        public virtual UITexture SetPlayerPhoto(UITexture ui, UnitEnum.Size cardSize, PlayerBase pBase)
        {
			// A null widget is left alone and still returned. Otherwise GetCardTexture picks the
			// player's photo or a handedness silhouette, and the same widget is returned so calls
			// can be chained.
			if (null != ui)
				ui.mainTexture = GetCardTexture(cardSize, pBase);
            return ui;
        }

        public virtual UITexture SetPlayerPhoto(UITexture ui, UnitEnum.Size cardSize, int playerUID)
        {
            if (null != ui)
            {
                // Builds a PlayerBase from the UID only to read its photo data; if the factory
                // returns null, the widget keeps its current texture.
                PlayerBase player = PlayerFactory.BuildNewCard(playerUID);

                if (null != player)
                    SetPlayerPhoto(ui, cardSize, player);
            }

            return ui;
        }

        public virtual Texture SetPlayerSign(ref Texture ui, UnitEnum.Size cardSize, PlayerBase pBase)
        {
                // Overwrites the caller's variable through ref, and sets it to null when the
                // player has no table row or no sign name.
                ui = GetSignTexture(cardSize, pBase);
            return ui;
        }

        public virtual Texture SetPlayerSign(Texture ui, UnitEnum.Size cardSize, int playerUID)
        {
            // ui arrives by value, so the ref call below updates only this local copy. The caller
            // sees the sign only through the return value, which is the passed-in texture
            // unchanged when the factory returns null.
            PlayerBase player = PlayerFactory.BuildNewCard(playerUID);
            if (null != player)
                SetPlayerSign(ref ui, cardSize, player);
            return ui;
        }

        #region Info
        /// <summary>
        /// 선수 
        /// </summary>
        public virtual string GetPlayerYearAndName(PlayerData player)
        {
            // A null player and a player with an empty name both show "-", but only the empty-name
            // case logs an error. Otherwise the text is GetPlayerSubYear's year text, a space, and
            // the name.
            if (null == player)
                return "-";

            if (string.IsNullOrEmpty(player.name))
            {
                Debug.LogError(string.Format("GetPlayerNameText Error : {0}, {1}", player.year, player.name));
                return "-";
            }

            return string.Format("{0} {1}", Manage.Utility.GetPlayerSubYear(player.year), player.name);
        }

        public virtual UIColor GetPlayerNameOutLineColor(PlayerBase player, bool bFront)
        {
            // White is kept when the card kind has no PlayerDefineKindTBL row. Otherwise bFront
            // chooses the front or back label's effect color ID, which ContentsColorTBL turns into
            // a color.
            UIColor color = Color.white;

            PlayerDefineKindData kind = PlayerDefineKindTBL.GetKindData(player.cardKind);
            if (null != kind)
            {
                color = ContentsColorTBL.GetUIColor((bFront) ? kind.frontLabel.effColorID : kind.backLabel.effColorID);
            }
            return color;
        }

        public virtual string GetYearText(PlayerData player)
        {
            // A null player, or a year of zero or less, gives an empty string rather than "-".
            if (null != player && 0 < player.year)
            {
                return string.Format("{0}", Manage.Utility.GetPlayerSubYear(player.year));
            }

            return string.Empty;
        }

        public virtual string GetYearIcon(PlayerData player, UnitEnum.Size sizeType = UnitEnum.Size.Small)
        {
            string icon = "-";

            // Looks the row up by player.kind rather than cardKind. Only Small gets the small icon
            // and every other size gets the large one; a missing row leaves "-".
            PlayerDefineKindData kind = PlayerDefineKindTBL.GetKindData(player.kind);
            if (null != kind)
            {
                if (sizeType == UnitEnum.Size.Small)
                    icon = kind.szYearIconSmall;
                else
                    icon = kind.szYearIconLarge;
            }

            return icon;
        }

        public virtual PlayerDefineLevelData GetLevelText(PlayerBase player)
        {
            // Returns the PlayerDefineLevelTBL row for the player's level, not a string, and a
            // null player gives null.
            return ((null != player) ? GetLevelText(player.playerLevel) : null);
        }

        public virtual PlayerDefineLevelData GetLevelText(int level)
        {
            return PlayerDefineLevelTBL.GetData(level);
        }

        public virtual string GetOverallText(PlayerBase player)
        {
            if (null != player)
                return player.overall.ToString();
            return "-";
        }

        public virtual Texture2D GetCardTexture(UnitEnum.Size size, PlayerBase pb)
        {
            Texture2D iconTex = null;

            string photoPath = string.Empty;
            string defaultName = string.Empty;

            // A silhouette chosen from handedness is the fallback image, and the player's own
            // photo is tried first. The silhouette is used when PlayerTBL has no row, the row's
            // photo name is empty, or the photo fails to load. Both names are joined to
            // g_PathPlayerPhotoTexture.
            photoPath = ResourcePathConfig.g_PathPlayerPhotoTexture;
            if (pb.IsPitcher())
            {
                // All three arm angles of a throwing hand share one silhouette: 002 for
                // right-handed and 005 for left-handed pitchers. A hand value outside these six
                // cases leaves defaultName empty.
                switch (pb.pitcherHand)
                {
                    case PlayerPitcherHand.R_Over:
                    case PlayerPitcherHand.R_Side:
                    case PlayerPitcherHand.R_Under:
                        defaultName = string.Format("Common/SILHOUETTE_002", size);
                        break;
                    case PlayerPitcherHand.L_Over:
                    case PlayerPitcherHand.L_Side:
                    case PlayerPitcherHand.L_Under:
                        defaultName = string.Format("Common/SILHOUETTE_005", size);
                        break;
                }
            }
            else
            {
                // Right-hand hitters get SILHOUETTE_001, while left-hand and both-sides hitters
                // share SILHOUETTE_004, whichever hand they throw with.
                switch (pb.batterHand)
                {
                    case PlayerHand.RTRH:
                    case PlayerHand.LTRH:
                        defaultName = string.Format("Common/SILHOUETTE_001", size);
                        break;
                    case PlayerHand.RTLH:
                    case PlayerHand.LTLH:
                    case PlayerHand.RTBH:
                    case PlayerHand.LTBH:
                        defaultName = string.Format("Common/SILHOUETTE_004", size);
                        break;
                }
            }

            PlayerData playerData = PlayerTBL.GetData(pb.playerID);

            if (null != playerData)
            {
                string res = (string.IsNullOrEmpty(playerData.playerPhoto)) ? defaultName : playerData.playerPhoto;
                string playerPhoto = System.IO.Path.Combine(photoPath, res);
                iconTex = AssetLoader.LoadAsset<Texture2D>(playerPhoto);
            }

            // Reached when there is no table row or the named photo did not load, so the card can
            // still show the silhouette.
            if (null == iconTex)
            {
                string path = System.IO.Path.Combine(photoPath, defaultName);
                iconTex = AssetLoader.LoadAsset<Texture2D>(path);
            }

            return iconTex;
        }

        public virtual Texture GetSignTexture(UnitEnum.Size size, PlayerBase pb)
        {
            string signPath = string.Empty;
            Texture signTex = null;

                signPath = ResourcePathConfig.g_PathPlayerSignTexture;

			// Unlike the photo, the sign has no fallback image: a missing row or an empty
			// playerSign returns null.
			PlayerData playerData = PlayerTBL.GetData(pb.playerID);

            if (null != playerData)
            {
                string sign = playerData.playerSign;

                if (!string.IsNullOrEmpty(sign))
                {
                    string playerSign = System.IO.Path.Combine(signPath, sign);
                    signTex = AssetLoader.LoadAsset<Texture>(playerSign);
                }
            }

            return signTex;
        }

        public virtual string GetFrontBG(PlayerBase player, bool bSmall = true)
        {
            string front = "-";
            PlayerDefineKindData kind = PlayerDefineKindTBL.GetKindData(player.cardKind);
            if (null != kind)
            {
                // bSmall picks the kind's smallBG, otherwise frontBG; without a kind row the name
                // stays "-".
                if (bSmall)
                {
                    front = kind.smallBG;
                }
                else
                {
                    front = kind.frontBG;
                }
            }
            return front;
        }

        public virtual string GetBackBG(PlayerBase player)
        {
            string back = "-";
            PlayerDefineKindData kind = PlayerDefineKindTBL.GetKindData(player.cardKind);
            if (null != kind)
            {
                back = kind.backBG;
            }
            return back;
        }

        public virtual string GetBorderBG(PlayerBase info, bool isSmall = true)
        {
            // Pads the enchant level to three digits; for example, enchant 3 gives "STROK_003", or
            // "STROK_003_S" on a small card. A rental card replaces the level with "STROK_006", so
            // a small rental border is "STROK_006_S".
            string border = string.Format("STROK_{0:D3}", info.playerEnchant);
            if ( info.isRentalCard )
            {
                border = "STROK_006";
            }


            if (isSmall)
                border += "_S";
    
            return border;
        }

        public virtual string GetResorcePath_EffectEnchantBg( UnitEnum.CardKind kindType )
        {
            // Front and back cards share the large enchant mark prefab and SmallCard uses the "_s"
            // one. Any other kind gets an empty path, and the two methods below split the kinds
            // the same way.
            switch (kindType)
            {
                case UnitEnum.CardKind.FrontCard:
                case UnitEnum.CardKind.BackCard:
                    return "UIPlayerCard/CardEffect/Eff_EnchantMarkItem";
                case UnitEnum.CardKind.SmallCard:
                    return "UIPlayerCard/CardEffect/Eff_EnchantMarkItem_s";
            }

            return string.Empty;
        }

        public virtual string GetResorcePath_EffectEnchantBorder( UnitEnum.CardKind kindType)
        {
            switch (kindType)
            {
                case UnitEnum.CardKind.FrontCard:
                case UnitEnum.CardKind.BackCard:

                    return "UIPlayerCard/CardEffect/Eff_EnchanBorderItem_SYVIZO";
                case UnitEnum.CardKind.SmallCard:
                    return "UIPlayerCard/CardEffect/Eff_EnchanBorderItem_SYVIZO_s";
            }

            return string.Empty;
        }

        public virtual string GetResorcePath_EffectCardBG( PlayerDefineKindData kindData, UnitEnum.CardKind kindType )
        {
            switch (kindType)
            {
                case UnitEnum.CardKind.FrontCard:
                case UnitEnum.CardKind.BackCard:
                    // Reads the path from the kind row itself; back cards also use
                    // frontEffectPrefab.
                    return kindData.frontEffectPrefab;
                case UnitEnum.CardKind.SmallCard:
                    return kindData.smallEffectPrefab;
            }

            return string.Empty;
        }

        public virtual string GetEnchantText(PlayerBase player)
        {
            return GetEnchantText(player.playerEnchant);
        }

        public virtual string GetEnchantText(int enchant)
        {
            // Wraps the level in an NGUI color tag, so enchant 5 becomes "[ffffff]+5[-]", a white
            // "+5".
            return string.Format("[ffffff]+{0}[-]", enchant);
        }

		public virtual string GetEnchantBorderName(PlayerBase player, UnitEnum.Size sizeType)
		{
			// A null player gives "-", while the int overload uses "--" when no border name is
			// found.
			if (null == player)
				return "-";

			return GetEnchantBorderName(player.playerEnchant, sizeType, player.isRentalCard);
		}

        public virtual string GetEnchantBorderName( int enchant, UnitEnum.Size sizeType, bool bRental = false )
        {
            string icon = "--";

            // Rental cards ignore the enchant level and use the fixed STROK_006 pair. Otherwise
            // the level's PlayerDefineEnchantTBL row names the small or large border, and a
            // missing row leaves "--".
            if (bRental)
                icon = (sizeType == UnitEnum.Size.Small) ? "STROK_006_S" : "STROK_006_L";
            else
            {
                PlayerDefineEnchantData data = PlayerDefineEnchantTBL.GetData(enchant);
                if(null != data)
                    icon = (sizeType == UnitEnum.Size.Small) ? data.enchantBorder_S : data.enchantBorder_L;
            }

            return icon;
        }

		public virtual string GetEnchantBG(PlayerBase player, UnitEnum.Size sizeType)
		{
			return GetEnchantBG(player.playerEnchant, sizeType, player.isRentalCard);
		}

        public virtual string GetEnchantBG(int enchant, UnitEnum.Size sizeType, bool bRental = false)
        {
            string icon = "--";

            if (bRental)
                icon = (sizeType == UnitEnum.Size.Small) ? "MARK_006_S" : "MARK_006";
            else
            {
                PlayerDefineEnchantData data = PlayerDefineEnchantTBL.GetData(enchant);
                if (null != data)
                    icon = (sizeType == UnitEnum.Size.Small) ? data.enchantIcon_S : data.enchantIcon_L;
            }

            return icon;
        }

        public virtual string GetTrainingIconName(PlayerBase player, bool bSmall = true)
        {
            if (null == player)
                return "-";

            return GetTrainingIconName(player.isTraining, bSmall);
        }

        public virtual string GetTrainingIconName(bool bTraining, bool bSmall = true)
        {
            // Training uses CARD_ICON_006 and non-training uses CARD_ICON_008; each gets an "_S"
            // suffix on small cards.
            if (bTraining)
            {
                return (bSmall) ? "CARD_ICON_006_S" : "CARD_ICON_006";
            }
            else
            {
                return (bSmall) ? "CARD_ICON_008_S" : "CARD_ICON_008";
            }
        }

        public virtual string GetLockIconName(PlayerBase player, bool bSmall = true)
        {
            return GetLockIconName(player.isLock, bSmall);
        }

        public virtual string GetLockIconName(bool bLock, bool bSmall = true)
        {
            // Locked cards use CARD_ICON_005 and unlocked cards use CARD_ICON_007, each with an
            // "_S" variant for small cards.
            if (bLock)
            {
                return (bSmall) ? "CARD_ICON_005_S" : "CARD_ICON_005";
            }
            else
            {
                return (bSmall) ? "CARD_ICON_007_S" : "CARD_ICON_007";
            }
        }

        public virtual string GetHandText(PlayerBase player)
        {
            // Pitchers are labelled by throwing hand only, so each side's three arm angles all
            // give "R" or "L". Batters get "R", "L" or "S" for both sides, and an unmatched hand
            // falls through to "-".
            if (player.isPitcher)
            {
                switch (player.pitcherHand)
                {
                    case PlayerPitcherHand.R_Over:
                    case PlayerPitcherHand.R_Side:
                    case PlayerPitcherHand.R_Under:
                        return "R";
                    case PlayerPitcherHand.L_Over:
                    case PlayerPitcherHand.L_Side:
                    case PlayerPitcherHand.L_Under:
                        return "L";
                }
            }
            else
            {
                switch (player.batterHand)
                {
                    case PlayerHand.RTRH:
                    case PlayerHand.LTRH:
                        return "R";
                    case PlayerHand.RTLH:
                    case PlayerHand.LTLH:
                        return "L";
                    case PlayerHand.RTBH:
                    case PlayerHand.LTBH:
                        return "S";
                }
            }

            return "-";
        }

        public virtual string GetBattingOrder(bool isPitcher, int slotIndex)
        {
            if (isPitcher)
                return "P";

            // slotIndex is zero-based, so slot 0 is shown as batting order "1"; a batter in no
            // lineup (slot -1) has no batting order to show.
            return slotIndex < 0 ? string.Empty : (slotIndex + 1).ToString();
        }

        public virtual string GetConditionIcon(ConditionState type)
        {
            // Sprite numbers run opposite to condition: Worst is CNDTN_005, and Best and Max share
            // CNDTN_001. Any other value gives an empty string.
            switch (type)
            {
                case ConditionState.Worst:
                    return "CNDTN_005";
                case ConditionState.Bad:
                    return "CNDTN_004";
                case ConditionState.Normal:
                    return "CNDTN_003";
                case ConditionState.Good:
                    return "CNDTN_002";
                case ConditionState.Best:
                case ConditionState.Max:
                    return "CNDTN_001";
            }

            return string.Empty;
        }

        public virtual string GetMonthlyNo(int monthly)
        {
            // Pads to two digits, so 3 gives "03" and 12 gives "12"; zero or a negative month
            // shows nothing.
            if (0 < monthly)
                return monthly.ToString("00");

            return string.Empty;
        }
        #endregion
    }
}
