/*
 * Shows a card's enchant level and limit break, picking sprite variants by kindType (small, front
 * or back card). Apply runs the value, icon, icon effect, border, border effect and limit-break
 * steps in that order. The effects are prefabs fetched under the icon and border sprites through
 * UIUtil.GetPrefab. The icon effect is kept in a property so that SetValue can toggle it.
 * PlayerLimitBreadkUI is told the card kind by InitCardKind before each of its Apply calls.
 */
using UnityEngine;

namespace Unit
{
	[System.Serializable]
	public class PlayerEnchantUI
	{
		public UnitEnum.CardKind kindType;

		public UILabel label_enchantValue;
		public UISprite sprite_enchantValue;
		public UISprite sprite_enchantIcon;
		public UISprite sprite_enchantBorder;
		public PlayerLimitBreadkUI	uiLimitBreak;

		#region Properties

		public EffectPlayerEnchantMarkUI effect_EnchantIcon { get; private set; }
		public EffectPlayerEnchantBorderUI effect_EnchantBorder { get; private set; }

		#endregion

		// 올인원 셋
		public void Apply(int enchant, int limitBreak) {
			SetValue(enchant);
			SetIcon(enchant);
			SetIconEffect(sprite_enchantIcon, enchant);
			SetBorder(enchant, limitBreak);
			SetBorderEffect(sprite_enchantBorder, enchant, limitBreak);
			SetLimitBreak(enchant, limitBreak);
		}

		private void SetValue(int enchant) {
			// Values above 10 are drawn as a sprite named MARK_TEXT_ plus the value, with "_S"
			// added on small cards. For example, 12 on a small card gives "MARK_TEXT_12_S" and on
			// a front card gives "MARK_TEXT_12". Values up to 10 use the label, with text, color
			// and option from Card.Utility.
			bool isMarkText = (10 < enchant);
			UIUtil.SetActive(label_enchantValue, !isMarkText);
			UIUtil.SetActive(sprite_enchantValue, isMarkText);
			UIUtil.SetActive(effect_EnchantIcon, isMarkText);
			if(isMarkText) {
				string subTitle = string.Empty;
				switch(kindType) {
					case UnitEnum.CardKind.SmallCard:
						subTitle = "_S";
						break;
				}
				Card.Utility.SetCardIcon(sprite_enchantValue, string.Format("MARK_TEXT_{0}{1}", enchant, subTitle));

			}
			else {
				UIUtil.SetLabel(label_enchantValue, Card.Utility.GetEnchantText(enchant));
				UIUtil.SetColor(label_enchantValue, Card.Utility.GetEnchantLabelColor(enchant));
				UIUtil.SetLabelOption(label_enchantValue, Card.Utility.GetEnchantLabelOption(enchant));
			}
		}

		private void SetIcon(int enchant) {
			// Small cards use enchantIcon_S, and front and back cards use enchantIcon_L. Another
			// kind sets "-". With no table row, the sprite is left unchanged.
			PlayerDefineEnchantData data = PlayerDefineEnchantTBL.GetData(enchant);
			if(data != null) {
                string iconName = "-";
                switch(kindType) {
                    case UnitEnum.CardKind.SmallCard: {
                        iconName = data.enchantIcon_S;
                        }
                    break;
                    case UnitEnum.CardKind.FrontCard:
                    case UnitEnum.CardKind.BackCard: {
                        iconName = data.enchantIcon_L;
                    }
                    break;
                }
                Card.Utility.SetCardIcon(sprite_enchantIcon, iconName);
			}
		}

		/// <summary>
		/// The prefab name depends on kindType. The result is stored even when it is null.
		/// </summary>
		private void SetIconEffect(MonoBehaviour root, int enchantNo) {
			if(null != root) {
				EffectPlayerEnchantMarkUI effect = UIUtil.GetPrefab<EffectPlayerEnchantMarkUI>(root.gameObject, Card.Utility.GetEffectEnchantBG(kindType));
				effect_EnchantIcon = effect;
				if(null != effect) {
					effect.Apply(enchantNo);
				}
			}
		}

