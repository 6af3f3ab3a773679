/*
 * Shows the enchant mark effect on a character card. An enchant number is looked up in
 * PlayerDefineEnchantTBL, and only the child named after the large or small icon field for this
 * card kind is turned on. A number with no data hides every child.
 */
using UnityEngine;

namespace Unit
{
    //==========================================
    /// <summary>
    /// キャラ錬成マークエフェクト.
    /// </summary>
    public class EffectPlayerEnchantMarkUI : UIBase
    {
        [SerializeField] UnitEnum.CardKind kindType;
        [SerializeField] GameObject[] goEffects;

        public override void Init()
        {
            base.Init();

            Reset();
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

        public void Apply(PlayerDefineEnchantData enchantData)
        {
            // Reset runs first, so null data or an empty effect list leaves all children hidden.
            Reset();

            if (null != enchantData && null != goEffects && 0 < goEffects.Length)
            {
                SetActive(true);

                foreach (GameObject go in goEffects)
                {
                    // The name is fetched again for each child, but it is the same every time, so
                    // only children with that one name are turned on.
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
            case UnitEnum.CardKind.BackCard:  return enchantData.effectEnchantIcon_L;
            // Any card kind other than front, back or small gets "-", which matches only a child
            // literally named "-".
            case UnitEnum.CardKind.SmallCard: return enchantData.effectEnchantIcon_S;
            }
            return "-";
        }
    }
}
