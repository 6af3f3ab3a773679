/*
 * Keeps card assets that are loaded lazily and shared by all callers: two mask materials and five
 * effect components taken from prefabs under "UIPlayerCard". Each getter loads its asset on first
 * access and stores it in a static field, so later calls share one reference. A failed load leaves
 * the field null, and the next access tries again. Three fields are public, so outside code can
 * assign them directly or set them to null to force a reload.
 */
using UnityEngine;
using Unit;

namespace Card
{
    public class Resc
    {
        public static UnityEngine.Material uiSignMaskMaterial1
        {
            get
            {
                // Unity's overloaded == treats a destroyed material as null, so this check also
                // reloads the mask after it has been destroyed.
                if (m_EffectSignMask1 == null)
                {
                    m_EffectSignMask1 = AssetLoader.LoadAsset<UnityEngine.Material>("UIPlayerCard", "CardMaterial/Eff_SYVIZO_CardBG_012_Mask_01");
                }
                return m_EffectSignMask1;
            }
        }
        public static UnityEngine.Material uiSignMaskMaterial2
        {
            get
            {
                if (m_EffectSignMask2 == null)
                {
                    m_EffectSignMask2 = AssetLoader.LoadAsset<UnityEngine.Material>("UIPlayerCard", "CardMaterial/Eff_SYVIZO_CardBG_012_Mask_02");
                }
                return m_EffectSignMask2;
            }
        }

        /// <summary>
        /// These back the effect getters below, in large (_L) and small (_S) variants, and stay
        /// null until the matching getter first succeeds.
        /// </summary>
        static EffectPlayerCardBGUI m_EffectCardBG_L;
        static EffectPlayerCardBGUI m_EffectCardBG_S;
		static EffectPlayerEnchantMarkUI m_EffectEnchantMark_L;
		static EffectPlayerEnchantMarkUI m_EffectEnchantMark_S;
		static EffectPlayerEnchantBorderUI m_EffectEnchantBorder_L;
		static EffectPlayerEnchantBorderUI m_EffectEnchantBorder_S;
		/// <summary>
		/// Unlike the other effect fields, this one is public, so code can set it directly without
		/// going through the getter's loading.
		/// </summary>
		public static EffectPlayerCardSignUI m_EffectPlayerSign_L;

        /// <summary>
        /// These back the two mask getters above; assigning null makes the next getter call load
        /// the material again.
        /// </summary>
        public static UnityEngine.Material m_EffectSignMask1;
        public static UnityEngine.Material m_EffectSignMask2;

        public static EffectPlayerCardBGUI uiEffectCardBG_L
        {
            get 
            {
                // Keeps only the EffectPlayerCardBGUI component that GameObjectUtil finds under
                // the loaded prefab. If the prefab loads but no component is found, the field
                // stays null and the next access loads the prefab again.
                if (null == m_EffectCardBG_L)
                {
                    GameObject bg = AssetLoader.LoadAsset<GameObject>("UIPlayerCard", "CardEffect/Eff_PlayerCardBG_L");
                    if (null != bg)
                    {
                        m_EffectCardBG_L = GameObjectUtil.FindChildInComponent<EffectPlayerCardBGUI>(bg.transform);
                    }
                }
                return m_EffectCardBG_L; 
            }
        }
        public static EffectPlayerCardBGUI uiEffectCardBG_S
        {
            get 
            {
                if (null == m_EffectCardBG_S)
                {
                    GameObject bg = AssetLoader.LoadAsset<GameObject>("UIPlayerCard", "CardEffect/Eff_PlayerCardBG_S");
                    if(null != bg)
                    {
                        m_EffectCardBG_S = GameObjectUtil.FindChildInComponent<EffectPlayerCardBGUI>(bg.transform);
                    }
                }
                return m_EffectCardBG_S; 
            }
        }

		public static EffectPlayerEnchantMarkUI uiEffectEnchantMark_L
		{
			get
			{
				// This getter and the enchant border and sign getters below repeat the same
				// load-then-find pattern, each with its own prefab path and component type.
				if (null == m_EffectEnchantMark_L)
                {
                    GameObject ui = AssetLoader.LoadAsset<GameObject>("UIPlayerCard", "CardEffect/Eff_PlayerEnchantMarkItemUI_L");
                    if (null != ui)
                    {
                        m_EffectEnchantMark_L = GameObjectUtil.FindChildInComponent<EffectPlayerEnchantMarkUI>(ui.transform);
                    }
				}
				return m_EffectEnchantMark_L;
			}
		}

		public static EffectPlayerEnchantMarkUI uiEffectEnchantMark_S
		{
			get
			{
				if (null == m_EffectEnchantMark_S)
                {
                    GameObject ui = AssetLoader.LoadAsset<GameObject>("UIPlayerCard", "CardEffect/Eff_PlayerEnchantMarkItemUI_S");
                    if (null != ui)
                    {
                        m_EffectEnchantMark_S = GameObjectUtil.FindChildInComponent<EffectPlayerEnchantMarkUI>(ui.transform);
					}
				}
				return m_EffectEnchantMark_S;
			}
		}

		public static EffectPlayerEnchantBorderUI uiEffectEnchantBorder_L
		{
			get
			{
				if (null == m_EffectEnchantBorder_L)
                {
                    GameObject ui = AssetLoader.LoadAsset<GameObject>("UIPlayerCard", "CardEffect/Eff_PlayerEnchanBorderItemUI_L");
                    if (null != ui)
                    {
                        m_EffectEnchantBorder_L = GameObjectUtil.FindChildInComponent<EffectPlayerEnchantBorderUI>(ui.transform);
					}
				}
				return m_EffectEnchantBorder_L;
			}
		}

		public static EffectPlayerEnchantBorderUI uiEffectEnchantBorder_S
		{
			get
			{
				if (null == m_EffectEnchantBorder_S)
                {
                    GameObject ui = AssetLoader.LoadAsset<GameObject>("UIPlayerCard", "CardEffect/Eff_PlayerEnchanBorderItemUI_S");
                    if (null != ui)
                    {
                        m_EffectEnchantBorder_S = GameObjectUtil.FindChildInComponent<EffectPlayerEnchantBorderUI>(ui.transform);
					}
				}
				return m_EffectEnchantBorder_S;
			}
		}

		public static EffectPlayerCardSignUI uiEffectPlayerSign_L
		{
			get
			{
				if( null == m_EffectPlayerSign_L )
                {
                    GameObject ui = AssetLoader.LoadAsset<GameObject>("UIPlayerCard", "CardEffect/Eff_PlayerCardSign_L");
                    if (null != ui)
                    {
                        m_EffectPlayerSign_L = GameObjectUtil.FindChildInComponent<EffectPlayerCardSignUI>(ui.transform);
					}
				}
				return m_EffectPlayerSign_L;
			}
		}
	}
}