		private void SetBorder(int enchant, int breakLimit) {
			// Unlike the icon, the border row is keyed by both the enchant value and the limit
			// break.
			PlayerDefineEnchantData data = PlayerDefineEnchantTBL.GetData(enchant, breakLimit);
			if(data != null) {
				string iconName = "-";
                switch(kindType) {
                    case UnitEnum.CardKind.FrontCard:
                    case UnitEnum.CardKind.BackCard:{
                       iconName = data.enchantBorder_L;
                    }
                    break;
                    case UnitEnum.CardKind.SmallCard: {
                       iconName = data.enchantBorder_S;
                    }
                    break;
                }
                UIUtil.SetSprite(sprite_enchantBorder, iconName);
			}
		}

		private void SetBorderEffect(MonoBehaviour root, int enchantNo, int limitBreak) {
			if(null != root) {
				EffectPlayerEnchantBorderUI effect = UIUtil.GetPrefab<EffectPlayerEnchantBorderUI>(root.gameObject, Card.Utility.GetEffectEnchantBorder(kindType));
				if(null != effect) {
					// The effect is given the card kind before Apply.
					effect.InitCardKind(kindType);
					effect.Apply(enchantNo, limitBreak);
				}
			}
		}

		private void SetLimitBreak(int enchant, int limitBreak) {
			if(uiLimitBreak != null) {
				uiLimitBreak.InitCardKind(kindType);
				uiLimitBreak.Apply(enchant, limitBreak);
			}
		}
	}

	/// <summary>
	/// kindType is private and changes only through InitCardKind. Until then it holds the enum's
	/// default value.
	/// </summary>
	[System.Serializable]
	public class PlayerLimitBreadkUI
	{
		UnitEnum.CardKind kindType;

		public UISprite sprite_Border;
		public UISprite sprite_Icon;

		#region Public

		public void InitCardKind(UnitEnum.CardKind kind) {
			kindType = kind;
		}

		public void Apply(int enchant, int limitBreak) {
			PlayerDefineEnchantData data = PlayerDefineEnchantTBL.GetData(enchant, limitBreak);

			// Both sprites are hidden when there is no row or limitBreak is zero or less. For
			// example, limitBreak 0 hides them even when a row exists.
			if(null == data || limitBreak <= 0) {
				SetActive(false);
				return;
			}
			SetBorder(data);
			SetStarIcon(data);
		}

		#endregion

		#region Private

		/// <summary>
		/// Front and back cards use breakFrontBorder, and small cards use breakSmallBorder. Any
		/// other kind leaves an empty file name.
		/// </summary>
		private void SetBorder(PlayerDefineEnchantData data) {
			if(null == sprite_Border) {
				return;
			}

			UIUtil.SetActive(sprite_Border, !(null == data));
			if(null != data) {
				string fileName = string.Empty;
                switch(kindType) {
                    case UnitEnum.CardKind.FrontCard:
                    case UnitEnum.CardKind.BackCard: {
                        fileName = data.breakFrontBorder;
                    }
                    break;
                    case UnitEnum.CardKind.SmallCard: {
                        fileName = data.breakSmallBorder;
                    }
                    break;
                }
                Card.Utility.SetCardBorderEdge(sprite_Border, fileName);
			}
		}

		private void SetStarIcon(PlayerDefineEnchantData data) {
			if(null == sprite_Icon) {
				return;
			}

			UIUtil.SetActive(sprite_Icon, !(null == data));
            if(null != data) {
                string fileName = string.Empty;
                // Front and back cards use breakIcon_L, and small cards use breakIcon_S.
                switch(kindType) {
                    case UnitEnum.CardKind.FrontCard:
                    case UnitEnum.CardKind.BackCard: {
                        fileName = data.breakIcon_L;
                    }
                    break;
                    case UnitEnum.CardKind.SmallCard: {
                        fileName = data.breakIcon_S;
                    }
                    break;
                }
                Card.Utility.SetCardIcon(sprite_Icon, fileName);
            }
        }

		/// <summary>
		/// Each sprite is optional and is toggled only if it is assigned.
		/// </summary>
		private void SetActive(bool bActive) {
			if(null != sprite_Border) {
				UIUtil.SetActive(sprite_Border, bActive);
			}
			if(null != sprite_Icon) {
				UIUtil.SetActive(sprite_Icon, bActive);
			}
		}

		#endregion
	}
}
