/*
 * Shows the border effect for a character's enchant level by choosing among child effect objects
 * by name. The enchant data comes from PlayerDefineEnchantTBL, looked up by enchant number alone
 * or together with a limit-break value. If no data is found, every effect is hidden. With data,
 * only the child whose name equals the large or small border name for this card kind is turned on.
 */
using UnityEngine;

namespace Unit
{
    //==========================================
    /// <summary>
    /// キャラ枠エフェクト.
    /// </summary>
    public class EffectPlayerEnchantBorderUI : UIBase
    {
        [SerializeField] UnitEnum.CardKind kindType;
        [SerializeField] GameObject[] goEffects;

        public override void Init()
        {
            base.Init();

            Reset();
        }

        /// <summary>
        /// Lets the code that builds the card set its size at run time instead of using the
        /// serialized value. The change takes effect on the next Apply.
        /// </summary>
        public void InitCardKind(UnitEnum.CardKind kind)
        {
            kindType = kind;
        }

        public void Reset()
        {
            if (null != goEffects && 0 < goEffects.Length)
            {
                foreach (GameObject go in goEffects)
                {
                    UIUtil.SetActive(go, false);
                }
            }
        }

        public void Apply(int enchantNo)
        {
            PlayerDefineEnchantData data = PlayerDefineEnchantTBL.GetData(enchantNo);

            if (null != data)
            {
                Apply(data);
            }
            else
            {
                Reset();
            }
        }

        public void Apply(int enchantNo, int limitBreak)
        {
            PlayerDefineEnchantData data = PlayerDefineEnchantTBL.GetData(enchantNo, limitBreak);

            if (null != data)
            {
                Apply(data);
            }
            else
            {
                Reset();
            }
        }

        public void Apply(PlayerDefineEnchantData enchantData)
        {
            // Hides all effects first, so a null enchantData or an empty effect list leaves
            // everything hidden and does not touch the component's own active state.
            Reset();

            if (null != enchantData && null != goEffects && 0 < goEffects.Length)
            {
                SetActive(true);

                foreach (GameObject go in goEffects)
                {
                    bool isActive = string.Equals(go.name, GetEffectName(kindType, enchantData));
                    UIUtil.SetActive(go, isActive);
                }
            }
        }

        private string GetEffectName(UnitEnum.CardKind type, PlayerDefineEnchantData enchantData)
        {
            switch (type)
            {
            case UnitEnum.CardKind.FrontCard:
            case UnitEnum.CardKind.BackCard:  return enchantData.effectEnchantBorder_L;
            case UnitEnum.CardKind.SmallCard: return enchantData.effectEnchantBorder_S;
            }
            return "-";
        }
    }
}
